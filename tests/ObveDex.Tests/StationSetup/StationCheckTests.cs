using System;
using System.Linq;
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.StationSetup
{
    /// <summary>
    /// Station setup > BS check and Station info, after a known-point setup on P1 oriented on P2,
    /// which lies 60 m north and 80 m east: a backsight bearing of atan(80/60) = 53.130°.
    /// </summary>
    [Collection("Instruments")]
    public class StationCheckTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly double backsight = Math.Atan2(80.0, 60.0);

        public StationCheckTests()
        {
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1060.0, 2080.0, 52.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(10.0, 100.0, 2.1, 1.6));
        }

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>
        /// The mock total station connected as the TS comm screen connects the simulator, its
        /// angles streaming as the measuring screens have them.
        /// </summary>
        internal static TSControl ConnectMockTS()
        {
            MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
            TSControl ts = Utility.SetMockInstance();
            ts.Activity = new Activity();
            Assert.True(MockInstruments.Pump(ts.AutoConnect(new TSControl.TInitializeOrionInfo { bEnableInternal = true })));
            ts.AngleUpdateEnabled = true;
            return ts;
        }

        /// <summary>Waits until the streamed horizontal angle reads the given one.</summary>
        internal static void WaitForHA(TSControl ts, double ha)
        {
            Assert.True(Host.RunUntil(() =>
                ts.MeasureAngleData.HA.HasValue
                && Math.Abs(Math.IEEERemainder((double)ts.MeasureAngleData.HA - ha, 2 * Math.PI)) < 1e-5, 5000), "HA " + (double)ts.MeasureAngleData.HA);
        }

        [Fact]
        public void BSCheck_ShowsTheBacksightError_AndResetSetsTheInstrumentToTheBacksightBearing()
        {
            // Aimed at 0.61 rad (34.950°): 34.950° - 53.130° = -18.180°, -18°10'47" off the backsight.
            TSControl ts = ConnectMockTS();
            try
            {
                Assert.True(ts.TurnTo((Angle)0.61, (Angle)1.5));
                WaitForHA(ts, 0.61);

                var view = new StationBSCheckView(job.DataCenter, ts, TargetSetReg.ReadCurrent());
                view.OnInitialzeView();
                view.OnAngleChanged();
                Assert.Equal("-18°10'47\"", view.MeasurePageList[0].DataList[2].TextData);

                var reset = view.DoWork();
                Assert.True(Host.RunUntil(() => Host.Dialogs.Count > 0, 10000));
                Assert.True(Host.Click(((AlertDialog)Host.Dialogs.Last()).GetButton((int)Android.Content.DialogButtonType.Positive)));
                Assert.True(AppJob.Done(reset));

                // The instrument now reads the backsight bearing where it read 0.61 rad before:
                // its circle is turned by 18.180°, which the site-return settings keep. The check
                // stops the angle stream; the next measuring screen starts it again.
                Assert.False(ts.AngleUpdateEnabled);
                ts.AngleUpdateEnabled = true;
                WaitForHA(ts, backsight);
                var siteReturn = new JobReturnPrmIO();
                siteReturn.Read();
                Assert.Equal(backsight - 0.61, (double)siteReturn.HAOffset, 1e-5);
                Assert.True(job.DataCenter.CurrentStation.SetupDone);
            }
            finally
            {
                // The circle offset is the process's, as on the phone: later tests start unturned.
                ts.SetHAngleOffset((Angle)0.0);
                Assert.True(ts.Disconnect());
            }
        }

        [Fact]
        public void StationInfo_ShowsTheStationSetUp()
        {
            // The backsight bearing atan(80/60) = 53.1301° = 53°07'48".
            var view = new StationCurrentDetailView(job.DataCenter.CurrentStation);
            view.OnInitialzeView();
            Assert.Equal(new[] { "P1", "1000.000 m", "2000.000 m", "50.000 m", "P2", "53°07'48\"", "1.500 m" },
                view.ViewList.Select(row => row.TextData));
        }
    }
}
