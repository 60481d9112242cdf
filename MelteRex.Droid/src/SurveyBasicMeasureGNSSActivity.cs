/*
 * Activity for GNSS basic survey. It uses the same basic-survey title as the total-station
 * activity and hosts SurveyBasicMeasureGNSSFragment.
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
    public class SurveyBasicMeasureGNSSActivity : BaseActivity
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
                // Started only after base.OnCreate, with the saved-state bundle passed through.
                StartFragment(bundle, typeof(SurveyBasicMeasureGNSSFragment));

            }//try

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }//catch

        }//OnCreate

        #endregion

    }//SurveyBasicMeasureGNSSActivity
}
