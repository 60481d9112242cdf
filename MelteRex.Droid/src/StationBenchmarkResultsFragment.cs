/*
 * Shows the benchmark results built from the shared benchmark logic data and the data center's
 * current station. On OK, the view finishes its work with the total-station control, and if that
 * succeeds the whole module closes.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationBenchmarkResultsFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationBenchmarkResultsView(GlobalData.StationBenchmarkLogicData, GlobalData.DataCenter.CurrentStation);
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
                StationBenchmarkResultsView instance = Instance as StationBenchmarkResultsView;
                if (instance != null &&
                    instance.DoWork(GlobalData.TSControl))
                {
                    FinishModule();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
