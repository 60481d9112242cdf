namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Optical zoom step property of a captured image.
    /// </summary>
    public interface IImagePropertyOpticalZoomStep : IImagingProperty
    {
        /// <summary>
        /// Returns the optical zoom step.
        /// </summary>
        int ZoomStep { get; }
    }
}
