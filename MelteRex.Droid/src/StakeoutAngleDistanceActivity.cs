/*
 * Hosts the stakeout angle-and-distance screen. Fresh stakeout logic objects are created in
 * GlobalData before StakeoutAngleDistancePrmFragment is started.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.OS;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// [Activity] 放り出し 角度距離画面のアクティビティーです。
    /// </summary>
    [Android.App.Activity()]
    public class StakeoutAngleDistanceActivity : BaseActivity
    {
        #region イベント処理

        /// <summary>
        /// アプリケーションタイトルを取得します。
        /// </summary>
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Stakeout_AngDist; }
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

                // Both logic objects are replaced each time the activity is created. They are
                // built from GlobalData.DataCenter, so any state left in the previous instances is
                // dropped.
                GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
                GlobalData.StakeoutAngleDistanceLogic = new StakeoutAngleDistanceLogic(GlobalData.DataCenter);

                // The fragment starts only after the logic objects exist, because it runs against
                // these new instances.
                this.StartFragment(bundle, typeof(StakeoutAngleDistancePrmFragment));
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        #endregion イベント処理
    }
}
