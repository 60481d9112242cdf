using System;

using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Vision.Wrapper;


using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;
using Brimeto.Contracts.SpatialImaging;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Describes lens distortion properties used to calibrate pixel coordinates.
    /// </summary>
    internal class DistortionProperty : ImagingPropertyBase, IImagePropertyIntrinsicDistortion
    {
        /// <summary>
        /// Lens type, magnification and all distortion coefficients come from this wrapper.
        /// </summary>
        private readonly IntrinsicDistortionProperty _intrinsicProperty;
        /// <summary>
        /// The contract property is taken from the proxy once; the wrapper built from it stays for
        /// the object's lifetime.
        /// </summary>
        public DistortionProperty(IImagePropertyIntrinsicDistortionProxy proxy) : base(proxy)
        {
            _intrinsicProperty = new IntrinsicDistortionProperty(IImagePropertyIntrinsicDistortionProxy.getContractProperty(proxy));
        }

        /// <summary>
        /// Type of the lens used on the camera
        /// </summary>
        public LensType Lens => _intrinsicProperty.Lens;

        /// <summary>
        /// The angular magnification of the lens. 
        /// </summary>
        /// <remarks>
        /// Angular magnification = the actual size of an image / the size of that same image when viewed through an optical system.
        /// </remarks>
        public double AngularMagnification => _intrinsicProperty.AngularMagnification;

        /// <summary>
        /// Symmetric radial distortion used to correct the row-axis
        /// </summary>
        public double Symmetric2 => _intrinsicProperty.Symmetric2;

        /// <summary>
        /// Symmetric radial distortion used to correct the row-axis
        /// </summary>
        public double Symmetric4 => _intrinsicProperty.Symmetric4;

        /// <summary>
        /// Symmetric radial distortion used to correct the row-axis
        /// </summary>
        public double Symmetric6 => _intrinsicProperty.Symmetric6;

        /// <summary>
        /// Symmetric radial distortion used to correct the row-axis
        /// </summary>
        public double Symmetric8 => _intrinsicProperty.Symmetric8;

        /// <summary>
        /// Asymmetric (tangential) distortion used to correct the row-axis effect of an image.
        /// </summary>
        public double AsymmetricRow => _intrinsicProperty.AsymmetricRow;

        /// <summary>
        /// Asymmetric (tangential) distortion used to correct the column-axis effect of an image.
        /// </summary>
        public double AsymmetricCol => _intrinsicProperty.AsymmetricCol;

        /// <summary>
        /// Runs the base refresh first, then refreshes the wrapper behind every getter in this
        /// class.
        /// </summary>
        public override void UpdateFromProxy()
        {
            base.UpdateFromProxy();
            // If this call is removed, the coefficients stay at the values read at construction,
            // while the base is still refreshed.
            _intrinsicProperty.UpdateFromProxy();
        }
    }
}
