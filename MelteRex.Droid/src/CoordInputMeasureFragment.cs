/*
 * Coordinate input by total-station measurement, with a view built on the global TS control and
 * target settings. On OK the base measurement handling runs first. If the view's DoWork then
 * succeeds, the measured coordinate is stored in global data and the fragment finishes, passing
 * back the ParcelableData received at start.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CoordInputMeasureFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordInputMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtraEx();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs before the view's DoWork, so its work comes first on each
                // press.
                base.OnButtonOKClicked(sender, e);

                CoordInputMeasureView view = Instance as CoordInputMeasureView;
                if (view != null)
                {
                    if (view.DoWork())
                    {
                        SetSurveyCoordinateToGlobalData(view.InputCoord);
                        Finish(ParcelableData);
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
