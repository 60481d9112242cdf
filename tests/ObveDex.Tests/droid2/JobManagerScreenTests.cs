using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelteRex.Droid;
using Xunit;

namespace ObveDex.Tests.Droid2
{
    /// <summary>
    /// Job > Job manager, on the Android screens as the host program starts them: New, OK on the
    /// job-create screen, and the job manager again, whose list then holds the new job.
    /// </summary>
    public class JobManagerScreenTests
    {
        [Fact]
        public void NewJob_IsListedOnTheJobManagerScreen()
        {
            if (Host.FilesDirectory == null)
            {
                string root = Path.Combine(Path.GetTempPath(), "ObveDexDroid2" + Guid.NewGuid().ToString("N"));
                Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
                Host.FilesDirectory = Path.Combine(root, "files");
                // SpecialFolder.Personal, where the job list falls back to when a path is no folder
                Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
            }
            Host.Start(typeof(JobManagerActivity).Assembly);
            try
            {
                OpenJobManager();
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                Assert.True(Host.RunUntil(() => Row("New job name") != null, 5000));
                string name = Row("New job name").FindViewById<TextView>(Resource.Id.textview_data).Text;
                Button ok = Host.Views(Host.TopWindowView).OfType<Button>().Last(b => b.Text == "OK");
                Assert.True(Host.Click(ok));
                Host.RunUntil(() => Host.CurrentActivity is JobManagerActivity && Host.Find("Frag_BaseDependOS_ListViewTop") != null, 10000);
                Host.PressBack();
                Host.Run(500);

                OpenJobManager();
                Assert.NotNull(Row(name));
            }
            finally
            {
                Host.Exit();
            }
        }

        /// <summary>Starts the job manager and answers what the start shows (the driver licence refusal).</summary>
        private static void OpenJobManager()
        {
            var intent = new Intent(Host.Application, typeof(JobManagerActivity));
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
            Host.RunUntil(() => Host.CurrentActivity is JobManagerActivity && Host.Dialogs.Count == 0 && Host.Find("Frag_BaseDependOS_ListView") != null, 5000);
            for (int i = 0; i < 5 && Host.Dialogs.Count > 0; i++)
            {
                Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive);
                Host.Run(300);
            }
        }

        /// <summary>The shown list row whose main text is the given text, or null.</summary>
        private static View Row(string text)
        {
            TextView main = Host.Views(Host.TopWindowView).OfType<TextView>()
                .LastOrDefault(t => Host.IdName(t) == "textview_main" && t.Text == text);
            return main?.Parent as View;
        }
    }
}
