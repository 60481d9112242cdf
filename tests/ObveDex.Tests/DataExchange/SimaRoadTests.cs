/*
 * Tests the SIMA road round trip of the data exchange. Each test writes a Shift-JIS road file into
 * the exchange folder and imports it through the import view on a worker task. Where the import
 * succeeds, the test picks the road for the job and exports it back to a file for checking. The
 * constructor opens a fresh job in a temporary folder and sets the unit and activity the import
 * needs, and Dispose undoes these in reverse order before deleting the folder. Import and Export
 * wrap the view and handler calls so every test uses the same sequence.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
    /// Job > Data I/O, SIMA road: a road file the test writes is read by DataExchangeImportView
    /// (as DataExchangeImportFragment runs it, off the UI thread, the alignment then being
    /// calculated on the UI thread) and written out again by ExportHandler.
    /// </summary>
    public class SimaRoadTests : IDisposable
    {
        /// <summary>
        /// Temporary folder that holds this test's job; Dispose deletes it with everything in it.
        /// </summary>
        private readonly string folder;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own JobLogic and job.
        /// </summary>
        private readonly JobLogic jobLogic = new JobLogic();

        public SimaRoadTests()
        {
            // Registers the code-page encodings; without it the GetEncoding("shift_jis") calls
            // below throw on .NET Core.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Metres, as the unit settings screen sets them: the exchange files carry display-unit values.
            ConstantData.DistanceUnit = DistanceUnit.Meter;
            folder = AppTestHost.NewFolder("ObveDexSimaRoad");
            // The job must exist before any import, because the views below all work on
            // jobLogic.DataCenter.
            Assert.True(AppJob.Done(AppTestHost.CreateJob(jobLogic, folder, "job")));
            // the import screen's activity, on which the import calculates the alignment
            MesBox.Activity = new Android.App.Activity();
        }

        public void Dispose()
        {
            // Clears the activity, then closes the job. It then clears the SQLite pools so no
            // pooled connection keeps the job database open while the folder is deleted.
            MesBox.Activity = null;
            AppTestHost.CloseJob(jobLogic);
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Imports a file that already sits in the exchange folder, since the view is given only
        /// its file name. DoWork runs on a pool thread. The first test expects a failure there to
        /// reach the caller as an AggregateException. When the import completes, ErrorInfoList must
        /// be empty.
        /// </summary>
        private bool Import(string file)
        {
            DataExchangeImportView view = new DataExchangeImportView(jobLogic.DataCenter);
            view.OnInitialzeView();
            view.ViewImportFormat.Item = ImportFormat.SIMA_Road;
            view.ViewImportFileName.Item = Path.GetFileName(file);
            bool done = AppJob.Done(Task.Run(() => view.DoWork()));
            Assert.Empty(view.ErrorInfoList);
            return done;
        }

        [Fact]
        public void SimaRoad_OfAnIPLineAlone_IsRefused_AndNoRoadIsLeft()
        {
            // an IP line (type 1) with no centre or main line to measure chainage along
            string file = Path.Combine(JobLogic.GetFolderPath(ConstantData.AppPath), "road" + Guid.NewGuid().ToString("N") + ".sim");
            // Shift-JIS bytes with CRLF line ends: points BP (0,0) and EP (100,0) in the A block,
            // then only a type-1 line over them in the F block.
            File.WriteAllBytes(file, Encoding.GetEncoding("shift_jis").GetBytes(
                "A00,\r\nA01,1,BP,0,0,0,\r\nA01,2,EP,100,0,0,\r\nA99,\r\n" +
                "F00,1,1,IPONLY,1,\r\nB01,1,BP,\r\nB01,2,EP,\r\nF99,\r\n"));
            try
            {
                // The import's failure comes wrapped; its inner message must be the no-data
                // resource text.
                AggregateException error = Assert.Throws<AggregateException>(() => Import(file));
                Assert.Equal(ObveDex.Mobile.App.Properties.Resources.DataExchangeMessage_ImportNoData, error.InnerException.Message);
                // A new road select view reads the job's roads; the empty list shows the refused
                // import stored no road.
                RoadSelectView roads = jobLogic.CreateRoadSelectView();
                roads.OnInitialzeView();
                Assert.Empty(roads.ViewRoadList);
            }
            finally
            {
                // Deleted in finally so a failed assertion does not leave the file in the exchange
                // folder.
                File.Delete(file);
            }
        }

        [Fact]
        public void SimaRoad_ImportedCentreLine_IsExportedWithAStakeEveryPitch()
        {
            string exchange = JobLogic.GetFolderPath(ConstantData.AppPath);
            // A new GUID in the name keeps the test's files apart in the exchange folder; the
            // export is written beside the input as .out.sim.
            string file = Path.Combine(exchange, "road" + Guid.NewGuid().ToString("N") + ".sim");
            string path = Path.ChangeExtension(file, ".out.sim");
            File.WriteAllBytes(file, Encoding.GetEncoding("shift_jis").GetBytes(
                "G00,04,site,\r\n" +
                "A00,\r\n" +
                "A01,1,BP,0,0,0,\r\n" +
                "A01,2,P2,60,0,0,\r\n" +
                "A01,3,EP,100,0,0,\r\n" +
                "A99,\r\n" +
                "Z00,/ ROAD /,\r\n" +
                "F00,1,1,ROAD,3,\r\n" +
                "F03,0,20,0,\r\n" +
                "B01,1,BP,\r\n" +
                "B01,2,P2,\r\n" +
                "B01,3,EP,\r\n" +
                "F99,\r\n"));
            try
            {
                // The import must succeed before the road can be found by name.
                Assert.True(Import(file));

                // Job > Design data: the imported road is picked for the job
                RoadSelectView roads = jobLogic.CreateRoadSelectView();
                roads.OnInitialzeView();
                // Single also checks that exactly one road named ROAD exists after the import.
                roads.ViewRoadSelect = roads.ViewRoadList.Single(r => r.TextMain == "ROAD");
                Assert.True(roads.DoWork());

                DataExchangeParam param = new DataExchangeParam(jobLogic.DataCenter, path);
                DataExchangeExportView.SetDataExchangeParam(ref param);
                // SetDataExchangeParam fills the parameters from the job, and the handler writes
                // the picked road to path as SIMA road.
                new ExportHandler(StreamType.File, path, ExportFormat.SIMA_Road).Export(param);
                // Each record ends with a comma, so splitting leaves an empty last field; the
                // indexes used below never reach it.
                string[][] lines = Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(path))
                    .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(',')).ToArray();

                // a straight line of 100 m from BP (N 0) to EP (N 100), stakes every 20 m (pitch of
                // the F03 line): NO.1 to NO.4 at N 20, 40, 60, 80, E 0
                Dictionary<string, double[]> points = lines.Where(f => f[0] == "A01")
                    .ToDictionary(f => f[2], f => new[] { Number(f[3]), Number(f[4]) });
                // ToDictionary throws on a duplicate name, so a point exported twice fails here.
                // The expected keys are the file's three points, then the stakes: 100 m at a 20 m
                // pitch gives stakes at 20, 40, 60 and 80, named NO.1 to NO.4.
                Assert.Equal(new[] { "BP", "P2", "EP", "NO.1", "NO.2", "NO.3", "NO.4" }, points.Keys);
                // Index 0 is field 3, the north. NO.3 is still exported as a point at 60, the same
                // position as P2.
                Assert.Equal(new[] { 0.0, 60, 100, 20, 40, 60, 80 }, points.Values.Select(v => v[0]));
                // Index 1 is field 4, the east, which is 0 everywhere on this line.
                Assert.All(points.Values, v => Assert.Equal(0.0, v[1]));

                // the centre line (type 3) runs through its points in chainage order; at 60 m the
                // stake falls on P2, which stands in its place
                string[][] centre = lines.SkipWhile(f => !(f[0] == "F00" && f[4] == "3")).TakeWhile(f => f[0] != "F99").ToArray();
                // Here NO.3 is missing although it was exported as a point, because P2 takes its
                // place on the line.
                Assert.Equal(new[] { "BP", "NO.1", "NO.2", "P2", "NO.4", "EP" }, centre.Where(f => f[0] == "B01").Select(f => f[2]));
                // The B03 records carry each point's chainage in field 1, rising by the 20 m pitch
                // from 0 to 100.
                Assert.Equal(new[] { 0.0, 20, 40, 60, 80, 100 }, centre.Where(f => f[0] == "B03").Select(f => Number(f[1])));
                // The output must end with a G99 record.
                Assert.Equal("G99", lines.Last()[0]);
            }
            finally
            {
                File.Delete(file);
                File.Delete(path);
            }
        }

        [Fact]
        public void SimaRoad_ImportedWhileARoadIsPicked_LeavesThePickedRoadForTheExport()
        {
            string exchange = JobLogic.GetFolderPath(ConstantData.AppPath);
            string file = Path.Combine(exchange, "road" + Guid.NewGuid().ToString("N") + ".sim");
            string other = Path.Combine(exchange, "road" + Guid.NewGuid().ToString("N") + ".sim");
            string path = Path.ChangeExtension(file, ".out.sim");
            File.WriteAllBytes(file, Encoding.GetEncoding("shift_jis").GetBytes(
                "A00,\r\nA01,1,BP,0,0,0,\r\nA01,2,EP,100,0,0,\r\nA99,\r\n" +
                "F00,1,1,ROAD,3,\r\nF03,0,20,0,\r\nB01,1,BP,\r\nB01,2,EP,\r\nF99,\r\n"));
            // SIDE's points and pitch differ from ROAD's, so if any of its data reached ROAD's
            // export the text would change.
            File.WriteAllBytes(other, Encoding.GetEncoding("shift_jis").GetBytes(
                "A00,\r\nA01,1,S1,0,500,0,\r\nA01,2,S2,0,540,0,\r\nA99,\r\n" +
                "F00,1,1,SIDE,3,\r\nF03,0,50,0,\r\nB01,1,S1,\r\nB01,2,S2,\r\nF99,\r\n"));
            try
            {
                Assert.True(Import(file));
                RoadSelectView roads = jobLogic.CreateRoadSelectView();
                roads.OnInitialzeView();
                roads.ViewRoadSelect = roads.ViewRoadList.Single(r => r.TextMain == "ROAD");
                Assert.True(roads.DoWork());

                // Exported to its own .before.sim file, so the later export to path can be
                // compared with it as text.
                string before = Export(Path.ChangeExtension(file, ".before.sim"));

                // a second road is read in while ROAD is the job's road: ROAD's export stays as it was
                Assert.True(Import(other));
                // Compared as whole strings, so any change in ROAD's records or their order fails
                // the test.
                Assert.Equal(before, Export(path));
            }
            finally
            {
                File.Delete(file);
                File.Delete(other);
                File.Delete(path);
                // The .before.sim path is rebuilt from file exactly as for the first export.
                File.Delete(Path.ChangeExtension(file, ".before.sim"));
            }
        }

        /// <summary>
        /// Same steps as the second test's export. It returns the written file decoded from
        /// Shift-JIS so that two exports can be compared as strings.
        /// </summary>
        private string Export(string path)
        {
            DataExchangeParam param = new DataExchangeParam(jobLogic.DataCenter, path);
            DataExchangeExportView.SetDataExchangeParam(ref param);
            new ExportHandler(StreamType.File, path, ExportFormat.SIMA_Road).Export(param);
            return Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(path));
        }

        private static double Number(string text)
        {
            // Invariant culture, so the decimal point parses the same under any current culture.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
