/*
 * Activity for connection settings; on creation it shows the GNSS communication submenu fragment
 * and uses the connection-settings caption as its title.
 */
using System;
using Android.App;

using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// ユーティリティ→機器の接続設定
    /// </summary>
    [Activity]
    public class UtilityCommunicationGNSSActivity : BaseActivity
    {
        public override string ApplicationTitle { get { return AppResources.MainMenu_Utility_CommSett; } }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(UtilityCommSubMenuGNSSFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
