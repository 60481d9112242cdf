/*
 * Round-trips coordinate files through a job database. Each test writes APA, SIMA or CSV text as
 * Shift_JIS, imports it with ImportHandler and checks the stored N, E and Z per point name, then
 * exports with ExportHandler and checks the file field by field. Process-wide setup (the code page
 * provider, an Application object and a registry database) runs once under a lock. Each test
 * instance gets its own temp folder, SQLite job and DataCenter, removed in Dispose. Both handlers
 * take a DataExchangeParam filled by SetDataExchangeParam, as the app's views do.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.DataExchange;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O: a file the test writes is imported into a new job database and exported
    /// again, as DataExchangeImportView and DataExchangeExportView do it: DataExchangeParam
    /// filled by SetDataExchangeParam, then ImportHandler and ExportHandler.
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// Guards the one-time setup: xUnit builds a new instance for every test and may run test
        /// classes in parallel, so the flag is checked and set under the lock.
        /// </summary>
        private static readonly object s_Setup = new object();
        private static bool s_Ready;

        private readonly string folder;
        private readonly DBConnection job;
        private readonly DataCenter dataCenter;

        public ImportExportTests()
        {
            lock (s_Setup)
            {
                if (!s_Ready)
                {
                    // Android's runtime has Shift_JIS, which the exchange files are written in.
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    // The app's Application object, which the parameters read the program name from.
                    new Android.App.Application(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                    // The registry gets its own GUID-named folder in the temp directory, which
                    // this class never deletes.
                    string registry = Path.Combine(Path.GetTempPath(), "ObveDexExchangeRegistry" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(registry);
                    RegistryMgr.Initialize(new DBConnection(), Path.Combine(registry, "registry.sqlite"));
                    s_Ready = true;
                }
            }

            // Metres, as the unit settings screen sets them: the exchange files carry display-unit values.
            ConstantData.DistanceUnit = DistanceUnit.Meter;
            folder = Path.Combine(Path.GetTempPath(), "ObveDexExchange" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            job = new DBConnection();
            Assert.True(job.Create(Path.Combine(folder, "job.sqlite"), DBConnection.DataBaseType.SQLight));
            dataCenter = new DataCenter();
            dataCenter.DBConnection = job;
            dataCenter.SetJobInfo(new JobInfo(job));
        }

        public void Dispose()
        {
            job.Close();
            Directory.Delete(folder, true);
        }

        private DataExchangeParam Param(string path)
        {
            DataExchangeParam param = new DataExchangeParam(dataCenter, path);
            DataExchangeExportView.SetDataExchangeParam(ref param);
            return param;
        }

        private List<Context.ErrorInfo> Import(ImportFormat format, string text)
        {
            // The format's enum name becomes the file extension, so every import of one format
            // within a test writes the same path again.
            string path = Path.Combine(folder, "in." + format);
            File.WriteAllBytes(path, Encoding.GetEncoding("shift_jis").GetBytes(text));
            List<Context.ErrorInfo> errors = new List<Context.ErrorInfo>();
            new ImportHandler(StreamType.File, path, format, null, null).Import(Param(path), null, null, ref errors);
            return errors;
        }

        private string[] Export(ExportFormat format)
        {
            // Every export of one format goes to the same out file, so each result is read before
            // the next export. Splitting on CRLF with empty pieces dropped leaves no empty last
            // line after the final line break.
            string path = Path.Combine(folder, "out." + format);
            new ExportHandler(StreamType.File, path, format).Export(Param(path));
            return Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(path))
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        private string[] Export(ExportFormat format, DataExchangeParam.Export_Filter.Attrib attribs)
        {
            string path = Path.Combine(folder, "out." + format);
            DataExchangeParam param = Param(path);
            // The filter's kinds are replaced as a whole, and null is passed too, for which the
            // test expects every kind.
            param.ExportFilter.Attribs = attribs;
            new ExportHandler(StreamType.File, path, format).Export(param);
            return Encoding.GetEncoding("shift_jis").GetString(File.ReadAllBytes(path))
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string Line(string block)
        {
            // Builds an APA block: the text, then its checksum from CalcCkS over that text, then a
            // comma and CRLF.
            return block + State.CalcCkS(block) + ",\r\n";
        }

        private static double Number(string text)
        {
            // Parses with the invariant culture, so a decimal point is read the same whatever the
            // machine's locale.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private Dictionary<string, double[]> Stored()
        {
            // Keyed by point name, and ToDictionary throws if two stored points share a name,
            // which would show a duplicated import.
            return DbCoordinate.SearchDbByType(job, 0).ToDictionary(
                c => c.PointCtrl.PointName,
                c => new[] { (double)c.CoordValue.N, (double)c.CoordValue.E, (double)c.CoordValue.Z });
        }

        [Fact]
        public void ApaCoordinates_ComeBackFromTheJobAsTheyWereRead()
        {
            Import(ImportFormat.APA_Coord,
                Line("A,01,") +
                "G,K1,-1234.567,9876.543,12.345,KUI,\r\n" +
                "G,K2,100.5,-200.25,0,\r\n" +
                Line("Z,"));

            Dictionary<string, double[]> stored = Stored();
            Assert.Equal(new[] { -1234.567, 9876.543, 12.345 }, stored["K1"]);
            Assert.Equal(new[] { 100.5, -200.25, 0.0 }, stored["K2"]);

            // the saved setting shows codes, so the header is the A,02 one and G blocks carry the code
            string[] lines = Export(ExportFormat.APA_Coord);
            // The header is A,02 rather than the imported A,01, since it follows the saved code
            // setting and not the input.
            Assert.StartsWith("A,02,", lines[0]);
            // The file must end with the same Z block the input ended with, its CRLF trimmed.
            Assert.Equal(Line("Z,").TrimEnd(), lines[lines.Length - 1]);
            // The G blocks are the lines between the header and the closing Z block.
            string[][] g = lines.Skip(1).Take(lines.Length - 2).Select(l => l.Split(',')).ToArray();
            Assert.Equal(new[] { "G", "G" }, g.Select(f => f[0]));
            Assert.Equal(new[] { "K1", "K2" }, g.Select(f => f[1]));
            Assert.Equal(new[] { -1234.567, 9876.543, 12.345 }, g[0].Skip(2).Take(3).Select(Number));
            Assert.Equal(new[] { 100.5, -200.25, 0.0 }, g[1].Skip(2).Take(3).Select(Number));
            // The sixth field holds KUI for K1 and is empty for K2, whose input line had nothing
            // after its height.
            Assert.Equal(new[] { "KUI", "" }, g.Select(f => f[5]));
            // every block ends with the checksum of the text before it
            foreach (string line in lines)
            {
                // After splitting, a line ends with its one-character checksum and a comma. For
                // the Z block, CalcCkS of "Z," plus a comma must equal the line's last two
                // characters.
                Assert.Equal(State.CalcCkS(line.Substring(0, line.Length - 2)) + ",", line.Substring(line.Length - 2));
            }
        }

        [Fact]
        public void SimaCoordinates_ComeBackFromTheJobAsTheyWereRead()
        {
            Import(ImportFormat.SIMA_Coord,
                "G00,04,site,\r\n" +
                "Z00,/座標/,\r\n" +
                "A00,\r\n" +
                "A01,7,BM1,5000.125,-300.5,45.75,\r\n" +
                "A01,9,BM2,5010,-290,46,\r\n" +
                "A99,\r\n");

            Dictionary<string, double[]> stored = Stored();
            Assert.Equal(new[] { 5000.125, -300.5, 45.75 }, stored["BM1"]);
            Assert.Equal(new[] { 5010.0, -290.0, 46.0 }, stored["BM2"]);

            string[] lines = Export(ExportFormat.SIMA_Coord);
            // The export adds a Z01 and a closing G99 that the input did not have.
            Assert.Equal(new[] { "G00", "Z00", "Z01", "A00", "A01", "A01", "A99", "G99" }, lines.Select(l => l.Split(',')[0]));
            string[][] a01 = lines.Where(l => l.StartsWith("A01,")).Select(l => l.Split(',')).ToArray();
            // point numbers are given anew from 1
            Assert.Equal(new[] { "1", "2" }, a01.Select(f => f[1].Trim()));
            Assert.Equal(new[] { "BM1", "BM2" }, a01.Select(f => f[2]));
            Assert.Equal(new[] { 5000.125, -300.5, 45.75 }, a01[0].Skip(3).Take(3).Select(Number));
            Assert.Equal(new[] { 5010.0, -290.0, 46.0 }, a01[1].Skip(3).Take(3).Select(Number));
        }

        [Fact]
        public void CsvCoordinates_ComeBackFromTheJobAsTheyWereRead()
        {
            Import(ImportFormat.CSV_Coord,
                "P1,10.001,-20.002,3.003,KUI,first\r\n" +
                "P2,-0.5,0.25,,,\r\n");

            Dictionary<string, double[]> stored = Stored();
            Assert.Equal(new[] { 10.001, -20.002, 3.003 }, stored["P1"]);

            string[] lines = Export(ExportFormat.CSV_Coord);
            string[][] rows = lines.Select(l => l.Split(',')).ToArray();
            Assert.Equal(new[] { "P1", "P2" }, rows.Select(f => f[0]));
            Assert.Equal(new[] { 10.001, -20.002, 3.003 }, rows[0].Skip(1).Take(3).Select(Number));
            Assert.Equal(new[] { "KUI", "first" }, rows[0].Skip(4).Take(2));
            // P2's empty Z field is not compared, only its N and E.
            Assert.Equal(new[] { -0.5, 0.25 }, rows[1].Skip(1).Take(2).Select(Number));
        }

        [Fact]
        public void ApaExport_TakesOnlyThePointKindsTheAttributeFilterChooses()
        {
            // a control point from the GNSS control-point CSV, an undefined point from the plain one
            Import(ImportFormat.CSV_CoordGNSSControl, "C1,1,2,3,,\r\n");
            Import(ImportFormat.CSV_Coord, "U1,4,5,6,,\r\n");

            Func<string[], string[]> names = lines => lines.Where(l => l.StartsWith("G,")).Select(l => l.Split(',')[1]).ToArray();
            // Each export asks for one kind only, so it must hold just that point.
            Assert.Equal(new[] { "C1" }, names(Export(ExportFormat.APA_Coord, new DataExchangeParam.Export_Filter.Attrib { IsCP = true })));
            Assert.Equal(new[] { "U1" }, names(Export(ExportFormat.APA_Coord, new DataExchangeParam.Export_Filter.Attrib { IsUDF = true })));
            // With no kinds set both points come out, and they are sorted because export order is
            // not what is tested.
            Assert.Equal(new[] { "C1", "U1" }, names(Export(ExportFormat.APA_Coord, null)).OrderBy(n => n));
        }

        [Fact]
        public void ALineWithAnOverlongPointName_IsReportedWithItsLineNumber_AndTheOthersAreImported()
        {
            // P4's X is no number: that line is left out (the list takes range and length errors)
            string longName = new string('N', 33);
            // The 33-character name on the second line gives the one reported error, with
            // LineNumber counting from 1, while P4's bad number adds no entry to the list.
            List<Context.ErrorInfo> errors = Import(ImportFormat.CSV_Coord,
                "P1,1,2,3,,\r\n" +
                longName + ",4,5,6,,\r\n" +
                "P3,7,8,9,,\r\n" +
                "P4,abc,8,9,,\r\n" +
                "P5,7,8,9,,\r\n");

            Context.ErrorInfo error = Assert.Single(errors);
            Assert.Equal(DataExchangeException.DeExceptionID.ERR_PTNAMELENGTH_OVER, error.id);
            Assert.Equal(2, error.LineNumber);
            Assert.Equal(longName, error.PointName);
            // Only P1, P3 and P5 are stored, because both the long name and P4 are skipped.
            Assert.Equal(new[] { "P1", "P3", "P5" }, Stored().Keys.OrderBy(k => k));
        }
    }
}
