/*
 * Drives the app end to end to check that editing a cross-section foresight's stake height on the
 * data edit screens moves that point's ground on the result tab. A job is created and a manual
 * point BP at height 10.000 is stored. The measuring logic is then stepped through its views in
 * the order the screens use: add the section, height reference, station backsight, backsight shot,
 * first point type, foresight shot. Each view is initialised, filled and confirmed with DoWork.
 * Only then is the data edit menu started and walked by row text, the edit popup used, and the
 * result read back from the screen text, with the finally block clearing the job return settings
 * and stopping the app whatever fails.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using ObveDex.Tests.Utilities;
using Xunit;

namespace ObveDex.Tests.DataEdit
{
    /// <summary>
    /// Job > Observation data > Cross-section > WL data > a section > Measure > a foresight's Edit on
    /// the Android screens: the point edit screen opens, and the stake height changed there moves the
    /// point's ground on the result tab.
    /// </summary>
    [Collection("Instruments")]
    public class XSecWidthDataEditScreenTests
    {
        [Fact]
        public void WidthLevelData_EditOnAForesight_ChangesItsStakeHeight()
        {
            UtilityCommTests.StartApp();
            try
            {
                var app = (BaseApplication)Host.Application;
                // CreateJob makes job xsecedit next to the files directory, and the test stops
                // here if it fails, since every later step writes to that job.
                Assert.True(AppJob.Done(AppTestHost.CreateJob(app.JobLogic, Path.GetDirectoryName(Host.FilesDirectory), "xsecedit")));
                var bp = new SurveyCoordinate(0.0, 0.0, 10.0, "BP") { DataSource = SurveyCoordinate.DataSourceT.ManuallyInput };
                CoordinateControl.AddToDB_Coordinate(app.DataCenter, bp);
                // NO.1 surveyed off the section: the centre's stake top at BP's 10.000, its 1.500
                // stake sighted 0.200 up; the foresight's 1.200 stake 0.600 up, top 10.400.
                var logic = new SurveyXSectionEditLogic(app.DataCenter);
                logic.XSecManageData.Flag = true;
                logic.SetXSectionManageType(XSectionManageType.AddXSec);
                logic.XSecManageData.InitXMeasurePntsData();
                var edit = logic.GetDataEditXSecWidthXSecManagerEditXSectionView();
                edit.OnInitialzeView();
                edit.ViewXSectionName.Item = "NO.1";
                edit.ViewAddDist.Item = (Distance)20.0;
                Assert.True(edit.DoWork());
                // Hands the section just added to the section data, and the measuring views below
                // are fetched from the same logic object, so they all work on NO.1.
                logic.XSecData.XMeasurePnts = logic.XSecManageData.XMeasurePnts;
                var height = logic.GetSurveyXSectionWidthStationHeightView();
                height.OnInitialzeView();
                height.ViewHeightRefPoint.Item = bp;
                height.ViewHeightRefPointType.Item = XSectionHeightRefPoint.Center;
                height.OnGetViewData();
                height.DoWork();
                var station = logic.GetSurveyXSectionWidthStationBSView();
                station.OnInitialzeView();
                station.ViewInstrumentPosition.Item = InstrumentPosition.Other;
                station.ViewBSPoint.Item = XSectionBSPoint.Center;
                station.ViewStakeHeightBS.Item = (Distance)1.5;
                station.DoWork();
                TargetSetData target = TargetSetReg.ReadCurrent();
                // The same target, with its height set to zero, is given to both the backsight and
                // the foresight views.
                target.HeightTarget = (Distance)0.0;
                var bs = logic.GetSurveyXSectionWidthMeasureBSView(null, target);
                bs.OnInitialzeView();
                // Shots are entered as manual measurements, and their third value is the rise the
                // comment above gives: 0.200 for the backsight and 0.600 for the foresight.
                bs.OnManualMeasureCompleted(AppJob.Shot(90.0, 10.0, 0.2, 0.0));
                bs.DoWork();
                var first = logic.GetSurveyXSectionWidthPointTypeFirstView();
                first.OnInitialzeView();
                first.ViewPointType.Item = XSectionPointType.Regular;
                first.ViewStakeHeight.Item = (Distance)1.2;
                first.DoWork();
                var fs = logic.GetSurveyXSectionWidthMeasureFSView(null, target, true);
                fs.OnInitialzeView();
                // With the centre's top at 10.000 and 0.600 up, the foresight's stake top is
                // 10.400 and its ground is 10.400 − 1.200 = 9.200.
                fs.OnManualMeasureCompleted(AppJob.Shot(90.0, 14.0, 0.6, 0.0));
                fs.DoWork();

                var intent = new Intent(Host.Application, typeof(DataEditSubMenuActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                // Each pick opens the next list, so every row is waited for by its text before it
                // is picked: Cross-section, then WL data, then section NO.1.
                foreach (string row in new[] { ObveDex.Mobile.App.Properties.Resources.DataEditSubMenu_XSection, ObveDex.Mobile.App.Properties.Resources.DataEditSubMenuXSection_WLData, "NO.1" })
                {
                    UtilityCommTests.Wait(() => Host.Find("Frag_BaseDependOS_ListView") is ListView list
                        && Enumerable.Range(0, list.ChildCount).Any(i => Host.Views(list.GetChildAt(i)).OfType<TextView>().Any(t => t.Text == row)));
                    // The row index is found again after the wait, as the position of the first
                    // list child holding a text view with the row's text.
                    var rows = (ListView)Host.Find("Frag_BaseDependOS_ListView");
                    Assert.True(Host.PickItem(rows, Enumerable.Range(0, rows.ChildCount).First(i => Host.Views(rows.GetChildAt(i)).OfType<TextView>().Any(t => t.Text == row))));
                }
                UtilityCommTests.Wait(() => Host.Find("BaseSlidingTabLayout") != null);
                Tab(AppResources.CommonItem_XSectionMeasure);
                UtilityCommTests.Wait(() => Host.Find("imageview_right") != null);
                Assert.True(Host.Click(Host.Find("imageview_right")));   // the foresight, listed first
                Assert.True(Host.ChoosePopupItem(ObveDex.Mobile.App.Properties.Resources.CommonMenuItem_Edit));
                UtilityCommTests.Wait(() => Shown() is DataEditXSecWidthDataEditPntFragment);
                // The edit screen must show the foresight's 1.200 m stake height before it is
                // changed.
                Assert.Contains("\"1.200 m\"", Host.Describe());
                // The fourth textview_data row on the top window is the one tapped to change the
                // stake height, so its index depends on the screen's row layout.
                Assert.True(Host.Click(Host.Views(Host.TopWindowView).Where(v => Host.IdName(v) == "textview_data").ElementAt(3)));
                // Tapping opens an input dialog, whose single EditText is typed into and confirmed
                // with the positive button before OK saves the point.
                Assert.True(Host.RunUntil(() => Host.Dialogs.Any(), 5000));
                Assert.True(Host.Type(Host.Views(Host.TopWindowView).OfType<EditText>().Single(), "1.0"));
                Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));

                UtilityCommTests.Wait(() => Host.Find("BaseSlidingTabLayout") != null);
                // After OK the tabbed screen is back, and the result tab should show 10.400 −
                // 1.000 = 9.400 for the ground while the stake top is unchanged.
                Tab(AppResources.CommonItem_XSectionResult);
                // The stake top stays at 10.400, the ground rises from 9.200 to 9.400.
                UtilityCommTests.Wait(() => Host.Describe().Contains("9.400 m"));
                Assert.DoesNotContain("9.200 m", Host.Describe());
                Assert.Contains("10.400 m", Host.Describe());
            }
            finally
            {
                JobReturnPrmIO.Clear();
                UtilityCommTests.StopApp();
            }
        }

        private static void Tab(string title)
        {
            // Tabs are clicked by their title text, and First throws if no text view on the top
            // window carries it.
            Assert.True(Host.Click(Host.Views(Host.TopWindowView).OfType<TextView>().First(t => t.Text == title)));
        }

        /// <summary>The screen's fragment on top.</summary>
        private static object Shown()
        {
            // Takes the last fragment in the support fragment manager's list as the one on top,
            // and the cast throws unless the current activity is a support FragmentActivity.
            return ((Android.Support.V4.App.FragmentActivity)Host.CurrentActivity).SupportFragmentManager.Fragments.Last();
        }
    }
}
