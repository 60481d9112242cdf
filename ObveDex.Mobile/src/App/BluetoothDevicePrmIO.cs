/*
 * Loads and saves the Bluetooth device names and addresses for the TS and GNSS connections as four
 * string values under the "Settings\Bluetooth" key via RegistryMgr. Read fills the four properties
 * and Write stores them under the same value names with the same empty-string defaults. Until Read
 * runs, the properties are null rather than empty.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Bluetooth機器情報設定書類のIO
    /// </summary>
    public class BluetoothDevicePrmIO
    {
        #region DefaultValue内部クラス

        /// <summary>
        /// Bluetooth機器情報のデフォルト値群
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Every fallback is an empty string, so after Read a missing value shows up as empty,
            /// not null, whenever RegistryMgr returns the default.
            /// </summary>
            public static readonly string BTNameTS = string.Empty;
            public static readonly string BTAddressTS = string.Empty;
            public static readonly string BTNameGNSS = string.Empty;
            public static readonly string BTAddressGNSS = string.Empty;
        }
        #endregion

        #region 属性群

        /// <summary>
        /// キー名
        /// </summary>
        private const string keyName = @"Settings\Bluetooth";
        /// <summary>
        /// Value names under keyName. Read and Write both use these, so renaming one changes where
        /// both look.
        /// </summary>
        private const string NameTSReg = "NameTS";
        private const string AddressTSReg = "AddressTS";
        private const string NameGNSSReg = "NameGNSS";
        private const string AddressGNSSReg = "AddressGNSS";

        //BluetoothEditの下記プロパティはnullの可能性以外は使用していないが
        //念の為このまま残しておく。
        #region プロパティ群

        /// <summary>
        /// TS機器に対して使用Bluetooth名プロパティ
        /// </summary>
        public string BTNameTS { get; set; }

        /// <summary>
        /// TS機器に対しての使用Bluetoothアドレスプロパティ
        /// </summary>
        public string BTAddressTS { get; set; }

        /// <summary>
        /// GNSS機器に対して使用Bluetooth名プロパティ
        /// </summary>
        public string BTNameGNSS { get; set; }

        /// <summary>
        /// GNSS機器に対して使用Bluetoothアドレスプロパティ
        /// </summary>
        public string BTAddressGNSS { get; set; }
        #endregion

        #endregion

        #region フレームワーク処理

        #region インスタンスメソッド

        /// <summary>
        /// Bluetooth機器情報読み取り
        /// </summary>
        public void Read()
        {
            // Each property is read on its own with its own default. A missing name leaves the
            // others unaffected.
            BTNameTS = RegistryMgr.GetValue<string>(keyName, NameTSReg, DefaultValue.BTNameTS);
            BTAddressTS = RegistryMgr.GetValue<string>(keyName, AddressTSReg, DefaultValue.BTAddressTS);
            BTNameGNSS = RegistryMgr.GetValue<string>(keyName, NameGNSSReg, DefaultValue.BTNameGNSS);
            BTAddressGNSS = RegistryMgr.GetValue<string>(keyName, AddressGNSSReg, DefaultValue.BTAddressGNSS);
        }

        /// <summary>
        /// Bluetooth機器情報書き込み
        /// </summary>
        public void Write()
        {
            // Writes the four properties back under the names Read uses, passing the same
            // defaults. A property that is still null is passed to RegistryMgr as it is.
            RegistryMgr.SetValue(keyName, NameTSReg, BTNameTS, DefaultValue.BTNameTS);
            RegistryMgr.SetValue(keyName, AddressTSReg, BTAddressTS, DefaultValue.BTAddressTS);
            RegistryMgr.SetValue(keyName, NameGNSSReg, BTNameGNSS, DefaultValue.BTNameGNSS);
            RegistryMgr.SetValue(keyName, AddressGNSSReg, BTAddressGNSS, DefaultValue.BTAddressGNSS);
        }
        #endregion
        #endregion
    }
}
