using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Road
{
    /// <summary>
    /// Job > Design data on a straight 200 m road running north from BP (0,0), pitch 20 m (NO.1
    /// at 20 m ... NO.9 at 180 m): the centre-line lists, a chain break and the vertical alignment,
    /// each entered on its input screen and read back from the design lists.
    /// </summary>
    public class DesignDataTests : IDisposable
    {
        private readonly string folder = AppTestHost.NewFolder("ObveDexDesign");
        private readonly JobLogic jobLogic = new JobLogic();

        public DesignDataTests()
        {
            Assert.True(AppTestHost.CreateJob(jobLogic, folder, "Design").GetAwaiter().GetResult());
            var road = new RoadSelectNewView();
            road.OnInitialzeView();
            road.ViewRoadName.Item = "R1";
            road.ViewPitch.Item = (Distance)20.0;
            road.ViewHorizontalMethod.Item = HorizontalMethod.IPCoord;
            Assert.True(road.Create(DataCenter));
            var start = new RoadCenterLineInputBPCoordView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            var end = new RoadCenterLineInputIPCoordView(DataCenter) { ID = 0, Index = -1 };
            end.OnInitialzeView();
            end.ViewCoordIP.Item = new SurveyCoordinate(200, 0, 0, "EP");
            end.ViewRadius.Item = (Distance)0.0;
            Assert.True(AppJob.Done(end.OnDoWork()));
            Reselect();
        }

        public void Dispose()
        {
            AppTestHost.CloseJob(jobLogic);
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private DataCenter DataCenter => jobLogic.DataCenter;

        /// <summary>The road list's OK, which loads the road as it now stands.</summary>
        private void Reselect()
        {
            RoadSelectView list = jobLogic.CreateRoadSelectView();
            list.OnInitialzeView();
            list.ViewRoadSelect = list.ViewRoadList.Single();
            Assert.True(list.DoWork());
        }

        /// <summary>Job > Design data: the sub-menu makes the design lists.</summary>
        private RoadPlanData Design()
        {
            jobLogic.GetRoadPlanSubMenuView();
            return jobLogic.RoadPlanData;
        }

        private static string[] Names(BaseView list)
        {
            list.OnInitialzeView();
            return list.ViewList.Select(v => v.TextMain).ToArray();
        }

        private bool Pvi(double chainage, double elevation, double curve, bool answer = true)
        {
            var view = new RoadPlanVerticalInputView(DataCenter);
            view.InitialzeView(0, -1);
            Assert.NotNull(view.GetXSectionUserFromCumulativeDist((Distance)chainage));
            view.ViewVerticalElementType.Item = curve > 0 ? VerticalTool.InputElementType.Curve : VerticalTool.InputElementType.Line;
            view.ViewElevation.Item = (Distance)elevation;
            view.ViewLength.Item = (Distance)curve;
            return Screens.Answer(view.DoWork(-1), answer);
        }

        private double Elevation(string name)
        {
            return (double)DataCenter.CoordinateControlList.ListMid.Single(m => m.PointCtrl.PointName == name).CoordValue.Z;
        }

        [Fact]
        public void CentreLine_ListsItsPointsAndElements_AndAChainBreakRenamesThePointsAfterIt()
        {
            RoadPlanData design = Design();
            Assert.Equal(new[] { "BP", "NO.1", "NO.2", "NO.3", "NO.4", "NO.5", "NO.6", "NO.7", "NO.8", "NO.9", "EP" },
                Names(design.RoadPlanCenterLinePrimeListView));
            Assert.Single(Names(design.RoadPlanCenterLineGmElementListView));

            // at 50 m, where the chain reads NO.2+10, it goes on as NO.3: 10 m further on
            var brake = new RoadCenterLineInputBrakeView(DataCenter) { ID = 0, Index = -1 };
            brake.OnInitialzeView();
            brake.ViewCumulative.Item = (Distance)50.0;
            Assert.Equal("NO.2+10.000", brake.ViewPointNameBefore.Item);
            brake.ViewPointNameAfter.Item = "NO.3";
            Assert.Equal(10.0, (double)brake.ViewDiffCumulative.Item);
            Assert.True(AppJob.Done(brake.OnDoWork()));

            Reselect();
            Assert.Single(Names(Design().RoadPlanCenterLineBrakeListView));
            Assert.Equal(new[] { 20.0, 40.0, 50.0, 70.0, 90.0 },
                new[] { "NO.1", "NO.2", "NO.3", "NO.4", "NO.5" }.Select(n => (double)DataCenter.CoordinateControlList.ListMid.Single(m => m.PointCtrl.PointName == n).CumulativeDist));
        }

        [Fact]
        public void Vertical_GivesTheCentreLineItsElevations_RoundingTheSummitOnItsCurve()
        {
            // +2 % to a summit of 12.000 at 100 m, -2 % beyond; a 40 m curve from 80 m to 120 m
            Assert.True(Pvi(0, 10.0, 0));
            Assert.True(Pvi(100, 12.0, 40));
            Assert.True(Pvi(200, 10.0, 0));
            // a 240 m curve at 200 m would overlap the one at 100 m: declined, nothing is stored
            Assert.False(Pvi(150, 11.0, 240, false));

            Assert.Equal(new[] { "BP", "NO.5", "EP" }, Names(Design().RoadPlanVerticalListView));
            // leaving the vertical list works the elevations out
            Assert.True(VerticalTool.CalcCenterLineElevation(DataCenter));
            Assert.True(VerticalTool.CheckEditData(DataCenter));
            Assert.Equal(10.4, Elevation("NO.1"), 3);
            Assert.Equal(11.6, Elevation("NO.4"), 3);
            // at the summit the curve lies (g1 - g2) L / 8 = 0.04 * 40 / 8 = 0.200 below the tangents
            Assert.Equal(11.8, Elevation("NO.5"), 3);
            Assert.Equal(10.4, Elevation("NO.9"), 3);
        }
    }
}
