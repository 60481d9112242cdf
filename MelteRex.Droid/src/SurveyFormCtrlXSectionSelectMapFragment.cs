/*
 * Offers the form-control cross sections on a CAD map. A cross section picked there opens the
 * input fragment, just as the list screen does. The view is taken from
 * GlobalData.SurveyFormCtrlLogic. A ReDraw flag on the view carries one piece of state across road
 * selection. It is set before the road-select activity starts and checked in OnResume, so the map
 * is redrawn only after a road may have changed.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlXSectionSelectMapFragment : BaseRoadCadControlSelectXSectionMapFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlXSectionSelectMapView();
        }

        /// <summary>
        /// The ParcelableData supplied by the base map selection is forwarded unchanged to the
        /// input fragment.
        /// </summary>
        protected override void OnCadControl_SelectedXSection(ParcelableData data)
        {
            try
            {
                StartFragmentEx(typeof(SurveyFormCtrlInputFragment), data);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                SurveyFormCtrlXSectionSelectMapView view = Instance as SurveyFormCtrlXSectionSelectMapView;
                // When ReDraw is false, for example on a first resume without a road change, the
                // redraw is skipped.
                if (view != null && view.ReDraw)
                {
                    view.ReDrawXSectionCtrl();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                SurveyFormCtrlXSectionSelectMapView.OptionMenuItem menuItem = SurveyFormCtrlXSectionSelectMapView.OptionMenuItem.RoadSelectMenu;
                // Only RoadSelectMenu is handled here. Other option entries are left to the base
                // handler called just above.
                if (SelectItemData.GetMenuItem<SurveyFormCtrlXSectionSelectMapView.OptionMenuItem>(sender, ref menuItem)
                    && menuItem == SurveyFormCtrlXSectionSelectMapView.OptionMenuItem.RoadSelectMenu)
                {
                    SurveyFormCtrlXSectionSelectMapView view = Instance as SurveyFormCtrlXSectionSelectMapView;
                    if (view != null)
                    {
                        // Without this flag, OnResume would not redraw the map after a different
                        // road was chosen.
                        view.ReDraw = true;
                    }
                    ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }
}
