/*
 * The station backsight settings page, with its view taken from the shared edit logic. Pressing OK
 * runs the view's work and routes by the result it returns. OnResume reinitializes the controls
 * from the current instance each time the page comes back.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthStationBSFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthStationBSView();
        }
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (Instance is SurveyXSectionWidthStationBSView View)
                {
                    // Reset stays on this page. FormSetting opens
                    // SurveyXSectionWidthTPSelectTabFragment, TPMeasure opens
                    // SurveyXSectionWidthMeasureBSFragment, and NoHeight sends the user to the
                    // first point tab page. Any other result does nothing.
                    switch (View.DoWork())
                    {
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.Reset:
                            break;
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.FormSetting:
                            StartFragmentEx(typeof(SurveyXSectionWidthTPSelectTabFragment));
                            break;
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.TPMeasure:
                            StartFragmentEx(typeof(SurveyXSectionWidthMeasureBSFragment));
                            break;
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.NoHeight:
                            StartFragmentEx(typeof(SurveyXSectionWidthFirstPrmTabFragment));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // This runs on every resume, so the controls are rebuilt from Instance whenever
                // the page returns to the foreground, not only on the first start.
                ReinitializeControls(Instance);
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }

    }
}
