/*
 * Activity for the offset survey. Its title is the offset survey menu caption. On creation it
 * shows the offset submenu, passing the bundle to StartFragment together with the fragment type.
 */
using System;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Content;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    [Activity()]
    public class SurveyOffsetActivity : BaseActivity
    {
        /// <summary>
        /// アプリケーションタイトル
        /// </summary>
        public override string ApplicationTitle
        {
            // The title comes from the resources on each read, so it follows the current resource
            // language.
            get { return AppResources.MainMenu_Survey_Offset; }
        }

        /// <summary>
        /// アクティビティを開始するときの初期化を行います。
        /// </summary>
        /// <param name="bundle">バンドル</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // The base activity setup completes before the first fragment is started.
                base.OnCreate(bundle);

                // 画面表示
                StartFragment(bundle, typeof(SurveyOffsetSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
