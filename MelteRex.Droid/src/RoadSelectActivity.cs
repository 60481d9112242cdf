/*
 * Hosts the road selection screen. The title comes from a resource string, and the base activity
 * setup runs before RoadSelectFragment is started with the incoming bundle.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.OS;

namespace MelteRex.Droid
{
    /// <summary>
    /// [Activity] 道路選択画面のアクティビティーです。
    /// </summary>
    [Android.App.Activity()]
    public class RoadSelectActivity : BaseActivity
    {
        /// <summary>
        /// アプリケーションタイトルを取得します。
        /// </summary>
        public override string ApplicationTitle
        {
            // The title is read from resources on each access.
            get { return AppResources.MainMenu_Job_RoadSelect; }
        }

        /// <summary>
        /// [onCreate]には処理を実装しなくても良いです。<br/>
        /// [onCreate]で共通実装している処理以外でアクティビティーに対する<br/>
        /// 初期設定を行いたい場合に実装して下さい。
        /// </summary>
        /// <param name="bundle">データバンドル</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // The bundle is handed to StartFragment, so a restored activity can pass its saved
                // state on to the fragment.
                this.StartFragment(bundle, typeof(RoadSelectFragment));
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }
    }
}
