/*
 * Shows the instrument's sync data in detail after a connection whose sync data did not match, and
 * closes the whole module when the user confirms. The view is built from the application's current
 * TSControl, so it reflects the connection just made.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// ユーティリティー通信同期データ詳細フラグメント
    /// </summary>
    public class UtilityCommSyncDataDetailFragment : BaseFragment
    {
        /// <summary>
        /// ビューの生成
        /// </summary>
        /// <returns>ビュー</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Reads the global control at creation time; the connection flow opens this screen
            // only after a successful connect.
            return new UtilityCommSyncDataDetailView(GlobalData.TSControl);
        }

        /// <summary>
        /// 前画面に戻る際に呼ばれるイベント
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                // The back key is given no action, so the OK button is the way to leave.
                BackKeyMode = BackKeyType.None;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 確定ボタンをクリックしたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // Closes the module rather than going back to the connection screen.
                FinishModule();
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
