using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Job
{
    /// <summary>
    /// Job > Log on the Android screens as the host program starts them: a job whose work log holds
    /// a station setup, a 4-point intersection and an area is reopened by the start's restoration
    /// question; Log > OK renders the log into $LogWork.htm through LogSettingView, every entry for
    /// period and category "all", only the area for category COGO and item Area.
    /// </summary>
    public class LogScreenTests
    {
        [Fact]
        public void Log_ShowsEveryEntryForAll_AndOnlyThePickedKind()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            string[] saved = { Host.ExternalStorageDirectory, Host.FilesDirectory, Environment.GetEnvironmentVariable("HOME") };
            string root = Path.Combine(Path.GetTempPath(), "ObveDexLogScreen" + Guid.NewGuid().ToString("N"));
            Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
            Host.FilesDirectory = Path.Combine(root, "files");
            try
            {
                Start(false);
                JobLogic jobLogic = ((BaseApplication)Host.Application).JobLogic;
                // opening the new job records it for the start's restoration question
                Assert.True(AppJob.Done(AppTestHost.CreateJob(jobLogic, root, "Site")));
                LogWriter log = jobLogic.DataCenter.LogWriter;
                foreach (string kind in new[] { "StnSetKpt", "CogoInt4P", "CogoArea" })
                {
                    log.WriteStart(kind);
                    log.WriteAttribute("Pt", kind);
                    log.WriteEnd();
                }

                // the app ends, and its next start reopens the job
                Host.Exit();
                Start(true);
                Assert.True(Host.RunUntil(() => ((BaseApplication)Host.Application).DataCenter.LogWriter != null, 10000));
                var intent = new Intent(Host.Application, typeof(LogActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                Assert.True(Host.RunUntil(() => Spinner(2) != null, 10000));

                string all = Show(0, 0, 0);
                foreach (string kind in new[] { "JobCreate", "StnSetKpt", "CogoInt4P", "CogoArea" })
                {
                    Assert.Contains("<td>" + kind + "</td>", all);
                }
                Host.PressBack();
                Assert.True(Host.RunUntil(() => Spinner(2) != null, 10000));
                string area = Show(0, 3, 7);
                Assert.Contains("<td>CogoArea</td><td>Pt=CogoArea </td>", area);
                Assert.DoesNotContain("CogoInt4P", area);
                Assert.DoesNotContain("StnSetKpt", area);
                Assert.DoesNotContain("JobCreate", area);
            }
            finally
            {
                JobReturnPrmIO.Clear();
                Host.Exit();
                Host.ExternalStorageDirectory = saved[0];
                Host.FilesDirectory = saved[1];
                Environment.SetEnvironmentVariable("HOME", saved[2]);
            }
        }

        /// <summary>The start screen: OK to the licence refusal, and to the restoration question or not.</summary>
        private static void Start(bool restore)
        {
            Host.Start(typeof(LogActivity).Assembly);
            Host.RunUntil(() => Host.Dialogs.Count > 0, 10000);
            for (int i = 0; i < 5; i++)
            {
                Host.Run(1500);
                Dialog dialog = Host.Dialogs.LastOrDefault(d => Host.DialogButtons(d).Count > 0);
                if (dialog == null)
                {
                    break;
                }
                bool question = Host.DialogButtons(dialog).ContainsKey(DialogButtonType.Negative);
                Host.AnswerDialog(dialog, question && !restore ? DialogButtonType.Negative : DialogButtonType.Positive);
            }
        }

        /// <summary>Picks period, category and item on the log screen (item after the category fills it) and taps OK.</summary>
        private static string Show(int span, int category, int item)
        {
            Assert.True(Host.PickItem(Spinner(0), span));
            Assert.True(Host.PickItem(Spinner(1), category));
            Host.Run(500);
            Assert.True(!Spinner(2).Enabled || Host.PickItem(Spinner(2), item));
            Host.Run(500);
            string html = Path.Combine(ConstantData.AppDownloadPath, "$LogWork.htm");
            File.Delete(html);
            Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<Button>().Last(b => b.Text == "OK")));
            Assert.True(Host.RunUntil(() => Host.Views(Host.TopWindowView).OfType<Android.Webkit.WebView>().Any(), 10000));
            return File.ReadAllText(html);
        }

        private static Spinner Spinner(int index)
        {
            return Host.Views(Host.TopWindowView).OfType<Spinner>().ElementAtOrDefault(index);
        }
    }
}
