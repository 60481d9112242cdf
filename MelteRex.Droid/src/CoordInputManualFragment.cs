/*
 * Manual coordinate entry screen. The incoming ParcelableData sets the dimension and also decides
 * what a successful save does. Without it, the controls are reset for another entry. With it, the
 * entered coordinate goes to global data and the fragment finishes, returning the same data. The
 * point-code lookup and Record caption come from BaseCoordInputFragment.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CoordInputManualFragment : BaseCoordInputFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordInputManualView(dataCenter);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                // Kept in the property because OnButtonOKClick checks it later to choose between
                // staying on the screen and returning.
                ParcelableData = GetParcelableExtra();

                CoordInputManualView view = Instance as CoordInputManualView;
                if (view != null && ParcelableData != null)
                {
                    // The integer in ParcelableData.Int is cast to the Dimention enum before being
                    // applied to the view.
                    view.SetDimention((Dimention)ParcelableData.Int);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                CoordInputManualView view = Instance as CoordInputManualView;
                if (view != null)
                {
                    if (view.DoWork())
                    {
                        // With no incoming data the screen stays up and its controls are reset so
                        // another point can be entered.
                        if (ParcelableData == null)
                        {
                            ReinitializeControls(view);
                        }
                        else
                        {
                            SetSurveyCoordinateToGlobalData(view.InputCoord);
                            // Finishing with the received data hands the caller back the same
                            // parameters it sent.
                            Finish(ParcelableData);
                        }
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
