/*
 * Wraps an instrument-error proxy as a tracker collimation error by converting it to the tracker
 * collimation proxy and passing its horizontal and vertical angles to the base.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class TrackerCollimationErrorAdapter : TrackerCollimationError {
        /// <summary>
        /// Angles are read once here, and the adapter keeps no reference to the proxy.
        /// </summary>
        public TrackerCollimationErrorAdapter(IInstrumentErrorProxy proxyObject) : base(GetProxy(proxyObject).getHorizontalAngle(), GetProxy(proxyObject).getVerticalAngle()) { }

        private static ITrackerCollimationErrorProxy GetProxy(IInstrumentErrorProxy proxyObject) {
            return ITrackerCollimationErrorProxy.getTrackerCollimationError(proxyObject);
        }
    }
}
