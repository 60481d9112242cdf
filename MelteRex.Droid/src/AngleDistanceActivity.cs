/*
 * Opens the COGO angle-distance menu: it supplies a localized title and, once the base activity is
 * created, hands the bundle to StartFragment with the angle-distance submenu fragment.
 */
using Android.App;
using Android.OS;

using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    [Activity]
    public class AngleDistanceActivity : BaseActivity
    {
        #region Public properties │ Overridden from BaseActivity

        public override string ApplicationTitle
        {
            get { return ObveDex.Mobile.App.AppResources.MainMenu_Cogo_AngDist; }
        }

        #endregion

        #region Protected methods │ Overridden from BaseActivity

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                // This runs after base.OnCreate so the activity is set up before the fragment
                // starts; the bundle is passed on unchanged.
                StartFragment(bundle, typeof(CogoAngleDistanceSubMenuFragment));
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
