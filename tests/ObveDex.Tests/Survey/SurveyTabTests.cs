using System;
using System.Linq;
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// Survey tab (TS) screens, from a station on P1 (N 1000, E 2000, ground 50.000, instrument
    /// height 1.500) oriented on P2 due north, so that the instrument reads bearings.
    /// </summary>
    [Collection("Instruments")]
    public class SurveyTabTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public SurveyTabTests()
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
        public void CylinderNormal_FindsTheCentreFromTheFaceAndOneEdge_AndSavesIt()
        {
            // A post of radius 1 m centred 20 m due east. The reference shot hits its face, 19 m
            // east (1.100 m above the axis on a 1.600 m target: Z 51.000); the edge is sighted
            // at 90° + asin(1/20), with no distance. The centre: N 1000, E 2020, Z 51.000.
            DataCenter dataCenter = job.DataCenter;
            var logic = new BasicMeasureOffsetLogic(dataCenter) { BasicMeasureOffsetType = BasicMeasureOffsetLogic.OffsetType.CylinderNormal };
            var referenceView = new BasicMeasureCylinderOffsetMeasureRefView(dataCenter, null, SurveyTests.Target(1.6), logic.BasicMeasureOffsetType);
            referenceView.OnInitialzeView();
            referenceView.OnManualMeasureCompleted(AppJob.Shot(90.0, 19.0, 1.1, 1.6));
            logic.TSRawData1.Copy(referenceView.TSRawData);

            var sdView = new BasicMeasureCylinderSDView(logic);
            sdView.OnInitialzeView();
            Assert.True(sdView.DoWork());

            var edgeView = new BasicMeasureCylinderOffsetMeasure1View(dataCenter, null, SurveyTests.Target(1.6), logic.BasicMeasureOffsetType);
            edgeView.OnInitialzeView();
            TSRawData edge = AppJob.Shot(90.0 + Math.Asin(1.0 / 20.0) * 180.0 / Math.PI, 19.0, 1.1, 1.6);
            edge.SetSlopeDistance(Distance.DataEmpty);
            edgeView.OnManualMeasureCompleted(edge);
            logic.TSRawData2.Copy(edgeView.TSRawData);
            TSRawData centre = edgeView.CalcOffsetAngle(logic);
            Assert.NotNull(centre);
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, edgeView.RecordModule());

            var saveView = new SurveyBasicSaveCoordDataView(dataCenter);
            Assert.True(saveView.Initialize(centre));
            saveView.ViewPointName.Item = "CY1";
            Assert.True(AppJob.Done(saveView.DoWork()));
            Coordinate coordinate = job.Load("CY1").Coordinate;
            Assert.Equal(1000.0, (double)coordinate.N, 6);
            Assert.Equal(2020.0, (double)coordinate.E, 6);
            Assert.Equal(51.0, (double)coordinate.Z, 6);
        }

        [Fact]
        public void RemoteElevation_GivesTheHeightOfTheSightedPointAboveTheGroundAtThePrism()
        {
            // Survey > Remote > REM with the mock total station. The prism (1.600 m target) is
            // measured; the telescope is then raised to a zenith angle of 1.2 rad, and the
            // streamed angle gives the height above the ground at the prism:
            // tan(pi/2 - 1.2) * HD - VD + 1.600, HD and VD those of the prism shot.
            TSControl ts = StationCheckTests.ConnectMockTS();
            var view = new SurveyRemoteREMMeasureView(job.DataCenter, ts, SurveyTests.Target(1.6));
            MsrDistEventHandler edm = view.OnEdmDataReceived;
            ts.MsrDistChanged += edm;
            try
            {
                view.OnInitialzeView();
                Assert.True(view.OnButtonMsrClick(null, EventArgs.Empty));
                Assert.True(Host.RunUntil(() => view.BackupTSRawData.SlopeDistance != Distance.DataEmpty, 20000));
                double sd = (double)view.BackupTSRawData.SlopeDistance, va = (double)view.BackupTSRawData.VerticalAngle;

                Assert.True(ts.TurnTo(ts.MeasureAngleData.HA, (Angle)1.2));
                Assert.True(Host.RunUntil(() => Math.Abs((double)ts.MeasureAngleData.VA - 1.2) < 1e-5, 5000));
                view.OnAngleChanged();
                // The streamed angle is only near 1.2 (the mock jitters it), so the one the view read is used.
                double zenith = (double)view.TSRawData.VerticalAngle;
                double height = Math.Tan(Math.PI / 2 - zenith) * sd * Math.Sin(va) - sd * Math.Cos(va) + 1.6;
                int page = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
                Assert.Equal(height.ToString("0.000") + " m", view.MeasurePageList[page].DataList[1].TextData);
                Assert.True(view.ButtonOK.Enabled);
            }
            finally
            {
                ts.MsrDistChanged -= edm;
                Assert.True(ts.Disconnect());
            }
        }

        /// <summary>
        /// Job > Road select > New, centre line by IP coordinates from BP to EP, then the road
        /// picked again on the road list, which loads what was entered (the list's job logic
        /// takes the job's DataCenter, which the pick fills in place).
        /// </summary>
        private void NewRoad(params (string Name, double N, double E)[] points)
        {
            DataCenter dataCenter = job.DataCenter;
            var road = new RoadSelectNewView();
            road.OnInitialzeView();
            road.ViewRoadName.Item = "R1";
            road.ViewPitch.Item = (Distance)20.0;
            road.ViewHorizontalMethod.Item = HorizontalMethod.IPCoord;
            Assert.True(road.Create(dataCenter));
            var start = new RoadCenterLineInputBPCoordView(dataCenter) { ID = 0, Index = -1 };
            start.OnInitialzeView();
            start.ViewCoordBP.Item = new SurveyCoordinate(points[0].N, points[0].E, 0.0, points[0].Name);
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            foreach (var point in points.Skip(1))
            {
                var ip = new RoadCenterLineInputIPCoordView(dataCenter) { ID = 0, Index = -1 };
                ip.OnInitialzeView();
                ip.ViewCoordIP.Item = new SurveyCoordinate(point.N, point.E, 0.0, point.Name);
                ip.ViewRadius.Item = (Distance)0.0;
                Assert.True(AppJob.Done(ip.OnDoWork()));
            }
            DbAlignment alignment = DbAlignment.SearchDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            Assert.True(new RoadSelectView(new JobLogic(), dataCenter).DoWork(alignment, dataCenter.Horizontal));
        }

        [Fact]
        public void RoadReference_GivesTheChainageAndWidthOfAMeasuredPoint_AndSavesIt()
        {
            // The road runs due north from BP (1000, 2010) to EP (1100, 2010). The point shot at
            // (1030, 2015, 51.000) - 33.541 m at a bearing of atan(15/30) - lies at chainage
            // 30.000, 5.000 m to the right of the centre line.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var logic = new StakeoutRoadPointLogic(dataCenter, CoordinateControl.StakeoutType.AsBuilt);
            var measureView = new SurveyRoadRefMeasureTSView(dataCenter, null, SurveyTests.Target(1.6), logic);
            measureView.OnInitialzeView();
            measureView.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(15.0, 30.0) * 180.0 / Math.PI, Math.Sqrt(1125.0), 1.1, 1.6));
            Assert.True(measureView.DoWork());

            var resultView = new SurveyRoadRefResultView(logic);
            resultView.OnInitialzeView();
            Assert.Equal(new[] { "5.000 m", "30.000 m" }, resultView.ViewList.Skip(2).Take(2).Select(row => row.TextData));

            var saveView = new SurveyRoadRefSaveCoordView(dataCenter, logic);
            saveView.OnInitialzeView();
            Assert.True(saveView.Initialize(logic.StakeoutInfo));
            saveView.ViewPointName.Item = "RR1";
            Assert.True(AppJob.Done(saveView.DoWork()));
            Coordinate rr1 = job.Load("RR1").Coordinate;
            Assert.Equal(1030.0, (double)rr1.N, 6);
            Assert.Equal(2015.0, (double)rr1.E, 6);
            Assert.Equal(51.0, (double)rr1.Z, 6);
        }

        [Fact]
        public void RoadCrossSection_RecordsEachShotByItsDistanceFromTheCentreLineAndHeight()
        {
            // Survey > Cross-section > Road > Add: a new section at chainage 30 on a road due north
            // from BP (1000, 2010), its centre (1030, 2010). The shot at (1030, 2015, 51.000)
            // - 33.541 m at a bearing of atan(15/30) - is recorded 5.000 m from the centre
            // line at a height of 51.000, with its coordinate.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var sectionView = new DataEditXSecRoadXSecManagerEditView(dataCenter) { XRadialMeasurePntsID = -1 };
            sectionView.OnInitialzeView();
            sectionView.ViewXSectionName.Item = "S30";
            sectionView.ViewAddDist.Item = (Distance)30.0;
            Assert.True(sectionView.DoWork());
            var section = new XSecRoadData(dataCenter);
            section.SetupUserXSection(sectionView.XSection);

            var measureView = new SurveyXSectionRoadMeasureView(dataCenter, null, SurveyTests.Target(1.6), section);
            measureView.OnInitialzeView();
            measureView.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(15.0, 30.0) * 180.0 / Math.PI, Math.Sqrt(1125.0), 1.1, 1.6));
            string name = measureView.PointName.Item;
            measureView.OnButtonOKClick(null, EventArgs.Empty);

            XRadialMeasurePnts sectionPoints = Assert.Single(XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter));
            Assert.Equal(30.0, (double)sectionPoints.CumulativeDist, 6);
            XRadialMeasurePnt point = Assert.Single(XRadialTool.GetXRadialMeasurePntList(dataCenter, sectionPoints.CumulativeDist));
            Assert.Equal(5.0, point.CLLength, 6);
            Assert.Equal(51.0, point.Height, 6);
            // A cross-section point is an invisible one, kept out of the job's point list.
            Coordinate coordinate = Assert.Single(new CoordinateControl(dataCenter).SearchCoordinateByNameAndType(name, SurveyCoordinate.PointType.XRadialMsrPoint)).Coordinate;
            Assert.Equal(1030.0, (double)coordinate.N, 6);
            Assert.Equal(2015.0, (double)coordinate.E, 6);
        }

        [Fact]
        public void RoadCrossSection_APoleOnATotalStationShotCanBeEdited()
        {
            // Survey > Cross-section > Road on the section at chainage 30 (centre 1030, 2010): the
            // shot at (1030, 2015, 51.000), then Data edit > Pole: a pole added 1.000 m right of
            // it and edited to 2.000 m, placed from that shot (1030, 2017, 51.000), 7.000 m from
            // the centre line.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var sectionView = new DataEditXSecRoadXSecManagerEditView(dataCenter) { XRadialMeasurePntsID = -1 };
            sectionView.OnInitialzeView();
            sectionView.ViewXSectionName.Item = "S30";
            sectionView.ViewAddDist.Item = (Distance)30.0;
            Assert.True(sectionView.DoWork());
            var section = new XSecRoadData(dataCenter);
            section.SetupUserXSection(sectionView.XSection);
            var measureView = new SurveyXSectionRoadMeasureView(dataCenter, null, SurveyTests.Target(1.6), section);
            measureView.OnInitialzeView();
            measureView.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(15.0, 30.0) * 180.0 / Math.PI, Math.Sqrt(1125.0), 1.1, 1.6));
            measureView.OnButtonOKClick(null, EventArgs.Empty);
            XRadialMeasurePnts sectionPoints = Assert.Single(XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter));
            XRadialMeasurePnt point = Assert.Single(XRadialTool.GetXRadialMeasurePntList(dataCenter, sectionPoints.CumulativeDist));

            foreach (double width in new[] { 1.0, 2.0 })
            {
                var poleView = new DataEditXSecRoadDataEditPoleView(dataCenter, section);
                poleView.EditPointID = XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, point.XRadialMeasurePntID)?.Single().XRadialMeasurePoleID ?? 0;
                poleView.OnInitialzeView();
                poleView.ViewRightLeft.Item = StakeoutRoadSelectPointView.GetRealRightLeft(dataCenter, (Distance)1.0);
                poleView.ViewWidth.Item = (Distance)width;
                poleView.ViewHeight.Item = (Distance)0.0;
                Assert.True(poleView.DoWork());
            }
            XRadialMeasurePole pole = Assert.Single(XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, point.XRadialMeasurePntID));
            Assert.Equal(2.0, pole.OffsetW, 6);
            Assert.Equal(7.0, pole.CLLength, 6);
        }

        [Fact]
        public void RoadCrossSection_APoleOnAGnssShotCanBeEdited()
        {
            // As above, with the point at (1030, 2015, 51.000) stored as the GNSS screen stores a
            // fix (no TS raw ID), so the pole on it is a GNSS one: edited to 2.000 m, it lies
            // 7.000 m from the centre line.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var sectionView = new DataEditXSecRoadXSecManagerEditView(dataCenter) { XRadialMeasurePntsID = -1 };
            sectionView.OnInitialzeView();
            sectionView.ViewXSectionName.Item = "S30";
            sectionView.ViewAddDist.Item = (Distance)30.0;
            Assert.True(sectionView.DoWork());
            var section = new XSecRoadData(dataCenter);
            section.SetupUserXSection(sectionView.XSection);
            XRadialMeasurePnts sectionPoints = Assert.Single(XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter));
            var point = new XRadialMeasurePnt { CLLength = 5.0, Height = 51.0, XRadialMeasurePntsID = sectionPoints.XRadialMeasurePntsID };
            XRadialMeasureControl.AddToDBXRadialMeasurePnt(dataCenter, dataCenter.CurrentStation, point, new SurveyCoordinate(1030.0, 2015.0, 51.0, "G1"), new GNSSRawData());

            foreach (double width in new[] { 1.0, 2.0 })
            {
                var poleView = new DataEditXSecRoadDataEditPoleView(dataCenter, section);
                poleView.EditPointID = XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, point.XRadialMeasurePntID)?.Single().XRadialMeasurePoleID ?? 0;
                poleView.OnInitialzeView();
                poleView.ViewRightLeft.Item = StakeoutRoadSelectPointView.GetRealRightLeft(dataCenter, (Distance)1.0);
                poleView.ViewWidth.Item = (Distance)width;
                poleView.ViewHeight.Item = (Distance)0.0;
                Assert.True(poleView.DoWork());
            }
            XRadialMeasurePole pole = Assert.Single(XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, point.XRadialMeasurePntID));
            Assert.Null(pole.TSRawID);
            Assert.Equal(2.0, pole.OffsetW, 6);
            Assert.Equal(7.0, pole.CLLength, 6);
        }

        [Fact]
        public void RoadCrossSection_OffersTheNextNameAfterEachShot_AndLogsEachPoint()
        {
            // Two shots on one section are stored under consecutive names, and the log
            // has a line for each point.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var sectionView = new DataEditXSecRoadXSecManagerEditView(dataCenter) { XRadialMeasurePntsID = -1 };
            sectionView.OnInitialzeView();
            sectionView.ViewXSectionName.Item = "S30";
            sectionView.ViewAddDist.Item = (Distance)30.0;
            Assert.True(sectionView.DoWork());
            var section = new XSecRoadData(dataCenter);
            section.SetupUserXSection(sectionView.XSection);

            var measureView = new SurveyXSectionRoadMeasureView(dataCenter, null, SurveyTests.Target(1.6), section);
            measureView.OnInitialzeView();
            var names = new[] { 15.0, 20.0 }.Select(e =>
            {
                string name = measureView.PointName.Item;
                measureView.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(e, 30.0) * 180.0 / Math.PI, Math.Sqrt(900.0 + e * e), 1.1, 1.6));
                measureView.OnButtonOKClick(null, EventArgs.Empty);
                return name;
            }).ToList();

            var prefix = new XSecCoordMeasurePrmIO();
            prefix.Read();
            Assert.Equal(new[] { prefix.AddString + "1", prefix.AddString + "2" }, names);
            Assert.Equal(prefix.AddString + "3", measureView.PointName.Item);
            string log = System.IO.Path.ChangeExtension(dataCenter.DBConnection.DBPath, ".log");
            using (var stream = new System.IO.FileStream(log, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                Assert.Equal(2, System.Xml.Linq.XDocument.Load(stream).Root.Elements("SvyXSectionRoadCoord").Count());
            }
        }

        [Fact]
        public void AsBuiltWidthStake_GivesTheMeasuredPointsDifferenceFromTheDesignPoint()
        {
            // Survey > As-built > Width stake on a section made at chainage 30 of a road due
            // north from BP (1000, 2010): the design point 5.000 m right of the centre
            // (1030, 2010), 1.000 m above a centre height of 50.000, is (1030, 2015, 51.000).
            // The point measured at (1030, 2015.2, 51.000) is 0.200 m wider, level, on the section.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var logic = new StakeoutRoadPointLogic(dataCenter, CoordinateControl.StakeoutType.AsBuilt);
            var sectionView = new BaseXSectionUserSelectView(dataCenter);
            sectionView.OnInitialzeView();
            Assert.NotNull(sectionView.GetXSectionUserFromCumulativeDist((Distance)30.0));
            logic.SetupUserXSection(sectionView.UserXSection);

            var saved = new StakeoutRoadPointPrmIO();
            saved.Read();
            try
            {
                var pointView = new StakeoutRoadSelectPointView(dataCenter, logic);
                pointView.SetInitialIndex(0);
                pointView.OnInitialzeView();
                logic.XSection = pointView.XSection;
                pointView.SetupData();
                pointView.SetStakeoutPoint(pointView.XSection);
                pointView.SetStakeoutType(logic.XSection);
                pointView.ViewStakeoutType.Item = RoadPlanXSectionInputPrmView.InputTypeT.W_H;
                pointView.ViewRightLeft.Item = RightLeft.Right;
                pointView.ViewWidth.Item = (Distance)5.0;
                pointView.ViewCenterHeight.Item = (Distance)50.0;
                pointView.ViewDiffHeight.Item = (Distance)1.0;
                Assert.True(pointView.DoWork());
            }
            finally
            {
                saved.Write();
            }

            var measureView = new SurveyAsBuiltMeasureTSView(dataCenter, null, SurveyTests.Target(1.6), logic);
            measureView.OnInitialzeView();
            measureView.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(15.2, 30.0) * 180.0 / Math.PI, Math.Sqrt(30.0 * 30.0 + 15.2 * 15.2), 1.1, 1.6));
            Assert.True(measureView.DoWork());
            var resultView = new SurveyAsBuiltResultView(logic);
            resultView.OnInitialzeView();
            // The result's first rows: height, width and chainage differences.
            Assert.Equal(new[] { "0.000 m", "0.200 m Right", "0.000 m" },
                resultView.ViewList.Skip(1).Take(3).Select(row => row.TextData.Trim()));
        }

        [Fact]
        public void AsBuiltWidthStake_LogsANewDesignBlockForAnotherSection()
        {
            // The same design point, 5.000 m right and 1.000 m up, at chainage 30, again at 30,
            // then at 60: the second section is another design line, so it opens a new block.
            NewRoad(("BP", 1000.0, 2010.0), ("EP", 1100.0, 2010.0));
            DataCenter dataCenter = job.DataCenter;
            var logic = new StakeoutRoadPointLogic(dataCenter, CoordinateControl.StakeoutType.AsBuilt);
            var saved = new StakeoutRoadPointPrmIO();
            saved.Read();
            try
            {
                foreach (double chainage in new[] { 30.0, 30.0, 60.0 })
                {
                    var sectionView = new BaseXSectionUserSelectView(dataCenter);
                    sectionView.OnInitialzeView();
                    Assert.NotNull(sectionView.GetXSectionUserFromCumulativeDist((Distance)chainage));
                    logic.SetupUserXSection(sectionView.UserXSection);
                    var pointView = new StakeoutRoadSelectPointView(dataCenter, logic);
                    pointView.SetInitialIndex(0);
                    pointView.OnInitialzeView();
                    logic.XSection = pointView.XSection;
                    pointView.SetupData();
                    pointView.SetStakeoutPoint(pointView.XSection);
                    pointView.SetStakeoutType(logic.XSection);
                    pointView.ViewStakeoutType.Item = RoadPlanXSectionInputPrmView.InputTypeT.W_H;
                    pointView.ViewRightLeft.Item = RightLeft.Right;
                    pointView.ViewWidth.Item = (Distance)5.0;
                    pointView.ViewCenterHeight.Item = (Distance)50.0;
                    pointView.ViewDiffHeight.Item = (Distance)1.0;
                    Assert.True(pointView.DoWork());

                    var measureView = new SurveyAsBuiltMeasureTSView(dataCenter, null, SurveyTests.Target(1.6), logic);
                    measureView.OnInitialzeView();
                    measureView.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(15.0, chainage) * 180.0 / Math.PI, Math.Sqrt(chainage * chainage + 225.0), 1.1, 1.6));
                    Assert.True(measureView.DoWork());
                    Assert.True(new SurveyAsBuiltResultView(logic).DoWork());
                }
            }
            finally
            {
                saved.Write();
            }

            SurveyAsBuiltLogRecordTool.LogEnd(logic);
            string log = System.IO.Path.ChangeExtension(dataCenter.DBConnection.DBPath, ".log");
            using (var stream = new System.IO.FileStream(log, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                Assert.Equal(new[] { 2, 1 }, System.Xml.Linq.XDocument.Load(stream).Root.Elements("SvyAsBuiltCalc").Select(block => block.Elements().Count()));
            }
        }
    }
}
