using System;
using System.IO;
using Android.App;
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.DataExchange
{
    /// <summary>
    /// Job > Data I/O > Export, type Survey, format GNSS ledger, whose file goes into the ledger
    /// subfolder of the export folder. The test stores the GNSS ledger package as an accepted
    /// code does (AuthCheck.UpdateRegistry) and puts the one it found back.
    /// </summary>
    [Collection("Instruments")]
    public class GnssLedgerExportTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly uint package = AppPackageTool.Package;
        private readonly DataExchangeExportrmIO saved = new DataExchangeExportrmIO();

        public GnssLedgerExportTests()
        {
            saved.Read();
        }

        public void Dispose()
        {
            saved.Write();
            AuthCheck.UpdateRegistry((int)package);
            job.Dispose();
        }

        [Fact]
        public void GnssLedger_LeavesAFileOfTheSameNameInTheExportFolderAlone()
        {
            // A file of the ledger's name lies in the export folder itself, not in the ledger
            // subfolder: OK goes on without asking about it (any question is answered OK) and
            // the file is still there.
            AuthCheck.UpdateRegistry((int)(package | (uint)AppPackage.GNSS_Ledger));
            var view = new DataExchangeExportView(job.DataCenter);
            view.OnInitialzeView();
            view.ViewExportType.Item = DataExchangeExportView.ExportType.Survey;
            view.ViewExportFormat.Item = ExportFormat.GNSS_Ledger;
            string other = Path.Combine(JobLogic.GetFolderPath(ConstantData.AppPath), view.ViewExportFileName.Item + view.Extension);
            File.WriteAllText(other, "another file");
            try
            {
                var task = view.CheckInputData();
                Assert.True(Host.RunUntil(() =>
                {
                    foreach (Dialog dialog in Host.Dialogs)
                    {
                        Host.AnswerDialog(dialog, DialogButtonType.Positive);
                    }
                    return task.IsCompleted;
                }, 10000));
                Assert.True(task.Result);
                Assert.True(File.Exists(other));
            }
            finally
            {
                File.Delete(other);
            }
        }
    }
}
