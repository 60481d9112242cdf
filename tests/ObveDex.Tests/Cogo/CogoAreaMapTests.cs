/*
 * Drives Cogo > Area through the host harness. It points storage at a fresh temporary root, starts
 * the app, makes a job and stores four hand-entered points forming a rectangle. It then opens
 * CogoAreaActivity, waits for the map to be laid out, taps each point in turn at its device
 * position and presses OK. The outcome is read back as the texts of the result screen. The finally
 * block always exits the host and restores the two folders and HOME, whatever the run left behind.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Cogo
{
    /// <summary>
    /// Cogo > Area on the Android screens as the host program starts them: the outline is picked by
    /// a finger on the map alone (CalcAreaInputFragment), then OK shows the area and perimeter.
    /// </summary>
    public class CogoAreaMapTests
    {
        [Fact]
        public void FourJobPointsPickedOnTheMap_GiveTheAreaAndPerimeter()
        {
            // HOME is saved with the two folders and put back in finally, though this method does
            // not set it itself.
            string[] folders = { Host.ExternalStorageDirectory, Host.FilesDirectory, Environment.GetEnvironmentVariable("HOME") };
            // A GUID in the folder name gives each run its own root, so files from an earlier run
            // cannot be picked up.
            string root = Path.Combine(Path.GetTempPath(), "ObveDexCogoAreaMap" + Guid.NewGuid().ToString("N"));
            Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
            Host.FilesDirectory = Path.Combine(root, "files");
            // The folders are set before Host.Start, so the started app sees the temporary paths
            // from its first step.
            Host.Start(typeof(CogoAreaActivity).Assembly);
            try
            {
                // Lets the started app run for 2000 ms before the job is made in it.
                Host.Run(2000);
                var app = (BaseApplication)Host.Application;
                Assert.True(AppJob.Done(AppTestHost.CreateJob(app.JobLogic, root, "area")));
                // a 30 m by 40 m rectangle: 1200 m², 140 m round
                string[] names = { "P1", "P2", "P3", "P4" };
                // Rows are N, E: E runs 100 to 140 (40 m) and N runs 100 to 130 (30 m), so the
                // area is 30 × 40 = 1200 and the perimeter is 2 × (30 + 40) = 140. The points go
                // round the outline in order.
                double[,] ne = { { 100, 100 }, { 100, 140 }, { 130, 140 }, { 130, 100 } };
                for (int i = 0; i < names.Length; i++)
                {
                    // Every point has Z 0, so the 3D and 2D areas agree, which is why both
                    // expected area texts are 1200.000.
                    var point = new SurveyCoordinate(ne[i, 0], ne[i, 1], 0.0, names[i]);
                    point.DataSource = SurveyCoordinate.DataSourceT.ManuallyInput;
                    CoordinateControl.AddToDB_Coordinate(app.DataCenter, point);
                }

                var intent = new Intent(Host.Application, typeof(CogoAreaActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                // Waits up to 10 s for the map view to appear under the current activity's decor
                // view before it is cast and used.
                Assert.True(Host.RunUntil(() => Host.Find(Host.CurrentActivity.Window.DecorView, "Frag_BaseDependOS_CadControl") != null, 10000));
                var map = (CadControlImageView)Host.Find(Host.CurrentActivity.Window.DecorView, "Frag_BaseDependOS_CadControl");
                // Device positions are only taken once the CAD control has been laid out with a
                // width.
                Assert.True(Host.RunUntil(() => map.RoadCadControl.Width > 0, 10000));
                Host.Run(500);
                foreach (string name in names)
                {
                    // Single fails the test if a point name is missing from the map or appears on
                    // it twice.
                    CadPointEntity point = map.RoadCadControl.GetEntities().OfType<CadPointEntity>().Single(p => p.Name == name);
                    System.Drawing.Point at = map.RoadCadControl.CoordinateToDevice(point.Location);
                    // A Down and an Up at the same device position make one tap. The 100 ms and
                    // 400 ms runs let the app handle each event before the next one.
                    Assert.True(Host.Touch(map, MotionEventActions.Down, at.X, at.Y));
                    Host.Run(100);
                    Assert.True(Host.Touch(map, MotionEventActions.Up, at.X, at.Y));
                    Host.Run(400);
                }
                Assert.True(Host.Click(Host.Find(Host.CurrentActivity.Window.DecorView, "Frag_BaseDependOS_Button_OK")));

                // Waits until exactly three non-empty data texts are shown. On a timeout, the
                // message lists the texts that were found.
                Assert.True(Host.RunUntil(() => Data().Length == 3, 10000), string.Join(" | ", Data()));
                // The order follows the result rows: 3D area, 2D area, perimeter.
                Assert.Equal(new[] { "1200.000㎡", "1200.000㎡", "140.000 m" }, Data());
            }
            finally
            {
                Host.Exit();
                Host.ExternalStorageDirectory = folders[0];
                Host.FilesDirectory = folders[1];
                Environment.SetEnvironmentVariable("HOME", folders[2]);
            }
        }

        /// <summary>The data texts of the result screen's rows (3D area, 2D area, perimeter).</summary>
        private static string[] Data()
        {
            // Keeps only TextViews whose id name is textview_data and whose text is not empty, in
            // the order Host.Views yields them.
            return Host.Views(Host.CurrentActivity.Window.DecorView).OfType<TextView>()
                .Where(t => Host.IdName(t) == "textview_data" && t.Text.Length > 0).Select(t => t.Text).ToArray();
        }
    }
}
