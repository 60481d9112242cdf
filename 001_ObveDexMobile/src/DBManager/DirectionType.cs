namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Turning direction of a curve or clothoid, or side of an offset. A curve that turns right runs
    /// clockwise, so Right and CW are one value, as are Left and CCW.
    /// </summary>
    public enum DirectionType
    {
        CW = 0,
        CCW = 1,
        Right = CW,
        Left = CCW,
    }
}
