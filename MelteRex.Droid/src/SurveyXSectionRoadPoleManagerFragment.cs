/*
 * Manages measuring poles on a cross-section road map. The view is built from
 * GlobalData.XSecRoadData. Its OK button is relabeled Add and opens the pole edit fragment with no
 * data. The Edit popup opens the same fragment with the selected pole's ID. The Delete popup
 * removes the selected pole asynchronously. On success it calls ZoomWindow after the viewport was
 * captured with GetCurrentViewport.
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
    public class SurveyXSectionRoadPoleManagerFragment : BaseXSecRoadMapFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The empty object initializer sets nothing; the view gets only the data center and
            // GlobalData.XSecRoadData.
            return new SurveyXSectionRoadPoleManagerView(dataCenter, GlobalData.XSecRoadData) { };
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                // The caption is set after base.OnStart, so this label is applied after the base
                // start-up code.
                ButtonOKCaption = AppResources.CommonCaption_Add;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                BaseXSecRoadMapView.PopupMenuItem menuItem = BaseXSecRoadMapView.PopupMenuItem.Edit;
                // Edit and Delete go to their handlers. Other popup entries are left to the base
                // handler called just above.
                if (SelectItemData.GetMenuItem<BaseXSecRoadMapView.PopupMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case BaseXSecRoadMapView.PopupMenuItem.Edit:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                        case BaseXSecRoadMapView.PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                SurveyXSectionRoadPoleManagerView view = Instance as SurveyXSectionRoadPoleManagerView;
                if (view != null)
                {
                    // The viewport is captured before the awaited Delete. ZoomWindow runs only
                    // when Delete returns true, so a declined or failed delete leaves the map as
                    // it is.
                    GetCurrentViewport();
                    // SelectedData is read without a null check; if it is null, the
                    // NullReferenceException is caught and shown.
                    if (await view.Delete(view.SelectedData.XRadialMeasurePoleID) == true)
                    {
                        ZoomWindow();
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                SurveyXSectionRoadPoleManagerView view = Instance as SurveyXSectionRoadPoleManagerView;
                if (view != null)
                {
                    ParcelableData data = new ParcelableData();
                    // Only the pole's ID is passed, so the edit fragment reads the pole's values
                    // itself from that ID.
                    data.ID = view.SelectedData.XRadialMeasurePoleID;
                    StartFragmentEx(typeof(SurveyXSectionRoadPoleEditFragment), data);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                SurveyXSectionRoadPoleManagerView view = Instance as SurveyXSectionRoadPoleManagerView;
                // The edit fragment opens only when IsOK returns true. Unlike Edit, no
                // ParcelableData is passed, so the edit fragment opens with no pole ID.
                if(view != null && view.IsOK() == true)
                {
                    StartFragmentEx(typeof(SurveyXSectionRoadPoleEditFragment));
                }
            }
            catch(Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }
}
