namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Result of a remote distance measurement between two points: slope, horizontal and vertical
    /// distance, direction angle, grade in percent (rVp) and run per unit rise (rGd), with the
    /// names of the two points. A new instance has every value empty.
    /// </summary>
    public class RdmResult
    {
        public Distance rSd = Distance.DataEmpty;
        public Distance rHd = Distance.DataEmpty;
        public Distance rVd = Distance.DataEmpty;
        public Angle rHa = Angle.DataEmpty;
        public Angle rVp = Angle.DataEmpty;
        public Distance rGd = Distance.DataEmpty;
        public string StartPointName = string.Empty;
        public string EndPointName = string.Empty;
    }
}
