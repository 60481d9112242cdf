/*
 * Drives the GNSS settings menu. A list click is mapped to a menu item, which opens the matching
 * sub-screen. A change of the IMU selection in the view reconfigures the receiver through the
 * shared GNSSControl. The IMU handler is attached in OnResume and detached in OnPause, inside the
 * view's own SetEvent/UnSetEvent pair. An IMU change opens a progress dialog whose worker sets the
 * inertial navigation mode, waits two seconds, switches IMU data streaming and then closes the
 * dialog in finally. The base parameter screen opens only when a job is selected and its
 * coordinate system number is above zero.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>
	/// GNSS設定画面Fragment
	/// </summary>
	public class HardwareControlGNSSFragment : BaseReferencePositionFragment
	{
        /// <summary>
        /// インスタンス作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>基準点インスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The menu view is built over the app-wide GNSSControl, the same object the IMU worker
            // later sends its commands to.
            return new HardwareControlGNSSView(base.GlobalData.GNSSControl);
        }

        /// <summary>
        /// Android Fragment OnResume
        /// </summary>
        /// <remarks></remarks>
        public override void OnResume()
        {
            base.OnResume();

            var view = Instance as HardwareControlGNSSView;
            if (view != null)
            {
                // Events are hooked in OnResume and released in OnPause, so a menu that is not
                // showing gets no IMU change callbacks.
                view.SetEvent();
                view.IMUSelectChanged += OnIMUSelectChanged;       // IMU設定変更時
            }
        }

        /// <summary>
        /// Android Fragment OnPause
        /// </summary>
        /// <remarks></remarks>
        public override void OnPause()
        {
            base.OnPause();

            var view = Instance as HardwareControlGNSSView;
            if (view != null)
            {
                // The handler is removed before UnSetEvent, the reverse of the order in OnResume.
                // Each resume/pause pair therefore leaves no extra subscription behind.
                view.IMUSelectChanged -= OnIMUSelectChanged;       // IMU設定変更時

                view.UnSetEvent();
            }
        }

        /// <summary>
        /// リスト項目クリック
        /// </summary>
        /// <param name="sender">イベント発生支援</param>
        /// <param name="e">項目クリックイベント引数</param>
        /// <remarks></remarks>
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                if (viewDetail != null)
                {
                    // SkyPlot is only the initial value for the ref argument. The switch runs only
                    // when GetMenuItem reports success, so the item it resolved is the one used.
                    HardwareControlGNSSView.MenuItem item = HardwareControlGNSSView.MenuItem.SkyPlot;
                    if (SelectItemData.GetMenuItem(viewDetail, ref item))
                    {
                        switch (item)
                        {
                            case HardwareControlGNSSView.MenuItem.Antenna:
                                StartFragmentEx(typeof(HardwareControlAntennaGNSSFragment));
                                break;
                            // Infomation and any item not listed in this switch both open the
                            // instrument information screen.
                            case HardwareControlGNSSView.MenuItem.Infomation:
                            default:
                                StartFragmentEx(typeof(HardwareControlInstrumentGNSSFragment));
                                break;
                            case HardwareControlGNSSView.MenuItem.SkyPlot:
                                StartFragmentEx(typeof(HardwareControlSkyPlotTabFragment));
                                break;
                            case HardwareControlGNSSView.MenuItem.GNSSRoverPrm:
                                // The rover and base parameter screens are opened with
                                // StartFragment; the other screens use StartFragmentEx.
                                this.StartFragment(typeof(HardwareControlGNSSRoverPrmFragment));
                                break;
                            case HardwareControlGNSSView.MenuItem.GNSSBasePrm:
                                // When CheckJobSelect returns false, nothing is opened.
                                if (await this.CheckJobSelect())
                                {
                                    var dataCenter = GlobalData.DataCenter;
                                    // A job whose coordinate system number is 0 or below gets a
                                    // warning and is sent to the job edit activity. A null JobInfo
                                    // falls through to the base parameter screen.
                                    if (dataCenter.JobInfo != null && dataCenter.JobInfo.CoordinateSystemNo <= 0)
                                    {
                                        await MesBox.ShowWarningAsync("座標系パラメータを設定して下さい。");
                                        this.ActivityParents.StartActivityModule(typeof(JobEditGNSSActivity));
                                    }
                                    else
                                    {
                                        this.StartFragment(typeof(HardwareControlGNSSBasePrmFragment));
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// IMU設定変更時
        /// </summary>
        /// <param name="sender">イベント発生支援</param>
        /// <param name="e">イベント引数</param>
        private void OnIMUSelectChanged(object sender, EventArgs e)
        {
            // A new dialog is created on every change and kept in Progress. IMUSelectChangeMain
            // dismisses it in its finally block.
            Progress = new CustomProgressDialog(this.Activity);
            Progress.Message = AppResources.CommonMessage_ProgressDoing;

            // The worker is handed to the dialog as a ThreadStart. Closing the dialog is left to
            // the worker's finally block, not done here.
            Progress.Show(new ThreadStart(IMUSelectChangeMain));
        }

        /// <summary>
        /// IMU設定変更時(メイン)
        /// </summary>
        private async void IMUSelectChangeMain()
        {
            try
            {
            var view = Instance as HardwareControlGNSSView;
            // ViewIMU.Item being true selects 3D Basic mode with IMU streaming on; false selects
            // Normal mode with streaming off.
            if (view != null)
            {
                //標高ミス対応、UIイベント処理と別タスクの実行で処理競合を防ぐためawaitを追加
                if (view.ViewIMU.Item)
                {
                    //IMUを使用する場合は3D-Basicを設定する(BD992 FW1.20以上)
                    await this.GlobalData.GNSSControl.SetInertialNavigationMode(GNSSControl.InertialNavigationMode.Mode3DBasic);
                    // The mode is always sent first, then two seconds pass, and only then is
                    // streaming switched.
                    await Task.Delay(2000);
                    await this.GlobalData.GNSSControl.SetStreamingImuData(true); //汎用受渡データ出力開始
                }
                else
                {
                    //IMUを使用しない場合Normalにする
                    await this.GlobalData.GNSSControl.SetInertialNavigationMode(GNSSControl.InertialNavigationMode.ModeNormal);
                    // The off path uses the same two-second gap: the mode goes to Normal first,
                    // then streaming is stopped.
                    await Task.Delay(2000);
                    await this.GlobalData.GNSSControl.SetStreamingImuData(false); //汎用受渡データ出力停止
                }
            }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            finally
            {
                // Dismiss runs on success and on failure alike, so the dialog closes even when a
                // GNSS call throws. If Instance is not the expected view, it closes at once and no
                // command is sent.
                Progress.Dismiss();
            }
        }
    }
}
