namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Auto focus calibration property of a captured image.
    /// </summary>
    public interface ICameraImagePropertyAutoFocusCalibration : IImagingProperty
    {
        /// <summary>
        /// Returns the offset in face 1.
        /// </summary>
        double OffsetFace1 { get; }

        /// <summary>
        /// Returns the offset in face 2.
        /// </summary>
        double OffsetFace2 { get; }
    }
}
