/*
 * Turns an instrument-error proxy into a collimation error value by converting it to the
 * collimation proxy and reading its two angles once.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class CollimationErrorAdapter : CollimationErrorBase {
        /// <summary>
        /// The arguments are positional, horizontal then vertical, so swapping the two calls would
        /// swap the values stored in the base.
        /// </summary>
        public CollimationErrorAdapter(IInstrumentErrorProxy proxyObject) : base(GetProxy(proxyObject).getHorizontalAngle(), GetProxy(proxyObject).getVerticalAngle()) { }

        private static ICollimationErrorProxy GetProxy(IInstrumentErrorProxy proxyObject) {
            return ICollimationErrorProxy.getICollimationError(proxyObject);
        }
    }
}
