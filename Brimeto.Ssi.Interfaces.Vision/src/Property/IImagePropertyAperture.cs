namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Aperture property of a captured image.
    /// </summary>
    public interface IImagePropertyAperture : IImagingProperty
    {
        /// <summary>
        /// Returns the focal number.
        /// </summary>
        double FocalNumber { get; }
    }
}
