/*
 * Reports and sets whether a total station's tilt compensator is enabled by forwarding reads and
 * writes to a native compensator proxy. The proxy is fetched once, at construction, from the
 * interface proxy. Every member first checks that the owning sensor is connected and throws
 * NotConnectedException otherwise, so an instance can only be created while connected.
 */
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon.Interfaces.Tilt;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Tilt compensator of a total station, backed by the native compensator proxy.
    /// </summary>
    internal class TiltCompensator : SsiTiltCompensatorBase
    {
        private readonly TotalStationSensor mSensor;
        private readonly ISsiTiltCompensatorProxy mCompensatorProxy;
        /// <summary>
        /// Held by the enable and disable calls so that each connection check and the native write
        /// after it run one call at a time.
        /// </summary>
        private readonly object mLock = new object();

        public TiltCompensator(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            mSensor = proxySensor;
            if (mSensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            // The proxy is fetched only after the connection check passes, so a disconnected
            // sensor throws before any native lookup.
            mCompensatorProxy = ISsiTiltCompensatorProxy.getSsiTiltCompensator(interfaceProxy);
        }

        public override bool IsCompensatorEnabled
        {
            get
            {
                if (mSensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                return mCompensatorProxy.getEnabled();
            }
        }

        public override void EnableCompensator()
        {
            lock (mLock)
            {
                if (mSensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                mCompensatorProxy.setEnabled(true);
            }
        }

        public override void DisableCompensator()
        {
            lock (mLock)
            {
                if (mSensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                mCompensatorProxy.setEnabled(false);
            }
        }
    }
}
