/*
 * Lets the user pick the cross section to edit on a map. The view comes from the shared edit
 * logic. Picking a cross section opens the input screen with the parcel data from the base class.
 * The road-select menu item sets a redraw flag on the view and starts the road-select activity.
 * That flag connects the menu handler to OnResume, so the map is redrawn when the user comes back.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

using System;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlXSectionSelectMapFragment : BaseRoadCadControlSelectXSectionMapFragment
    {

        protected override  BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetSurveyFormCtrlXSectionSelectMapView();
        }

        protected override void OnCadControl_SelectedXSection(ParcelableData data)
        {
            try
            {
                // The parcel data is passed on as given, so the input screen opens on the cross
                // section picked on the map.
                StartFragmentEx(typeof(DataEditFormCtrlInputFragment), data);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #region メニューイベント

        /// <summary>
        /// The map is redrawn only when the road-select menu set ReDraw, which avoids a redraw on
        /// every resume.
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var view = Instance as SurveyFormCtrlXSectionSelectMapView;
                if (view != null && view.ReDraw)
                {
                    view.ReDrawXSectionCtrl();
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // All only fills the out parameter. Every item other than XSectionSelect is left
                // to the base handler.
                var menuItem = SurveyFormCtrlXSectionSelectMapView.OptionMenuItem.All;
                if (sender.GetMenuItem(out menuItem) &&
                   menuItem == SurveyFormCtrlXSectionSelectMapView.OptionMenuItem.XSectionSelect)
                {
                    var view = Instance as SurveyFormCtrlXSectionSelectMapView;
                    if (view != null)
                    {
                        // The flag is set before the road-select activity starts, so OnResume
                        // redraws the map when the user returns.
                        view.ReDraw = true;
                    }
                    // The activity starts even if the cast fails. Only the redraw flag needs the
                    // view.
                    ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        #endregion
   }
}
