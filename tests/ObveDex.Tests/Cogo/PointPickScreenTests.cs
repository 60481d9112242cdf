/*
 * Drives the app's Android screens through the test host. The first test points the host's storage
 * folders at a fresh temporary tree and clears the start-up dialogs. It then writes four points
 * into a new job, opens the intersection screen, fills each point field from the job's point list
 * and checks the crossing that OK computes. The second test opens the coordinate picker for a
 * pillar field from the Job manager's screen and checks for its list and map tabs. The helpers
 * read the topmost window, so every lookup follows whichever screen is on top.
 */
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
using ObveDex.Tests.Job;
using Xunit;

namespace ObveDex.Tests.Cogo
{
    /// <summary>
    /// Cogo > Intersection > 4P on the Android screens as the host program starts them, in a job
    /// holding four points: each point field's menu, 座標を選ぶ, opens the job's point list, the row
    /// picked fills the field, and OK intersects the two lines.
    /// </summary>
    public class PointPickScreenTests
    {
        [Fact]
        public void Intersection4P_TakesItsFourPointsFromTheJob()
        {
            // Android's runtime has Shift_JIS, which the app's text fields check names against
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // Captured before Host.Start so the finally block can put the folders and HOME back
            // even when a step fails.
            string[] saved = { Host.ExternalStorageDirectory, Host.FilesDirectory, Environment.GetEnvironmentVariable("HOME") };
            // A GUID in the folder name gives each run its own storage and job tree.
            string root = Path.Combine(Path.GetTempPath(), "ObveDexPointPick" + Guid.NewGuid().ToString("N"));
            Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
            Host.FilesDirectory = Path.Combine(root, "files");
            Host.Start(typeof(IntersectionActivity).Assembly);
            try
            {
                // the start screen settles first: OK to its licence refusal, no to a restoration question
                Host.RunUntil(() => Host.Dialogs.Count > 0, 10000);
                // Up to five passes, each letting the screen settle for 1.5 s; the loop ends early
                // once no dialog with buttons is left.
                for (int i = 0; i < 5; i++)
                {
                    Host.Run(1500);
                    Dialog question = Question();
                    if (question == null)
                    {
                        break;
                    }
                    // The negative button is preferred where there is one, so a restoration
                    // question is declined; a dialog offering only a positive button is
                    // acknowledged.
                    Host.AnswerDialog(question, Host.DialogButtons(question).ContainsKey(DialogButtonType.Negative) ? DialogButtonType.Negative : DialogButtonType.Positive);
                }
                var app = (BaseApplication)Host.Application;
                // The job lives under the temporary root, so the points written next stay out of
                // any real storage.
                Assert.True(AppJob.Done(AppTestHost.CreateJob(app.JobLogic, root, "picks")));
                // P1-P2 and P3-P4 cross at (50, 50).
                foreach (var (name, n, e) in new[] { ("P1", 0.0, 0.0), ("P2", 100.0, 100.0), ("P3", 0.0, 100.0), ("P4", 100.0, 0.0) })
                {
                    // The picks by row index below rely on the picker listing these points as P1
                    // to P4.
                    CoordinateControl.AddToDB_Coordinate(app.DataCenter, new SurveyCoordinate(n, e, 0.0, name) { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput });
                }

                var intent = new Intent(Host.Application, typeof(IntersectionActivity));
                // NewTask is needed because the activity is started from the application context,
                // not from another activity.
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                Assert.True(Host.RunUntil(() => Host.CurrentActivity is IntersectionActivity && Host.Find("Frag_BaseDependOS_ListView") != null, 10000));
                // Row 0 is chosen, and the wait that follows checks that the screen then shows the
                // four-point labels.
                Assert.True(Host.PickItem(LastList(), 0));
                Assert.True(Host.RunUntil(() => Texts().Contains(string.Format(ObveDex.Mobile.App.Properties.Resources.CogoInterSection_End_PX, 4)), 5000));
                for (int i = 0; i < 4; i++)
                {
                    // Re-read on every pass, so the i-th menu comes from the list as it stands
                    // after the previous pick.
                    var menus = Host.Views(LastList()).OfType<ImageView>().Where(v => Host.IdName(v) == "imageview_right").ToList();
                    Assert.True(Host.Click(menus[i]));
                    Assert.True(Host.ChoosePopupItem(AppResources.CommonMenuItem_CoordSelect));
                    // "P4" on screen together with the view pager shows the picker has opened with
                    // all four points loaded.
                    Assert.True(Host.RunUntil(() => Texts().Contains("P4") && Host.Find("BaseViewPager") != null, 5000));
                    // Row i of the picker holds P(i+1), so field i receives the point with the
                    // same index.
                    Assert.True(Host.PickItem(LastList(), i));
                    // The pager going away shows the picker has closed and the intersection list
                    // is on top again.
                    Assert.True(Host.RunUntil(() => Host.Find("BaseViewPager") == null, 5000));
                }
                Assert.Equal(new[] { "P1", "P2", "P3", "P4" },
                    Host.Views(LastList()).OfType<TextView>().Where(t => Host.IdName(t) == "SelectItemText").Select(t => t.Text));

                // Last is used so the OK of the topmost dialog or screen is pressed, not one
                // further down.
                Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<Button>().Last(b => b.Text == "OK")));
                // Single also checks that exactly one result was calculated.
                SurveyCoordinate crossing = app.CogoLogic.CoordCalcList.Single();
                // P1(0,0) to P2(100,100) is the line N = E and P3(0,100) to P4(100,0) is N + E =
                // 100, which solve to N = E = 50.
                Assert.Equal(50.0, (double)crossing.Coordinate.N, 6);
                Assert.Equal(50.0, (double)crossing.Coordinate.E, 6);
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

        [Fact]
        public void CoordSelectForAPillar_OpensTheListAndMapTabs()
        {
            JobManagerScreenTests.StartApp();
            try
            {
                // from the Job manager's screen, which has no tabs
                JobManagerScreenTests.NewJob();
                Assert.Null(Host.Find("BaseViewPager"));
                // The last fragment is the one on screen, and the picker is opened from it.
                var fragment = (BaseDependOnOSFragment)((BaseActivity)Host.CurrentActivity).SupportFragmentManager.Fragments.Last();
                var field = new ViewSurveyCoordinate { SearchPointType = CoordSelectModule.Type.Pillar };
                Assert.True(CoordSelectModuleFragment.ShowCoordSelectFragment(field, fragment));
                Assert.True(Host.RunUntil(() => Host.Find("BaseViewPager") != null, 5000));
                Assert.Contains(AppResources.CommonItem_List, Texts());
                Assert.Contains(AppResources.CommonItem_Map, Texts());
            }
            finally
            {
                Host.Exit();
            }
        }

        private static Dialog Question()
        {
            // Only a dialog with at least one button counts as a question; null means none is left
            // to answer.
            return Host.Dialogs.LastOrDefault(d => Host.DialogButtons(d).Count > 0);
        }

        /// <summary>The list of the screen on top.</summary>
        private static ListView LastList()
        {
            // When the picker sits over the intersection screen, the last matching list is the
            // picker's.
            return Host.Views(Host.TopWindowView).OfType<ListView>().Last(l => Host.IdName(l) == "Frag_BaseDependOS_ListView");
        }

        private static string[] Texts()
        {
            return Host.Views(Host.TopWindowView).OfType<TextView>().Select(t => t.Text).ToArray();
        }
    }
}
