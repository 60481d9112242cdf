/*
 * Activity titled from AppResources.MainMenu_Cogo_Offset. On creation it opens
 * CogoOffsetSubMenuFragment, passing along the saved bundle; any error is shown through MesBox.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    [Activity]
    public class OffsetActivity : BaseActivity
    {
        public override string ApplicationTitle { get { return AppResources.MainMenu_Cogo_Offset; } }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                // Runs only after the base OnCreate has completed.
                this.StartFragment(bundle, typeof(CogoOffsetSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
