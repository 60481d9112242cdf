/*
 * Import screen. OK always opens a progress dialog that runs DoWork, which awaits the view's
 * import. On success with no reported errors the module finishes on the UI thread. With errors the
 * list goes to GlobalData.IOErrorInfo and DataExchangeErrorFragment opens. A failed import just
 * closes the dialog, and an exception also shows its message as a warning.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    // インポートフォーム
    public class DataExchangeImportFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataExchangeImportView(GlobalData.DataCenter);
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
                // The import begins straight away with no separate input check.
                Progress = new CustomProgressDialog(Activity);
                Progress.Message = AppResources.CommonMessage_ProgressCreating;
                Progress.Show(DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private async void DoWork()
        {
            try
            {
                DataExchangeImportView view = Instance as DataExchangeImportView;
                if (view != null)
                {
                    if (await view.DoWork())
                    {
                        Progress.Dismiss();
                        // A null list and an empty list both count as a clean import.
                        if (view.ErrorInfoList == null || view.ErrorInfoList.Count <= 0)
                        {
                            if (Activity != null)
                            {
                                // FinishModule is posted to the UI thread and skipped when the
                                // fragment has no Activity.
                                Activity.RunOnUiThread(() =>
                                {
                                    FinishModule();
                                });
                            }
                        }
                        else
                        {
                            // The error list is handed over through GlobalData because the error
                            // fragment is started without data.
                            GlobalData.IOErrorInfo.List = view.ErrorInfoList;
                            StartFragment(typeof(DataExchangeErrorFragment));
                        }
                    }
                    else
                    {
                        Progress.Dismiss();
                    }
                }
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowWarning(ex.Message);
            }
        }
    }
}
