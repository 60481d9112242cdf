namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Working copy of a known point inside the resection: coordinate, observation reduced to
    /// face one, the distances worked out from it, and its residuals.
    /// </summary>
    public struct ResectionKnowsPt
    {
        public Coordinate coordinate;
        public Angle ha;
        public Angle va;
        public Distance sd;
        public Distance th;
        public double hd;
        public double vd;
        public ResectionResidual resectionRegidual;
    }
}
