using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Holds no sharpness state of its own; every member asks the driver proxy, so values always
    /// reflect the driver at the moment of the call.
    /// </summary>
    class SharpnessCaptureParameter : ICaptureParameterSharpness, IProxyObjectHolder<ICaptureParameterProxy>
    {
        private readonly ICaptureParameterProxy _proxyObject;

        /// <summary>
        /// Creates a new instance of this parameter.
        /// </summary>
        public SharpnessCaptureParameter(ICaptureParameterProxy proxy)
        {
            // The proxy is stored as given and never replaced; a null proxy fails only on first
            // property access, not here.
            _proxyObject = proxy;
        }

        /// <summary>
        /// Gets the type of this parameter.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.Sharpness;

        /// <summary>
        /// Gets the maximum camera sharpening value.
        /// </summary>
        public int MaxSharpnessValue => ICaptureParameterProxy.getCaptureParameterSharpness(ProxyObject).getMaxSharpnessValue();

        /// <summary>
        /// Gets or sets the camera sharpening value.
        /// </summary>
        public int SharpnessModifier { get { return ICaptureParameterProxy.getCaptureParameterSharpness(ProxyObject).getSharpnessModifier(); } set { ICaptureParameterProxy.getCaptureParameterSharpness(ProxyObject).setSharpnessModifier(value); } }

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
