namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Camera id property of a captured image.
    /// </summary>
    public interface ICameraImagePropertyCameraId : IImagingProperty
    {
        /// <summary>
        /// Returns the id of the camera.
        /// </summary>
        int ID { get; }
    }
}
