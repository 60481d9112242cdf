/*
 * Hosts the TS communication-settings screens, opening the submenu fragment as its first content
 * and taking its title from the resources.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// ユーティリティー(通信設定)アクティビティ
    /// </summary>
    [Activity]
    public class UtilityCommunicationTSActivity : BaseActivity
    {
        /// <summary>
        /// アクティビティタイトルを取得する
        /// </summary>
        public override string ApplicationTitle => ObveDex.Mobile.App.AppResources.MainMenu_Utility_CommSett;

        /// <summary>
        /// アクティビティを生成する時
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                // The saved state is passed along, so the fragment start can take into account
                // that the activity is being recreated.
                StartFragment(bundle, typeof(UtilityCommSubMenuTSFragment));
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
