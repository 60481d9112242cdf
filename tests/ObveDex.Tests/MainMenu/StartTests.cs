/*
 * Checks two start-up paths of the main menu at the logic level. The passcode test records the
 * stored authorization code and the package value first, then tries codes that must fail, and
 * compares both values afterwards to show that nothing was stored. The site-return test sets up a
 * station in a fresh job and simulates a restart through Resume, which builds a new JobLogic and
 * accepts the return offer. It closes each resumed DataCenter with Close before the next restart.
 */
using System;
using System.IO;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.MainMenu
{
    /// <summary>
    /// What the main menu does when it starts: the passcode screen that opens while the
    /// passcode is not valid, and the offer to resume the job that was open ("site return").
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Passcode_AWrongOneIsRefused_AndNoPackageOrCodeIsStored()
        {
            Directory.Delete(AppTestHost.NewFolder("ObveDexAuth"));
            var before = new AuthCodePrmIO();
            before.Read();
            AppPackageTool.Reset();
            // The package is read after a Reset, so it can be compared with the value after a
            // second Reset at the end.
            uint package = AppPackageTool.Package;

            var view = new AuthorizationCheckView();
            view.OnInitialzeView();
            // the serial the user quotes for a code: the device's MAC address without colons
            Assert.Equal(Utility.GetMacAddress().Replace(":", ""), view.ViewMacAddress.TextData);

            // A ten-character code and a twenty-character code are both refused by the view.
            view.ViewPasscode.Item = "0123456789";
            Assert.False(view.DoWork());
            view.ViewPasscode.Item = "ABCDEFGHJK0123456789";
            Assert.False(view.DoWork());
            // The check itself also refuses a code given to it directly, outside the view.
            Assert.False(AuthCheck.CheckPassCode("ZZZZZZZZZZZZZZZZZZZZ"));

            AppPackageTool.Reset();
            Assert.Equal(package, AppPackageTool.Package);
            var after = new AuthCodePrmIO();
            after.Read();
            Assert.Equal(before.AuthorizationCode, after.AuthorizationCode);
        }

        [Fact]
        public void SiteReturn_ReopensTheJobAndItsStation_ButNotAStationSetUpMoreThanADayAgo()
        {
            using AppJob job = AppJob.Create();
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            // Sets up a station on known point P1 using P2, so there is a station record to
            // resume.
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
            string path = job.DataCenter.DBConnection.DBPath;

            // the app starts again and the user accepts the offer
            DataCenter resumed = Resume();
            Assert.Equal(path, resumed.DBConnection.DBPath);
            // The resumed station keeps its set-up, with its instrument at P1, whose N is 1000.
            Assert.True(resumed.CurrentStation.SetupDone);
            Assert.Equal(1000.0, (double)resumed.CurrentStation.InstrumentCoordinate.N);
            // The resumed log and database are closed, so the next Resume opens them afresh.
            Close(resumed);

            DbStation station = DbStation.GetStationListFromDB(job.DataCenter.DBConnection).Single();
            // Backdating the set-up by two days puts it past the one-day limit for resuming a
            // station.
            station.SetupDate = DateTime.Now.AddDays(-2);
            station.UpdateToDB(job.DataCenter.DBConnection);
            resumed = Resume();
            Assert.Equal(path, resumed.DBConnection.DBPath);
            Assert.False(resumed.CurrentStation.SetupDone);
            var prm = new JobReturnPrmIO();
            prm.Read();
            // Once the station is not resumed, the return parameters hold -1 for it.
            Assert.Equal(-1, prm.StationID);
            Close(resumed);
        }

        private static DataCenter Resume()
        {
            // A new JobLogic stands for a fresh app start; the true answer accepts the offer to
            // resume.
            var jobLogic = new JobLogic();
            var view = new JobReturntView(jobLogic.DataCenter, jobLogic);
            view.OnInitialzeView();
            Assert.True(Screens.Answer(view.DoWork(), true));
            return jobLogic.DataCenter;
        }

        private static void Close(DataCenter dataCenter)
        {
            // The null checks cover a resume that left either one unset.
            dataCenter.LogWriter?.Close();
            dataCenter.DBConnection?.Close();
        }
    }
}
