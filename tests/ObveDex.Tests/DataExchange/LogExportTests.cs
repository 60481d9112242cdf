using System;
using System.IO;
using ObveDex.Mobile.App;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O > Export, type Log (and Job > Log): LogSettingView, as LogFragment fills it,
    /// turns the job's XML work log into HTML through LogToHTML and the LogData.xsl asset that the
    /// app copies out at start (Utility.InitAssertFile).
    /// </summary>
    public class LogExportTests : IDisposable
    {
        private readonly AppJob job;

        public LogExportTests()
        {
            // Android's runtime has Shift_JIS, which the app's asset table names.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            job = AppJob.Create();
        }

        public void Dispose()
        {
            job.Dispose();
        }

        private string Export(LogSettings.LogClassCode category, LogSettings.LogFamilyCode item)
        {
            LogSettingView view = new LogSettingView(job.DataCenter) { IsExport = true };
            view.OnInitialzeView();
            view.ViewSpan.SetData(LogSettings.RangeType.Today, string.Empty);
            view.ViewCategory.SetData(category, string.Empty);
            view.ViewItem.SetData(item, string.Empty);
            string path = Path.Combine(Path.GetDirectoryName(job.DataCenter.JobInfo.LogFilePath), "log.html");
            Assert.Equal(path, view.DoWork(path));
            return File.ReadAllText(path);
        }

        [Fact]
        public void LogExport_GivesARowPerEntryOfTheChosenCategory()
        {
            Utility.InitAssertFile();
            // a station setup (measurement and stakeout) and a 4-point intersection (COGO) in the log
            var log = job.DataCenter.LogWriter;
            log.WriteStart("StnSetKpt");
            log.WriteAttribute("StnPt", "ST1");
            log.WriteEnd();
            log.WriteStart("CogoInt4P");
            log.WriteAttribute("Pt", "X9");
            log.WriteEnd();

            string cogo = Export(LogSettings.LogClassCode.COGO, LogSettings.LogFamilyCode.CogoIntersection);
            Assert.Contains("<td>CogoInt4P</td><td>Pt=X9 </td>", cogo);
            Assert.DoesNotContain("StnSetKpt", cogo);

            // the writer is open again on the same log, and all categories give both rows
            string all = Export(LogSettings.LogClassCode.All, LogSettings.LogFamilyCode.All);
            Assert.Contains("<td>StnSetKpt</td><td>StnPt=ST1 </td>", all);
            Assert.Contains("<td>CogoInt4P</td><td>Pt=X9 </td>", all);
        }
    }
}
