namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Zero direction of the vertical angle, stored as int and logged as Zenith, Horizontal, Compass.
    /// </summary>
    public enum AngleV0Direction
    {
        Zenith = 0,
        Horizontal = 1,
        Compass = 2,
    }
}
