using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelteRex.Droid;
using Microsoft.Data.Sqlite;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Utilities;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    /// <summary>GNSS Survey > Basic on the Android screens, with the mock receiver.</summary>
    [Collection("Instruments")]
    public class SurveyGnssTests
    {
        [Fact]
        public void BasicMeasure_StoresEachFixOfTheMockAsAJobCoordinate()
        {
            // As the app runs it: the packages and the GNSS style stored as an accepted passcode
            // and the change-instrument screen store them, Comm settings > Mock connects the
            // receiver, Job manager > New > OK makes a job (its zone, no geoid), then the
            // measuring screen, which starts the rover survey and positioning itself. Each
            // Measure stores the fix under the point name: the ground latitude and longitude
            // projected in the job's zone, the ellipsoid height as Z.
            uint package = AppPackageTool.Package;
            var style = new ConnectInstrumnetStylePrmIO();
            style.Read();
            UtilityCommTests.StartApp();
            try
            {
                AuthCheck.UpdateRegistry((int)(AppPackage.Normal | AppPackage.SurveyPackage | AppPackage.GNSSBasic | AppPackage.GNSS));
                new ConnectInstrumnetStylePrmIO(ConnectInstrumnetStyle.GNSS).Write();
                var app = (BaseApplication)Host.Application;
                MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationGNSSActivity));
                UtilityCommTests.Wait(() => app.GNSSControl != null);
                Start(typeof(JobManagerActivity));
                UtilityCommTests.Wait(() => Host.Find("Frag_BaseDependOS_Button_OK") != null);
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                UtilityCommTests.Wait(() => Host.Views(Host.TopWindowView).OfType<Button>().Any(b => b.Text == "OK"));
                Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<Button>().Last(b => b.Text == "OK")));
                UtilityCommTests.Wait(() => Host.Find("Frag_BaseDependOS_ListViewTop") != null);

                Start(typeof(SurveyBasicMeasureGNSSActivity));
                foreach (string name in new[] { "1", "2" })
                {
                    UtilityCommTests.Wait(() => Host.Find("btMainMSR") is { Enabled: true });
                    Assert.True(Host.Click(Host.Find("btMainMSR")));
                    UtilityCommTests.Wait(() => new CoordinateControl(app.DataCenter).SearchCoordinateByName(name).Count == 1);
                    SurveyCoordinate point = new CoordinateControl(app.DataCenter).SearchCoordinateByName(name)[0];
                    GNSSRawData fix = RawDataControl.SearchGNSSDB(app.DataCenter, RawID(app.DataCenter, point.CoordID));
                    double? north = null, scale = null;
                    Assert.True(CoordinateManager.GetInstance().Examination_BLtoXY(app.DataCenter.JobInfo.CoordinateSystemNo,
                        (double)fix.PositionGroundLatitude, (double)fix.PositionGroundLongitude, out double n, out double e, ref north, ref scale));
                    Assert.Equal(n, (double)point.Coordinate.N, 6);
                    Assert.Equal(e, (double)point.Coordinate.E, 6);
                    Assert.Equal((double)fix.PositionGroundWgsHgt, (double)point.Coordinate.Z, 6);
                }
            }
            finally
            {
                UtilityCommTests.StopApp();
                AuthCheck.UpdateRegistry((int)package);
                style.Write();
            }
        }

        private static void Start(Type activity)
        {
            var intent = new Intent(Host.Application, activity);
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
        }

        private static int RawID(DataCenter dataCenter, int coordID)
        {
            using var raw = new SqliteConnection("Data Source=" + dataCenter.DBConnection.DBPath);
            raw.Open();
            SqliteCommand command = raw.CreateCommand();
            command.CommandText = "SELECT GPSRawID FROM GPSRawData WHERE CoordID = $id";
            command.Parameters.AddWithValue("$id", coordID);
            return Convert.ToInt32(command.ExecuteScalar());
        }
    }
}
