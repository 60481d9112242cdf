using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Camera image property orientation.
    /// </summary>
    internal class OrientationImageProperty : ImagingPropertyBase, ICameraImagePropertyOrientation
    {
        /// <summary>
        ///     Construct OrientationImageProperty. 
        /// </summary>
        /// <param name="proxy"></param>
        public OrientationImageProperty(IImagingPropertyProxy proxy) : base(proxy) { }

        /// <inheritdoc />
        public override ImagingPropertyType ImagingPropertyType { get { return ImagingPropertyType.Orientation; } }

        /// <inheritdoc />
        public string Orientation { get { return IImagingPropertyProxy.getCameraImagePropertyOrientation(ProxyObject).getOrientation(); } }
    }
}
