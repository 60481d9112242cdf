/*
 * Wraps a native imaging property proxy behind the public IImagingProperty interface. The nested
 * mapping table pairs each public ImagingPropertyType with its proxy constant, and the
 * ImagingPropertyType getter uses it to translate the kind the proxy reports. Subclasses supply
 * the proxy through the constructor and can override both the type getter and the empty
 * UpdateFromProxy hook.
 */
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <inheritdoc />
	internal abstract class ImagingPropertyBase : IImagingProperty, IProxyObjectHolder<IImagingPropertyProxy>
    {
		/// <summary>
		/// Imaging Property Type Mapping Table
		/// </summary>
		internal class ImagingPropertyTypeMap : MappingTable<ImagingPropertyTypeMap, ImagingPropertyType, ImagingPropertyTypeProxy>
        {
            /// <summary>
            /// Each Add below registers one public value with its proxy counterpart; the getter
            /// translates proxy values through these pairs, so a proxy type missing here has no
            /// mapping.
            /// </summary>
            protected override void Fill()
            {
                Add(ImagingPropertyType.SerialNumber, ImagingPropertyTypeProxy.IPT_SerialNumber);
                Add(ImagingPropertyType.CameraID, ImagingPropertyTypeProxy.IPT_CameraID);
                Add(ImagingPropertyType.Orientation, ImagingPropertyTypeProxy.IPT_Orientation);
                Add(ImagingPropertyType.CalibrationDate, ImagingPropertyTypeProxy.IPT_CalibrationDate);
                Add(ImagingPropertyType.Calibration, ImagingPropertyTypeProxy.IPT_Calibration);
                Add(ImagingPropertyType.Lens, ImagingPropertyTypeProxy.IPT_Lens);
                Add(ImagingPropertyType.JpegSettings, ImagingPropertyTypeProxy.IPT_JpegSettings);
                Add(ImagingPropertyType.Aperture, ImagingPropertyTypeProxy.IPT_Aperture);
                Add(ImagingPropertyType.Exposure, ImagingPropertyTypeProxy.IPT_Exposure);
                Add(ImagingPropertyType.Flip, ImagingPropertyTypeProxy.IPT_Flip);
                Add(ImagingPropertyType.WhiteBalance, ImagingPropertyTypeProxy.IPT_WhiteBalance);
                Add(ImagingPropertyType.ExposureCompensation, ImagingPropertyTypeProxy.IPT_ExposureCompensation);
                Add(ImagingPropertyType.Intrinsic, ImagingPropertyTypeProxy.IPT_Intrinsic);
                Add(ImagingPropertyType.Distortion, ImagingPropertyTypeProxy.IPT_Distortion);
                Add(ImagingPropertyType.IntrinsicImage, ImagingPropertyTypeProxy.IPT_IntrinsicImage);
                Add(ImagingPropertyType.CameraSpecs, ImagingPropertyTypeProxy.IPT_CameraSpecs);
                Add(ImagingPropertyType.CameraRelativeToTelescope, ImagingPropertyTypeProxy.IPT_CameraRelativeToTelescope);
                Add(ImagingPropertyType.TelescopeRelativeToInstrument, ImagingPropertyTypeProxy.IPT_TelescopeRelativeToInstrument);
                Add(ImagingPropertyType.EdmRelativeToTelescope, ImagingPropertyTypeProxy.IPT_EdmRelativeToTelescope);
                Add(ImagingPropertyType.SlopeDistance, ImagingPropertyTypeProxy.IPT_SlopeDistance);
                Add(ImagingPropertyType.DigitalZoomStep, ImagingPropertyTypeProxy.IPT_DigitalZoomStep);
                // Twenty-two pairs in all, one per line, each joining a public value to the proxy
                // constant of the same name with the IPT_ prefix.
                Add(ImagingPropertyType.OpticalZoomStep, ImagingPropertyTypeProxy.IPT_OpticalZoomStep);
            }
        }

        /// <summary>
        /// The proxy is stored once and never replaced, because the setter is private and only the
        /// constructor sets it.
        /// </summary>
        protected ImagingPropertyBase(IImagingPropertyProxy proxy)
        {
            // The proxy is not checked for null here; the ImagingPropertyType getter is the first
            // place in this class that calls into it.
            ProxyObject = proxy;
        }

        /// <summary>
        /// Implements IProxyObjectHolder, exposing the wrapped native proxy to code outside this
        /// class.
        /// </summary>
        public IImagingPropertyProxy ProxyObject { get; private set; }

        /// <inheritdoc />
        public virtual ImagingPropertyType ImagingPropertyType
        {
            // For example, a proxy reporting IPT_Lens maps back to ImagingPropertyType.Lens
            // through the pair registered in Fill.
            get
            {
                // This asks the proxy for the type on every access. Subclasses with a known kind
                // override it to return a constant.
                return MappingTable<ImagingPropertyTypeMap, ImagingPropertyType, ImagingPropertyTypeProxy>.Map.MapValueToKey(ProxyObject.getImagingPropertyType());
            }
        }

        /// <inheritdoc />
        public virtual void UpdateFromProxy()
        {
        }
    }
}
