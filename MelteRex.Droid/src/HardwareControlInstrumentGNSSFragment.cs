/*
 * Fragment for the GNSS instrument information screen, which the GNSS menu opens for its
 * Infomation item. It only creates a HardwareControlInstrumentGNSSView over the shared
 * GNSSControl.
 */
using Android.Views;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// GNSS本体情報画面Fragment
    /// </summary>
    public class HardwareControlInstrumentGNSSFragment : BaseReferencePositionFragment
    {
        #region "コンストラクタ"
        /// <summary>
        /// インスタンス作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>基準点インスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new HardwareControlInstrumentGNSSView(base.GlobalData.GNSSControl);
        }
        #endregion
    }
}
