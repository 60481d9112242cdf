using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.StationSetup
{
    /// <summary>
    /// Station setup > Benchmark on a station that already has a measured point: set up on P1
    /// (N 1000, E 2000, ground 50.000, instrument height 1.500, axis 51.500) oriented on P2 due
    /// north, A1 measured and saved, then the benchmark run again with another instrument height.
    /// </summary>
    [Collection("RawData settings")]
    public class BenchmarkInstrumentHeightTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void Benchmark_WithANewInstrumentHeight_MovesTheMeasuredPointsWithTheAxis()
        {
            // A1: 40 m due east, rising 1.100 m to a 1.600 m target: Z 51.500 + 1.100 - 1.600 =
            // 51.000. The benchmark BM1 (48.000) 20 m north, instrument height 1.700, falls
            // 2.000 m to a 1.600 m target: the axis is at 48.000 + 1.600 + 2.000 = 51.600, the
            // ground 49.900. A1 moves with the axis, 0.100 up: 51.100.
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            job.Save("BM1", 1020.0, 2000.0, 48.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
            DataCenter dataCenter = job.DataCenter;
            var measureView = new SurveyBasicMeasureView(dataCenter, null, TargetSetReg.ReadCurrent());
            measureView.OnInitialzeView();
            measureView.PointName.Item = "A1";
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 1.1, 1.6));
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, MockInstruments.Pump(measureView.RecordModule()));
            var saveView = new SurveyBasicSaveCoordDataView(dataCenter);
            Assert.True(saveView.Initialize(measureView.TSRawDataMeasured));
            saveView.ViewPointName.Item = "A1";
            Assert.True(AppJob.Done(saveView.DoWork()));
            Assert.Equal(51.0, (double)job.Load("A1").Coordinate.Z, 6);

            var data = new StationBenchmarkLogicData(dataCenter, false);
            var pointView = new StationBenchmarkView(data);
            pointView.OnInitialzeView();
            pointView.ViewCoordBM.Item = job.Load("BM1");
            pointView.ViewHeightInst.Item = (Distance)1.7;
            Assert.True(AppJob.Done(pointView.DoWork()));
            var benchmarkView = new StationBenchmarkMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), data);
            benchmarkView.OnInitialzeView();
            benchmarkView.HeightTarget.Item = (Distance)1.6;
            benchmarkView.OnManualMeasureCompleted(AppJob.Shot(0.0, 20.0, -2.0, 1.6));
            Assert.True(benchmarkView.DoWork());
            Assert.True(new StationBenchmarkResultsView(data, dataCenter.CurrentStation).DoWork(null));

            Assert.Equal(49.9, (double)StationControl.GetLastStation(dataCenter).InstrumentCoordinate.Z, 6);
            Assert.Equal(51.1, (double)job.Load("A1").Coordinate.Z, 6);
        }
    }
}
