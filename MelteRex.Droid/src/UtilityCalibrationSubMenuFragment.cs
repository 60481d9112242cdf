/*
 * Calibration submenu fragment that maps list taps to calibration screens. The tilt-sensor and
 * bias items open their fragments directly. The IMU tilt and mechanical-misalignment items must
 * first pass an antenna-height check, which reads the stored GNSS measurement settings. A failed
 * check shows an error and opens the antenna settings screen instead, so the chosen calibration
 * does not start.
 */
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    /// <summary>
    /// [計測]-[キャリブレーション] fragment
    /// </summary>
    public class UtilityCalibrationSubMenuFragment : BaseFragment
    {
        #region  コンストラクタ

        #endregion

        #region  イベント処理

        #endregion

        #region  プロセス定義
        /// <summary>
        /// ViewBaseの派生クラスのインスタンスを生成して返します。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>クラスのインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityCalibrationSubMenuView(GlobalData.GNSSControl);
        }

        /// <summary>
        /// リストがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">リストがクリックされた時のイベント情報</param>
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The tapped row's detail comes from the adapter, and the menu item it carries
                // decides which screen opens.
                var detail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                // The initial value is overwritten through the out parameter. Only a true result
                // from GetMenuItem lets the switch run; a value without a matching case opens
                // nothing.
                var menu = UtilityCalibrationSubMenuView.MenuItem.TiltSensorCalibration;
                if (detail.GetMenuItem(out menu))
                {
                    switch (menu)
                    {
                        case UtilityCalibrationSubMenuView.MenuItem.TiltSensorCalibration:
                            StartFragment(typeof(UtilityTiltSensorCalibrationFragment));
                            break;
                        case UtilityCalibrationSubMenuView.MenuItem.IMUTiltSensorCalibration:
                            // The check is awaited so that its error dialog completes before the
                            // handler decides. Because the handler is async void, exceptions after
                            // the await are still caught by the surrounding try.
                            if (await CheckAntennaHeight())
                            {
                                StartFragment(typeof(UtilityIMUTiltSensorCalibrationFragment));
                            }
                            break;
                        case UtilityCalibrationSubMenuView.MenuItem.MechanicalMisalignmentAngleCalibration:
                            if (await CheckAntennaHeight())
                            {
                                StartFragment(typeof(UtilityMechanicalMisalignmentCalibrationFragment));
                            }
                            break;
                        case UtilityCalibrationSubMenuView.MenuItem.BiasCalibration:
                            StartFragment(typeof(UtilityBiasCalibrationFragment));
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// チルトセンサーキャリブレーション・機械の傾き補正キャリブレーション設定の前にチェックを行う
        /// </summary>
        private async Task<bool> CheckAntennaHeight()
        {

            // Settings are read fresh on every check, so a changed stored height takes effect on
            // the next tap.
            var dataio = new MeasureSettingGNSSPrmIO();
            dataio.Read();
            // The threshold is inclusive. A stored height of 1.4 or 1.5 passes; 1.39 fails.
            if (dataio.AntennaHeight >= 1.4)
            {
                return true;
            } else
            {
                // 1.4m以内のアンテナなら作業はできない
                await MesBox.ShowErrorAsync(AppResources.UtilityCalibrationMessage_Antenna);

                // アンテナ設定に移動し、取得した値を書く込む
                StartFragmentEx(typeof(HardwareControlAntennaGNSSFragment));
                // Both the error dialog and the navigation to antenna settings happen in this
                // method. Callers only need to skip their own navigation when it returns false.
                return false;
            }
        }

        #endregion
    }
}
