/*
 * Total-station stakeout measurement of the chosen road point, built from the TS control, target
 * set and GlobalData.XSecRoadData. OK is captioned Record. After base OK handling, the view's
 * DoWork decides whether to go back to the road settings tabs.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionRoadStakeoutMeasureFragment : BaseStakeoutMeasureTSFragment
    {

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionRoadStakeoutMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.XSecRoadData);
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

                SurveyXSectionRoadStakeoutMeasureTSView view = Instance as SurveyXSectionRoadStakeoutMeasureTSView;
                if (view != null)
                {
                    // On true, navigation goes back to the road settings tab screen rather than to
                    // the point selection screen; on false, this measurement screen stays open.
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
