using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.RadioConfigurationTS
{
    /// <summary>
    /// Adds base implementations to Radio Configuration.
    /// </summary>
    public abstract class SsiRadioConfigurationTSBase : ISsiRadioConfigurationTS
    {
        /// <summary>
        /// Lists the TS radio modes that this device supports.
        /// </summary>
        public abstract IEnumerable<RadioMode> ListSupportedRadioModes();
        /// <summary>
        /// Checks if the given mode is supported by the device.
        /// </summary>
        public virtual bool IsSupported(RadioMode mode)
        {
            // The supported-mode list is rebuilt or re-enumerated on each call, so callers
            // checking many modes pay that cost each time.
            return this.ListSupportedRadioModes().Contains(mode);
        }
        /// <summary>
        /// Sets up a radio configuration for the given mode.  Note: modifying the mode
        /// requires a device reboot.
        /// </summary>
        /// <param name="mode">The mode to setup.</param>
        public abstract IRadioConfigurationTS CreateRadioConfiguration(RadioMode mode);
        /// <summary>
        /// Gets the current radio configuration from the device
        /// </summary>
        public virtual IAsyncResult BeginGetRadioConfiguration(AsyncCallback asyncCallback, object state)
        {
            // Reading the configuration runs through AsyncHelper. The configuration returned by
            // the derived GetRadioConfiguration reaches the caller through
            // EndGetRadioConfiguration.
            return AsyncHelper.BeginMethod(GetRadioConfiguration, asyncCallback, state);
        }
        /// <summary>
        /// Gets the current radio configuration from the device
        /// </summary>
        public virtual IAsyncResult BeginGetRadioConfiguration(AsyncCallback asyncCallback)
        {
            return this.BeginGetRadioConfiguration(asyncCallback, null);
        }
        /// <summary>
        /// Blocks until radio configuration is obtained from device.
        /// </summary>
        public virtual IRadioConfigurationTS EndGetRadioConfiguration(IAsyncResult asyncResult)
        {
            // The result is typed as IRadioConfigurationTS, so the AsyncHelper call must be the
            // generic form. Calling it with an IAsyncResult from BeginSetRadioConfiguration would
            // not yield a configuration.
            return AsyncHelper.EndMethod<IRadioConfigurationTS>(asyncResult);
        }
        /// <summary>
        /// Gets the current radio configuration from the device
        /// </summary>
        public abstract IRadioConfigurationTS GetRadioConfiguration();
        /// <summary>
        /// Sets a radio configuration on the device.  The radio mode cannot be
        /// modified (and the radioConfiguration.Mode field is omitted), because modifying
        /// the radio mode requires a device reboot.  The remaining fields of the configuration
        /// (ChannelMinimum, ChannelMaximum, NetworkIdMinimum, NetworkIdMaximum, Channel, and NetworkId)
        /// must correctly reflect the device capabilities.
        /// </summary>
        /// <param name="radioConfiguration">The new radio configuration</param>
        public virtual IAsyncResult BeginSetRadioConfiguration(IRadioConfigurationTS radioConfiguration,
            AsyncCallback asyncCallback, object state)
        {
            // The configuration object passed here is handed to SetRadioConfiguration when the
            // operation runs. Changing its Channel or NetworkId after this call but before
            // EndSetRadioConfiguration can change what is sent.
            return AsyncHelper.BeginMethod(SetRadioConfiguration, radioConfiguration, asyncCallback, state);
        }
        /// <summary>
        /// Sets a radio configuration on the device.  The radio mode cannot be
        /// modified (and the radioConfiguration.Mode field is omitted), because modifying
        /// the radio mode requires a device reboot.  The remaining fields of the configuration
        /// (ChannelMinimum, ChannelMaximum, NetworkIdMinimum, NetworkIdMaximum, Channel, and NetworkId)
        /// must correctly reflect the device capabilities.
        /// </summary>
        /// <param name="radioConfiguration">The new radio configuration</param>
        public virtual IAsyncResult BeginSetRadioConfiguration(IRadioConfigurationTS radioConfiguration,
            AsyncCallback asyncCallback)
        {
            // Overload without state; delegates with a null state object.
            return BeginSetRadioConfiguration(radioConfiguration, asyncCallback, null);
        }
        /// <summary>
        /// Blocks until communication with device has finished.
        /// </summary>
        public virtual void EndSetRadioConfiguration(IAsyncResult asyncResult)
        {
            // Waits for SetRadioConfiguration to finish; errors from the device write appear here,
            // not at Begin.
            AsyncHelper.EndMethod(asyncResult);
        }
        /// <summary>
        /// Sets a radio configuration on the device.  The radio mode cannot be
        /// modified (and the radioConfiguration.Mode field is omitted), because modifying
        /// the radio mode requires a device reboot.  The remaining fields of the configuration
        /// (ChannelMinimum, ChannelMaximum, NetworkIdMinimum, NetworkIdMaximum, Channel, and NetworkId)
        /// must correctly reflect the device capabilities.
        /// </summary>
        /// <param name="radioConfiguration">The new radio configuration</param>
        public abstract void SetRadioConfiguration(IRadioConfigurationTS radioConfiguration);
        /// <summary>
        /// Return the Brimeto.Ssi Interface Type of this interface
        /// </summary>
        public InterfaceType InterfaceType
        {
            // Fixed identifier shared by all derived radio configuration drivers.
            get { return Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.RadioConfigurationTS; }
        }
    }
}
