/*
 * Extends the road stakeout point selection screen with two actions for the as-built survey.
 * OnStart labels the left button as stakeout and OK as survey. Both buttons run the selection
 * view's DoWork, copy the chosen stakeout info into GlobalData.StakeoutLogic and record this
 * screen as the page to return to. They then await StartFragmentMeaasureEx with a total station
 * and GNSS pair: stakeout measuring for the left button, as-built measuring for OK.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.App;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Content.PM;
using Android.OS;

namespace MelteRex.Droid
{
    public class SurveyAsBuiltSelectPointFragment : BaseStakeoutRoadSelectPointFragment
    {
        /// <summary>
        /// コントロールがユーザーに表示される直前に呼び出されます。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                VisibleButtonLeft = true;
                // The left button leads to plain stakeout, while OK leads to the as-built survey
                // of the same chosen point.
                ButtonLeftCaption = AppResources.CommonCaption_Stakeout;
                ButtonOKCaption = AppResources.CommonCaption_Survey;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 左ボタンの押下時の処理を行います。
        /// </summary>
        /// <param name="senter">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected async override void OnButtonLeftClick(object senter, EventArgs e)
        {
            try
            {
                StakeoutRoadSelectPointView selectpoint = Instance as StakeoutRoadSelectPointView;
                if (selectpoint.DoWork())
                {
                    // The info and return page are stored before the measuring screen starts. The
                    // save screens read StakeoutInfo to initialise, and the result and save
                    // screens go back to BackPageType after recording.
                    GlobalData.StakeoutLogic.StakeoutInfo = selectpoint.StakeoutRoadData.StakeoutInfo;
                    GlobalData.StakeoutLogic.BackPageType = typeof(SurveyAsBuiltSelectPointFragment);
                    // Awaiting inside the try lets MesBox report a failure in starting the
                    // measuring screen.
                    await StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                StakeoutRoadSelectPointView selectpoint = Instance as StakeoutRoadSelectPointView;
                if (selectpoint.DoWork())
                {
                    GlobalData.StakeoutLogic.StakeoutInfo = selectpoint.StakeoutRoadData.StakeoutInfo;
                    GlobalData.StakeoutLogic.BackPageType = typeof(SurveyAsBuiltSelectPointFragment);
                    // As-built measuring follows, and its OK opens the as-built result tab.
                    await StartFragmentMeaasureEx(typeof(SurveyAsBuiltMeasureTSFragment), typeof(SurveyAsBuiltMeasureGNSSFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
