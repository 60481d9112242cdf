using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Xunit;

namespace ObveDex.Tests.I18
{
    /// <summary>
    /// Cogo > Intersection > 4P on the Android screens as the host program starts them, in a job
    /// made by Job manager > New: each point field's menu, 座標を選ぶ, opens the job's point list,
    /// the row picked fills the field, and OK intersects the two lines.
    /// </summary>
    public class PointPickScreenTests
    {
        [Fact]
        public void Intersection4P_TakesItsFourPointsFromTheJob()
        {
            if (Host.FilesDirectory == null)
            {
                string root = Path.Combine(Path.GetTempPath(), "ObveDexI18" + Guid.NewGuid().ToString("N"));
                Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
                Host.FilesDirectory = Path.Combine(root, "files");
                Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
            }
            Host.Start(typeof(JobManagerActivity).Assembly);
            try
            {
                var app = (BaseApplication)Host.Application;
                // The start screen first: its licence check is refused.
                Host.RunUntil(() => Question() != null, 10000);
                Open(typeof(JobManagerActivity));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                Assert.True(Host.RunUntil(() => Texts().Contains(ObveDex.Mobile.App.Properties.Resources.JobManagerViewTitle_NewJobName), 5000));
                Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<Button>().Last(b => b.Text == "OK")));
                Assert.True(Host.RunUntil(() => app.DataCenter?.DBConnection != null && Host.Dialogs.Count == 0, 10000));
                // P1-P2 and P3-P4 cross at (50, 50).
                foreach (var (name, n, e) in new[] { ("P1", 0.0, 0.0), ("P2", 100.0, 100.0), ("P3", 0.0, 100.0), ("P4", 100.0, 0.0) })
                {
                    CoordinateControl.AddToDB_Coordinate(app.DataCenter, new SurveyCoordinate(n, e, 0.0, name) { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput });
                }
                Host.PressBack();

                Open(typeof(IntersectionActivity));
                Assert.True(Host.PickItem(LastList(), 0));
                Assert.True(Host.RunUntil(() => Texts().Contains(string.Format(ObveDex.Mobile.App.Properties.Resources.CogoInterSection_End_PX, 4)), 5000));
                for (int i = 0; i < 4; i++)
                {
                    var menus = Host.Views(LastList()).OfType<ImageView>().Where(v => Host.IdName(v) == "imageview_right").ToList();
                    Assert.True(Host.Click(menus[i]));
                    Assert.True(Host.ChoosePopupItem(AppResources.CommonMenuItem_CoordSelect));
                    Assert.True(Host.RunUntil(() => Texts().Contains("P4") && Host.Find("BaseViewPager") != null, 5000));
                    Assert.True(Host.PickItem(LastList(), i));
                    Assert.True(Host.RunUntil(() => Host.Find("BaseViewPager") == null, 5000));
                }
                Assert.Equal(new[] { "P1", "P2", "P3", "P4" },
                    Host.Views(LastList()).OfType<TextView>().Where(t => Host.IdName(t) == "SelectItemText").Select(t => t.Text));

                Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<Button>().Last(b => b.Text == "OK")));
                SurveyCoordinate crossing = app.CogoLogic.CoordCalcList.Single();
                Assert.Equal(50.0, (double)crossing.Coordinate.N, 6);
                Assert.Equal(50.0, (double)crossing.Coordinate.E, 6);
            }
            finally
            {
                Host.Exit();
            }
        }

        /// <summary>Starts the screen and answers what the start shows (the driver licence refusal, no to the last job).</summary>
        private static void Open(Type activity)
        {
            var intent = new Intent(Host.Application, activity);
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
            Host.RunUntil(() => activity.IsInstanceOfType(Host.CurrentActivity) && Host.Find("Frag_BaseDependOS_ListView") != null, 5000);
            for (Dialog question; (question = Question()) != null;)
            {
                Host.AnswerDialog(question, Host.DialogButtons(question).ContainsKey(DialogButtonType.Negative) ? DialogButtonType.Negative : DialogButtonType.Positive);
                Host.Run(300);
            }
        }

        private static Dialog Question()
        {
            return Host.Dialogs.LastOrDefault(d => Host.DialogButtons(d).Count > 0);
        }

        /// <summary>The list of the screen on top.</summary>
        private static ListView LastList()
        {
            return Host.Views(Host.TopWindowView).OfType<ListView>().Last(l => Host.IdName(l) == "Frag_BaseDependOS_ListView");
        }

        private static string[] Texts()
        {
            return Host.Views(Host.TopWindowView).OfType<TextView>().Select(t => t.Text).ToArray();
        }
    }
}
