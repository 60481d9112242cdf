/*
 * Provides the screen for choosing the GNSS receiver's Bluetooth device. The constructor preloads
 * the saved name and address and builds the filter list, and Write saves a new choice.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Bluetooth選択(GNSS受信機)画面
    /// </summary>
    public class UtilityBluetoothSelectGNSSView : BaseBluetoothSelectView
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UtilityBluetoothSelectGNSSView()
        {
            // The stored parameters are read so that the saved GNSS device is shown as the current
            // choice.
            var prmIO = new BluetoothDevicePrmIO();
            prmIO.Read();
            this.BTName = prmIO.BTNameGNSS;
            this.BTAddress = prmIO.BTAddressGNSS;

            // The filter always contains "SP"; "R12i" is added only when the GNSS_R12i package
            // check passes.
            this.BTFilter = new List<string>();
            this.BTFilter.Add("SP");

            //R12i使用 
            if (AppPackageTool.CheckPackage(AppPackage.GNSS_R12i))
            {
                this.BTFilter.Add("R12i");
            }
        }

        #endregion

        #region 書込み

        /// <summary>
        /// 情報書き込み
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        public void Write(string name, string address)
        {
            // If either value is null or empty, nothing is written and the previous device stays
            // saved.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(address))
            {
                var prmIO = new BluetoothDevicePrmIO();
                // The stored values are read first so that only the GNSS name and address are
                // replaced before writing.
                prmIO.Read();
                prmIO.BTNameGNSS = name;
                prmIO.BTAddressGNSS = address;
                prmIO.Write();
            }
        }
        #endregion
    }
}
