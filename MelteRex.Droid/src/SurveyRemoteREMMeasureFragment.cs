/*
 * Runs the remote REM measurement on a paged view and moves between the Measurement and Result
 * pages as data arrives. The _isFirst field separates the first resume, which opens the
 * Measurement page, from later resumes. Later resumes rebuild the pages and enable OK only when a
 * slope distance has been backed up. A completed EDM measurement or a manual entry with a distance
 * switches to the Result page.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class SurveyRemoteREMMeasureFragment : BaseMeasureTSFragment
    {
        /// <summary>
        /// True until the first OnResume has run; never set back to true in this class.
        /// </summary>
        private bool _isFirst = true;

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRemoteREMMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                if (_isFirst == true)
                {
                    SurveyRemoteREMMeasureView view = Instance as SurveyRemoteREMMeasureView;
                    if (view != null)
                    {
                        // Page positions are looked up from the page type rather than fixed
                        // indexes, so a change in page order does not break this.
                        int index = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.Measurement);
                        ViewPager.SetCurrentItem(index, false);
                    }
                    _isFirst = false;
                }
                else
                {
                    SurveyRemoteREMMeasureView view = Instance as SurveyRemoteREMMeasureView;
                    if (view != null)
                    {
                        // The pager is rebuilt from MeasurePageList on every later resume, so
                        // pages changed while the fragment was paused are reflected.
                        ReinitializeViewPager(view.MeasurePageList);
                        // OK stays disabled while BackupTSRawData.SlopeDistance equals
                        // Distance.DataEmpty, meaning no distance has been stored yet.
                        EnabledButtonOK = view.BackupTSRawData.SlopeDistance != Distance.DataEmpty ? true : false;
                    }
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                SurveyRemoteREMMeasureView view = Instance as SurveyRemoteREMMeasureView;
                if (view != null)
                {
                    // The Result page is selected before the base handler processes the event;
                    // events other than MsrCompleted leave the current page unchanged.
                    if (e.EventType == MsrDistEventType.MsrCompleted)
                    {
                        int index = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.Result);
                        ViewPager.SetCurrentItem(index, false);
                    }

                    // The base handler is called only when the view exists, unlike in the other
                    // handlers here.
                    base.OnEdmDataReceived(sender, e);

                    ReinitializeTopView(view);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        protected override void OnManualMeasureCompleted(TSRawData data)
        {
            try
            {
                base.OnManualMeasureCompleted(data);
                SurveyRemoteREMMeasureView view = Instance as SurveyRemoteREMMeasureView;
                // The base handler has already run. A manual entry without a slope distance leaves
                // the pager on its current page.
                if (view != null && data.SlopeDistance != Distance.DataEmpty)
                {
                    int index = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.Result);
                    ViewPager.SetCurrentItem(index, false);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
