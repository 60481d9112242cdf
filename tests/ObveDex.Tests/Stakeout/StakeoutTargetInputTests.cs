using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Stakeout
{
    /// <summary>
    /// Stakeout (TS) from a station set up on P1 (N 1000, E 2000, ground 50.000, instrument
    /// height 1.500) oriented on P2 (60 m north, 80 m east: a backsight bearing of
    /// atan(80/60) = 53.1301°), run through the job's own screens.
    /// </summary>
    [Collection("RawData settings")]
    public class StakeoutTargetInputTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly AnglePrmIO angle = new AnglePrmIO();

        public StakeoutTargetInputTests()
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

        [Fact]
        public void LineOffset_HeightScreenBySlopeRatio_PlacesThePointAtTheWidthItGives()
        {
            // L1-L2 runs due east and rises 10 m in 100 m. The plan screen: 30 m along, 5 m to the
            // left. The height screen by height difference and slope ratio, to the left: 1 m down
            // at 1:2 is 2 m wide, so the point lies 2 m north of the line (N 1002, E 2030), 1 m
            // below its grade 13: Z 12.
            job.Save("L1", 1000.0, 2000.0, 10.0);
            job.Save("L2", 1000.0, 2100.0, 20.0);
            var logic = new StakeoutLineOffsetLogic(job.DataCenter);
            logic.SelectWayCoord = StakeoutLineOffsetLogic.DefSelectWayCoord.SelectFromDB;
            var referenceView = new StakeoutLineOffsetReferencePositionView(logic);
            referenceView.OnInitialzeView();
            referenceView.ViewStartPointCoord.Item = job.Load("L1");
            referenceView.ViewEndPointCoord.Item = job.Load("L2");
            Assert.True(referenceView.DoWork());

            var offsetView = new StakeoutOffsetPrmView(logic);
            offsetView.OnInitialzeView();
            offsetView.ViewLength.Item = (Distance)30.0;
            offsetView.ViewRightLeft.Item = RightLeft.L;
            offsetView.ViewWidth.Item = (Distance)5.0;
            offsetView.ViewDimention.Item = true;
            offsetView.ViewP1HeightConst.Item = false;
            Assert.True(offsetView.DoWork(false));

            var heightView = new StakeoutOffsetPrmVDView(logic);
            heightView.OnInitialzeView();
            heightView.ViewSelectWayHeight.Item = RoadPlanXSectionInputPrmView.InputTypeT.H_GD;
            heightView.ViewRightLeft.Item = RightLeft.L;
            heightView.ViewSlopeRatio.Item = (Distance)2.0;
            heightView.ViewDiffHeight.Item = (Distance)(-1.0);
            Assert.True(heightView.DoWork(false));
            Coordinate target = heightView.StakeoutInfo.TargetCoordinate.Coordinate;
            Assert.Equal(1002.0, (double)target.N, 6);
            Assert.Equal(2030.0, (double)target.E, 6);
            Assert.Equal(12.0, (double)target.Z, 6);
        }
    }
}
