namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Exposure compensation property of a captured image.
    /// </summary>
    public interface IImagePropertyExposureCompensation : IImagingProperty
    {
        /// <summary>
        /// Returns the exposure value.
        /// </summary>
        double ExposureValue { get; }
    }
}
