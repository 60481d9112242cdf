/*
 * A map fragment for cross-section road editing that takes its view from the shared data-edit
 * logic and shows its buttons on start. When the base class asks for the next drawing step, it
 * draws the view's current element onto the cross-section CAD control and then re-initializes the
 * controls. OnStart and the draw step show any exception through MesBox.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class DataEditXSecRoadXSecMapFragment : BaseXSecRoadMapFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditXSecRoadXSecMapView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                OnVisibleButton();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnCadControlDrawNext(CadControlImageView cadControlImageView)
        {
            try
            {
                var view = this.Instance as DataEditXSecRoadXSecMapView;
                var cadControl = cadControlImageView.XSectionCadControl;
                // Drawing is skipped when Instance is not this view type or the image view has no
                // cross-section control.
                if (view != null && cadControl != null)
                {
                    view.DrawElement(view.Index, ref cadControl);
                    ReinitializeControls(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
