using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Describes the spatial relationship between a camera and the standard outer tribrach of a total station.
    /// </summary>
    internal class CameraRelativeToTelescopeProperty : ImagingPropertyBase, IImagePropertyExtrinsicCameraRelativeToTelescope
    {
        /// <summary>
        /// All getters below read through this wrapper rather than the proxy, so the values it
        /// holds are what callers see.
        /// </summary>
        private readonly ExtrinsicCameraRelativeToTelescopeProperty _exProperty;

        /// <summary>
        /// The proxy is passed to the base and also used once here to build the wrapper; the
        /// contract property is taken at construction only.
        /// </summary>
        public CameraRelativeToTelescopeProperty(IImagePropertyExtrinsicCameraRelativeToTelescopeProxy proxy) : base(proxy)
        {
            // This class does not override UpdateFromProxy, so only the base refresh runs and this
            // wrapper is never asked to refresh itself.
            _exProperty = new ExtrinsicCameraRelativeToTelescopeProperty(IImagePropertyExtrinsicCameraRelativeToTelescopeProxy.getContractProperty(proxy));
        }

        /// <summary>
        /// Gets the X-position of the camera relative to the theodolite origin.
        /// </summary>
        /// <remarks>
        /// Distance between the camera lens and the center of the instrument in the horizontal sense. This assumes the 
        /// instrument is pointing at 90 degrees hz and 90 degrees v (towards the horizon).
        /// </remarks>
        public double CameraPositionX => _exProperty.CameraPositionX;

        /// <summary>
        /// Gets the Y-position of the camera relative to the theodolite origin.
        /// </summary>
        /// <remarks>
        /// Distance between the camera lens and the center of the instrument in the vertical sense. This assumes the 
        /// instrument is pointing at 90 degrees hz and 90 degrees v (towards the horizon).
        /// </remarks>
        public double CameraPositionY => _exProperty.CameraPositionY;

        /// <summary>
        /// Gets the Z-position of the camera relative to the theodolite origin.
        /// </summary>
        /// <remarks>
        /// Distance between the camera lens and the center of the instrument in the vertical sense. This assumes the 
        /// instrument is pointing at 90 degrees hz and 90 degrees v (towards the horizon).
        /// </remarks>
        public double CameraPositionZ => _exProperty.CameraPositionZ;

        /// <summary>
        /// Gets the rotation of the camera around the local x-axis.
        /// </summary>
        public double CameraRotationX => _exProperty.CameraRotationX;

        /// <summary>
        /// Gets the rotation of the camera around the local y-axis.
        /// </summary>
        public double CameraRotationY => _exProperty.CameraRotationY;

        /// <summary>
        /// Gets the rotation of the camera around the local z-axis.
        /// </summary>
        public double CameraRotationZ => _exProperty.CameraRotationZ;

        /// <summary>
        /// Gets the horizontal offset of the camera tracker view.
        /// </summary>
        /// <remarks>
        /// This value is typically hardware defined and therefore not calibratable.
        /// </remarks>
        public double HorizontalTrackerOffset => _exProperty.HorizontalTrackerOffset;

        /// <summary>
        /// Gets the vertical offset of the camera tracker view.
        /// </summary>
        /// <remarks>
        /// This value is typically hardware defined and therefore not calibratable.
        /// </remarks>
        public double VerticalTrackerOffset => _exProperty.VerticalTrackerOffset;
    }
}
