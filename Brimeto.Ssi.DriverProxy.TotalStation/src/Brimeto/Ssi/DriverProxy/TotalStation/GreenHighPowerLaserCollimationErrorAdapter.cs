/*
 * Wraps an instrument-error proxy as a green high-power laser collimation error, converting it to
 * the matching proxy type and copying its horizontal and vertical angles into the base class at
 * construction.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class GreenHighPowerLaserCollimationErrorAdapter : GreenHighPowerLaserCollimationError {
        public GreenHighPowerLaserCollimationErrorAdapter(IInstrumentErrorProxy proxyObject) : base(GetProxy(proxyObject).getHorizontalAngle(), GetProxy(proxyObject).getVerticalAngle()) { }

        /// <summary>
        /// Called once for each angle read in the constructor.
        /// </summary>
        private static IGreenHighPowerLaserCollimationErrorProxy GetProxy(IInstrumentErrorProxy proxyObject) {
            return IGreenHighPowerLaserCollimationErrorProxy.getGreenHighPowerLaserCollimationError(proxyObject);
        }
    }
}
