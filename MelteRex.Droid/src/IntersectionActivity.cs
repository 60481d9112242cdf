/*
 * Activity titled from AppResources.MainMenu_Cogo_Intersection. On creation it opens
 * CogoIntersectionSubMenuFragment, passing along the saved bundle; any error is shown through
 * MesBox.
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
    public class IntersectionActivity : BaseActivity
    {
        // アプリケーション名を返します
        public override string ApplicationTitle { get { return AppResources.MainMenu_Cogo_Intersection; } }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                // The bundle is passed to StartFragment after the base OnCreate has run.
                this.StartFragment(bundle, typeof(CogoIntersectionSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
