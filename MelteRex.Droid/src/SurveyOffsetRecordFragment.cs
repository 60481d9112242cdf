/*
 * Records the offset survey result as a coordinate, using a view built over the shared
 * GlobalData.StakeoutOffsetLogic. OnStart shows the OK button. OK awaits the view's asynchronous
 * DoWork, and only a true result closes this screen with FinishFragmentEx.
 */
using System;
using ObveDex.Mobile.Common;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Support.V7.App;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyOffsetRecordFragment : BaseCoordInputFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The offset logic passed here is the one the offset submenu created for the line or
            // curve flow.
            return new SurveyOffsetRecordView(dataCenter, GlobalData.StakeoutOffsetLogic);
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
                SurveyOffsetRecordView view = Instance as SurveyOffsetRecordView;
                // A false result, or an instance of another type, leaves the screen open. Awaiting
                // inside the try sends failures to MesBox.
                if (view != null && await view.DoWork())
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
