/*
 * Activity for the COGO division menu; on creation it shows the division submenu fragment and uses
 * the division caption as its title.
 */
using System;
using Android.App;

using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    [Activity]
    public class DivisionActivity : BaseActivity
    {
        public override string ApplicationTitle { get { return AppResources.MainMenu_Cogo_Division; } }
        
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(CogoDivisionSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
