/*
 * Wraps an instrument-error proxy as a trunnion axis error, converting it to the trunnion-axis
 * proxy and passing its single angle to the base constructor.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class TrunnionAxisErrorAdapter : TrunnionAxisError {
        /// <summary>
        /// Unlike the collimation adapters, this reads only one angle.
        /// </summary>
        public TrunnionAxisErrorAdapter(IInstrumentErrorProxy proxyObject) : base(GetProxy(proxyObject).getAngle()) { }

        private static ITrunnionAxisErrorProxy GetProxy(IInstrumentErrorProxy proxyObject) {
            return ITrunnionAxisErrorProxy.getTrunnionAxisError(proxyObject);
        }
    }
}
