using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using ObveDex.Tests.Survey;
using Xunit;

namespace ObveDex.Tests.DataEdit
{
    /// <summary>
    /// Observation data > Cross-section > coordinates: the points recorded by the
    /// cross-section-by-coordinates survey, from a station on P1 (N 1000, E 2000, axis 51.500)
    /// oriented on P2 due north.
    /// </summary>
    [Collection("RawData settings")]
    public class XSecCoordEditTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public XSecCoordEditTests()
        {
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
        }

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void RecordedPoints_AreListedInRecordedOrder_AndADeleteTakesEffect()
        {
            // Shots 10 m due east and 10 m due south record K1 (N 1000, E 2010, Z 51.000) and
            // K2 (N 990, E 2000, Z 51.000), listed in that order.
            DataCenter dataCenter = job.DataCenter;
            var settings = new SurveyXSectionCoordSettingsView();
            settings.OnInitialzeView();
            settings.ViewAddString.Item = "K";
            settings.DoWork();
            var measureView = new SurveyXSectionCoordMeasureTSView(dataCenter, null, SurveyTests.Target(1.6));
            measureView.OnInitialzeView();
            foreach (double bearing in new[] { 90.0, 180.0 })
            {
                measureView.OnManualMeasureCompleted(AppJob.Shot(bearing, 10.0, 1.1, 1.6));
                measureView.OnButtonOKClick(null, EventArgs.Empty);
            }

            var listView = new DataEditXSecCoordListView(dataCenter);
            listView.OnInitialzeView();
            var rows = listView.ViewList.Cast<ViewObject>().ToList();
            Assert.Equal(new[] { "K1", "K2" }, rows.Select(row => row.TextMain));
            DbCoordinate k1 = (DbCoordinate)rows[0].SelectItemData.Data;
            SurveyCoordinate k1Coordinate = CoordinateControl.ConvertToSurveyCoordinate(k1);
            Assert.Equal(1000.0, (double)k1Coordinate.Coordinate.N, 6);
            Assert.Equal(2010.0, (double)k1Coordinate.Coordinate.E, 6);
            Assert.Equal(51.0, (double)k1Coordinate.Coordinate.Z, 6);

            // Delete K1, confirmed: only K2 is left, on the screen and in the job.
            Assert.True(Screens.Answer(listView.DeleteData(k1Coordinate), true));
            Assert.Equal(new[] { "K2" }, listView.ViewList.Cast<ViewObject>().Select(row => row.TextMain));
            Assert.Null(DbXSecCoordMeasurePnt.SearchDbByCoordID(dataCenter.DBConnection, k1.CoordID));
            Assert.Equal(new[] { "K2" }, dataCenter.CoordinateControlList.ListXSec.Select(point => point.PointCtrl.PointName));
        }
    }
}
