namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines members for a capture.
    /// </summary>
    public interface ICapture
    {
        /// <summary>
        /// Returns the type of the capture.
        /// </summary>
        CaptureType CaptureType { get; }
    }
}
