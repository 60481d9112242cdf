namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Calibration property of a captured image.
    /// </summary>
    public interface ICameraImagePropertyCalibration : IImagingProperty
    {
        /// <summary>
        /// Returns the horizontal angle.
        /// </summary>
        double HorizontalAngle { get; }

        /// <summary>
        /// Returns the vertical angle.
        /// </summary>
        double VerticalAngle { get; }
    }
}
