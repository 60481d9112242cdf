using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O, SIMA road: a road file the test writes is imported by DataExchangeImportView
    /// (off the UI thread, as DataExchangeImportFragment runs it), the road is picked for the job
    /// and written out again by ExportHandler.
    /// </summary>
    public class SimaRoadMiddlePitchTests : IDisposable
    {
        private readonly string folder;
        private readonly JobLogic jobLogic = new JobLogic();

        public SimaRoadMiddlePitchTests()
        {
            ConstantData.DistanceUnit = DistanceUnit.Meter;
            folder = AppTestHost.NewFolder("ObveDexSimaPitch");
            Assert.True(AppJob.Done(AppTestHost.CreateJob(jobLogic, folder, "job")));
            MesBox.Activity = new Android.App.Activity();
        }

        public void Dispose()
        {
            MesBox.Activity = null;
            AppTestHost.CloseJob(jobLogic);
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        /// <summary>Imports a straight road BP (N 0) to EP (N 100) with the given F03 line and exports it again.</summary>
        private string[][] ImportAndExport(string f03)
        {
            string exchange = JobLogic.GetFolderPath(ConstantData.AppPath);
            string file = Path.Combine(exchange, "road" + Guid.NewGuid().ToString("N") + ".sim");
            string path = Path.ChangeExtension(file, ".out.sim");
            File.WriteAllBytes(file, Encoding.GetEncoding("shift_jis").GetBytes(
                "G00,04,site,\r\nA00,\r\nA01,1,BP,0,0,0,\r\nA01,2,EP,100,0,0,\r\nA99,\r\n" +
                "Z00,/ ROAD /,\r\nF00,1,1,ROAD,3,\r\n" + f03 + "\r\nB01,1,BP,\r\nB01,2,EP,\r\nF99,\r\n"));
            try
            {
                DataExchangeImportView view = new DataExchangeImportView(jobLogic.DataCenter);
                view.OnInitialzeView();
                view.ViewImportFormat.Item = ImportFormat.SIMA_Road;
                view.ViewImportFileName.Item = Path.GetFileName(file);
                Assert.True(AppJob.Done(Task.Run(() => view.DoWork())));
                Assert.Empty(view.ErrorInfoList);

                RoadSelectView roads = jobLogic.CreateRoadSelectView();
                roads.OnInitialzeView();
                roads.ViewRoadSelect = roads.ViewRoadList.Single(r => r.TextMain == "ROAD");
                Assert.True(roads.DoWork());

                DataExchangeParam param = new DataExchangeParam(jobLogic.DataCenter, path);
                DataExchangeExportView.SetDataExchangeParam(ref param);
                new ExportHandler(StreamType.File, path, ExportFormat.SIMA_Road).Export(param);
                return Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(path))
                    .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(',')).ToArray();
            }
            finally
            {
                File.Delete(file);
                File.Delete(path);
            }
        }

        [Fact]
        public void SimaRoad_MiddlePitchOfTheF03Line_SetsTheIntermediateStakes()
        {
            // station pitch 20 m, middle pitch 10 m: a stake every 10 m, and the F03 line written
            // out again carries both pitches
            string[][] lines = ImportAndExport("F03,0,20,10,");

            string[][] centre = lines.SkipWhile(f => !(f[0] == "F00" && f[4] == "3")).TakeWhile(f => f[0] != "F99").ToArray();
            Assert.Equal(new[] { "0.000", "20.000", "10.000" }, centre.First(f => f[0] == "F03").Skip(1).Take(3));
            Assert.Equal(new[] { "BP", "NO.0+10.000", "NO.1", "NO.1+10.000" }, centre.Where(f => f[0] == "B01").Select(f => f[2]).Take(4));
        }
    }
}
