using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Vision.Wrapper;


using Brimeto.Ssi.Interfaces.Vision.Property;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Describes essential camera specifications.
    /// </summary>
    internal class IntrinsicLensProperty : ImagingPropertyBase, IImagePropertyIntrinsic
    {
        /// <summary>
        /// Width, height, principal distance and principal point are all read from this wrapper,
        /// not from the proxy directly.
        /// </summary>
        private readonly IntrinsicProperty _intrinsicProperty;

        /// <summary>
        /// The contract property is read from the proxy once, here; later changes reach callers
        /// only through UpdateFromProxy.
        /// </summary>
        public IntrinsicLensProperty(IImagePropertyIntrinsicProxy proxy) : base(proxy)
        {
            _intrinsicProperty = new IntrinsicProperty(IImagePropertyIntrinsicProxy.getContractProperty(proxy));
        }

        /// <summary>
        /// The width of the original camera lens. The full horizontal resolution of the camera, uncropped
        /// and unscaled.
        /// </summary>
        public int WidthInPixel => _intrinsicProperty.WidthInPixel;

        /// <summary>
        /// The height of the original camera lens. The full vertical resolution of the camera, uncropped
        /// and unscaled.
        /// </summary>
        public int HeightInPixel => _intrinsicProperty.HeightInPixel;

        /// <summary>
        /// Focal distance of the camera in pixel.
        /// </summary>
        public double PrincipalDistanceInPixel => _intrinsicProperty.PrincipalDistanceInPixel;

        /// <summary>
        /// Principal column in pixels. This parameter represents the offset from the sensor column
        /// to the center of the lens in pixels.
        /// </summary>
        public double PrincipalPointColumnInPixel => _intrinsicProperty.PrincipalPointColumnInPixel;

        /// <summary>
        /// Principal row in pixels. This parameter represents the offset from the sensor row
        /// to the center of the lens in pixels.
        /// </summary>
        public double PrincipalPointRowInPixel => _intrinsicProperty.PrincipalPointRowInPixel;

        /// <summary>
        /// Refreshes the base first and then the wrapper, so both halves of the property are
        /// updated in one call.
        /// </summary>
        public override void UpdateFromProxy()
        {
            base.UpdateFromProxy();
            // Without this step the getters would keep returning the values read when the object
            // was built.
            _intrinsicProperty.UpdateFromProxy();
        }
    }
}
