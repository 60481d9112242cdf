namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Turning direction of a curve or clothoid, or side of an offset. The calculations work in the survey
    /// frame (X north, Y east), the mirror image of the mathematical one, so a curve that turns left reads as
    /// clockwise there: Left and CW are one value, as are Right and CCW (RoadCalculator and its clothoid code
    /// agree with IPCalc only so).
    /// </summary>
    public enum DirectionType
    {
        CW = 0,
        CCW = 1,
        Right = CCW,
        Left = CW,
    }
}
