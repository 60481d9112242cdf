/*
 * Lists the jobs and lets the user open, create, inspect, rename, delete, back up or mark a
 * control job. Tapping a row stores it in m_SelectedJob and opens it on the progress dialog's
 * worker thread. On success, per-job state (zoom, CAD settings, sort, coordinate transformation
 * data loaded from the job's database) is reset, and control goes either to road selection or out
 * of the module. Each row's item menu stores its row in JobData first, and the popup choices
 * dispatch to handlers that read that field. Most handlers catch exceptions and show them with
 * MesBox.ShowUnexpected instead of letting them propagate.
 */
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Threading;
using static ObveDex.Mobile.App.JobSelectView;

namespace MelteRex.Droid
{
    /// <summary> ジョブ選択 </summary>
    public class JobSelectFragment : BaseFragment
    {
        #region プロパティ
        /// <summary>
        /// Row whose item menu was opened last; the popup menu handlers act on it.
        /// </summary>
        private View_JobSelect JobData { get; set; }
        /// <summary>
        /// Row tapped for opening, read by DoWork on the worker thread.
        /// </summary>
        private View_JobSelect m_SelectedJob;
        #endregion

        #region Overrideメソッド
        /// <summary>
        /// The JobSelectView returned here becomes Instance, which DoWork and every menu handler
        /// cast back with "as" or "is" and skip when the cast fails.
        /// </summary>
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.GetJobSelectView();
        }
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                // The OK button here means creating a new job.
                ButtonOKCaption = AppResources.CommonCaption_New;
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
                // JobCreateFragment handles its own follow-up after a successful creation: the
                // scale-factor screen, road selection or closing the module.
                StartFragment(typeof(JobCreateFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                JobSelectView view = Instance as JobSelectView;
                // GetItem yields null when the tapped row is not a View_JobSelect, and in that
                // case no dialog is shown and nothing is opened.
                View_JobSelect item = CustomFragmentAdapter.GetItem(sender, e) as View_JobSelect;
                if (item != null && view != null)
                {
                    // Kept in a field because a ThreadStart delegate cannot take the row as an
                    // argument.
                    m_SelectedJob = item;
                    // m_SelectedJob is assigned before Show starts DoWork, so the worker always
                    // sees the row that was just tapped.
                    Progress = new CustomProgressDialog(Activity);
                    Progress.Message = AppResources.CommonMessage_ProgressDoing;
                    Progress.Show(new ThreadStart(DoWork));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Opens the tapped job behind the progress dialog; async void, so all exceptions are
        /// handled here.
        /// </summary>
        private async void DoWork()
        {
            try
            {
                if (Instance is JobSelectView view)
                {
                    if (m_SelectedJob != null && view != null)
                    {
                        // The CurrentJob type makes the row the working job, while
                        // ItemMenuClick_ControlJob uses the same call with ControlJob.
                        bool result = await view.SelectJob(m_SelectedJob, JobSelectView.Type.CurrentJob);
                        // Dismissed before any navigation. On a false result nothing else runs,
                        // and the list stays on screen for another choice.
                        Progress.Dismiss();
                        if (result)
                        {
                            // This is the same reset as after job creation, so the previous job's
                            // zoom range, CAD settings and sort state do not carry over.
                            GlobalData.ZoomRange = null;
                            GlobalData.DataCenter.CadControlPrmIO.Clear();
                            SortItemData.Clear();

                            DataCenter dataCenter = GlobalData.DataCenter;

                            // ジョブ間の変換情報受渡し情報初期化
                            dataCenter.TransCoordData = null;

                            dataCenter.TransCoordData = new TransCoordData();
                            // Unlike job creation, the stored transformation settings of the
                            // selected job are loaded before the calculation parameters are set.
                            dataCenter.TransCoordData.GetDataFromDB(dataCenter, false, false);
                            dataCenter.TransCoordData.SetCalcParameter();
                            // Control-job transformation data and the copy flag are cleared,
                            // leaving only the TransCoordData built just above for the new job.
                            dataCenter.TransCoordControlData = null;
                            dataCenter.IsTransCoordCopy = false;
                            // The return flag is cleared here just as it is on creation.
                            GlobalData.IsJobRetrun = false;

                            // A job with a road goes to road selection before the module closes.
                            if (view.HasRoad)
                            {
                                // Road selection is started without a ParcelableData here, whereas
                                // job creation passes one with Bool false.
                                StartFragment(typeof(RoadSelectFragment));
                                return;
                            }
                            // Without a road the module closes right after the job is opened.
                            FinishModule();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Dismissed here too, so a failure inside SelectJob or the reset steps does not
                // leave the dialog showing.
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Stores the row before showing the menu, since the later item click has no row
        /// information.
        /// </summary>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                // The row comes from the menu button that was clicked; if it is not a
                // View_JobSelect, JobData becomes null, and every handler then does nothing.
                JobData = CustomFragmentAdapter.GetItem(ListView, sender) as View_JobSelect;
                JobSelectView view = Instance as JobSelectView;
                CustomPopupMenu popupMenu = new CustomPopupMenu(Activity, sender);
                // The popup entries are taken from the view's PopupMenu list.
                popupMenu.Show(SetPopupMenuClick(view.PopupMenu));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                // Item is only meaningful when GetMenuItem returns true; otherwise no handler
                // runs.
                PopupMenuItem item = 0;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    // Each handler gets this and EventArgs.Empty, because they all act on JobData
                    // rather than on the sender.
                    switch (item)
                    {
                        case PopupMenuItem.New:
                            ItemMenuClick_New(this, EventArgs.Empty);
                            break;
                        case PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        case PopupMenuItem.JobRename:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                        case PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                        case PopupMenuItem.ReferenceJob:
                            ItemMenuClick_ControlJob(this, EventArgs.Empty);
                            break;
                        case PopupMenuItem.Backup:
                            ItemMenuClick_Backup(this, EventArgs.Empty);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region メニュークリックイベント
        /// <summary>
        /// Same as the New button.
        /// </summary>
        private void ItemMenuClick_New(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(JobCreateFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Not wrapped in try/catch, unlike the other menu handlers.
        /// </summary>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            JobSelectView view = Instance as JobSelectView;
            if (JobData != null && view != null)
            {
                // The row's job path is recorded on the view before the detail screen opens.
                view.SetJobFullPath(JobData);
                StartFragment(typeof(JobDetailFragment));
            }
        }
        /// <summary>
        /// Validation runs first; the list is rebuilt only when the delete really succeeded.
        /// </summary>
        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                JobSelectView view = Instance as JobSelectView;
                if (JobData != null && view != null)
                {
                    // A fresh delete view is taken from JobLogic, and a null result ends the
                    // handler quietly.
                    JobDeleteView delete = GlobalData.JobLogic.GetJobDeleteView();
                    if (delete != null)
                    {
                        // A failed check stops before any deletion, so the list stays unchanged.
                        if (!delete.CheckInputData(JobData))
                        {
                            return;
                        }
                        if (await delete.DoWork(JobData))
                        {
                            // Both calls refresh the view data and the list controls so the
                            // deleted job no longer appears.
                            view.OnInitialzeView();
                            ReinitializeControls(view);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                JobSelectView view = Instance as JobSelectView;
                if (JobData != null && view != null)
                {
                    JobEditView jobEdit = GlobalData.JobLogic.GetJobEditView();
                    if (jobEdit != null)
                    {
                        // The same check-first rule as deletion applies: an invalid row never
                        // opens the rename dialog.
                        if (!jobEdit.CheckInputData(JobData))
                        {
                            return;
                        }
                        CustomInputDialog dialog = new CustomInputDialog(Activity);
                        dialog.Title = jobEdit.ViewTitle;
                        // Prefills the current name and limits its length to the row's Min and
                        // Max.
                        dialog.SetData(JobData.TextMain, JobData.Min, JobData.Max, typeof(string));
                        dialog.ButtonOKClick += (_s, _e) =>
                        {
                            // The text typed in the dialog is turned into the job's new full path,
                            // which DoWork uses for the rename.
                            string path = jobEdit.GetFullPath(JobData, dialog.Text);

                            // The dialog stays open when the rename fails so the user can correct
                            // the name.
                            if (jobEdit.DoWork(JobData, path))
                            {
                                view.OnInitialzeView();
                                ReinitializeControls(view);
                                dialog.Dismiss();
                            }
                        };
                        dialog.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Sets the job as the control job, refreshes the list and closes the module.
        /// </summary>
        private async void ItemMenuClick_ControlJob(object sender, EventArgs e)
        {
            try
            {
                JobSelectView view = Instance as JobSelectView;
                if (JobData != null && view != null)
                {
                    // The row is selected as the control job. Unlike DoWork, no zoom, CAD or
                    // transformation reset is done.
                    if (await view.SelectJob(JobData, JobSelectView.Type.ControlJob))
                    {
                        view.OnInitialzeView();
                        ReinitializeControls(view);
                        // The module closes only after the list has been refreshed for the new
                        // control job.
                        FinishModule();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Backup reuses the survey parameter screen after setting the job path.
        /// </summary>
        private void ItemMenuClick_Backup(object sender, EventArgs e)
        {
            try
            {
                JobSelectView view = Instance as JobSelectView;
                if (JobData != null && view != null)
                {
                    view.SetJobFullPath(JobData);
                    // JobCreatePrmFragment is started on its own here, not inside
                    // JobCreatePrmTabFragment as it is during creation.
                    StartFragment(typeof(JobCreatePrmFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
