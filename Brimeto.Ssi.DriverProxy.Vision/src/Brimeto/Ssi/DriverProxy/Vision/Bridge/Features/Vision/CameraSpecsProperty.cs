/*
 * Exposes camera specification data from a specs proxy as an IImagePropertyCameraSpecs. The pixel
 * size is delegated to a CameraProperty built from the proxy's contract property, and that wrapper
 * is refreshed whenever this property is refreshed.
 */
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
	/// <summary>
	/// Image property camera specifications. Reports static, camera related information.
	/// </summary>
	internal class CameraSpecsProperty : ImagingPropertyBase, IImagePropertyCameraSpecs
	{
		/// <summary>
		///     Construct CameraSpecsProperty. 
		/// </summary>
		/// <param name="proxy"></param>
		public CameraSpecsProperty(IImagePropertyCameraSpecsProxy proxy) : base(proxy)
		{
            _cameraProperty = new CameraProperty(IImagePropertyCameraSpecsProxy.getContractProperty(proxy));
        }

        #region Contracts

        private readonly CameraProperty _cameraProperty;

        public double PixelSize => _cameraProperty.PixelSize;

        public override void UpdateFromProxy()
        {
            base.UpdateFromProxy();
            // Refreshes the wrapped camera property after the base, so one refresh call covers
            // both this property and the CameraProperty that PixelSize reads from.
            _cameraProperty.UpdateFromProxy();
        }

        #endregion
    }
}
