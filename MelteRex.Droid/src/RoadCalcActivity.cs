/*
 * Activity for the road calculation menu. It takes its title from the app resources and, after the
 * base activity is created, shows CogoRoadSubMenuFragment as its first screen.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    [Activity]
    public class RoadCalcActivity : BaseActivity
    {
        #region BaseActivity抽象プロパティ
        /// <summary>
        /// 画面タイトル
        /// </summary>
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Cogo_RoadCalc;
            }
        }
        #endregion

        #region Android.App.Activity Life Cycle
        // Activity起動処理
        protected override void OnCreate( Bundle bundle )
        {
            try
            {
                // Base creation must finish before a fragment can be started inside this activity.
                base.OnCreate( bundle );

                // サブメニューを表示する
                StartFragment( bundle, typeof( CogoRoadSubMenuFragment ) );
            }
            catch ( Exception ex )
            {
                // A startup failure is shown in a message box instead of propagating out of
                // OnCreate.
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }
}
