/*
 * Activity for total-station basic survey. It shows the basic-survey menu caption as its title and
 * hosts SurveyBasicMeasureTSFragment.
 */
using Android.App;
using Android.OS;

using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    [Activity]
    public class SurveyBasicMeasureActivity : BaseActivity
    {
        #region override properties

        public override string ApplicationTitle { get { return AppResources.MainMenu_Survey_Basic; } }

        #endregion


        #region override functions

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                // The saved-state bundle is passed on together with the fragment type, after
                // base.OnCreate has set up the activity.
                StartFragment(bundle, typeof(SurveyBasicMeasureTSFragment));

            }//try

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }//catch

        }//OnCreate

        #endregion

    }//SurveyBasicMeasureActivity
}
