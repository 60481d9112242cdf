/*
 * Export screen. OK validates input asynchronously, then branches on the export format. LandXmlEx2
 * passes a file name to LogFragment. CSV5, OZmap and XMLMXT open a filter tab when filtering is on
 * and otherwise export at once. RapcGNSSLedger always opens the GNSS ledger filter, and other
 * formats export at once. Exports run in DoWork behind a progress dialog kept in Progress. Results
 * with ID 1024 or 1025 copy a filter from GlobalData into the view and start the same export.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    // エクスポートフォーム
    public class DataExchangeExportFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataExchangeExportView(GlobalData.DataCenter);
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

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                DataExchangeExportView view = Instance as DataExchangeExportView;
                // Stops with no further action when CheckInputData resolves to false.
                if (await view.CheckInputData() == false)
                {
                    return;
                }
                switch (view.ViewExportFormat.Item)
                {
                    case ObveDex.Mobile.DataExchange.ExportFormat.LandXmlEx2:
                        ParcelableData data = new ParcelableData();
                        data.Bool = true;           //ファイル名をｾｯﾄ
                        // The file name is the entered name followed by the view's Extension
                        // value.
                        data.String = view.ViewExportFileName.Item + view.Extension;
                        StartFragment(typeof(LogFragment), data);
                        break;
                    case ObveDex.Mobile.DataExchange.ExportFormat.CSV5:
                    case ObveDex.Mobile.DataExchange.ExportFormat.OZmap:
                    case ObveDex.Mobile.DataExchange.ExportFormat.XMLMXT:
                        // With filtering on, a new file name is set and the filter tab opens. No
                        // export starts here; OnActivityResult starts one when a result with ID
                        // 1024 arrives.
                        if (view.IsFilter)
                        {
                            view.SetNewFileName();
                            StartFragment(typeof(DataExchangeExportFilterTabFragment));
                            return;
                        }
                        // The dialog is kept in Progress so DoWork can dismiss it on every exit
                        // path.
                        Progress = new CustomProgressDialog(Activity);
                        Progress.Message = AppResources.CommonMessage_ProgressCreating;
                        Progress.Show(DoWork);
                        break;
                    case ObveDex.Mobile.DataExchange.ExportFormat.RapcGNSSLedger:
                        // This format has no direct export path here; it always goes through its
                        // own filter screen, and a result with ID 1025 resumes the export.
                        view.SetNewFileName();
                        StartFragment(typeof(DataExchangeExportFilterGNSSLedgerFragment));
                        break;
                    default:
                        Progress = new CustomProgressDialog(Activity);
                        Progress.Message = AppResources.CommonMessage_ProgressCreating;
                        Progress.Show(DoWork);
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Runs the export the progress dialog was given. It dismisses the dialog whether the
        /// export succeeds, fails or throws. The module finishes only after a successful export.
        /// </summary>
        private async void DoWork()
        {
            try
            {
                DataExchangeExportView view = Instance as DataExchangeExportView;
                if (view == null)
                {
                    return;
                }

                if (await view.DoWork())
                {
                    Progress.Dismiss();

                    // When the fragment no longer has an Activity, the dialog is still dismissed
                    // but the module is not finished.
                    if (Activity != null)
                    {
                        // FinishModule is posted to the UI thread instead of relying on the thread
                        // that resumed after the await.
                        Activity.RunOnUiThread(() =>
                        {
                            FinishModule();
                        });
                    }
                }
                else
                {
                    // On failure only the dialog closes, and the export screen remains open.
                    Progress.Dismiss();
                }
            }
            catch (Exception ex)
            {
                // Progress is set here because DoWork is only ever passed to Progress.Show after
                // Progress is assigned.
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                // Read after the base handling; a missing result ends the method.
                ParcelableData resultData = GetResultExtraEx(data);
                if (resultData == null)
                {
                    return;
                }

                // ID 1024 applies the general export filter and 1025 the GNSS ledger filter; any
                // other ID is ignored.
                switch (resultData.ID)
                {
                    case 1024:
                        //抽出条件を設定
                        (Instance as DataExchangeExportView).ExportFilter = GlobalData.ExportFilter;
                        // From here the same progress-dialog export runs as in the direct path.
                        Progress = new CustomProgressDialog(Activity);
                        Progress.Message = AppResources.CommonMessage_ProgressCreating;
                        Progress.Show(DoWork);
                        break;
                    case 1025:
                        //抽出条件を設定
                        (Instance as DataExchangeExportView).ExportFilterGNSSLedger = GlobalData.ExportFilterGNSSLedger;
                        Progress = new CustomProgressDialog(Activity);
                        Progress.Message = AppResources.CommonMessage_ProgressCreating;
                        Progress.Show(DoWork);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Progress may still be null if the failure came before a dialog was created. This
                // path shows the exception message as a warning rather than the unexpected-error
                // box.
                if (Progress != null)
                {
                    Progress.Dismiss();
                }
                MesBox.ShowWarning(ex.Message);
            }
        }
    }
}
