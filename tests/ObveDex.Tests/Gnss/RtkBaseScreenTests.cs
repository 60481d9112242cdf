using System.IO;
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
using ObveDex.Tests.Harness;
using ObveDex.Tests.Utilities;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    /// <summary>
    /// GNSS Hardware > Base on the Android screens with the mock receiver connected by Comm
    /// settings > Mock, in a job holding a point: 設定 without a base point warns; the field's menu
    /// opens the job's points, the row picked fills it, 設定 opens the RTK base screen, and 開始
    /// starts the base on that point and records it in the job.
    /// </summary>
    [Collection("Instruments")]
    public class RtkBaseScreenTests
    {
        [Fact]
        public void Base_OnAJobPoint_StartsFromTheScreens()
        {
            UtilityCommTests.StartApp();
            try
            {
                var app = (BaseApplication)Host.Application;
                Assert.True(AppJob.Done(AppTestHost.CreateJob(app.JobLogic, Path.GetDirectoryName(Host.FilesDirectory), "base")));
                // the job-create screen's first plane system, which Base needs
                app.DataCenter.JobInfo.CoordinateSystemNo = 1;
                CoordinateControl.AddToDB_Coordinate(app.DataCenter, new SurveyCoordinate(1000.0, 2000.0, 50.0, "B1") { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput });
                MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationGNSSActivity));
                UtilityCommTests.Wait(() => app.GNSSControl != null);

                var intent = new Intent(Host.Application, typeof(HardwareControlGNSSActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.CurrentActivity is HardwareControlGNSSActivity && Host.Find("Frag_BaseDependOS_ListView") != null);
                Assert.True(Host.PickItem((ListView)Host.Find("Frag_BaseDependOS_ListView"), 5));
                Tap("Frag_BaseDependOS_Button_OK");
                Assert.True(Host.RunUntil(() => Host.Describe().Contains(AppResources.CommonMessage_SelectBasePoint), 5000), Host.CurrentActivity + "\n" + Host.Describe());

                Tap("imageview_right");
                UtilityCommTests.Wait(() => Host.Find("BaseViewPager") != null && Host.Describe().Contains("B1"));
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<ListView>().Last(l => Host.IdName(l) == "Frag_BaseDependOS_ListView"), 0));
                UtilityCommTests.Wait(() => Host.Find("BaseViewPager") == null);
                Tap("Frag_BaseDependOS_Button_OK");

                // 開始 asks first (answered OK here), then reports the base started
                Tap("Measure_Button_OK");
                Assert.True(Host.RunUntil(() => Host.Describe().Contains("基準点設置を開始します"), 5000));
                Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive);
                UtilityCommTests.Wait(() => !(Host.CurrentActivity is HardwareControlGNSSActivity));
                using (var raw = new SqliteConnection("Data Source=" + app.DataCenter.DBConnection.DBPath))
                {
                    raw.Open();
                    SqliteCommand command = raw.CreateCommand();
                    command.CommandText = "SELECT PointName || ' ' || LocalX || ' ' || LocalY || ' ' || WgsHgt FROM RTKBaseData";
                    Assert.Equal("B1 1000.0 2000.0 50.0", command.ExecuteScalar());
                }
            }
            finally
            {
                JobReturnPrmIO.Clear();
                UtilityCommTests.StopApp();
            }
        }

        /// <summary>Taps the view once it is shown and enabled, answering what covers it first.</summary>
        private static void Tap(string idName)
        {
            UtilityCommTests.Wait(() => Host.Find(idName)?.Enabled == true);
            Assert.True(Host.Click(Host.Find(idName)));
        }
    }
}
