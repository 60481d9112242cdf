using System;
using System.Collections.Generic;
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

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// TS Survey > Cross-section > Width/level on the Android screens with the mock total station,
    /// the instrument off the section: after the backsight shot the first point's screen opens
    /// (not the section list), and its foresight is stored with the backsight under the section.
    /// </summary>
    [Collection("Instruments")]
    public class XSecWidthBSScreenTests
    {
        [Fact]
        public void WidthLevel_BacksightOffTheSection_GoesOnToTheForesights()
        {
            UtilityCommTests.StartApp();
            try
            {
                var app = (BaseApplication)Host.Application;
                Assert.True(AppJob.Done(AppTestHost.CreateJob(app.JobLogic, Path.GetDirectoryName(Host.FilesDirectory), "xsec")));
                CoordinateControl.AddToDB_Coordinate(app.DataCenter, new SurveyCoordinate(0.0, 0.0, 10.0, "BM1") { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput });
                // the section No.1 as the manager list's 追加 makes it
                var logic = new SurveyXSectionEditLogic(app.DataCenter);
                logic.XSecManageData.InitXMeasurePntsData();
                var edit = logic.GetDataEditXSecWidthXSecManagerEditXSectionView();
                edit.OnInitialzeView();
                edit.ViewXSectionName.Item = "No.1";
                edit.ViewAddDist.Item = (Distance)20.0;
                Assert.True(edit.DoWork());
                MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationTSActivity));
                UtilityCommTests.Wait(() => app.TSControl != null);

                var intent = new Intent(Host.Application, typeof(SurveyXSectionActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.CurrentActivity is SurveyXSectionActivity && Host.Find("Frag_BaseDependOS_ListView") != null);
                Assert.True(Host.PickItem(Host.Find("Frag_BaseDependOS_ListView"), 5));      // Width/level
                UtilityCommTests.Wait(() => Texts().Contains("No.1"));
                Assert.True(Host.PickItem(Host.Find("Frag_BaseDependOS_ListView"), 0));
                UtilityCommTests.Wait(() => Shown() is SurveyXSectionWidthStationHeightFragment);
                // Height setup: BM1 from the job as the centre's height, then station and backsight
                // as they come (instrument position other, backsight on the centre).
                Tap("imageview_right");
                Assert.True(Host.ChoosePopupItem(AppResources.CommonMenuItem_CoordSelect));
                UtilityCommTests.Wait(() => Host.Find("BaseViewPager") != null && Texts().Contains("BM1"));
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<ListView>().Last(l => Host.IdName(l) == "Frag_BaseDependOS_ListView"), 0));
                UtilityCommTests.Wait(() => Host.Find("BaseViewPager") == null);
                Tap("Frag_BaseDependOS_Button_OK");
                UtilityCommTests.Wait(() => Host.Find("BaseViewPager") != null);
                Tap("Frag_BaseDependOS_Button_OK");

                // The backsight shot and its OK lead on to the first point's parameters.
                Tap("buttonX");
                Tap("buttonY");
                UtilityCommTests.Wait(() => Shown() is SurveyXSectionWidthFirstPrmTabFragment || Shown() is DataEditXSecWidthXSecManagerFragment);
                Assert.IsType<SurveyXSectionWidthFirstPrmTabFragment>(Shown());
                Tap("Frag_BaseDependOS_Button_OK");
                Tap("buttonX");     // recorded as it is measured; the next point's screen follows
                UtilityCommTests.Wait(() => Host.OptionsMenu().Contains(ObveDex.Mobile.App.Properties.Resources.SurveyXSectionWidth_StationNextXSection));

                // The foresight as stored, worked by hand from the two shots (target height 0, no
                // stakes): its width is the horizontal distance from the backsight, its height the
                // centre's 10.000 plus its rise from the backsight.
                XMeasurePnts section = new XMeasureControl(app.DataCenter).SearchDbByName("No.1").Single();
                XMsrResult fs = new XSecWidthCalc(app.DataCenter).CalcXSec(section).Single(r => (double)r.Length != 0.0);
                using (var raw = new SqliteConnection("Data Source=" + app.DataCenter.DBConnection.DBPath))
                {
                    raw.Open();
                    SqliteCommand command = raw.CreateCommand();
                    command.CommandText = "SELECT SD * sin(VA) * cos(HA), SD * sin(VA) * sin(HA), SD * cos(VA) FROM TSRawData ORDER BY TSRawID";
                    var shots = new List<double[]>();
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            shots.Add(new[] { reader.GetDouble(0), reader.GetDouble(1), reader.GetDouble(2) });
                        }
                    }
                    Assert.Equal(2, shots.Count);   // the backsight, then the foresight
                    Assert.Equal(Math.Sqrt(Math.Pow(shots[1][0] - shots[0][0], 2) + Math.Pow(shots[1][1] - shots[0][1], 2)), Math.Abs((double)fs.Length), 3);
                    Assert.Equal(10.0 + shots[1][2] - shots[0][2], (double)fs.Height, 3);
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

        /// <summary>The screen's fragment on top.</summary>
        private static object Shown()
        {
            return ((Android.Support.V4.App.FragmentActivity)Host.CurrentActivity).SupportFragmentManager.Fragments.Last();
        }

        private static string[] Texts()
        {
            return Host.Views(Host.TopWindowView).OfType<TextView>().Select(t => t.Text).ToArray();
        }
    }
}
