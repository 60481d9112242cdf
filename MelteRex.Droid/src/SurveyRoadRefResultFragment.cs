/*
 * Shows the road reference measurement result over the shared road-point logic. The OK button,
 * which OnStart reveals with the record caption, records it. A true DoWork result finishes this
 * fragment with FinishFragmentEx; unlike the save tab, this screen does not return to
 * BackPageType.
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
    public class SurveyRoadRefResultFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRoadRefResultView(GlobalData.StakeoutRoadPointLogic);
        }

        /// <summary>
        /// コントロールがユーザーに表示される直前に呼び出されます。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                // Here the OK button acts as the record action for the result.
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
                SurveyRoadRefResultView view = Instance as SurveyRoadRefResultView;
                // A false result, or an instance of another type, keeps the result screen open.
                if (view != null && view.DoWork())
                {
                    FinishFragmentEx();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
