using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Thin wrapper over the driver proxy: the overlap value lives in the driver, not here, so
    /// every read and write of Overlap goes through the proxy.
    /// </summary>
    class PanoramaOverlapCaptureParameter : ICaptureParameterPanoramaOverlap, IProxyObjectHolder<ICaptureParameterProxy>
    {
        private readonly int _maxim;
        private readonly int _minim;
        private readonly ICaptureParameterProxy _proxyObject;

        /// <summary>
        /// Initializes a new instance 
        /// </summary>
        /// <param name="proxyObject">Driver proxy object.</param>
        public PanoramaOverlapCaptureParameter(ICaptureParameterProxy proxyObject)
        {          
            _proxyObject = proxyObject;            
            // The bounds are fixed here and never asked of the driver, so they stay 0 and 100
            // whatever the driver accepts; Overlap's setter does not check them.
            _minim = 0;
            _maxim = 100;

        }

        /// <summary>
        /// Gets the type of this parameter.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.PanoramaOverlap;

        /// <summary>
        /// Gets or sets the overlap: 0% to 100%
        /// </summary>
        /// <value>The overlap percentage.</value>
        public int Overlap { get { return ICaptureParameterProxy.getCaptureParameterPanoramaOverlap(ProxyObject).getOverlap(); } set { ICaptureParameterProxy.getCaptureParameterPanoramaOverlap(ProxyObject).setOverlap(value); } }

        /// <summary>
        /// The maximum overlap.
        /// </summary>
        /// <value>The maximum overlap.</value>
        public int OverlapMaximum => _maxim;

        /// <summary>
        /// The minimum overlap.
        /// </summary>
        /// <value>The minimum overlap.</value>
        public int OverlapMinimum => _minim;

        /// <summary>
        /// Driver proxy object.
        /// </summary>
        public ICaptureParameterProxy ProxyObject => _proxyObject;

        /// <summary>
        /// Updates this instance data from the proxy object.
        /// </summary>
        public void UpdateFromProxy()
        { }
    }
}
