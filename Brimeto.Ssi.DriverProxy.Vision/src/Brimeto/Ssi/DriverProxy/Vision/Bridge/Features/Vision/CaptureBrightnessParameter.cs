using System;

using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// This utility class holds information about all parameters related with brightness of the image.
    /// </summary>
    internal class CaptureBrightnessParameter : ICaptureParameterBrightness, IProxyObjectHolder<ICaptureParameterProxy>
    {
        /// <summary>
        /// Every member asks this proxy for its brightness object on each access, so no value is
        /// cached here.
        /// </summary>
        private readonly ICaptureParameterProxy _proxyCaptureParameter;
        /// <summary>
        /// The proxy is stored as given; nothing here checks it for null, so a null proxy fails
        /// only on the first getter or setter call.
        /// </summary>
        public CaptureBrightnessParameter(ICaptureParameterProxy proxy)
        {
            _proxyCaptureParameter = proxy;
        }

        /// <summary>
        /// A fixed type that does not depend on the proxy.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.CaptureParameterBrightness;

        /// <summary>
        /// Get the minimum possible brightness
        /// <remarks>
        /// brightness is a non zero positive integer value defining the unit brightness on the device. A low value means low gain which gives poor brightness range.Higher values provide better brightness,but decrease the frame rate. The maximum value lets the device control the exposure halways.A fixed brightness is possible
        /// </remarks>
        /// </summary>
        public int MinBrightness => ICaptureParameterProxy.getCaptureParameterBrightness(_proxyCaptureParameter).getMinBrightness();

        /// <summary>
        /// Get the maximum possible brightness
        /// <remarks>
        /// brightness is a non zero positive integer value defining the unit brightness on the device. A low value means low gain which gives poor brightness range.Higher values provide better brightness,but decrease the frame rate. The maximum value lets the device control the exposure halways.A fixed brightness is possible
        /// </remarks>
        /// </summary>
        public int MaxBrightness => ICaptureParameterProxy.getCaptureParameterBrightness(_proxyCaptureParameter).getMaxBrightness();

        /// <summary>
        /// Reads and writes go straight to the proxy; the range from MinBrightness to MaxBrightness
        /// is not enforced here.
        /// </summary>
        public int Brightness
        {
            get { return ICaptureParameterProxy.getCaptureParameterBrightness(_proxyCaptureParameter).getBrightness(); }
            // The value is passed on unchanged; any clamping or rejection is left to the proxy.
            set { ICaptureParameterProxy.getCaptureParameterBrightness(_proxyCaptureParameter).setBrightness(value); }
        }

        /// <summary>
        /// Exposes the same proxy that was passed to the constructor.
        /// </summary>
        public ICaptureParameterProxy ProxyObject=>_proxyCaptureParameter;
    
        /// <summary>
        /// Empty because this class holds no cached state; every getter already reads from the
        /// proxy.
        /// </summary>
        public void UpdateFromProxy()
        {
          
        }
    }
}
