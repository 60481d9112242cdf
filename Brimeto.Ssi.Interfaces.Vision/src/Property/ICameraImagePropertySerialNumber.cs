namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Serial number property of a captured image.
    /// </summary>
    public interface ICameraImagePropertySerialNumber : IImagingProperty
    {
        /// <summary>
        /// Returns the serial number.
        /// </summary>
        string SerialNumber { get; }
    }
}
