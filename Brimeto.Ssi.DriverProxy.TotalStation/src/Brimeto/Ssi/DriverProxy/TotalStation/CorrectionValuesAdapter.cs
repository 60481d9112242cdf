/*
 * Answers which correction values a connected instrument supports and fetches them as DriverCommon
 * error objects. Each public call first checks that the sensor is connected. It then maps the
 * requested generic interface type onto a CorrectionValueTypeProxy value and queries the
 * correction-values proxy. GetError wraps each result in the matching adapter, which reads the
 * values from the proxy when it is constructed.
 */
using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Corrections;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Corrections;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Corrections;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class CorrectionValuesAdapter : SsiCorrectionValuesBase {
        private readonly ProxySensor sensor;
        private readonly ISsiCorrectionValuesProxy correctionValues;

        public CorrectionValuesAdapter(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy) {
            sensor = proxySensor;
            // The connection is checked before the correction-values proxy is obtained, so a
            // disconnected sensor throws and no adapter is created.
            if (sensor.ConnectionState != ConnectionState.Connected) {
                throw new NotConnectedException();
            }
            correctionValues = ISsiCorrectionValuesProxy.getSsiCorrectionValues(interfaceProxy);
        }

        /// <summary>
        /// Type matching uses exact typeof equality, so only the five listed interfaces are
        /// recognised; a derived interface or a concrete class returns false without querying the
        /// proxy.
        /// </summary>
        public override bool IsSupported<TInstrumentError>() {
            if (sensor.ConnectionState != ConnectionState.Connected) {
                throw new NotConnectedException();
            }
            if (typeof(TInstrumentError) == typeof(IOpticalCollimationError)) {
                return correctionValues.isSupported(CorrectionValueTypeProxy.OpticalCollimation);
            }
            if (typeof(TInstrumentError) == typeof(ITrackerCollimationError)) {
                return correctionValues.isSupported(CorrectionValueTypeProxy.TrackerCollimation);
            }
            if (typeof(TInstrumentError) == typeof(IGreenHighPowerLaserCollimationError)) {
                return correctionValues.isSupported(CorrectionValueTypeProxy.GreenLaserCollimation);
            }
            if (typeof(TInstrumentError) == typeof(ITrunnionAxisError)) {
                return correctionValues.isSupported(CorrectionValueTypeProxy.TrunnionAxisError);
            }
            // Short-circuits: for any unrecognised type the proxy is never asked and the result is
            // false.
            return (typeof(TInstrumentError) == typeof(ITiltOffset)) && (correctionValues.isSupported(CorrectionValueTypeProxy.TiltOffset));
        }

        /// <summary>
        /// Uses the same five type mappings as IsSupported, but an unrecognised type throws
        /// NotSupportedException instead of returning false. For example,
        /// GetError&lt;ITrunnionAxisError&gt;() requests TrunnionAxisError; if the proxy returns
        /// null the caller gets null, otherwise it gets a TrunnionAxisErrorAdapter.
        /// </summary>
        public override TInstrumentError GetError<TInstrumentError>() {
            // Checked on every call, since the connection can drop after construction.
            if (sensor.ConnectionState != ConnectionState.Connected) {
                throw new NotConnectedException();
            }
            if (typeof(TInstrumentError) == typeof(IOpticalCollimationError)) {
                IInstrumentErrorProxy opticalError = correctionValues.getError(CorrectionValueTypeProxy.OpticalCollimation);
                // The cast goes through object because the adapter cannot be converted to a type
                // parameter directly; it succeeds at runtime only if the adapter implements the
                // requested interface.
                return opticalError == null ? default(TInstrumentError) : (TInstrumentError)(object)new OpticalCollimationErrorAdapter(opticalError);
            }
            if (typeof(TInstrumentError) == typeof(ITrackerCollimationError)) {
                IInstrumentErrorProxy trackerError = correctionValues.getError(CorrectionValueTypeProxy.TrackerCollimation);
                return trackerError == null ? default(TInstrumentError) : (TInstrumentError)(object)new TrackerCollimationErrorAdapter(trackerError);
            }
            if (typeof(TInstrumentError) == typeof(IGreenHighPowerLaserCollimationError)) {
                IInstrumentErrorProxy greenLaserError = correctionValues.getError(CorrectionValueTypeProxy.GreenLaserCollimation);
                return greenLaserError == null ? default(TInstrumentError) : (TInstrumentError)(object)new GreenHighPowerLaserCollimationErrorAdapter(greenLaserError);
            }
            if (typeof(TInstrumentError) == typeof(ITrunnionAxisError)) {
                IInstrumentErrorProxy trunnionError = correctionValues.getError(CorrectionValueTypeProxy.TrunnionAxisError);
                return trunnionError == null ? default(TInstrumentError) : (TInstrumentError)(object)new TrunnionAxisErrorAdapter(trunnionError);
            }
            if (typeof(TInstrumentError) == typeof(ITiltOffset)) {
                IInstrumentErrorProxy tiltOffset = correctionValues.getError(CorrectionValueTypeProxy.TiltOffset);
                return tiltOffset == null ? default(TInstrumentError) : (TInstrumentError)(object)new TiltOffsetAdapter(tiltOffset);
            }
            throw new NotSupportedException();
        }
    }
}
