using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.StationSetup
{
    /// <summary>
    /// Station setup (TS > Station setup): each job through the screens that the station-setup
    /// activity shows in turn, with each shot typed in as the measuring screen's manual entry takes
    /// it, and the station stored in the job. RawData keeps the corrections process-wide, so these
    /// run in the collection of the tests that set them.
    /// </summary>
    [Collection("RawData settings")]
    public class StationSetupTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>
        /// Station setup > Known point: the point screen and the backsight measurement, up to the
        /// results screen, which is left to store the station.
        /// </summary>
        private static StationKnownPointResultsView KnownPointResults(AppJob job, string instrument, string backsight, double heightInstrument, TSRawData shot)
        {
            DataCenter dataCenter = job.DataCenter;
            var data = new StationKnownPointLogicData(dataCenter, false);

            var pointView = new StationKnownPointView(data);
            pointView.OnInitialzeView();
            pointView.ViewCoordInst.Item = job.Load(instrument);
            pointView.ViewHeightInst.Item = (Distance)heightInstrument;
            pointView.ViewCoordBS.Item = job.Load(backsight);
            Assert.True(AppJob.Done(pointView.DoWork()));

            var measureView = new StationKnownPointMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), data);
            measureView.HeightTarget.Item = shot.TargetHeight;
            measureView.OnManualMeasureCompleted(shot);
            Assert.True(measureView.DoWork());

            var resultsView = new StationKnownPointResultsView(data);
            resultsView.OnInitialzeView();
            return resultsView;
        }

        /// <summary>Station setup > Known point, to the station stored by the results screen.</summary>
        internal static Station SetUpOnKnownPoint(AppJob job, string instrument, string backsight, double heightInstrument, TSRawData shot)
        {
            StationKnownPointResultsView resultsView = KnownPointResults(job, instrument, backsight, heightInstrument, shot);
            Assert.True(AppJob.Done(resultsView.DoWork(null)));
            return StationControl.GetLastStation(job.DataCenter);
        }

        [Fact]
        public void KnownPoint_OrientsOnTheBacksightAndStoresTheStation()
        {
            // The backsight lies 60 m north and 80 m east: 100 m at a bearing of atan(80/60).
            // Instrument axis 50.000 + 1.500, target 52.000 + 1.600: the shot rises 2.100 m.
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1060.0, 2080.0, 52.0);

            Station station = SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(10.0, 100.0, 2.1, 1.6));

            Assert.Equal(1000.0, (double)station.InstrumentCoordinate.N, 6);
            Assert.Equal(2000.0, (double)station.InstrumentCoordinate.E, 6);
            Assert.Equal(50.0, (double)station.InstrumentCoordinate.Z, 6);
            Assert.Equal(1.5, (double)station.InstrumentHeight, 6);
            Assert.Equal(Math.Atan2(80.0, 60.0), (double)station.BackSightAngle, 9);
            Assert.True(job.DataCenter.CurrentStation.SetupDone);
        }

        [Fact]
        public void KnownPoint_OutsideTheToleranceAsks_AndDecliningStoresNoStation()
        {
            // The backsight is 100 m away but the shot reads 100.050 m: 0.050 m over the default
            // 0.010 m tolerance, so the results screen asks before it stores the station.
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            StationKnownPointResultsView resultsView = KnownPointResults(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.05, 0.1, 1.6));

            var setUp = resultsView.DoWork(null);
            Assert.True(Android.App.Host.RunUntil(() => Android.App.Host.Dialogs.Count > 0, 10000));
            var question = (Android.App.AlertDialog)Android.App.Host.Dialogs.Last();
            Assert.True(Android.App.Host.Click(question.GetButton((int)Android.Content.DialogButtonType.Negative)));

            Assert.False(AppJob.Done(setUp));
            Assert.Null(StationControl.GetLastStation(job.DataCenter));
            Assert.False(job.DataCenter.CurrentStation.SetupDone);
        }

        [Fact]
        public void Benchmark_ReplacesTheInstrumentElevation()
        {
            // Set up on P1 (taken as 50.000; the backsight shot rises 50.000 + 1.600 - 51.500).
            // The benchmark 20 m north stands at 48.000; with the
            // instrument height 1.500 and the target 1.600 the shot falls 1.850 m, so the ground
            // under the instrument is 48.000 + 1.600 + 1.850 - 1.500 = 49.950.
            job.Save("P1", 500.0, 500.0, 50.0);
            job.Save("P2", 500.0, 600.0, 50.0);
            job.Save("BM1", 520.0, 500.0, 48.0);
            SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
            DataCenter dataCenter = job.DataCenter;
            var data = new StationBenchmarkLogicData(dataCenter, false);

            var pointView = new StationBenchmarkView(data);
            pointView.OnInitialzeView();
            pointView.ViewCoordBM.Item = job.Load("BM1");
            pointView.ViewHeightInst.Item = (Distance)1.5;
            Assert.True(AppJob.Done(pointView.DoWork()));

            var measureView = new StationBenchmarkMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), data);
            measureView.OnInitialzeView();
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(270.0, 20.0, -1.85, 1.6));
            Assert.True(measureView.DoWork());

            Assert.True(new StationBenchmarkResultsView(data, dataCenter.CurrentStation).DoWork(null));

            Station station = StationControl.GetLastStation(dataCenter);
            Assert.Equal(500.0, (double)station.InstrumentCoordinate.N, 6);
            Assert.Equal(500.0, (double)station.InstrumentCoordinate.E, 6);
            Assert.Equal(49.95, (double)station.InstrumentCoordinate.Z, 6);
            Assert.Equal(1.5, (double)station.InstrumentHeight, 6);
        }

        [Fact]
        public void Resection_FixesTheStationFromThreeKnownPoints()
        {
            // The instrument stands at N 1000, E 1000 with its axis at 101.500, its zero turned to
            // a bearing of 30°: A (bearing 0°) reads 330°, B (90°) reads 60° and C (bearing
            // 180° + atan(80/60)) reads that less 30°, each 100 m away. A resection has no
            // instrument height, so the station is the axis: 101.500.
            job.Save("A", 1100.0, 1000.0, 102.0);
            job.Save("B", 1000.0, 1100.0, 101.0);
            job.Save("C", 940.0, 920.0, 100.5);
            DataCenter dataCenter = job.DataCenter;
            var data = new StationResectionPointLogicData(dataCenter, false);
            var selectView = new StationResectionPointSelectView(data);
            selectView.OnInitialzeView();
            double bearingC = 180.0 + Math.Atan2(80.0, 60.0) * 180.0 / Math.PI;
            Measure(selectView, data, "A", AppJob.Shot(330.0, 100.0, 2.0, 1.5));
            Measure(selectView, data, "B", AppJob.Shot(60.0, 100.0, 1.0, 1.5));
            Measure(selectView, data, "C", AppJob.Shot(bearingC - 30.0, 100.0, 0.5, 1.5));
            Assert.True(selectView.DoWork());

            var resultsView = new StationResectionPointResultsView(data);
            resultsView.OnInitialzeView();
            Assert.True(AppJob.Done(resultsView.DoWork(null)));

            // The station is stored without a name unless the settings ask to record it as a point.
            Station station = StationControl.SearchDB(dataCenter, dataCenter.CurrentStation.StationID);
            Assert.Equal(1000.0, (double)station.InstrumentCoordinate.N, 4);
            Assert.Equal(1000.0, (double)station.InstrumentCoordinate.E, 4);
            Assert.Equal(101.5, (double)station.InstrumentCoordinate.Z, 4);
            // The first point is the backsight: the station is oriented on A's bearing, 0°.
            Assert.Equal(0.0, Math.IEEERemainder((double)station.BackSightAngle, 2 * Math.PI), 6);
        }

        /// <summary>Resection: a known point picked on the select screen, then measured and added.</summary>
        private void Measure(StationResectionPointSelectView selectView, StationResectionPointLogicData data, string name, TSRawData shot)
        {
            selectView.ViewCoord.Item = job.Load(name);
            Assert.True(AppJob.Done(selectView.CheckInputData()));
            data.CoordResection = selectView.GetCoordinate();

            var measureView = new StationResectionPointMeasureView(job.DataCenter, null, TargetSetReg.ReadCurrent(), data);
            measureView.HeightTarget.Item = shot.TargetHeight;
            measureView.OnManualMeasureCompleted(shot);
            Assert.True(measureView.DoWork());
            Assert.True(measureView.Add());
        }
    }
}
