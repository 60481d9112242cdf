namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Centre, radius and arc length of a corner cut-off curve.
    /// </summary>
    public class CircleInfo
    {
        public Coordinate center;
        public Distance Radius;
        public Distance ArcLength;
    }
}
