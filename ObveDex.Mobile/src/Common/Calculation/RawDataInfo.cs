namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Observation of one known point: horizontal angle, vertical (zenith) angle, slope distance,
    /// target height, and the horizontal and vertical distance worked out from them.
    /// </summary>
    public struct RawDataInfo
    {
        public Angle ha;
        public Angle va;
        public Distance sd;
        public Distance th;
        public double hd;
        public double vd;
    }
}
