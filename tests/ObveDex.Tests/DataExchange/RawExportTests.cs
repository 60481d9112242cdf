using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O > Export, type Survey: the raw observations of a station set up on P1
    /// (N 1000, E 2000, ground 50.000, instrument height 1.500) and oriented on P2 due north, as
    /// DataExchangeExportView writes them: DataExchangeParam filled by SetDataExchangeParam, then
    /// ExportHandler.
    /// </summary>
    [Collection("RawData settings")]
    public class RawExportTests : IDisposable
    {
        private readonly AppJob job;

        public RawExportTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            job = AppJob.Create();
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            // backsight on P2: 100 m level, read at 0°, target height 1.600
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
        }

        public void Dispose()
        {
            job.Dispose();
        }

        private string[] Export(ExportFormat format)
        {
            string path = Path.Combine(Path.GetDirectoryName(job.DataCenter.JobInfo.LogFilePath), "out." + format);
            DataExchangeParam param = new DataExchangeParam(job.DataCenter, path);
            DataExchangeExportView.SetDataExchangeParam(ref param);
            new ExportHandler(StreamType.File, path, format).Export(param);
            return Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(path))
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void ApaRaw_GivesTheStationWithItsBacksightAndSurveyShots()
        {
            // Survey > Basic: A1 shot at 90°, 40 m level and 1.100 m up, target 1.600, saved
            var measureView = new SurveyBasicMeasureView(job.DataCenter, null, TargetSetReg.ReadCurrent());
            measureView.OnInitialzeView();
            measureView.PointName.Item = "A1";
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 1.1, 1.6));
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, MockInstruments.Pump(measureView.RecordModule()));
            var saveView = new SurveyBasicSaveCoordDataView(job.DataCenter);
            Assert.True(saveView.Initialize(measureView.TSRawDataMeasured));
            saveView.ViewPointName.Item = "A1";
            Assert.True(AppJob.Done(saveView.DoWork()));

            string[] lines = Export(ExportFormat.APA_Raw);
            string[][] blocks = lines.Select(l => l.Split(',')).ToArray();
            Assert.Equal(new[] { "A", "B", "C", "D", "E", "F", "F", "Z" }, blocks.Select(f => f[0]));
            Assert.Equal("02", blocks[0][1]);
            // the station: point and instrument height
            string[] d = blocks.Single(f => f[0] == "D");
            Assert.Equal(new[] { "P1", "", "1.500" }, d.Skip(1).Take(3));
            // the backsight on P2, face one: target height 1.600, HA 0°, zenith angle
            // atan2(100, 0.1) = 89.94270° = 89°56'34", slope distance sqrt(100² + 0.1²) = 100.00005
            string[][] f = blocks.Where(b => b[0] == "F").ToArray();
            Assert.Equal(new[] { "P2", "", "1.600", "r9001", "0.0000", "89.5634", "100.000" }, f[0].Skip(1).Take(7));
            // then A1: zenith atan2(40, 1.1) = 88.42476° = 88°25'29", slope distance
            // sqrt(40² + 1.1²) = 40.0151
            Assert.Equal(new[] { "A1", "", "1.600" }, f[1].Skip(1).Take(3));
            Assert.Equal(new[] { "90.0000", "88.2529", "40.015" }, f[1].Skip(5).Take(3));
            // every block ends with the checksum of the text before it
            foreach (string line in lines)
            {
                Assert.Equal(State.CalcCkS(line.Substring(0, line.Length - 2)) + ",", line.Substring(line.Length - 2));
            }
        }
        [Fact]
        public void BellerioRaw_ReadsTheLogsDistancesAndAnglesWithTheirUnitMarks()
        {
            // the work log holds them as shown ("1.500 m", "89-56-'34\""): the station on P1, HI
            // 1.500, backsight P2 at azimuth 0°, measured HA 0°, zenith 89°56'34", SD 100.000
            string[] lines = Export(ExportFormat.Bellerio_Raw);
            Assert.Contains("ST,P1,,P2,,1.500,0.0000,0.0000", lines);
            Assert.Contains(lines, l => l.StartsWith("F1,P2,1.600,100.000,0.0000,89.5634,"));
        }

        [Fact]
        public void SdrRaw_FramesTheSdrRecordsOfTheStation()
        {
            // the start code, the SDR33 header, the station record of P1 (N, E, Z, HI) and the end code
            string[] lines = Export(ExportFormat.SDR33_Raw);
            Assert.Equal("\u0002", lines[0]);
            Assert.StartsWith("00NMSDR33V04-01", lines[1]);
            Assert.Contains(lines, l => l.StartsWith("02KI              P11000.000        2000.000        50.000          1.500"));
            Assert.Equal("\u00030000", lines[lines.Length - 1]);
        }

        [Fact]
        public void SimaCrossSectionCoordinates_TakeOnlyThePointsOfTheCrossSectionSurvey()
        {
            // Survey > Cross-section > by coordinates: shots 10 m due east and 10 m due south, each
            // 1.100 m above the axis on a 1.600 m target: K1 N 1000, E 2010 and K2 N 990, E 2000,
            // both Z 51.500 + 1.100 - 1.600 = 51.000
            var settings = new SurveyXSectionCoordSettingsView();
            settings.OnInitialzeView();
            settings.ViewAddString.Item = "K";
            settings.DoWork();
            var measureView = new SurveyXSectionCoordMeasureTSView(job.DataCenter, null, Survey.SurveyTests.Target(1.6));
            measureView.OnInitialzeView();
            foreach (double bearing in new[] { 90.0, 180.0 })
            {
                measureView.OnManualMeasureCompleted(AppJob.Shot(bearing, 10.0, 1.1, 1.6));
                measureView.OnButtonOKClick(null, EventArgs.Empty);
            }

            // P1 and P2, typed in, are left out
            string[][] a01 = Export(ExportFormat.SIMA_CoordXSecMeasure).Where(l => l.StartsWith("A01,")).Select(l => l.Split(',')).ToArray();
            Assert.Equal(new[] { "K1", "K2" }, a01.Select(f => f[2]));
            Assert.Equal(new[] { 1000.0, 2010.0, 51.0 }, a01[0].Skip(3).Take(3).Select(v => double.Parse(v, CultureInfo.InvariantCulture)));
            Assert.Equal(new[] { 990.0, 2000.0, 51.0 }, a01[1].Skip(3).Take(3).Select(v => double.Parse(v, CultureInfo.InvariantCulture)));
        }
    }
}
