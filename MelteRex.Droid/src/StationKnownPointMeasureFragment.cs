/*
 * Measures to the known point with the total station, sharing the control, target settings and
 * known-point logic data with the setup and results screens. A successful synchronous DoWork on OK
 * moves to the known-point results screen.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationKnownPointMeasureFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationKnownPointMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StationKnownPointLogicData);
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                StationKnownPointMeasureView instance = Instance as StationKnownPointMeasureView;
                // A false result, or a view of another type, leaves the user on this screen.
                if (instance != null &&
                    instance.DoWork())
                {
                    StartFragment(typeof(StationKnownPointResultsFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
