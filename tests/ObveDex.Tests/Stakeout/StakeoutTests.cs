using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Stakeout
{
    /// <summary>
    /// Stakeout (TS): from a station set up on P1 (N 1000, E 2000, ground 50.000, instrument
    /// height 1.500) oriented on P2 due north, so that the instrument reads bearings. The target is
    /// made by the job's own screen, the shot is typed in as the measuring screen's manual entry
    /// takes it, and the result is recorded as the result screen records it.
    /// </summary>
    [Collection("RawData settings")]
    public class StakeoutTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public StakeoutTests()
        {
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
        }

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>Stakeout measuring screen: the shot taken, and OK pressed.</summary>
        private StakeoutLogic Measure(StakeoutInfo target, TSRawData shot)
        {
            DataCenter dataCenter = job.DataCenter;
            var logic = new StakeoutLogic(dataCenter) { StakeoutInfo = target };
            var measureView = new StakeoutMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), logic);
            measureView.SetCoordinate(target.TargetCoordinate);
            measureView.HeightTarget.Item = shot.TargetHeight;
            measureView.OnManualMeasureCompleted(shot);
            Assert.True(AppJob.Done(measureView.DoWork()));
            return logic;
        }

        [Fact]
        public void CoordinatePoint_GivesTheMeasuredOffsetAndRecordsTheStakedPoint()
        {
            // T1 lies 30 m north and 40 m east: 50 m at a bearing of atan(40/30). The shot reads
            // 50.020 m on that bearing and rises 1.110 m: 51.500 + 1.110 - 1.600 = 51.010. The
            // staked point is N 1030.012, E 2040.016, Z 51.010: off by 0.012, 0.016 and 0.010,
            // within the 0.05 m tolerances.
            SurveyCoordinate t1 = job.Save("T1", 1030.0, 2040.0, 51.0);
            double bearing = Math.Atan2(40.0, 30.0) * 180.0 / Math.PI;

            StakeoutLogic logic = Measure(new StakeoutInfo(t1), AppJob.Shot(bearing, 50.02, 1.11, 1.6));
            var resultView = new StakeoutResultView(logic);
            resultView.OnInitialzeView();
            Assert.True(resultView.DoWork(new StakeoutAllLogic(null, null, null, null, null)));

            Coordinate diff = logic.StakeoutInfo.CalcDiffCoordinate();
            Assert.Equal(0.012, (double)diff.N, 6);
            Assert.Equal(0.016, (double)diff.E, 6);
            Assert.Equal(0.010, (double)diff.Z, 6);
            var staked = Assert.Single(CoordinateControl.SearchCoordinateByType(job.DataCenter, 192));
            Assert.Equal(1030.012, (double)staked.Coordinate.N, 6);
            Assert.Equal(2040.016, (double)staked.Coordinate.E, 6);
            Assert.Equal(51.010, (double)staked.Coordinate.Z, 6);
            Assert.True(DbSoCoordItemInfo.SearchDB(job.DataCenter.DBConnection, t1.CoordID).Measured);
        }

        [Fact]
        public void AngleDistance_PlacesTheTargetOnTheBearingAtTheDistanceAndHeight()
        {
            // 50 m at a bearing of 30°, 2.000 m above the station ground: N 1000 + 50 cos 30°,
            // E 2000 + 50 sin 30° = 2025, Z 52.000.
            var logic = new StakeoutAngleDistanceLogic(job.DataCenter);
            var view = new StakeoutAngleDistancePrmView(logic);
            view.OnInitialzeView();
            view.ViewHA.Item = AppJob.Deg(30.0);
            view.ViewLength.Item = (Distance)50.0;
            view.ViewVerticalDiff.Item = (Distance)2.0;

            Assert.True(view.DoWork(null));
            Coordinate target = view.StakeoutInfo.TargetCoordinate.Coordinate;
            Assert.Equal(1000.0 + 50.0 * Math.Cos(Math.PI / 6), (double)target.N, 6);
            Assert.Equal(2025.0, (double)target.E, 6);
            Assert.Equal(52.0, (double)target.Z, 6);
            Assert.Equal(CoordinateControl.StakeoutType.StakeoutAngleDistance, view.StakeoutInfo.StakeoutType);
        }

        [Fact]
        public void LineOffset_PlacesTheTargetAlongAndBesideTheLineOnItsGrade()
        {
            // P1-P2 runs due east for 100 m and rises 10 m. 30 m along it and 5 m to the right
            // (south of an eastward line): N 995, E 2030, on the line's grade 10 + 30 x 0.1 = 13.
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
            offsetView.ViewRightLeft.Item = RightLeft.R;
            offsetView.ViewWidth.Item = (Distance)5.0;
            offsetView.ViewDimention.Item = true;
            offsetView.ViewP1HeightConst.Item = false;

            Assert.True(offsetView.DoWork(true));
            Coordinate target = offsetView.StakeoutInfo.TargetCoordinate.Coordinate;
            Assert.Equal(995.0, (double)target.N, 6);
            Assert.Equal(2030.0, (double)target.E, 6);
            Assert.Equal(13.0, (double)target.Z, 6);
        }
    }
}
