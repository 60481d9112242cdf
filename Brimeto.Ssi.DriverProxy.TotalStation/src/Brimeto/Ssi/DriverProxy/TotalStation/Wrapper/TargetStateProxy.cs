namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    /// <summary>
    /// Zero means locked, so a default-initialized value claims a lock.
    /// </summary>
    public enum TargetStateProxy
    {
        TS_Locked = 0,
        TS_Unlocked = 1
    }
}
