/*
 * This results screen computes the resection. OK shows a progress dialog that runs DoWork. DoWork
 * asks the view to compute with the total station control and re-reads the shared parameters. It
 * then opens the record screen when SaveInstCoord is RecordCoordinates. Otherwise it opens the
 * lock-and-go screen if Utility.EnableLockAndGoInit returns true, or else finishes the module.
 * Changing the backsight selection in the view calls back into this fragment to lay the controls
 * out again.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class StationResectionPointResultsFragment : BaseFragment
    {
        #region メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var view = new StationResectionPointResultsView(GlobalData.StationResectionPointLogicData);
            // Registers the parameterless ReinitializeControls below as the view's
            // selection-changed callback.
            view.SetBSSelectedChanged(ReinitializeControls);
            return view;
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// [OK]ボタン押しイベント
        /// </summary>
        protected override void OnButtonOKClick(Object sender, EventArgs e)
        {
            try
            {
                Progress = new CustomProgressDialog(Activity);
                Progress.Message = AppResources.CommonMessage_ProgressDoing;
                Progress.Show(DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        /// <summary>
        /// Called by Progress.Show; as an async void method it catches its own exceptions, and the
        /// dialog is dismissed on both the normal and the exception path.
        /// </summary>
        private async void DoWork()
        {
            try
            {
                var calc = Instance as StationResectionPointResultsView;
                // A missing view or a false calculation skips navigation, but the dialog is still
                // dismissed below.
                var ret = (calc != null);
                if (ret)
                {
                    // 結果計算
                    ret = await calc.DoWork(GlobalData.TSControl);
                }
                if (ret)
                {
                    // 観測局位置座標を計算方法に記録
                    var stationPrm = GlobalData.StationResectionPointLogicData.Prm;
                    // The parameters are re-read before SaveInstCoord is tested, so the choice
                    // follows the stored settings, which the settings screen also re-reads after
                    // saving.
                    stationPrm.Read();
                    if (stationPrm.SaveInstCoord == RecordType.RecordCoordinates)
                    {
                        // 観測局位置座標を保存
                        StartFragment(typeof(StationResectionPointRecordFragment));
                    }
                    else
                    {
                        if (await Utility.EnableLockAndGoInit(GlobalData.TSControl))
                        {
                            var parcelableData = new ParcelableData();
                            // The lock-and-go screen is opened with Bool set to true from this
                            // flow.
                            parcelableData.Bool = true;
                            StartFragment(typeof(UtilityLockAndGoFragment), parcelableData);
                        }
                        else
                        {
                            FinishModule();
                        }
                    }
                }
                // Dismissed after navigation has started.
                Progress.Dismiss();
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ReinitializeControls()
        {
            try
            {
                // Skipped while no view exists, for example if the callback fires before Instance
                // is set.
                if (Instance != null)
                {
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
