/*
 * Shows the as-built measurement result, built from the shared road-point stakeout logic, and lets
 * the user record it. OnStart makes the OK button visible with the record caption. Pressing OK
 * runs the view's DoWork. On success the app returns to the page type stored in
 * StakeoutLogic.BackPageType, which the as-built point selection screen sets to its own type
 * before measuring.
 */
using System;
using Android.Locations;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Support.V7.App;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class SurveyAsBuiltResultFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyAsBuiltResultView(GlobalData.StakeoutRoadPointLogic);
        }

        /// <summary>
        /// コントロールがユーザーに表示される直前に呼び出されます。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // On this tab the OK button serves as the record action, so it is shown and
                // captioned after the base start-up.
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Record;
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
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                SurveyAsBuiltResultView view = Instance as SurveyAsBuiltResultView;
                // When DoWork returns false, the result stays on screen and no navigation happens.
                if (view != null && view.DoWork())
                {
                    // BackPageType is read at click time, so it holds whichever screen last stored
                    // it before this tab was reached.
                    BackToFragmentEx(GlobalData.StakeoutLogic.BackPageType);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
