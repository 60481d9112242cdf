/*
 * Settings screen that leads into cross-section coordinate measurement; its view is created
 * without the data center. Starting shows OK captioned Survey. Pressing OK calls the view's DoWork
 * and then awaits StartFragmentMeaasureEx with both the TS and GNSS measurement fragment types.
 * The options menu offers station setup as a separate activity.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionCoordSettingsFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionCoordSettingsView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Survey;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The method is async void because it is an event handler. The await sits inside the try,
        /// so a failure from the awaited navigation is still shown by the catch.
        /// </summary>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                SurveyXSectionCoordSettingsView view = Instance as SurveyXSectionCoordSettingsView;
                if (view != null)
                {
                    // DoWork runs before navigating, so whatever it stores is in place when the
                    // measurement screen is created.
                    view.DoWork();
                    await StartFragmentMeaasureEx(typeof(SurveyXSectionCoordMeasureTSFragment),
                                                  typeof(SurveyXSectionCoordMeasureGNSSFragment), true, true);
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
                SurveyXSectionCoordSettingsView.OptionMenuItem item = SurveyXSectionCoordSettingsView.OptionMenuItem.StationSetup;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case SurveyXSectionCoordSettingsView.OptionMenuItem.StationSetup:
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
