using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.App2;
using Xunit;

namespace ObveDex.Tests.M54
{
    /// <summary>
    /// Stakeout (TS) from a station set up on P1 (N 1000, E 2000, ground 50.000, instrument
    /// height 1.500) oriented on P2 (60 m north, 80 m east: a backsight bearing of
    /// atan(80/60) = 53.1301°), run through the job's own screens.
    /// </summary>
    [Collection("RawData settings")]
    public class G4StakeoutTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly AnglePrmIO angle = new AnglePrmIO();

        public G4StakeoutTests()
        {
            angle.Read();
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1060.0, 2080.0, 52.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(10.0, 100.0, 2.1, 1.6));
        }

        public void Dispose()
        {
            angle.Write();
            job.Dispose();
        }

        [Fact]
        public void AngleDistance_WithHA0OnTheBacksight_ReopenedAndConfirmed_KeepsTheTarget()
        {
            // HA 0 on the backsight: 30° entered is a bearing of 30° + 53.1301°; 50 m on it. The
            // screen opened again over the same data shows 30° and OK gives the same target.
            new AnglePrmIO { H0Direction = AngleH0Direction.BackSight }.Write();
            double bearing = Math.PI / 6 + Math.Atan2(80.0, 60.0);
            var logic = new StakeoutAngleDistanceLogic(job.DataCenter);
            var view = new StakeoutAngleDistancePrmView(logic);
            view.OnInitialzeView();
            view.ViewHA.Item = AppJob.Deg(30.0);
            view.ViewLength.Item = (Distance)50.0;
            view.ViewVerticalDiff.Item = (Distance)2.0;
            Assert.True(view.DoWork(null));

            var again = new StakeoutAngleDistancePrmView(logic);
            again.OnInitialzeView();
            Assert.Equal(Math.PI / 6, (double)again.ViewHA.Item, 9);
            Assert.True(again.DoWork(null));
            Coordinate target = again.StakeoutInfo.TargetCoordinate.Coordinate;
            Assert.Equal(1000.0 + 50.0 * Math.Cos(bearing), (double)target.N, 6);
            Assert.Equal(2000.0 + 50.0 * Math.Sin(bearing), (double)target.E, 6);
        }
    }
}
