/*
 * Wraps an instrument-error proxy as a tilt offset, converting it to the tilt-offset proxy and
 * passing its trunnion and sighting values to the base constructor.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Corrections;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class TiltOffsetAdapter : TiltOffset {
        /// <summary>
        /// Both values are read once at construction.
        /// </summary>
        public TiltOffsetAdapter(IInstrumentErrorProxy proxyObject) : base(GetProxy(proxyObject).getTrunnion(), GetProxy(proxyObject).getSighting()) { }

        private static ITiltOffsetProxy GetProxy(IInstrumentErrorProxy proxyObject) {
            return ITiltOffsetProxy.getTiltOffset(proxyObject);
        }
    }
}
