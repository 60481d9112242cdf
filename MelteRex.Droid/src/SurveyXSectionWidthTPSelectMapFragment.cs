/*
 * A map page for choosing a point. A click on drawn entities goes first to the base handler. The
 * view's SetEntitySelected then turns the clicked entity list into an instrument result that picks
 * the next fragment.
 */
using Android.OS;
using Android.Views;
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using System.Collections.Generic;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthTPSelectMapFragment : BaseSelectMapFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthTPSelectMapView();
        }
        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntityClicked(entList, me);

                // If Instance is not the expected view, the click ends after the base handling.
                if (Instance is SurveyXSectionWidthTPSelectMapView View)
                {
                    // This routes like the list page: TPMeasure opens backsight measurement and
                    // NoHeight opens the first point tab page. Reset, FormSetting or any other
                    // result leaves the map as it is.
                    switch (View.SetEntitySelected(entList, me))
                    {
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.Reset:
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
    }
}
