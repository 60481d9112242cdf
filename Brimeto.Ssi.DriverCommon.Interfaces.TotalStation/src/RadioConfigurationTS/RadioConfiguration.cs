/*
 * Holds one total-station radio setup: the mode and the allowed channel and network-id ranges are
 * fixed when the object is built, while Channel and NetworkId can be reassigned later. The range
 * properties have private setters, so only the constructor writes them. The property setters check
 * each new value against those ranges, but the constructor stores the starting values directly. As
 * a result, only later assignments can throw ArgumentOutOfRangeException.
 */
using System;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.RadioConfigurationTS
{
    /// <summary>
    /// Implementation of <see cref="IRadioConfigurationTS"/>.
    /// </summary>
    public class RadioConfiguration : IRadioConfigurationTS
    {
        private int _channel;
        private int _networkId;
        private RadioMode _mode;
        private int _channelMinimum;
        private int _channelMaximum;
        private int _networkIdMinimum;
        private int _networkIdMaximum;

        /// <summary>
        /// The ranges are stored as given. Nothing checks that a minimum does not exceed its
        /// maximum; if it does, every later assignment to that property throws.
        /// </summary>
        public RadioConfiguration(RadioMode mode, int channelMin, int channelMax, int networkMin, int networkMax, int channel, int networkId)
        {
            this.Mode = mode;
            this.ChannelMinimum = channelMin;
            this.ChannelMaximum = channelMax;
            this.NetworkIdMinimum = networkMin;
            this.NetworkIdMaximum = networkMax;
            // The starting values go straight to the fields and skip the setter checks. An
            // out-of-range starting channel or network id is therefore kept as passed.
            this._channel = channel;
            this._networkId = networkId;
        }
        public RadioMode Mode
        {
            get { return _mode; }
            private set { _mode = value; }
        }
        public int ChannelMinimum
        {
            get { return _channelMinimum; }
            private set { _channelMinimum = value; }
        }
        public int ChannelMaximum
        {
            get { return _channelMaximum; }
            private set { _channelMaximum = value; }
        }
        public int NetworkIdMinimum
        {
            get { return _networkIdMinimum; }
            private set { _networkIdMinimum = value; }
        }
        public int NetworkIdMaximum
        {
            get { return _networkIdMaximum; }
            private set { _networkIdMaximum = value; }
        }
        /// <summary>
        /// Gets or sets the radio channel setting.
        /// <exception cref="ArgumentOutOfRangeException">Thrown if provided value is
        /// outside the range [<see cref="ChannelMinimum"/>, <see cref="ChannelMaximum"/>].</exception>
        /// </summary>
        public virtual int Channel
        {
            get { return _channel; }
            set
            {
                // Both bounds are inclusive. With ChannelMinimum 1 and ChannelMaximum 16, the
                // values 1 and 16 are accepted, while 0 or 17 throws and leaves _channel
                // unchanged.
                if ((value < ChannelMinimum) || (value > ChannelMaximum))
                {
                    throw new ArgumentOutOfRangeException("value", string.Format(
                            "Channel must be between {0} and {1}; observed: {2}",
                            ChannelMinimum, ChannelMaximum, value));
                }
                _channel = value;
            }
        }
        /// <summary>
        /// Gets or sets the radio network id setting
        /// <exception cref="ArgumentOutOfRangeException">Thrown if provided value is
        /// outside the range [<see cref="NetworkIdMinimum"/>, <see cref="NetworkIdMaximum"/>].</exception>
        /// </summary>
        public virtual int NetworkId
        {
            get { return _networkId; }
            set
            {
                // This uses the same inclusive bounds as Channel, but the message states only the
                // range and not the rejected value.
                if ((value < NetworkIdMinimum) || (value > NetworkIdMaximum))
                {
                    throw new ArgumentOutOfRangeException("value", string.Format(
                            "NetworkId must be between {0} and {1}.",
                            NetworkIdMinimum, NetworkIdMaximum));
                }
                _networkId = value;
            }
        }
    }
}
