namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    /// <summary>
    /// Each code selects which aiming parameter a call reads or writes.
    /// </summary>
    public enum TargetAimingParameterTypeProxy
    {
        TAPT_LostTargetFollowTime = 0,
        TAPT_KnobSpeed = 1
    }
}
