namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Points of an equal division of a line or circle.
    /// </summary>
    public class DivisionResult
    {
        public Coordinate[] DivisionPtArray;
    }
}
