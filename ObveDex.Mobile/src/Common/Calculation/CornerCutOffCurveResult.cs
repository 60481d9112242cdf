namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// The points along a curved corner cut-off, from one tangent point to the other, and the
    /// circle they lie on.
    /// </summary>
    public class CornerCutOffCurveResult
    {
        public Coordinate[] CornerCutOffPtArray;
        public CircleInfo circleInfo;
    }
}
