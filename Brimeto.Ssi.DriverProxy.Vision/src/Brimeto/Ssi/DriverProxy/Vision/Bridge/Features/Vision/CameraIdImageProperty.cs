using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Camera image property camera ID. Reports the camera ID of the active camera.
    /// </summary>
    internal class CameraIdImageProperty : ImagingPropertyBase, ICameraImagePropertyCameraId
    {
        /// <summary>
        ///     Construct CameraIdImageProperty. 
        /// </summary>
        /// <param name="proxy"></param>
        public CameraIdImageProperty(IImagingPropertyProxy proxy) : base(proxy) { }

        /// <summary>
        /// This reports a fixed CameraID and does not read from the proxy the way
        /// ImagingPropertyType in the base does.
        /// </summary>
        public ImagingPropertyType PropertyKind { get { return ImagingPropertyType.CameraID; } }

        /// <inheritdoc />
        public int ID { get { return IImagingPropertyProxy.getCameraImagePropertyCameraId(ProxyObject).getID(); } }
    }
}
