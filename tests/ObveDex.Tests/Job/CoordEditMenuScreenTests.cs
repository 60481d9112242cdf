/*
 * Drives the app's Android screens through Host to check the options menu and map of Job >
 * Coordinate data. StartApp, Row, Open and NewJob come in through the static import of
 * JobManagerScreenTests. Each test starts the app and calls Host.Exit in its finally, so a failed
 * assertion still closes the app before the next test. OpenCoordinateData builds two jobs through
 * the Job manager's screens and sets the first as reference job. It leaves the second open on the
 * coordinate list and returns the application, whose DataCenter the delete test then queries
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using Xunit;
using static ObveDex.Tests.Job.JobManagerScreenTests;
using AppResources = ObveDex.Mobile.App.AppResources;

namespace ObveDex.Tests.Job
{
    /// <summary>
    /// Job > Coordinate data on the Android screens, with a reference job set in the Job manager:
    /// the options menu offers "Reference job", which lists the reference job's points, and
    /// "Deletes" opens the bulk delete alone, which deletes the ticked points from the job.
    /// </summary>
    public class CoordEditMenuScreenTests
    {
        [Fact]
        public void ReferenceJob_ListsThePointsOfTheReferenceJob()
        {
            StartApp();
            try
            {
                OpenCoordinateData();
                Assert.Contains(AppResources.CommonMenuItem_ReferenceJob, Host.OptionsMenu());
                Assert.True(Host.SelectOptionsItem(AppResources.CommonMenuItem_ReferenceJob));
                // R1 is stored only in the reference job and P1 only in the open one, so finding
                // R1 and no P1 shows the list switched jobs rather than adding the reference
                // points to the open job's.
                Assert.True(Host.RunUntil(() => Row("R1") != null, 5000));
                Assert.Null(Row("P1"));
            }
            finally
            {
                Host.Exit();
            }
        }

        [Fact]
        public void Deletes_OpensTheBulkDeleteAlone_AndDeletesTheTickedPoints()
        {
            StartApp();
            try
            {
                // A CoordinateControl on the app's own DataCenter reads the open job's database,
                // so the deletion can be checked without going back through the screen.
                var coords = new CoordinateControl(OpenCoordinateData().DataCenter);
                Assert.True(Host.SelectOptionsItem(AppResources.CommonMenuItem_Deletes));
                Host.Run(500);
                // The whole fragment list is compared, so this fails if any other fragment, such
                // as a tab host, stays on the activity beside the bulk delete.
                Assert.Equal(new[] { nameof(CoordDeleteTabFragment) }, ((BaseActivity)Host.CurrentActivity).SupportFragmentManager.Fragments.Select(f => f.GetType().Name));

                var list = (ListView)Host.Find("Frag_BaseDependOS_ListView");
                // The names are read before ticking, in row order, so names[0] and names[1] are
                // the ticked rows and names[2] is the one left; with P1 to P3 in the job, three
                // rows are expected.
                string[] names = Host.Views(list).OfType<TextView>().Where(t => Host.IdName(t) == "textview_main").Select(t => t.Text).ToArray();
                Assert.True(Host.PickItem(list, 0) && Host.PickItem(list, 1));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                // Only dialogs that have buttons are considered, so the one answered is the
                // confirmation question and not a box that only shows progress.
                Assert.True(Host.RunUntil(() => Host.Dialogs.Any(d => Host.DialogButtons(d).Count > 0), 5000));
                Assert.True(Host.AnswerDialog(Host.Dialogs.Last(d => Host.DialogButtons(d).Count > 0), DialogButtonType.Positive));
                // The delete runs while the UI thread is pumped, so the database is polled until
                // both ticked names are gone.
                Assert.True(Host.RunUntil(() => coords.SearchCoordinateByName(names[0]).Count + coords.SearchCoordinateByName(names[1]).Count == 0, 5000));
                Assert.Single(coords.SearchCoordinateByName(names[2]));
                // the delete ends when its progress dialog closes; exiting before that destroys the screen under it
                Assert.True(Host.RunUntil(() => !Host.Dialogs.Any(d => Host.DialogMessage(d) == AppResources.CommonMessage_ProgressDeleting), 5000));
            }
            finally
            {
                Host.Exit();
            }
        }

        [Fact]
        public void MapRotation_TurnsTheNorthArrowWithTheMap()
        {
            StartApp();
            try
            {
                NewJob();
                Open(typeof(CoordEditActivity));
                Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<TextView>().First(t => t.Text == AppResources.CommonItem_Map)));
                Assert.True(Host.RunUntil(() => Host.Find("Frag_BaseDependOS_MAP_ImageView_MapProperty") != null, 5000));
                // the arrow bitmap points left; turned by 180 it points right, by 270 down, by 90 up
                var turns = new List<double>();
                // Four rotations in a row; each opens the map property popup, picks Rotation, and
                // runs the UI thread briefly so the arrow's matrix is updated before it is read.
                for (int i = 0; i < 4; i++)
                {
                    Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_MAP_ImageView_MapProperty")));
                    Assert.True(Host.ChoosePopupItem(ObveDex.Mobile.App.Properties.Resources.CadControl_Rotation));
                    Host.Run(300);
                    Matrix arrow = ((ImageView)Host.Find("Frag_BaseDependOS_MAP_DirectionImageView_Direction")).ImageMatrix;
                    // The test takes m_A as the cosine and m_B as the sine of the arrow's turn;
                    // for a half turn they are -1 and about 0.
                    double cos = (double)typeof(Matrix).GetField("m_A", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(arrow);
                    double sin = (double)typeof(Matrix).GetField("m_B", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(arrow);
                    // Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps it
                    // to 0 to 359, so sine -1 and cosine 0 give -90, then 270.
                    turns.Add((Math.Round(Math.Atan2(sin, cos) * 180 / Math.PI) + 360) % 360);
                }
                // north to the right, down, left, then up again
                Assert.Equal(new double[] { 180, 270, 0, 90 }, turns);
            }
            finally
            {
                Host.Exit();
            }
        }

        /// <summary>
        /// Two new jobs: the first, holding R1, set as the reference job from its item menu in the
        /// Job manager; the second, open, holding P1 to P3. Then Job > Coordinate data.
        /// </summary>
        private static BaseApplication OpenCoordinateData()
        {
            var app = (BaseApplication)Host.Application;
            // Six hex characters of a new GUID keep these job names apart from jobs earlier tests
            // left in the shared storage.
            string job = Guid.NewGuid().ToString("N").Substring(0, 6);
            foreach (var (name, points) in new[] { ("R" + job, new[] { "R1" }), ("C" + job, new[] { "P1", "P2", "P3" }) })
            {
                Open(typeof(JobManagerActivity));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                // The new-job screen is ready once its "New job name" row shows; tapping that
                // row's data field opens the box the name is typed into.
                Assert.True(Host.RunUntil(() => Row("New job name") != null, 5000));
                Assert.True(Host.Click(Row("New job name").FindViewById(MelteRex.Droid.Resource.Id.textview_data)));
                Assert.True(Host.Type(Host.Views(Host.TopWindowView).OfType<EditText>().Single(), name));
                Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                // The job screen's top list appears once the job has been created and opened;
                // after Back, app.DataCenter is this new job, so the points below are stored
                // straight into it.
                Assert.True(Host.RunUntil(() => Host.Find("Frag_BaseDependOS_ListViewTop") != null, 10000));
                Host.PressBack();
                Host.Run(500);
                for (int i = 0; i < points.Length; i++)
                {
                    // Each point gets its index as N and E, so the points in one job lie at
                    // distinct positions.
                    CoordinateControl.AddToDB_Coordinate(app.DataCenter, new SurveyCoordinate(i, i, 0.0, points[i]) { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput });
                }
            }
            Open(typeof(JobManagerActivity));
            // The row's right-hand image opens that job's item menu, which offers Reference job.
            Assert.True(Host.Click(Row("R" + job).FindViewById(MelteRex.Droid.Resource.Id.imageview_right)));
            Assert.True(Host.ChoosePopupItem(AppResources.CommonMenuItem_ReferenceJob));
            Assert.True(Host.RunUntil(() => Host.Dialogs.Count > 0, 5000));
            Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive));
            // The reference is in place once the open job's DataCenter reports it, before the
            // coordinate list is opened.
            Assert.True(Host.RunUntil(() => app.DataCenter.IsSettedControlJob, 5000));

            Open(typeof(CoordEditActivity));
            // P3 is the open job's last point, so its row shows the list has loaded the open job's
            // points.
            Assert.True(Host.RunUntil(() => Row("P3") != null, 5000));
            return app;
        }
    }
}
