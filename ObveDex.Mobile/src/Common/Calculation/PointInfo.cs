namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// A known point given to a resection or known-line calculation: its coordinate, its
    /// observation and, after a resection, its residuals.
    /// </summary>
    public class PointInfo
    {
        public Coordinate coordinate;
        public RawDataInfo rawDataInfo;
        public ResectionResidual resectionRegidual;
    }
}
