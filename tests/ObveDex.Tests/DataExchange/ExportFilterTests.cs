/*
 * Checks that with the attribute filter switched off in the saved export filter settings, an APA
 * coordinate export built from those settings holds both a control point and an undefined point.
 * The saved settings are read when the test class is built and written back in Dispose, so the
 * switch the test changes does not carry into other tests. Points come in through ImportHandler
 * from Shift_JIS temp files. The filter is set up by InitializeFilter from the settings just
 * written, as the filter tabs do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DataExchange;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O > Export > Filter: the filter tabs set up the export filter from the saved
    /// switches (DataExchangeExportFilterTabFragment.OnCreate), and the export view hands it to
    /// ExportHandler. The test puts the saved switch it changes back.
    /// </summary>
    public class ExportFilterTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly DataExchangeExportFilterPrmIO saved = new DataExchangeExportFilterPrmIO();

        public ExportFilterTests()
        {
            saved.Read();
        }

        public void Dispose()
        {
            // Only the attribute part is written back, the only part the test changes.
            saved.Write(DataExchangeExportFilterPrmIO.Type.Attribute);
            job.Dispose();
        }

        private DataExchangeParam Param(string path)
        {
            DataExchangeParam param = new DataExchangeParam(job.DataCenter, path);
            DataExchangeExportView.SetDataExchangeParam(ref param);
            return param;
        }

        private void Import(ImportFormat format, string text)
        {
            // A new GUID in the name keeps runs apart, and the file is removed once imported.
            string path = Path.Combine(Path.GetTempPath(), "g2filter" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllBytes(path, Encoding.GetEncoding("shift_jis").GetBytes(text));
            List<Context.ErrorInfo> errors = new List<Context.ErrorInfo>();
            new ImportHandler(StreamType.File, path, format, null, null).Import(Param(path), null, null, ref errors);
            File.Delete(path);
        }

        [Fact]
        public void AttributeFilterSwitchedOff_ExportsEveryKindOfPoint()
        {
            Import(ImportFormat.CSV_CoordGNSSControl, "C1,1,2,3,,\r\n");
            Import(ImportFormat.CSV_Coord, "U1,4,5,6,,\r\n");

            // the attribute filter was switched off on its tab, with its saved kinds left as they were
            DataExchangeExportFilterPrmIO prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();
            // Both switches go off while the saved kinds are left as they were, so only the switch
            // decides what is exported.
            prmIO.IsFilterAttribute = false;
            prmIO.IsFilterAttribute_CP = false;
            prmIO.Write(DataExchangeExportFilterPrmIO.Type.Attribute);

            DataExchangeParam.Export_Filter filter = new DataExchangeParam.Export_Filter();
            DataExchangeExportFilterAttributeView.InitializeFilter(ref filter);
            string path = Path.Combine(Path.GetTempPath(), "g2filter" + Guid.NewGuid().ToString("N") + ".apa");
            DataExchangeParam param = Param(path);
            param.ExportFilter = filter;
            new ExportHandler(StreamType.File, path, ExportFormat.APA_Coord).Export(param);
            string[] lines = File.ReadAllLines(path, Encoding.GetEncoding("shift_jis"));
            File.Delete(path);

            // G blocks carry the point name in their second field, and sorting keeps the check
            // independent of export order.
            Assert.Equal(new[] { "C1", "U1" }, lines.Where(l => l.StartsWith("G,")).Select(l => l.Split(',')[1]).OrderBy(n => n));
        }
    }
}
