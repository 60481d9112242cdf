/*
 * Runs the road screens end to end against a new job for each test. The constructor creates the
 * job in its own folder, and Dispose closes it and deletes the folder. Each test names a road with
 * NewRoad, saves its start point, then adds elements, IPs or bearings. Pick then loads the road
 * through the road list, which fills DataCenter's element list and Horizontal that the assertions
 * read. Reading those before Pick, or entering elements before the start point, would leave the
 * order the screens expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Road
{
    /// <summary>
    /// Job > Road select: new roads whose centre lines are entered by elements and by IP angle and
    /// distance, on the screens the element list opens for each method, then the road list that
    /// picks and deletes them. Every road here runs north from BP (0,0) for 100 m and turns right
    /// on a 50 m curve through 90°, so its curve (centre (100,50)) is 25π long and its midpoint
    /// lies 50 m north-west of the centre.
    /// </summary>
    public class RoadTests : IDisposable
    {
        /// <summary>
        /// A quarter of the 50 m circle: 2π·50/4 = 25π ≈ 78.540 m.
        /// </summary>
        private const double Arc = 25 * Math.PI;

        private readonly string folder = AppTestHost.NewFolder("ObveDexRoads");
        private readonly JobLogic jobLogic = new JobLogic();

        public RoadTests()
        {
            // xUnit builds a new instance per test, so every test gets its own folder and job; the
            // async create is waited on here because constructors can't await.
            Assert.True(AppTestHost.CreateJob(jobLogic, folder, "Roads").GetAwaiter().GetResult());
        }

        public void Dispose()
        {
            AppTestHost.CloseJob(jobLogic);
            // Pooled SQLite connections can keep the job's database file open, which would make
            // the folder delete below fail.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            System.IO.Directory.Delete(folder, true);
        }

        private DataCenter DataCenter => jobLogic.DataCenter;

        private void NewRoad(string name, HorizontalMethod method)
        {
            var view = new RoadSelectNewView();
            view.OnInitialzeView();
            view.ViewRoadName.Item = name;
            // The pitch is the station spacing that station numbers count in, e.g. 125.3 m is No.6
            // + 5.3 m at 20 m.
            view.ViewPitch.Item = (Distance)20.0;
            view.ViewHorizontalMethod.Item = method;
            Assert.True(view.Create(DataCenter));
        }

        private bool Element(string name, double n, double e, CenterLineTool.InputElementType type, double radius)
        {
            // ID 0 opens the screen for a new element; the edit test passes a stored element's ID
            // instead.
            var view = new RoadCenterLineInputElementView(DataCenter) { ID = 0, Index = -1 };
            view.OnInitialzeView();
            view.ViewCoord.Item = new SurveyCoordinate(n, e, 0.0, name);
            view.ViewLineElementType.Item = type;
            view.ViewR1.Item = (Distance)radius;
            // Returns the result rather than asserting so a test can check that an entry is
            // refused.
            return AppJob.Done(view.OnDoWork());
        }

        private bool IPAngle(string name, CenterLineTool.InputElementType type, double deflection, double distance, double radius)
        {
            var view = new RoadCenterLineInputIPAngleView(DataCenter) { ID = 0, Index = -1 };
            view.OnInitialzeView();
            view.ViewIPName.Item = name;
            view.ViewLineElementTypeType.Item = type;
            view.ViewIA.Item = AppJob.Deg(deflection);
            view.ViewDistance.Item = (Distance)distance;
            view.ViewRadius.Item = (Distance)radius;
            return AppJob.Done(view.OnDoWork());
        }

        /// <summary>Back on the road list the road is picked again, which loads what was entered.</summary>
        private RoadSelectView Pick(string name)
        {
            RoadSelectView list = jobLogic.CreateRoadSelectView();
            list.OnInitialzeView();
            // Single throws if the name is missing from the list or appears twice.
            list.ViewRoadSelect = list.ViewRoadList.Single(r => r.TextMain == name);
            Assert.True(list.DoWork());
            return list;
        }

        private void AssertTheRoad(double straight)
        {
            List<DbGmElement> elements = DataCenter.CoordinateControlList.ListGM;
            // Lengths are rounded to 4 places and compared within 0.0005, e.g. 100, 78.5398, 100
            // for a 100 m straight.
            Assert.Equal(new[] { straight, Arc, straight }, elements.Select(g => Math.Round((double)g.Length, 4)).ToArray(), new Tolerance());
            // Half the arc past the curve's start, at offset 0 on the centre line. Relative to the
            // centre (100,50) the curve runs from (0,-50) to (50,0), so halfway is (50√0.5,
            // -50√0.5): N 135.355, E 14.645.
            RoadPosition midCurve = RoadCalc.CalcCoordinate(DataCenter, (Distance)(straight + Arc / 2), (Distance)0.0);
            Assert.InRange((double)midCurve.CenterCoord.N, 100 + 50 * Math.Sqrt(0.5) - 0.0005, 100 + 50 * Math.Sqrt(0.5) + 0.0005);
            Assert.InRange((double)midCurve.CenterCoord.E, 50 - 50 * Math.Sqrt(0.5) - 0.0005, 50 - 50 * Math.Sqrt(0.5) + 0.0005);
        }

        [Fact]
        public void ElementMethod_BuildsTheLineFromEachElementsEndAndType()
        {
            NewRoad("E1", HorizontalMethod.Element);
            // BP at the origin with added distance 0 makes chainage start at 0.
            var start = new RoadCenterLineInputBPElemView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            // Each point ends the element of its type: BP to BC is a 100 m straight, BC to EC the
            // right curve, EC (150,50) to EP (150,150) a 100 m straight.
            Assert.True(Element("BC", 100, 0, CenterLineTool.InputElementType.Line, 0));
            // a curve needs its radius, and no two element points share a place
            Assert.False(Element("EC", 150, 50, CenterLineTool.InputElementType.CurveRight, 0));
            Assert.False(Element("EC", 100, 0, CenterLineTool.InputElementType.Line, 0));
            Assert.True(Element("EC", 150, 50, CenterLineTool.InputElementType.CurveRight, 50));
            Assert.True(Element("EP", 150, 150, CenterLineTool.InputElementType.Line, 0));

            Pick("E1");
            // (100,0) to (150,50) is the quarter circle, then 100 m east
            AssertTheRoad(100);
        }

        [Fact]
        public void ElementMethod_ACurveEditedToANewRadius_TakesItsNewLength()
        {
            NewRoad("E3", HorizontalMethod.Element);
            var start = new RoadCenterLineInputBPElemView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            Assert.True(Element("BC", 100, 0, CenterLineTool.InputElementType.Line, 0));
            Assert.True(Element("EC", 150, 50, CenterLineTool.InputElementType.CurveRight, 50));
            Assert.True(Element("EP", 150, 150, CenterLineTool.InputElementType.Line, 0));

            // Edit on the curve: the same end point, with R 100 the chord of 50√2 spans 2·asin(√2/4)
            int curveID = DbGmElement.GetGmElementListFromDB(DataCenter.DBConnection, DataCenter.Horizontal.HorizontalID)[1].GmElementID;
            var edit = new RoadCenterLineInputElementView(DataCenter) { ID = curveID, Index = -1 };
            edit.OnInitialzeView();
            edit.ViewR1.Item = (Distance)100.0;
            Assert.True(AppJob.Done(edit.OnDoWork()));

            Pick("E3");
            // The 50√2 ≈ 70.711 m chord at R 100 gives 200·asin(0.35355) ≈ 72.27 m of arc.
            double arc = 200 * Math.Asin(Math.Sqrt(2) / 4);
            Assert.Equal(arc, (double)DataCenter.CoordinateControlList.ListGM[1].Length, 4);
            // The straights keep their 100 m each because their end points don't move, so the
            // total is 200 plus the new arc.
            Assert.Equal(200 + arc, (double)DataCenter.Horizontal.Length, 4);
        }

        private bool Bearing(string name, CenterLineTool.InputElementType type, double length, double a, double r2)
        {
            var view = new RoadCenterLineInputBearingView(DataCenter) { ID = 0, Index = -1 };
            view.OnInitialzeView();
            view.ViewLineElementTypeType.Item = type;
            view.ViewLength.Item = (Distance)length;
            view.ViewA.Item = (Distance)a;
            view.ViewR2.Item = (Distance)r2;
            // CalcEndCoord finds where the element ends, and that position, under the given name,
            // is what DoWork saves; && skips the save when the calculation fails.
            return view.CalcEndCoord(-1) && view.DoWork(0, -1, new SurveyCoordinate(view.RoadPosition.CenterCoord) { PointName = name });
        }

        [Fact]
        public void BearingMethod_AClothoidStoredWithAnotherLength_IsCountedAtAAOverR()
        {
            NewRoad("B1", HorizontalMethod.BearingDist);
            var start = new RoadCenterLineInputBPElemView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            // 100 m north, a clothoid of A 100 into R 200 (50 m), then 50 m on
            Assert.True(Bearing("KA", CenterLineTool.InputElementType.Line, 100, 0, 0));
            // Length 0 is passed because a clothoid's length comes from A and R: 100²/200 = 50 m.
            Assert.True(Bearing("KE", CenterLineTool.InputElementType.ClothoidRight, 0, 100, 200));
            Assert.True(Bearing("EP", CenterLineTool.InputElementType.Line, 50, 0, 0));

            // a job file whose clothoid holds another length; saving the start point again recalculates the line
            DbGmElement clothoid = DbGmElement.GetGmElementListFromDB(DataCenter.DBConnection, DataCenter.Horizontal.HorizontalID)[1];
            // Writes a wrong length straight to the database, skipping the screens.
            clothoid.Length = (Distance)40.0;
            clothoid.UpdateToDB(DataCenter.DBConnection);
            // The new start view is saved without changes, only to make the line be recalculated
            // from its elements.
            start = new RoadCenterLineInputBPElemView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            Assert.True(AppJob.Done(start.OnDoWork()));

            Pick("B1");
            // Chainages 0, 100 and 100 + 50 show the clothoid counted at A²/R again, not the
            // stored 40.
            Assert.Equal(new[] { 0.0, 100, 150 }, DataCenter.CoordinateControlList.ListGM.Select(g => Math.Round((double)g.CumulativeDist, 4)));
            Assert.Equal(50.0, (double)DataCenter.CoordinateControlList.ListGM[1].Length, 4);
            // 100 + 50 + 50 = 200 m.
            Assert.Equal(200.0, (double)DataCenter.Horizontal.Length, 4);
        }

        [Fact]
        public void ElementMethod_EndStationCountsOnFromTheStartsAddedDistance()
        {
            // BP at 125.3 m is No.6 + 5.3 m (20 m pitch); 250 m of straight ends at 375.3 m, No.18 + 15.3 m.
            NewRoad("E2", HorizontalMethod.Element);
            var start = new RoadCenterLineInputBPElemView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)125.3;
            Assert.True(AppJob.Done(start.OnDoWork()));
            // EP 250 m north of BP makes a single 250 m straight, so the end is at 125.3 + 250 =
            // 375.3 m.
            Assert.True(Element("EP", 250, 0, CenterLineTool.InputElementType.Line, 0));

            Pick("E2");
            Assert.Equal(18, DataCenter.Horizontal.EndStationNO);
            Assert.Equal(15.3, (double)DataCenter.Horizontal.EndAddDist, 6);
        }

        [Fact]
        public void StationName_WithTextLeftOver_IsNoStation()
        {
            // As the road screens read a typed station on a 20 m pitch road: No.6 + 5.3 m is
            // 125.3 m along it, while a name with text after the station is not a station at all.
            NewRoad("E3", HorizontalMethod.Element);
            var start = new RoadCenterLineInputBPElemView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            Assert.True(Element("EP", 250, 0, CenterLineTool.InputElementType.Line, 0));
            Pick("E3");

            // The station text resolves against the picked road's 20 m pitch, so Pick must come
            // first.
            var name = new RoadPointName(DataCenter);
            Assert.Equal("NO.6+5.300", name.ToString("NO.6+5.3"));
            // Parsing the text also sets the chainage: 6 × 20 + 5.3 = 125.3.
            Assert.Equal(125.3, (double)name.CumulativeDist, 6);
            Assert.Equal(string.Empty, name.ToString("NO.6+5.3B"));
        }

        [Fact]
        public void IPAngleMethod_PlacesEachIPByDeflectionAndDistance()
        {
            NewRoad("A1", HorizontalMethod.IPAngDist);
            var start = new RoadCenterLineInputBPAngleView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            start.ViewAngle.Item = AppJob.Deg(0.0);
            // The first leg runs due north for 150 m, putting IP1 at (150,0).
            start.ViewDistance.Item = (Distance)150.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            // IP1 150 m north, turning 90° right towards EP 150 m east of it: tangents of 50 m
            Assert.True(IPAngle("IP1", CenterLineTool.InputElementType.CurveRight, 90.0, 150.0, 50.0));
            // End with zero values closes the line at EP.
            Assert.True(IPAngle("EP", CenterLineTool.InputElementType.End, 0.0, 0.0, 0.0));

            Pick("A1");
            AssertTheRoad(100);
            // the road ends at EP, 150 m east of IP1
            RoadPosition end = RoadCalc.CalcCoordinate(DataCenter, (Distance)(200 + Arc), (Distance)0.0);
            Assert.InRange((double)end.CenterCoord.N, 149.9995, 150.0005);
            Assert.InRange((double)end.CenterCoord.E, 149.9995, 150.0005);
        }

        [Fact]
        public void IPAngleMethod_AStraightIPOpenedAndSavedAgain_KeepsItsDeflection()
        {
            NewRoad("A2", HorizontalMethod.IPAngDist);
            var start = new RoadCenterLineInputBPAngleView(DataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(0, 0, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            start.ViewAngle.Item = AppJob.Deg(0.0);
            start.ViewDistance.Item = (Distance)150.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            // IP1 150 m north, a straight turning 90° right there, towards EP 150 m east of it
            Assert.True(IPAngle("IP1", CenterLineTool.InputElementType.Line, 90.0, 150.0, 0.0));
            Assert.True(IPAngle("EP", CenterLineTool.InputElementType.End, 0.0, 0.0, 0.0));

            DbPI ip1 = DbPI.GetPIListFromDB(DataCenter.DBConnection, DataCenter.Horizontal.HorizontalID).Single(ip => ip.PointCtrl.PointName == "IP1");
            var edit = new RoadCenterLineInputIPAngleView(DataCenter) { ID = ip1.PI_ID, Index = -1 };
            edit.OnInitialzeView();
            // Reopening by the IP's ID loads its stored type and deflection into the fields.
            Assert.Equal(CenterLineTool.InputElementType.Line, edit.ViewLineElementTypeType.Item);
            Assert.Equal((double)AppJob.Deg(90.0), (double)edit.ViewIA.Item, 6);
            // Saved with nothing changed; the end check below shows the 90° deflection survived
            // the round trip.
            Assert.True(AppJob.Done(edit.OnDoWork()));

            Pick("A2");
            // At 300 m the road ends at EP, which lies at (150,150) only if IP1 still turns 90°
            // right.
            RoadPosition end = RoadCalc.CalcCoordinate(DataCenter, (Distance)300.0, (Distance)0.0);
            Assert.InRange((double)end.CenterCoord.N, 149.9995, 150.0005);
            Assert.InRange((double)end.CenterCoord.E, 149.9995, 150.0005);
        }

        [Fact]
        public void RoadList_PicksARoadForTheJob_AndDeletesOneAfterAsking()
        {
            // Roads are named without any centre line, which is enough for the list and delete
            // checks.
            NewRoad("R1", HorizontalMethod.IPCoord);
            NewRoad("R2", HorizontalMethod.IPCoord);
            // a name in use is refused
            var again = new RoadSelectNewView();
            again.OnInitialzeView();
            again.ViewRoadName.Item = "R1";
            Assert.False(again.Create(DataCenter));

            RoadSelectView list = Pick("R1");
            // The list shows R2, created second, before R1.
            Assert.Equal(new[] { "R2", "R1" }, list.ViewRoadList.Select(r => r.TextMain));
            Assert.Equal("R1", DataCenter.Horizontal.Name);
            var prm = new JobReturnPrmIO();
            prm.Read();
            // The saved job settings hold the picked road's HorizontalID, not its place in the
            // list.
            Assert.Equal(DataCenter.Horizontal.HorizontalID, prm.RoadSelectedIndex);

            // Declining the confirmation leaves R2 in place and Delete reports false.
            Assert.False(Screens.Answer(list.Delete(list.ViewRoadList.Single(r => r.TextMain == "R2")), false));
            Assert.True(Screens.Answer(list.Delete(list.ViewRoadList.Single(r => r.TextMain == "R2")), true));
            // Re-initialising reloads the list from the job, so R2's removal shows.
            list.OnInitialzeView();
            Assert.Equal(new[] { "R1" }, list.ViewRoadList.Select(r => r.TextMain));
        }

        /// <summary>
        /// Lets Assert.Equal compare double sequences element by element within 0.0005.
        /// </summary>
        private sealed class Tolerance : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) => Math.Abs(x - y) < 0.0005;

            /// <summary>
            /// A constant hash puts every value in one bucket, so hashing never splits two values
            /// that Equals treats as equal.
            /// </summary>
            public int GetHashCode(double obj) => 0;
        }
    }
}
