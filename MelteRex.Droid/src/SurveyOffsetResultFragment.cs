/*
 * Shows the offset survey result computed by GlobalData.StakeoutOffsetLogic and lets the user
 * record it with the OK button, which OnStart makes visible with the record caption. When the
 * view's DoWork returns true, the fragment is finished with FinishFragmentEx; otherwise the result
 * stays on screen.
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
    public class SurveyOffsetResultFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyOffsetResultView(GlobalData.StakeoutOffsetLogic);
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
                SurveyOffsetResultView view = Instance as SurveyOffsetResultView;
                // DoWork is synchronous here, unlike the awaited DoWork of the record tab next to
                // it.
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
