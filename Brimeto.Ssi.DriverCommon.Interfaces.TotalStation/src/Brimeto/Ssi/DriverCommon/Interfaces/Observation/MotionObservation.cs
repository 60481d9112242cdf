/*
 * Holds one motion reading as fixed orientation, X, Y, Z and confidence values. The constructor
 * sets the readonly fields once, and the IMotionObservation properties only return them.
 */
namespace Brimeto.Ssi.DriverCommon.Interfaces.Observation
{
    using Ssi.Interfaces.TotalStation.Observations;

    public class MotionObservation : IMotionObservation
    {
        private readonly double orientation;
        private readonly double x;
        private readonly double y;
        private readonly double z;
        private readonly double confidence;

#pragma warning disable 1735
        /// <summary>
        /// Assigns all five fields in one tuple assignment, in parameter order. No value is checked
        /// or limited to a range.
        /// </summary>
        public MotionObservation(double orientation, double x, double y, double z, double confidence) =>
            (this.orientation, this.x, this.y, this.z, this.confidence) = (orientation, x, y, z, confidence);

        #region Implementation of IMotionObservation

        public double Orientation => this.orientation;

        public double X => this.x;

        public double Y => this.y;

        public double Z => this.z;

        public double Confidence => this.confidence;

        #endregion
#pragma warning restore 1735
    }
}
