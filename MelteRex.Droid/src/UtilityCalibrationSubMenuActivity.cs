/*
 * Activity for the calibration submenu. It supplies the action-bar title from the GNSS calibration
 * menu caption and, on creation, starts the submenu fragment.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// [計測]-[キャリブレーション] 画面のActivity
    /// </summary>
    [Activity]
    public class UtilityCalibrationSubMenuActivity : BaseActivity
    {
        #region property

        /// <summary>
        /// アプリケーション名(ActionBarに表示)
        /// </summary>
        /// <remarks>
        /// ActionBar に表示するアプリケーション名
        /// 各アクティビティ・フラグメントで再定義してください。
        /// </remarks>
        public override string ApplicationTitle
        {
            // The title is read from resources on each access rather than cached.
            get { return AppResources.MainMenu_GNSSCalibration; }
        }

        #endregion

        #region  コンストラクタ

        #endregion

        #region  イベント処理

        #endregion

        #region  プロセス定義

        /// <summary>
        /// Activity初期化時の処理です。
        /// </summary>
        /// <param name="bundle">Bundle</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // The saved bundle is passed along with the fragment type, after base.OnCreate has
                // run.
                StartFragment(bundle, typeof(UtilityCalibrationSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
