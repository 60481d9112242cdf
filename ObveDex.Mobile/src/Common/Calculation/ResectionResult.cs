namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Result of a resection: the instrument position, the horizontal angle correction, the
    /// standard deviations of the position (N, E, and the height spread in Z), of the angle
    /// correction (dphi, radians) and of unit weight (sigma). A new instance has every value empty.
    /// </summary>
    public class ResectionResult
    {
        public Coordinate tsPos = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
        public Angle deltaHA = Angle.DataEmpty;
        public Coordinate stdDeviation = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
        public double dphi = Distance.DataEmpty;
        public Distance sigma = Distance.DataEmpty;
    }
}
