/*
 * Map screen for choosing the road cross-section point to stake out, with a view built from the
 * data center and GlobalData.XSecRoadData. Starting shows OK. Pressing it calls the view's DoWork
 * and, on true, awaits StartFragmentMeaasureEx with both the TS and GNSS stakeout measurement
 * fragment types. The options menu launches station setup as a separate activity.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionRoadSelectStakeoutPtFragment : BaseXSectionMapFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionRoadSelectStakeoutPtView(dataCenter, GlobalData.XSecRoadData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The method is async void because it is an event handler. The await is inside the try, so
        /// navigation failures are shown by the catch.
        /// </summary>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as SurveyXSectionRoadSelectStakeoutPtView;
                // Only a true result from DoWork moves on to stakeout measurement; otherwise the
                // selection screen stays.
                if (view.DoWork())
                {
                    await StartFragmentMeaasureEx(typeof(SurveyXSectionRoadStakeoutMeasureFragment),
                                                  typeof(SurveyXSectionRoadStakeoutMeasureGNSSFragment), true, true);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                SurveyXSectionRoadSelectStakeoutPtView.OptionMenuItem item = SurveyXSectionRoadSelectStakeoutPtView.OptionMenuItem.StationSetup;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case SurveyXSectionRoadSelectStakeoutPtView.OptionMenuItem.StationSetup:
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
