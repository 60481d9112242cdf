/*
 * Input screen for the free cross-section path of the form-control survey. On OK the view
 * processes its entries and the station setup is checked. If that check fails, the station setup
 * activity opens and nothing is measured; otherwise the user TS or GNSS measure fragments start.
 */
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlUserInputFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlUserInputView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
                this.ButtonOKCaption = ObveDex.Mobile.App.AppResources.CommonCaption_Survey;
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (await CheckInputData())
                {
                    await this.StartFragmentMeaasureEx(typeof(SurveyFormCtrlUserMeasureTSFragment),
                                                              typeof(SurveyFormCtrlUserMeasureGNSSFragment), false, true);
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        private async Task<bool> CheckInputData()
        {
            if(this.Instance is ObveDex.Mobile.App.SurveyFormCtrlUserInputView view)
            {
                // DoWork runs before the station check, so the view's entries are processed even
                // when station setup is opened afterwards.
                view.DoWork();
                // The failure path matches the input screen: open StationSetupActivity with Bool
                // set, then return false so no measurement starts.
                if (!await view.CheckStationSetup())
                {
                    ParcelableData d = new ParcelableData();
                    d.Bool = true;
                    var intent = new Android.Content.Intent(this.Context, typeof(StationSetupActivity));
                    intent.PutExtra(typeof(ParcelableData).ToString(), d);
                    this.StartActivity(intent);
                    return false;
                }
                return true;
            }
            // A view of another type makes the check fail.
            return false;
        }
    }
}
