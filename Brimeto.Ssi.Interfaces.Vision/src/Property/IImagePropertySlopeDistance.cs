namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Slope distance property of a captured image.
    /// </summary>
    public interface IImagePropertySlopeDistance : IImagingProperty
    {
        /// <summary>
        /// Returns the slope distance.
        /// </summary>
        double SlopeDistance { get; }
    }
}
