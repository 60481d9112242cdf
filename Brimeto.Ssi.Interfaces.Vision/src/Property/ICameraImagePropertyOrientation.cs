namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Orientation property of a captured image.
    /// </summary>
    public interface ICameraImagePropertyOrientation : IImagingProperty
    {
        /// <summary>
        /// Returns the orientation.
        /// </summary>
        string Orientation { get; }
    }
}
