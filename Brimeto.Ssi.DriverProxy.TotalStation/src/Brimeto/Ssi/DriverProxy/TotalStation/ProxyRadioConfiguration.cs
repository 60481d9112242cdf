/*
 * Wraps a native radio configuration proxy as a RadioConfiguration so callers can edit the channel
 * and network id through the common interface. The constructor reads the proxy's channel and
 * network id limits and current values once and hands them to the base. After that, reads come
 * from the base, while writes go to the base first and then to the proxy. ProxyObject exposes the
 * wrapped proxy so SensorRadioConfiguration can pass it back to the device.
 */
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.RadioConfigurationTS;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class ProxyRadioConfiguration : RadioConfiguration, IProxyObjectHolder<IRadioConfigurationTSProxy>
    {
        private IRadioConfigurationTSProxy proxyObject; 
        public ProxyRadioConfiguration(IRadioConfigurationTSProxy proxyObject, RadioMode mode)
            : base(mode, proxyObject.GetChannelMin(), proxyObject.GetChannelMax(), proxyObject.GetNetworkIdMin(),
            proxyObject.GetNetworkIdMax(), proxyObject.GetChannel(), proxyObject.GetNetworkId())
        {
            ProxyObject = proxyObject;
        }

        #region IRadioConfigurationTS
        /// <summary>
        /// Reads never query the proxy, so they return the value last set here or captured at
        /// construction.
        /// </summary>
        public override int Channel
        {
            get
            {
                return base.Channel;
            }
            set
            {
                // Important to call the base first, as it implements the validation.
                base.Channel = value;
                // This runs only if the base setter returned without throwing, so a rejected value
                // never reaches the device.
                ProxyObject.SetChannel(value);
            }
        }

        public override int NetworkId
        {
            get
            {
                return base.NetworkId;
            }
            set
            {
                // Important to call the base first, as it implements the validation.
                base.NetworkId = value;
                ProxyObject.SetNetworkId(value);
            }
        }
        #endregion IRadioConfigurationTS

        #region Proxy Helpers
        public IRadioConfigurationTSProxy ProxyObject
        {
            get { return proxyObject; } 
            
            private set { proxyObject = value; }
        }

        public void UpdateFromProxy ()
        {
        }
        #endregion Proxy Helpers
    }
}
