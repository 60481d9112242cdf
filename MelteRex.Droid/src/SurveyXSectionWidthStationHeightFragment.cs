/*
 * The station height settings page, with its view taken from the shared edit logic. Pressing OK
 * runs the view's work and routes by the height result it returns.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthStationHeightFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthStationHeightView();
        }
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is shown on each start, after the base class's OnStart.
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
                if (Instance is SurveyXSectionWidthStationHeightView View)
                {
                    // InReset stays on this page, and PointHeightMeasure opens
                    // SurveyXSectionWidthMeasureBMFragment. Any other result does nothing.
                    switch (View.DoWork())
                    {
                        case SurveyXSectionWidthStationHeightView.HeightPageResult.InReset:
                            break;
                        // Once the height is set, the station and backsight tabs follow.
                        case SurveyXSectionWidthStationHeightView.HeightPageResult.Success:
                            // This is the only result that moves forward, to a tab host whose
                            // settings tab routes its own OK by an instrument result.
                            StartFragmentEx(typeof(SurveyXSectionWidthStationBSTabFragment));
                            break;
                        case SurveyXSectionWidthStationHeightView.HeightPageResult.PointHeightMeasure:
                            StartFragmentEx(typeof(SurveyXSectionWidthMeasureBMFragment));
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
    }
}
