/*
 * Three jobs are made through one shared JobLogic, and the tests drive the same job-manager views
 * the app uses. Each test builds a fresh list with List(), finds rows by their shown name with
 * Row, and checks which database file is open by comparing full paths built by Db. Screens.Answer
 * takes the result of a call that may ask the user a question, plus the yes/no to give, and
 * returns the outcome. Dispose closes the reference job, then the open job, and then clears the
 * SQLite connection pools before it deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Job
{
    /// <summary>
    /// Job > Job manager: the job list that JobLogic makes, a tap that opens a job, the item menu
    /// (detail, rename, delete, reference job), as the job-select fragment calls them, on three
    /// jobs made by the job-create screen in one folder (Gamma made last, so open).
    /// </summary>
    public class JobManagerTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, so job names never collide between tests.
        /// </summary>
        private readonly string folder = AppTestHost.NewFolder("ObveDexJobs");
        private readonly JobLogic jobLogic = new JobLogic();

        public JobManagerTests()
        {
            foreach (string name in new[] { "Alpha", "Beta", "Gamma" })
            {
                // A constructor cannot await, so each creation blocks until it finishes, which
                // keeps the three jobs made in order.
                Assert.True(AppTestHost.CreateJob(jobLogic, folder, name).GetAwaiter().GetResult());
            }
        }

        public void Dispose()
        {
            // Only the reference-job tests open this connection, so the null check covers the
            // others.
            jobLogic.DataCenter.ControlJobDBConnection?.Close();
            AppTestHost.CloseJob(jobLogic);
            // Pooled SQLite connections can keep the .db files open after Close, which would make
            // the folder delete fail.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private JobSelectView List()
        {
            JobSelectView view = jobLogic.GetJobSelectView();
            view.OnInitialzeView();
            // The sort is fixed to ascending file name, so the order checks do not depend on the
            // view's own default.
            view.SortWay = JobSelectView.Sort_Way.FileName;
            view.SortOrder = JobSelectView.Sort_Order.Ascending;
            return view;
        }

        private static JobSelectView.View_JobSelect Row(JobSelectView view, string name)
        {
            // Single throws when no row or more than one row has the name, so every lookup also
            // checks that the name is unique.
            return view.ViewJobSelect.Single(j => j.TextMain == name);
        }

        private string Db(string name)
        {
            return Path.Combine(folder, name + ".db");
        }

        [Fact]
        public void TappingAJob_OpensIt_AfterBackingUpTheOneThatWasOpen()
        {
            JobSelectView view = List();
            // the open job heads the list, the others follow by name
            Assert.Equal(new[] { "Gamma", "Alpha", "Beta" }, view.ViewJobSelect.Select(j => j.TextMain));

            // Answering yes to the open question switches the open job from Gamma to Alpha.
            Assert.True(Screens.Answer(view.SelectJob(Row(view, "Alpha"), JobSelectView.Type.CurrentJob), true));

            DataCenter dataCenter = jobLogic.DataCenter;
            Assert.Equal(Path.GetFullPath(Db("Alpha")), Path.GetFullPath(dataCenter.DBConnection.DBPath));
            Assert.True(dataCenter.DBConnection.IsOpen);
            Assert.False(view.HasRoad);
            var returnPrm = new JobReturnPrmIO();
            returnPrm.Read();
            // The return parameters now hold Alpha's database path, which the start screen uses to
            // reopen the job.
            Assert.Equal(Db("Alpha"), returnPrm.JobName);
            List<FileInfo> backups = new List<FileInfo>();
            // The backup folder is filled by reference, and the checks expect both Gamma's
            // database and its log to have been backed up when Gamma was closed.
            JobBackup.GetDirectorySize(ref backups);
            Assert.Contains("Gamma.db", backups.Select(f => f.Name));
            Assert.Contains("Gamma.log", backups.Select(f => f.Name));
            // Alpha is now open and heads the list, and since it also sorts first, the list reads
            // alphabetically.
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, List().ViewJobSelect.Select(j => j.TextMain));
        }

        [Fact]
        public void TappingAJob_WhoseLogStopsInItsFirstEntry_RepairsTheLogIntoAReadableOne()
        {
            // the app stopped while it wrote the first entry of Alpha's log
            string log = Path.Combine(folder, "Alpha.log");
            // The log is cut off inside an attribute, with no closing tags.
            File.WriteAllText(log, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<log>\r\n<JobOpen T=\"2026-");
            JobSelectView view = List();

            Assert.True(Screens.Answer(view.SelectJob(Row(view, "Alpha"), JobSelectView.Type.CurrentJob), true));

            // the log screen and the exports read it as XML
            using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Assert.Equal("log", System.Xml.Linq.XDocument.Load(stream).Root.Name.LocalName);
            }
        }

        [Fact]
        public void ItemMenu_ShowsDetail_RenamesAndDeletesOtherJobs_ButNeverTheOpenOne()
        {
            JobSelectView view = List();
            // SetJobFullPath sets the row that the detail view then describes.
            view.SetJobFullPath(Row(view, "Alpha"));
            JobDetailView detail = jobLogic.GetJobDetailView();
            Assert.Contains(detail.ViewList, v => v.TextMain == ObveDex.Mobile.App.Properties.Resources.JobManagerDetail_JobName && v.TextData == "Alpha");

            JobEditView rename = jobLogic.GetJobEditView();
            // Gamma is the open job, so renaming it is refused.
            Assert.False(rename.CheckInputData(Row(view, "Gamma")));
            Assert.True(rename.CheckInputData(Row(view, "Beta")));
            // a name in use is refused and nothing moves
            Assert.False(rename.DoWork(Row(view, "Beta"), rename.GetFullPath(Row(view, "Beta"), "Alpha")));
            Assert.True(File.Exists(Db("Beta")));
            // GetFullPath builds the target path from the row's folder and the new name, and the
            // rename moves both the .db and the .log.
            Assert.True(rename.DoWork(Row(view, "Beta"), rename.GetFullPath(Row(view, "Beta"), "Delta")));
            Assert.True(File.Exists(Db("Delta")));
            Assert.True(File.Exists(Path.Combine(folder, "Delta.log")));
            Assert.False(File.Exists(Db("Beta")));

            // The list is reloaded because Beta's row no longer matches a file and Delta's row is
            // needed.
            view.OnInitialzeView();
            JobDeleteView delete = jobLogic.GetJobDeleteView();
            Assert.False(delete.CheckInputData(Row(view, "Gamma")));
            Assert.True(delete.CheckInputData(Row(view, "Delta")));
            // Answering no to the delete question gives false and leaves the file in place.
            Assert.False(Screens.Answer(delete.DoWork(Row(view, "Delta")), false));
            Assert.True(File.Exists(Db("Delta")));
            Assert.True(Screens.Answer(delete.DoWork(Row(view, "Delta")), true));
            Assert.False(File.Exists(Db("Delta")));
            Assert.False(File.Exists(Path.Combine(folder, "Delta.log")));
            Assert.True(File.Exists(Db("Gamma")));
        }

        [Fact]
        public void ReferenceJob_OffersItsPointsAndCannotAlsoBeOpened()
        {
            // a point in Alpha, which then serves Gamma as its reference job
            Assert.True(Screens.Answer(List().SelectJob(Row(List(), "Alpha"), JobSelectView.Type.CurrentJob), true));
            // CP1 is stored in Alpha while Alpha is the open job.
            CoordinateControl.AddToDB_Coordinate(jobLogic.DataCenter, new SurveyCoordinate(1.0, 2.0, 3.0, "CP1") { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput });
            JobSelectView view = List();
            Assert.True(Screens.Answer(view.SelectJob(Row(view, "Gamma"), JobSelectView.Type.CurrentJob), true));

            view = List();
            // The open job cannot also serve as its own reference job.
            Assert.False(Screens.Answer(view.SelectJob(Row(view, "Gamma"), JobSelectView.Type.ControlJob), true));
            Assert.True(Screens.Answer(view.SelectJob(Row(view, "Alpha"), JobSelectView.Type.ControlJob), true));
            DataCenter dataCenter = jobLogic.DataCenter;
            Assert.Equal(Path.GetFullPath(Db("Alpha")), Path.GetFullPath(dataCenter.ControlJobDBConnection.DBPath));

            var points = new CoordEditListView(dataCenter) { SearchPointType = CoordSelectModule.Type.AllPointControl };
            points.OnInitialzeView();
            // Gamma holds no points, so CP1 here can only come from the reference job.
            Assert.Equal(new[] { "CP1" }, points.ViewList.Select(v => v.TextMain));

            // the reference job is neither opened, renamed nor deleted
            view = List();
            // Opening the reference job as the current job is refused, and Gamma stays open.
            Assert.False(Screens.Answer(view.SelectJob(Row(view, "Alpha"), JobSelectView.Type.CurrentJob), true));
            Assert.Equal(Path.GetFullPath(Db("Gamma")), Path.GetFullPath(dataCenter.DBConnection.DBPath));
            Assert.False(jobLogic.GetJobDeleteView().CheckInputData(Row(view, "Alpha")));
        }

        [Fact]
        public void OpeningAJobThatDiffersFromTheReferenceJob_Declined_KeepsTheOpenJobAndItsReference()
        {
            // Beta's map scale differs from Alpha's, which serves the open Gamma as its reference job
            DBConnection beta = JobSelectView.OpenJob(Db("Beta"));
            JobInfo betaInfo = new JobInfo(beta);
            betaInfo.MapScale = 0.9996;
            Assert.True(betaInfo.UpdateDB(beta));
            // The connection is closed before the list opens the jobs again.
            beta.Close();
            JobSelectView view = List();
            Assert.True(Screens.Answer(view.SelectJob(Row(view, "Alpha"), JobSelectView.Type.ControlJob), true));

            view = List();
            // Declining the mismatch question returns false, and both the open connection and the
            // reference connection stay as they were.
            Assert.False(Screens.Answer(view.SelectJob(Row(view, "Beta"), JobSelectView.Type.CurrentJob), false));
            DataCenter dataCenter = jobLogic.DataCenter;
            Assert.True(dataCenter.DBConnection.IsOpen);
            Assert.Equal(Path.GetFullPath(Db("Gamma")), Path.GetFullPath(dataCenter.DBConnection.DBPath));
            Assert.Equal(Path.GetFullPath(Db("Alpha")), Path.GetFullPath(dataCenter.ControlJobDBConnection.DBPath));
        }
    }
}
