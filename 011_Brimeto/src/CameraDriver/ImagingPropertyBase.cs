using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace CameraDriver
{
    /// <inheritdoc />
	internal abstract class ImagingPropertyBase : IImagingProperty, IProxyObjectHolder<IImagingPropertyProxy>
    {
		/// <summary>
		/// Imaging Property Type Mapping Table
		/// </summary>
		internal class ImagingPropertyTypeMap : MappingTable<ImagingPropertyTypeMap, ImagingPropertyType, ImagingPropertyTypeProxy>{}

        /// <summary>
        /// The proxy is stored once and never replaced, because the setter is private and only the
        /// constructor sets it.
        /// </summary>
        protected ImagingPropertyBase(IImagingPropertyProxy proxy)
        {
            ProxyObject = proxy;
        }

        public IImagingPropertyProxy ProxyObject { get; private set; }

        /// <inheritdoc />
        public virtual ImagingPropertyType ImagingPropertyType
        {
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
