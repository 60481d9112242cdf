/*
 * Reads and writes the instrument's horizontal angle offset through a native proxy obtained from
 * the interface proxy at construction. Before every call it checks the sensor's connection state
 * and throws NotConnectedException unless it is Connected. Nothing is cached here, so each get or
 * set goes straight to the proxy.
 */
using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Connection = Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class HorizontalAngleAdjustmentAdapter : SsiHorizontalAngleAdjustmentBase
	{
		private readonly ProxySensor proxySensor;

		private readonly ISsiHorizontalAngleAdjustmentProxy horizontalAngleAdjustmentProxy;

		public HorizontalAngleAdjustmentAdapter(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy)
		{
			this.proxySensor = proxySensor;
			// Unlike the face adapter, construction does not check the connection, so this adapter
			// can be created while disconnected.
			horizontalAngleAdjustmentProxy = ISsiHorizontalAngleAdjustmentProxy.getSsiHorizontalAngleAdjustment(interfaceProxy);
		}

		public override double GetHorizontalAngleOffset()
		{
			// Any state other than Connected fails, including states in which a connection is
			// still being set up.
			if (proxySensor.ConnectionState != Connection.ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}

			// Returns the proxy's value unchanged, with no conversion.
			return horizontalAngleAdjustmentProxy.getHorizontalAngleOffset();
		}

		public override void SetHorizontalAngleOffset(double horizontalAngleOffset)
		{
			if (proxySensor.ConnectionState != Connection.ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}

			// The offset is passed to the proxy as given, without range checks.
			horizontalAngleAdjustmentProxy.setHorizontalAngleOffset(horizontalAngleOffset);
		}
	}
}
