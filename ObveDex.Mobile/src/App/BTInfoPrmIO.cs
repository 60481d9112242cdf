/*
 * Loads and saves the Bluetooth on/off flags and the radio channel and address as four values
 * under the "Settings" key via RegistryMgr. Read fills the properties and Write stores them back,
 * using the same value names and defaults. Until Read runs, the properties keep C# defaults (false
 * and 0), not the values in DefaultValue.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Bluetooth情報設定書類のIO
    /// </summary>
    public class BTInfoPrmIO
    {
        #region DefaultValue内部クラス

        /// <summary>
        /// Bluetooth情報のデフォルト値群
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// These fallbacks go to RegistryMgr in both Read and Write, so Read and Write always
            /// pair each value name with the same default.
            /// </summary>
            public static readonly bool IsEnableBT = false;
            public static readonly bool IsEnableRadioBT = false;
            /// <summary>
            /// Channel and address fall back to 1. An instance that has not called Read still
            /// reports 0, because nothing copies these into the properties on construction.
            /// </summary>
            public static readonly int RadioChannel = 1;
            public static readonly int RadioAddress = 1;
        }
        #endregion

        #region 属性群

        /// <summary>
        /// キー名
        /// </summary>
        private const string keyName = "Settings";

        /// <summary>
        /// BluetoothによるBluetooth通信接続可否のキー名
        /// </summary>
        private const string EnableBT = "EnableBluetooth";

        /// <summary>
        /// Bluetooth無線機接続時のBluetooth使用可否のキー名
        /// </summary>
        private const string EnableBTRadio = "EnableBluetoothRadio";

        /// <summary>
        /// Rs232c無線機のチャネルキー
        /// </summary>
        private const string Channel = "RadioChannel";

        /// <summary>
        /// Rs232c無線機のアドレスキー
        /// </summary>
        private const string Address = "RadioAddress";

        /// <summary>
        /// BluetoothによるBluetooth通信接続可否のプロパティ
        /// </summary>
        public bool IsEnableBT { get; set; }

        /// <summary>
        ///　Bluetooth無線機接続時のBluetooth使用可否のプロパティ
        /// </summary>
        public bool IsEnableRadioBT { get; set; }

        /// <summary>
        /// Rs232c無線機のチャネルプロパティ
        /// </summary>
        public int RadioChannel { get; set; }

        /// <summary>
        /// Rs232c無線機のアドレスプロパティ
        /// </summary>
        public int RadioAddress { get; set; }
        #endregion

        #region フレームワーク処理

        #region インスタンスメソッド

        /// <summary>
        /// Bluetooth情報読み込み
        /// </summary>
        public void Read()
        {
            // Each call returns the stored value for one name under keyName, or the matching
            // DefaultValue when RegistryMgr supplies it. The four reads are independent, so their
            // order does not matter.
            IsEnableBT = RegistryMgr.GetValue<bool>(keyName, EnableBT, DefaultValue.IsEnableBT);//BluetoothによるBluetooth通信接続可否はraconを元に変更
            IsEnableRadioBT = RegistryMgr.GetValue<bool>(keyName, EnableBTRadio, DefaultValue.IsEnableRadioBT);
            RadioChannel = RegistryMgr.GetValue<int>(keyName, Channel, DefaultValue.RadioChannel);
            RadioAddress = RegistryMgr.GetValue<int>(keyName, Address, DefaultValue.RadioAddress);
        }

        /// <summary>
        /// Bluetooth情報書き込み
        /// </summary>
        public void Write()
        {
            // Each value is written under the same name Read uses, so a value written here reads
            // back into the same property. The default is passed as well, which keeps Write's
            // defaults in step with Read's.
            RegistryMgr.SetValue(keyName, EnableBT, IsEnableBT, DefaultValue.IsEnableBT);
            RegistryMgr.SetValue(keyName, EnableBTRadio, IsEnableRadioBT, DefaultValue.IsEnableRadioBT);
            RegistryMgr.SetValue(keyName, Channel, RadioChannel, DefaultValue.RadioChannel);
            RegistryMgr.SetValue(keyName, Address, RadioAddress, DefaultValue.RadioAddress);
        }
        #endregion
        #endregion
    }
}
