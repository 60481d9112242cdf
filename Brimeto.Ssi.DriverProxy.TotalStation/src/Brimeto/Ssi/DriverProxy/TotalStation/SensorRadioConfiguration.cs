/*
 * Adapts the native radio configuration service to SsiRadioConfigurationTSBase. Each public call
 * first requires a connected sensor, then translates RadioMode values to and from their proxy
 * counterparts through RadioModeMap. Configurations handed out by CreateRadioConfiguration and
 * GetRadioConfiguration are ProxyRadioConfiguration wrappers. SetRadioConfiguration accepts only
 * such wrappers and unwraps them to pass the underlying proxy object back to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.RadioConfigurationTS;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class SensorRadioConfiguration : SsiRadioConfigurationTSBase
    {
        private readonly TotalStationSensor sensor;
        private readonly ISsiRadioConfigurationTSProxy radioConfigurationProxy;
        private IRadioConfigurationTS currentRadioConfiguration;

        public SensorRadioConfiguration(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            sensor = proxySensor;

            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            this.radioConfigurationProxy = ISsiRadioConfigurationTSProxy.getSsiRadioConfiguration(interfaceProxy);
        }

        #region SsiRadioConfigurationTS
        public override IEnumerable<RadioMode> ListSupportedRadioModes()
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            RadioModeVector radioModeProxies = this.radioConfigurationProxy.listSupportedRadioModes();
            // Select is deferred, so each proxy mode is mapped only as the caller enumerates,
            // after the connection check has already passed.
            return radioModeProxies.Select(supportedRadioMode => MappingTable<RadioModeMap, RadioMode, RadioModeProxy>.Map.MapValueToKey(supportedRadioMode));           
        }

        public override IRadioConfigurationTS CreateRadioConfiguration(RadioMode mode)
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            // The requested mode is mapped for the proxy call and also passed unchanged to the
            // wrapper, which reads its limits and initial values from the new proxy.
            return new ProxyRadioConfiguration(this.radioConfigurationProxy.createRadioConfiguration(MappingTable<RadioModeMap, RadioMode, RadioModeProxy>.Map.MapKeyToValue(mode)), mode);
        }

        public override IRadioConfigurationTS GetRadioConfiguration()
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            IRadioConfigurationTSProxy proxyInstance = this.radioConfigurationProxy.getRadioConfiguration();
            // The wrapper's mode comes from the proxy's own radio mode, mapped back to RadioMode,
            // rather than from the caller.
            return new ProxyRadioConfiguration(proxyInstance, MappingTable<RadioModeMap, RadioMode, RadioModeProxy>.Map.MapValueToKey (proxyInstance.GetRadioMode()));
        }

        public override void SetRadioConfiguration(IRadioConfigurationTS radioConfiguration)
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

			// Only objects holding an IRadioConfigurationTSProxy, such as those from
			// CreateRadioConfiguration or GetRadioConfiguration, can be applied. Any other
			// implementation, or null, gives a null holder.
			var holder = (radioConfiguration as IProxyObjectHolder<IRadioConfigurationTSProxy>);

			if (holder == null)
			{
				throw new ArgumentException("Unknown Radio Configuration", "radioConfiguration");
			}

			IRadioConfigurationTSProxy proxyInstance = holder.ProxyObject;
            currentRadioConfiguration = radioConfiguration;
            this.radioConfigurationProxy.setRadioConfiguration(proxyInstance);
        }
        #endregion SsiRadioConfigurationTS

        private class RadioModeMap : MappingTable<RadioModeMap, RadioMode, RadioModeProxy>
        {
            #region IMappingTable
            /// <summary>
            /// Single and Base are the only two pairs, and the methods above use them in both
            /// directions.
            /// </summary>
            protected override void Fill()
            {
                Add(RadioMode.Single, RadioModeProxy.RM_Single);
                Add(RadioMode.Base, RadioModeProxy.RM_Base);
            }
            #endregion IMappingTable
        }
    }
}
