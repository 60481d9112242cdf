/*
 * Job creation screen and its settings tabs. JobCreateFragment shows an OK button and, on click,
 * runs the job creation view's DoWork under a progress dialog. On success it clears job-specific
 * shared state in the application and DataCenter. It then either opens a follow-up screen or
 * finishes the module. Its Settings menu entry opens JobCreatePrmTabFragment, whose two tabs each
 * apply their own view through OnDoWork.
 */
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Threading;
using static ObveDex.Mobile.App.JobSelectView;

namespace MelteRex.Droid
{
    public class JobCreateFragment : BaseFragment
    {
        #region Overrideメソッド
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.GetJobCreateView();
        }
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is made visible once the base start has run; its click drives job
                // creation.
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
                // A new dialog is created on each click and kept in Progress, so that DoWork can
                // dismiss it on both success and failure.
                Progress = new CustomProgressDialog(Activity);
                Progress.Message = AppResources.CommonMessage_ProgressCreating;
                Progress.Show(new ThreadStart(DoWork));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Being async void, it catches its own exceptions. The dialog is dismissed once
        /// view.DoWork finishes, and a false result leaves the screen open with nothing reset.
        /// </summary>
        private async void DoWork()
        {
            try
            {
                if (Instance is JobCreateView view)
                {
                    bool result = await view.DoWork();
                    Progress.Dismiss();
                    if (result)
                    {
                        // On success, state tied to the previous job is cleared: zoom range, CAD
                        // parameters, sort data and coordinate transformation data, which is
                        // replaced by a fresh TransCoordData with its calculation parameters set.
                        GlobalData.ZoomRange = null;
                        GlobalData.DataCenter.CadControlPrmIO.Clear();
                        SortItemData.Clear();

                        DataCenter dataCenter = GlobalData.DataCenter;

                        // ジョブ間の変換情報受渡し情報初期化
                        dataCenter.TransCoordData = null;

                        dataCenter.TransCoordData = new TransCoordData();
                        dataCenter.TransCoordData.SetCalcParameter();
                        dataCenter.TransCoordControlData = null;
                        dataCenter.IsTransCoordCopy = false;

                        GlobalData.IsJobRetrun = false;
                        // Only X_Y_H jobs can continue to another screen. With both scale options
                        // on, the scale factor is computed and JobCreateScaleFragment opens.
                        // Otherwise a HorizontalID of 0 or more opens RoadSelectFragment with Bool
                        // false. Every other case finishes the module.
                        if (view.ViewJobType.Item == JobType.JobType_X_Y_H) 
                        {
                            if (view.IsCalcScaleFactor && view.IsCalcCorrectionScale)
                            {
                                view.CalcScaleFactor();
                                StartFragment(typeof(JobCreateScaleFragment));
                                return;
                            }
                            if (dataCenter.Horizontal.HorizontalID >= 0)
                            {
                                ParcelableData parcelable = new ParcelableData();
                                parcelable.Bool = false;
                                StartFragment(typeof(RoadSelectFragment), parcelable);
                                return;
                            }
                        }
                        if (Activity != null)
                        {
                            // FinishModule runs through RunOnUiThread and is skipped when the
                            // fragment no longer has an activity.
                            Activity.RunOnUiThread(new Action(() =>
                            {
                                FinishModule();
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                JobCreateView.OptionMenuItem item = 0;
                // GetMenuItem fills item from the chosen menu entry; only Settings opens the
                // settings tabs, and any other item returns without action.
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    if (item == JobCreateView.OptionMenuItem.Settings)
                    {
                        StartFragment(typeof(JobCreatePrmTabFragment));
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Builds two tabs in this order: a survey tab holding JobCreatePrmFragment and an input tab
    /// holding JobCreatePrefixFragment.
    /// </summary>
    public class JobCreatePrmTabFragment : BaseTabFragment
    {
        #region Overrideメソッド
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                TabContent jobCreatePrm = new TabContent(typeof(JobCreatePrmFragment), AppResources.CommonCaption_Survey);
                TabContent jobCreatePrefix = new TabContent(typeof(JobCreatePrefixFragment), AppResources.CommonItem_Input);
                TabContentList.Add(jobCreatePrm);
                TabContentList.Add(jobCreatePrefix);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    public class JobCreatePrmFragment : BaseInitSettFragment
    {
        #region Overrideメソッド
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.GetJobCreatePrmView();
        }
        /// <summary>
        /// Runs the settings view's DoWork; an instance of any other type is ignored.
        /// </summary>
        public override void OnDoWork()
        {
            try
            {
                if (Instance is JobCreatePrmView view)
                {
                    view.DoWork();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    public class JobCreatePrefixFragment : BaseInitSettFragment
    {
        #region Overrideメソッド
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.GetJobCreatePrefixView();
        }
        /// <summary>
        /// Same pattern as JobCreatePrmFragment, for the prefix input view.
        /// </summary>
        public override void OnDoWork()
        {
            try
            {
                if (Instance is JobCreatePrefixView view)
                {
                    view.DoWork();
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
