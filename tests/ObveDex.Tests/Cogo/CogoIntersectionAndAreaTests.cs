using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.Cogo
{
    /// <summary>
    /// The coordinate calculation jobs (Cogo tab) on points saved in a job database through the
    /// app's own coordinate store, read back by name as the point-select screens read them, and
    /// handed to the job's own screen or logic class. The app's settings are process-wide, so these
    /// run in the collection that runs alone.
    /// </summary>
    [Collection("RawData settings")]
    public class CogoIntersectionAndAreaTests : IDisposable
    {
        private static readonly object RegistryLock = new object();
        private static bool registryStarted;

        private readonly string folder;
        private readonly DBConnection job;
        private readonly DataCenter dataCenter;

        public CogoIntersectionAndAreaTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "ObveDexCogo" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            StartRegistry();

            // A new job file, opened as the app opens the last job on start.
            string path = Path.Combine(folder, "job.sqlite");
            DBConnection created = new DBConnection();
            Assert.True(created.Create(path, DBConnection.DataBaseType.SQLight));
            created.Close();
            JobReturnPrmIO.Clear();
            JobReturnPrmIO.WriteJobName(path);
            JobLogic jobLogic = new JobLogic();
            Assert.True(new JobReturntView(jobLogic.DataCenter, jobLogic).DoWork().Result);
            dataCenter = jobLogic.DataCenter;
            job = dataCenter.DBConnection;
        }

        public void Dispose()
        {
            dataCenter.LogWriter?.Close();
            job.Close();
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The settings registry the screens read their input history from (RegistryMgr keeps the
        /// first connection it is given, so one file serves the whole run) and the app's storage.
        /// </summary>
        private static void StartRegistry()
        {
            lock (RegistryLock)
            {
                if (registryStarted)
                {
                    return;
                }
                string registryFolder = Path.Combine(Path.GetTempPath(), "ObveDexCogoRegistry" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(registryFolder);
                // The app's folders (message log, downloads) sit under the headless platform's storage.
                Android.App.Host.ExternalStorageDirectory = Android.App.Host.ExternalStorageDirectory ?? registryFolder;
                DBConnection registry = new DBConnection();
                AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
                {
                    registry.Close();
                    Directory.Delete(registryFolder, true);
                };
                RegistryMgr.Initialize(registry, Path.Combine(registryFolder, "registry.sqlite"));
                registryStarted = true;
            }
        }

        private void Save(string name, double n, double e, double z)
        {
            SurveyCoordinate coordinate = new SurveyCoordinate(n, e, z, name);
            coordinate.DataSource = SurveyCoordinate.DataSourceT.ManuallyInput;
            CoordinateControl.AddToDB_Coordinate(dataCenter, coordinate);
        }

        private SurveyCoordinate Load(string name)
        {
            List<SurveyCoordinate> found = new CoordinateControl(dataCenter).SearchCoordinateByName(name);
            Assert.Single(found);
            return found[0];
        }

        private CogoIntersection4PView FourPointView(string p1, string p2, string p3, string p4)
        {
            CogoIntersection4PView view = new CogoIntersection4PView(new CogoIntersectionLogic(dataCenter));
            view.ViewCoordP1.Item = Load(p1);
            view.ViewCoordP2.Item = Load(p2);
            view.ViewCoordP3.Item = Load(p3);
            view.ViewCoordP4.Item = Load(p4);
            return view;
        }

        [Fact]
        public void TwoLineIntersection_GivesTheCrossingOfLineP1P2AndLineP3P4()
        {
            // P1-P2 runs N = E - 1000, P3-P4 runs N + E = 3100: they cross at N 1050, E 2050.
            Save("P1", 1000.0, 2000.0, 10.0);
            Save("P2", 1100.0, 2100.0, 10.0);
            Save("P3", 1000.0, 2100.0, 10.0);
            Save("P4", 1100.0, 2000.0, 10.0);

            CogoIntersection4PView view = FourPointView("P1", "P2", "P3", "P4");

            Assert.True(view.DoWork());
            Assert.Equal(1050.0, (double)view.CoordCalc.Coordinate.N, 6);
            Assert.Equal(2050.0, (double)view.CoordCalc.Coordinate.E, 6);
        }

        [Fact]
        public void TwoLineIntersection_OfParallelLinesGivesNoPoint()
        {
            // Both lines run north-east, 100 m apart.
            Save("P1", 1000.0, 2000.0, 10.0);
            Save("P2", 1100.0, 2100.0, 10.0);
            Save("P3", 1000.0, 2100.0, 10.0);
            Save("P4", 1100.0, 2200.0, 10.0);

            CogoIntersection4PView view = FourPointView("P1", "P2", "P3", "P4");

            Assert.True(view.DoWork());
            Assert.False(view.CoordCalc.IsExist2D());
        }

        private static List<double> Eastings(List<SurveyCoordinate> points)
        {
            List<double> eastings = points.ConvertAll(p => Math.Round((double)p.Coordinate.E, 6));
            eastings.Sort();
            return eastings;
        }

        [Fact]
        public void LineCircleIntersection_GivesBothCrossings()
        {
            // The line N = 1000 and the circle of radius 50 about N 1030, E 2050 meet where
            // (E - 2050)² = 50² - 30², at E 2010 and E 2090.
            Save("P1", 1000.0, 2000.0, 10.0);
            Save("P2", 1000.0, 2100.0, 10.0);
            Save("P3", 1030.0, 2050.0, 10.0);
            CogoIntersectionCLView view = new CogoIntersectionCLView(new CogoIntersectionLogic(dataCenter));
            view.ViewCoordP1.Item = Load("P1");
            view.ViewCoordP2.Item = Load("P2");
            view.ViewCoordP3.Item = Load("P3");
            view.ViewRadius1.Item = (Distance)50.0;

            Assert.True(view.DoWork());
            Assert.Equal(2, view.CoordCalcs.Count);
            Assert.All(view.CoordCalcs, p => Assert.Equal(1000.0, (double)p.Coordinate.N, 6));
            Assert.Equal(new List<double> { 2010.0, 2090.0 }, Eastings(view.CoordCalcs));
        }

        [Fact]
        public void CircleCircleIntersection_GivesBothCrossings()
        {
            // Centres 60 m apart with radii of 50 m: the crossings lie on N 1030, 40 m either side.
            Save("P1", 1000.0, 2000.0, 10.0);
            Save("P2", 1060.0, 2000.0, 10.0);
            CogoIntersection2CView view = new CogoIntersection2CView(new CogoIntersectionLogic(dataCenter));
            view.ViewCoordP1.Item = Load("P1");
            view.ViewRadius1.Item = (Distance)50.0;
            view.ViewCoordP2.Item = Load("P2");
            view.ViewRadius2.Item = (Distance)50.0;

            Assert.True(view.DoWork());
            Assert.Equal(2, view.CoordCalcs.Count);
            Assert.All(view.CoordCalcs, p => Assert.Equal(1030.0, (double)p.Coordinate.N, 6));
            Assert.Equal(new List<double> { 1960.0, 2040.0 }, Eastings(view.CoordCalcs));
        }

        [Fact]
        public void PerpendicularFoot_ProjectsThePointOntoTheLine()
        {
            // The foot of N 1000, E 2100 on the line N = E - 1000 is N 1050, E 2050.
            Save("P1", 1000.0, 2000.0, 10.0);
            Save("P2", 1100.0, 2100.0, 10.0);
            Save("P3", 1000.0, 2100.0, 10.0);
            CogoIntersectionLPView view = new CogoIntersectionLPView(new CogoIntersectionLogic(dataCenter));
            view.ViewCoordP1.Item = Load("P1");
            view.ViewCoordP2.Item = Load("P2");
            view.ViewCoordP3.Item = Load("P3");

            Assert.True(view.DoWork());
            Assert.Equal(1050.0, (double)view.CoordCalc.Coordinate.N, 6);
            Assert.Equal(2050.0, (double)view.CoordCalc.Coordinate.E, 6);
        }

        [Fact]
        public void Area_OfASlopedRectangleGivesPlanAreaSlopedAreaAndPerimeter()
        {
            // 40 m north by 30 m east; the height rises 30 m over the 40 m, so the sloped side is
            // 50 m long: plan area 1200 m², sloped area 1500 m², perimeter 140 m.
            Save("A1", 0.0, 0.0, 100.0);
            Save("A2", 40.0, 0.0, 130.0);
            Save("A3", 40.0, 30.0, 130.0);
            Save("A4", 0.0, 30.0, 100.0);
            List<SurveyCoordinate> corners = new List<SurveyCoordinate> { Load("A1"), Load("A2"), Load("A3"), Load("A4") };

            CogoCalcAreaData area = new CogoCalcAreaData();

            Assert.True(area.Calc(corners));
            Assert.Equal(1200.0, (double)area.Areas2D, 6);
            Assert.Equal(1500.0, (double)area.Areas3D, 6);
            Assert.Equal(140.0, (double)area.Length, 6);
        }

        [Fact]
        public void Area_WithAPointWithoutHeightGivesNoSlopedArea()
        {
            Save("A1", 0.0, 0.0, 100.0);
            Save("A2", 40.0, 0.0, 130.0);
            Save("A3", 40.0, 30.0, 130.0);
            List<SurveyCoordinate> corners = new List<SurveyCoordinate> { Load("A1"), Load("A2"), Load("A3") };
            corners.Add(new SurveyCoordinate(new Coordinate(0.0, 30.0)) { PointName = "A4" });

            CogoCalcAreaData area = new CogoCalcAreaData();

            Assert.True(area.Calc(corners));
            Assert.Equal(1200.0, (double)area.Areas2D, 6);
            Assert.False(area.Areas3D.HasValue);
        }

        [Fact]
        public void Area_OfANineCornerPlotCountsEachTriangleOfItOnce()
        {
            // A level plot of nine corners: its triangles cover it once each, so both areas are
            // the plan area of the outline, 9400 m².
            double[,] plot = { { 108, 0 }, { 18, 15 }, { 18, 103 }, { -11, 19 }, { -52, 19 }, { -72, -26 }, { -12, -21 }, { 14, -78 }, { 52, -44 } };
            List<SurveyCoordinate> corners = new List<SurveyCoordinate>();
            for (int i = 0; i < 9; i++)
            {
                Save("B" + (i + 1), plot[i, 0], plot[i, 1], 20.0);
                corners.Add(Load("B" + (i + 1)));
            }

            CogoCalcAreaData area = new CogoCalcAreaData();

            Assert.True(area.Calc(corners));
            Assert.Equal(9400.0, (double)area.Areas2D, 6);
            Assert.Equal(9400.0, (double)area.Areas3D, 6);
        }
    }
}
