/*
 * Handles the benchmark measurement step with the total station. The view shares the total-station
 * control, target settings and the same benchmark logic data as the setup and results screens. A
 * successful OK moves on to the benchmark results screen.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationBenchmarkMeasureFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationBenchmarkMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StationBenchmarkLogicData);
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

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                StationBenchmarkMeasureView instance = Instance as StationBenchmarkMeasureView;
                // DoWork is synchronous here, unlike the awaited call on the setup screen. The
                // screen change happens as soon as it returns true, and a false result keeps the
                // user measuring.
                if (instance != null &&
                    instance.DoWork())
                {
                    StartFragment(typeof(StationBenchmarkResultsFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
