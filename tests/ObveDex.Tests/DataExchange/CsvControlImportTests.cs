using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.DataExchange;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O > Import, GNSS control-point CSV: the file is read by ImportHandler with the
    /// parameters DataExchangeExportView.SetDataExchangeParam fills, as the import screen does.
    /// </summary>
    public class CsvControlImportTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void CsvControlPoints_AroundABlankRow_AreAllImported()
        {
            // a row of empty columns, as a spreadsheet leaves it, between two control points
            string path = Path.Combine(Path.GetTempPath(), "g2control" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllBytes(path, Encoding.GetEncoding("shift_jis").GetBytes("C1,1,2,3,,\r\n,,,,,\r\nC2,4,5,6,,\r\n"));
            try
            {
                DataExchangeParam param = new DataExchangeParam(job.DataCenter, path);
                DataExchangeExportView.SetDataExchangeParam(ref param);
                List<Context.ErrorInfo> errors = new List<Context.ErrorInfo>();
                new ImportHandler(StreamType.File, path, ImportFormat.CSV_CoordGNSSControl, null, null).Import(param, null, null, ref errors);

                Assert.Single(DbControlPoint.SearchDbByName(job.DataCenter.DBConnection, "C1"));
                Assert.Single(DbControlPoint.SearchDbByName(job.DataCenter.DBConnection, "C2"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
