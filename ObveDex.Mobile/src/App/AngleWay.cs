namespace ObveDex.Mobile.App
{
    /// <summary>
    /// How an angle is given: as a horizontal angle or as an angle difference. Logged as HA, dHA.
    /// </summary>
    public enum AngleWay
    {
        HA = 0,
        dHA = 1,
    }
}
