/*
 * Shows the known-point station results and, on OK, runs the finishing work inside a progress
 * dialog. The dialog's callback awaits the view's work with the total-station control. It then
 * opens the Lock&Go screen when that feature initialises, or otherwise closes the module. The
 * dialog is dismissed on both the normal and the error path.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationKnownPointResultsFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationKnownPointResultsView(GlobalData.StationKnownPointLogicData);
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

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                Progress = new CustomProgressDialog(Activity);
                Progress.Message = AppResources.CommonMessage_ProgressDoing;
                // DoWork is handed to the dialog rather than called directly, and DoWork dismisses
                // the dialog itself when done.
                Progress.Show(DoWork);
            }
            catch(Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
         }

        private async void DoWork()
        {
            try
            {
                StationKnownPointResultsView instance = Instance as StationKnownPointResultsView;
                if (instance != null &&
                    await instance.DoWork(GlobalData.TSControl))
                {
                    // Lock&Go機能が有効かどうか。
                    if (await Utility.EnableLockAndGoInit(GlobalData.TSControl))
                    {
                        ParcelableData data = new ParcelableData { Bool = true };
                        StartFragment(typeof(UtilityLockAndGoFragment), data);
                    }
                    else
                    {
                        // 終了処理を実行する。
                        FinishModule();
                    }
                }

                // The dialog is dismissed even when DoWork returns false, so a failed result
                // leaves the screen usable; the catch below dismisses it too.
                Progress.Dismiss();
            }
            catch(Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
