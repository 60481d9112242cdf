using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelteRex.Droid;
using Xunit;

namespace ObveDex.Tests.Job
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
            StartApp();
            try
            {
                string name = NewJob();
                Host.PressBack();
                Host.Run(500);

                Open(typeof(JobManagerActivity));
                Assert.NotNull(Row(name));
            }
            finally
            {
                Host.Exit();
            }
        }

        internal static void StartApp()
        {
            if (Host.FilesDirectory == null)
            {
                string root = Path.Combine(Path.GetTempPath(), "ObveDexScreens" + Guid.NewGuid().ToString("N"));
                Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
                Host.FilesDirectory = Path.Combine(root, "files");
                // SpecialFolder.Personal, where the job list falls back to when a path is no folder
                Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
            }
            // Android's runtime has Shift_JIS, which the app's text fields check names against
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            Host.Start(typeof(JobManagerActivity).Assembly);
            // the start screen settles first: its driver licence refusal answered
            Assert.True(Host.RunUntil(() => Host.Dialogs.Count > 0, 10000));
            Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive));
            Host.Run(1000);
        }

        /// <summary>Job manager > New > OK: the new job is open and Road select shown; its name.</summary>
        internal static string NewJob()
        {
            Open(typeof(JobManagerActivity));
            Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
            Assert.True(Host.RunUntil(() => Row("New job name") != null, 5000));
            string name = Row("New job name").FindViewById<TextView>(Resource.Id.textview_data).Text;
            Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
            Assert.True(Host.RunUntil(() => Host.CurrentActivity is JobManagerActivity && Host.Find("Frag_BaseDependOS_ListViewTop") != null, 10000));
            return name;
        }

        /// <summary>Starts the activity and answers what the start shows (the driver licence refusal).</summary>
        internal static void Open(Type activity)
        {
            var intent = new Intent(Host.Application, activity);
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
            Host.RunUntil(() => activity.IsInstanceOfType(Host.CurrentActivity) && Host.Dialogs.Count == 0 && Host.Find("Frag_BaseDependOS_ListView") != null, 5000);
            for (int i = 0; i < 5 && Host.Dialogs.Count > 0; i++)
            {
                Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive);
                Host.Run(300);
            }
        }

        /// <summary>The shown list row whose main text is the given text, or null.</summary>
        internal static View Row(string text)
        {
            TextView main = Host.Views(Host.TopWindowView).OfType<TextView>()
                .FirstOrDefault(t => Host.IdName(t) == "textview_main" && t.Text == text);
            return main?.Parent as View;
        }
    }
}
