namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Residuals of one known point after a resection: direction, horizontal distance and height.
    /// </summary>
    public class ResectionResidual
    {
        public Angle haGap = Angle.DataEmpty;
        public Distance hdGap = Distance.DataEmpty;
        public Distance vdgap = Distance.DataEmpty;
    }
}
