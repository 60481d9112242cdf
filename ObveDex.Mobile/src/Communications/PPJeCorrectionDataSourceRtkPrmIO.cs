/*
 * Holds serial link settings (port number, baud rate, data bits, parity and stop bits) and moves
 * them to and from the registry key Settings\RtkCommunication through RegistryMgr. Read loads each
 * property, passing its DefaultValue entry as a fallback. Write saves each property, passing the
 * same default. BaseCorrectionDataSourceRtkPrmIO also uses this key, with different value names.
 * Until Read runs, the properties hold their type defaults, so Port is 0 and not the DefaultValue
 * of 1.
 */
using ObveDex.Mobile.Common;
using Brimeto.Ssi.Interfaces;

namespace ObveDex.Mobile.Communications
{
    public class PPJeCorrectionDataSourceRtkPrmIO
    {
        #region regstry
        protected static string RegKeyName
        {
            get { return @"Settings\RtkCommunication"; }
        }

        private const string RegBaudRate = @"BaudRate";
        private const string RegDataBits = @"DataBits";
        private const string RegParity = @"Parity";
        private const string RegPort = @"Port";
        private const string RegStopBits = @"StopBits";

        /// <summary>
        /// Together these defaults describe port 1 at 9600 baud with 8 data bits, no parity and 1
        /// stop bit.
        /// </summary>
        private class DefaultValue
        {
            public static readonly int Port = 1;
            public static readonly int BaudRate = 9600;
            public static readonly int DataBits = 8;
            public static readonly Parity Parity = Parity.None;
            public static readonly int StopBits = 1;
        }
        #endregion

        /// <summary>
        /// Port is stored as a plain integer, not as a port name.
        /// </summary>
        public int Port { get; set; } = default;
        public int BaudRate { get; set; } = default;
        public int DataBits { get; set; } = default;
        public Parity Parity { get; set; } = default;
        public int StopBits { get; set; } = default;

        public virtual void Read()
        {
            this.Port = RegistryMgr.GetValue<int>(RegKeyName, RegPort, DefaultValue.Port);
            this.BaudRate = RegistryMgr.GetValue<int>(RegKeyName, RegBaudRate, DefaultValue.BaudRate);
            this.DataBits = RegistryMgr.GetValue<int>(RegKeyName, RegDataBits, DefaultValue.DataBits);
            this.Parity = RegistryMgr.GetValue<Parity>(RegKeyName, RegParity, DefaultValue.Parity);
            this.StopBits = RegistryMgr.GetValue<int>(RegKeyName, RegStopBits, DefaultValue.StopBits);
        }

        public virtual void Write()
        {
            // Each value in Write is passed with the same DefaultValue entry that Read uses for
            // it.
            RegistryMgr.SetValue<int>(RegKeyName, RegPort, this.Port, DefaultValue.Port);
            RegistryMgr.SetValue<int>(RegKeyName, RegBaudRate, this.BaudRate, DefaultValue.BaudRate);
            RegistryMgr.SetValue<int>(RegKeyName, RegDataBits, this.DataBits, DefaultValue.DataBits);
            RegistryMgr.SetValue<Parity>(RegKeyName, RegParity, this.Parity, DefaultValue.Parity);
            RegistryMgr.SetValue<int>(RegKeyName, RegStopBits, this.StopBits, DefaultValue.StopBits);
        }
    }
}
