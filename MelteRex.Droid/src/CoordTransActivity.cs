/*
 * Hosts the coordinate-transformation screens. The title comes from a resource string. Creating
 * the activity opens the coordinate-selection settings fragment as the first screen and passes the
 * saved bundle on to it. Any exception during creation is shown through the unexpected-error
 * message box instead of being thrown further.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標変換Activityクラス</summary>
    [Activity]
    public class CoordTransActivity : BaseActivity
    {
        /// <summary>アプリケーションタイトル</summary>
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Utility_TransCoord;
            }
        }

        /// <summary>生成時処理</summary>
        /// <param name="bundle">前回保存時のBundleデータ</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(CoordTransCoordSelectSettingFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
