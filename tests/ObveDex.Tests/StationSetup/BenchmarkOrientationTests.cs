using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.StationSetup
{
    /// <summary>
    /// Station setup > Benchmark after a known-point setup on S1 oriented on B1 (bearing 45°):
    /// the benchmark gives the station a new elevation and keeps its backsight angle.
    /// </summary>
    [Collection("RawData settings")]
    public class BenchmarkOrientationTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void Benchmark_KeepsTheStationsBacksightAngle()
        {
            job.Save("S1", 2000.0, 2000.0, 20.0);
            job.Save("B1", 2100.0, 2100.0, 22.0);
            job.Save("BM", 2050.0, 1950.0, 21.5);
            StationSetupTests.SetUpOnKnownPoint(job, "S1", "B1", 1.5, AppJob.Shot(45.0, 141.421, 2.1, 1.6));
            DataCenter dataCenter = job.DataCenter;
            var data = new StationBenchmarkLogicData(dataCenter, false);

            var pointView = new StationBenchmarkView(data);
            pointView.OnInitialzeView();
            pointView.ViewCoordBM.Item = job.Load("BM");
            pointView.ViewHeightInst.Item = (Distance)1.5;
            Assert.True(AppJob.Done(pointView.DoWork()));

            var measureView = new StationBenchmarkMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), data);
            measureView.OnInitialzeView();
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(0.0, 70.711, 0.5, 1.6));
            Assert.True(measureView.DoWork());
            Assert.True(new StationBenchmarkResultsView(data, dataCenter.CurrentStation).DoWork(null));

            // Station info lists the backsight bearing still 45°, as BS check compares with it.
            var info = new StationCurrentDetailView(dataCenter.CurrentStation);
            info.OnInitialzeView();
            Assert.Contains("45°00'00\"", info.ViewList.Select(row => row.TextData));
        }
    }
}
