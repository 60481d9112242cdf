/*
 * GNSS stakeout measurement of the chosen road point, built from the shared GNSS control and
 * GlobalData.XSecRoadData, with no target set. OK is captioned Record. After base OK handling, the
 * view's DoWork decides whether to return to the road settings tabs.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionRoadStakeoutMeasureGNSSFragment : BaseStakeoutMeasureGNSSFragment
    {

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionRoadStakeoutMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.XSecRoadData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SurveyXSectionRoadStakeoutMeasureGNSSView view = Instance as SurveyXSectionRoadStakeoutMeasureGNSSView;
                if (view != null)
                {
                    // On true, the screen goes back to the road settings tabs, the same
                    // destination as the total-station stakeout screen; on false, it stays open.
                    if (view.DoWork())
                    {
                        BackToFragmentEx(typeof(SurveyXSectionRoadSettingsTabFragment));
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
