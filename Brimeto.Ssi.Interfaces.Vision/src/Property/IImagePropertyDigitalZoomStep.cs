namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Digital zoom step property of a captured image.
    /// </summary>
    public interface IImagePropertyDigitalZoomStep : IImagingProperty
    {
        /// <summary>
        /// Returns the digital zoom step.
        /// </summary>
        int ZoomStep { get; }
    }
}
