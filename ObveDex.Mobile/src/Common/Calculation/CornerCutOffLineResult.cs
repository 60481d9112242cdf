namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// The two points of a straight corner cut-off.
    /// </summary>
    public class CornerCutOffLineResult
    {
        public Coordinate[] CornerCutOffPtArray;
    }
}
