using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.App2;
using ObveDex.Tests.Tests2;
using Xunit;

namespace ObveDex.Tests.T6
{
    /// <summary>
    /// TS Utility > Hardware with the mock total station, on a station set up on P1 oriented on
    /// P2 (60 m north, 80 m east: a backsight bearing of atan(80/60) = 53.1301°).
    /// </summary>
    [Collection("Instruments")]
    public class HardwareTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly HardwarePrmIO hardware = new HardwarePrmIO();
        private readonly AnglePrmIO angle = new AnglePrmIO();
        private readonly TSControl ts;

        public HardwareTests()
        {
            hardware.Read();
            angle.Read();
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1060.0, 2080.0, 52.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(10.0, 100.0, 2.1, 1.6));
            ts = StationCheckTests.ConnectMockTS();
        }

        public void Dispose()
        {
            Assert.True(ts.Disconnect());
            hardware.Write();
            angle.Write();
            job.Dispose();
        }

        [Fact]
        public void Rotate_TurnsToAnAngleFromTheBacksight_AndToACoordinate()
        {
            // HA 0 on the backsight: 10° entered is 10° + 53.1301° = 63.1301° on the circle.
            new AnglePrmIO { H0Direction = AngleH0Direction.BackSight }.Write();
            var byAngle = new UtilityRotateAngleView(job.DataCenter, ts);
            byAngle.OnInitialzeView();
            byAngle.ViewHA.Item = (Angle)(10.0 * Math.PI / 180.0);
            Assert.True(AppJob.Done(byAngle.Rotate()));
            StationCheckTests.WaitForHA(ts, (10.0 * Math.PI / 180.0) + Math.Atan2(80.0, 60.0));

            // P3 lies 100 m due east of P1: a bearing of 90°, whatever the zero direction.
            job.Save("P3", 1000.0, 2100.0, 51.5);
            var byCoordinate = new UtilityRotateCoordinateView(job.DataCenter, ts);
            byCoordinate.OnInitialzeView();
            byCoordinate.ViewCoordinate.Item = job.Load("P3");
            Assert.True(AppJob.Done(byCoordinate.Rotate()));
            StationCheckTests.WaitForHA(ts, Math.PI / 2);
        }
    }
}
