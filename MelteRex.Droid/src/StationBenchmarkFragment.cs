/*
 * Opens the benchmark station setup screen on the shared benchmark logic data, which the benchmark
 * measure and results screens are also built on. OK is shown on start, and when the view's
 * asynchronous DoWork succeeds the flow moves on to the benchmark measurement screen.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationBenchmarkFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationBenchmarkView(GlobalData.StationBenchmarkLogicData);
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

        /// <summary>
        /// Unlike the measure screens, this handler calls no base OK handler first; it only checks
        /// the view type and awaits its work.
        /// </summary>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                StationBenchmarkView instance = Instance as StationBenchmarkView;
                if (instance != null &&
                    await instance.DoWork())
                {
                    StartFragment(typeof(StationBenchmarkMeasureFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
