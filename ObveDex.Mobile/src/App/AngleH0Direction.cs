namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Zero direction of the horizontal angle, stored as int and logged as Azimuth, HA zero to BS.
    /// </summary>
    public enum AngleH0Direction
    {
        North = 0,
        BackSight = 1,
    }
}
