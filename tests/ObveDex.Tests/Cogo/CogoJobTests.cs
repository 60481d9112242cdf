using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Tests.Harness;
using ObveDex.Tests.Stakeout;
using Xunit;

namespace ObveDex.Tests.Cogo
{
    /// <summary>
    /// Cogo jobs on points typed into a job made the way Job manager > New makes it, run through
    /// the job's own screens in the order the screens run them, the result saved by the result
    /// screen's Save tab (or, for the inverse, recorded to the job's log).
    /// </summary>
    [Collection("RawData settings")]
    public class CogoJobTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>The job's log as it stands, read beside the open writer.</summary>
        private XElement LastLogged(string tag)
        {
            string path = Path.ChangeExtension(job.DataCenter.DBConnection.DBPath, ".log");
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return XDocument.Load(stream).Root.Elements(tag).Last();
            }
        }

        /// <summary>
        /// The result screen's Save tab: the first computed point saved under a name, or with no
        /// name under the one the tab suggests.
        /// </summary>
        private SurveyCoordinate SaveResult(CogoLogic cogoLogic, CogoAllLogic allLogic, string name)
        {
            var view = new CogoSaveCoordView(job.DataCenter);
            Assert.True(view.Initialize(cogoLogic));
            view.ViewPointName.Item = name ?? view.ViewPointName.Item;
            Assert.True(AppJob.Done(view.DoWork(cogoLogic, allLogic)));
            return job.Load(view.ViewPointName.Item);
        }

        [Fact]
        public void Inverse_GivesBearingDistancesAndGrade_OrTheAngleBetweenTwoPoints()
        {
            // P1 (N 1000, E 2000, Z 50) to P2 (N 1030, E 2040, Z 52): 50 m at a bearing of
            // atan(40/30) = 53.1301° (53°07'48"), 2 m up, 50.040 m on the slope, a 4 % (1:25)
            // grade; the result screen records them to the log.
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1030.0, 2040.0, 52.0);
            job.Save("P3", 1100.0, 2000.0, 50.0);
            var logic = new CogoAngleDistanceLogic(job.DataCenter);
            var view = new CogoAngleDistanceAngleView(logic);
            view.OnInitialzeView();
            view.ViewAngleWay.Item = AngleWay.HA;
            view.ViewCoordP1.Item = job.Load("P1");
            view.ViewCoordP2.Item = job.Load("P2");

            Assert.True(view.DoWork());
            RdmResult result = logic.AngleDistResult_Ha;
            Assert.Equal(Math.Atan2(40.0, 30.0), (double)result.rHa, 9);
            Assert.Equal(50.0, (double)result.rHd, 6);
            Assert.Equal(2.0, (double)result.rVd, 6);
            Assert.Equal(Math.Sqrt(2504.0), (double)result.rSd, 6);
            var resultView = new CogoAngleDistanceAngleResultView(job.DataCenter, logic);
            resultView.OnInitialzeView();
            Assert.True(resultView.DoWork());
            XElement logged = LastLogged("CogoCd2Rw");
            Assert.Equal("50.000 m", (string)logged.Attribute("RHD"));
            Assert.Equal("2.000 m", (string)logged.Attribute("RVD"));
            Assert.Equal("50.040 m", (string)logged.Attribute("RSD"));
            Assert.Equal("53-07-'48\"", (string)logged.Attribute("RAZ"));
            Assert.Equal("4.00 %", (string)logged.Attribute("SE"));
            Assert.Equal("1:25.00", (string)logged.Attribute("RGD"));

            // The angle at P1 from P3 (due north, 100 m) round to P2: 53.1301°.
            view.ViewAngleWay.Item = AngleWay.dHA;
            view.ViewCoordP2.Item = job.Load("P3");
            view.ViewCoordP3.Item = job.Load("P2");
            Assert.True(view.DoWork());
            Assert.Equal(Math.Atan2(40.0, 30.0), (double)logic.AngleDistResult_dHa.dHa, 9);
            Assert.Equal(100.0, (double)logic.AngleDistResult_dHa.HdP1ToP2, 6);
            Assert.Equal(50.0, (double)logic.AngleDistResult_dHa.HdP1ToP3, 6);
        }

        [Fact]
        public void AngleDistanceCoordinate_TurnsFromTheLineAndSavesThePoint()
        {
            // From P1 (N 1000, E 2000, Z 50), 30° right of the line to P2 (due north), 50 m away
            // and 2 m up: N 1000 + 50 cos 30° = 1043.301, E 2000 + 50 sin 30° = 2025, Z 52.
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            var logic = new CogoAngleDistanceLogic(job.DataCenter);
            var view = new CogoAngleDistanceCoordView(logic);
            view.OnInitialzeView();
            view.ViewAngleWay.Item = AngleWay.dHA;
            view.ViewCoordP1.Item = job.Load("P1");
            view.ViewCoordP2.Item = job.Load("P2");
            Assert.True(view.DoWork());

            var offsetView = new CogoAngleDistanceCoordOffsetPrmView(logic);
            offsetView.OnInitialzeView();
            offsetView.ViewOffsetdHA.Item = AppJob.Deg(30.0);
            offsetView.ViewOffsetLength.Item = (Distance)50.0;
            offsetView.ViewOffsetdHeight.Item = (Distance)2.0;
            Assert.True(offsetView.DoWork());
            var cogoLogic = new CogoLogic();
            cogoLogic.SetCoordCalc(offsetView.CoordCalc, CogoLogic.CogoType.AngleDistanceCoord);

            // The job has no control point to count on from, so the tab suggests CC.
            SurveyCoordinate saved = SaveResult(cogoLogic, new CogoAllLogic(null, logic, null, null, null), null);
            Assert.Equal("CC", saved.PointName);
            Assert.Equal(1000.0 + 50.0 * Math.Cos(Math.PI / 6), (double)saved.Coordinate.N, 3);
            Assert.Equal(2025.0, (double)saved.Coordinate.E, 3);
            Assert.Equal(52.0, (double)saved.Coordinate.Z, 3);
        }

        [Fact]
        public void Division_SavesTheInnerPointsUnderTheDivisionPrefixAndTheTextTyped()
        {
            // A (E 2000) to B (E 2080) in 4 parts: the three inner points, 20 m apart, are named
            // by the division prefix and group 1; text typed on the Save tab takes the group's place.
            job.Save("A", 1040.0, 2000.0, 50.0);
            job.Save("B", 1040.0, 2080.0, 54.0);
            var logic = new StakeoutDivisionLineLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var view = new CogoDivisionLineReferencePositionView(logic);
            view.OnInitialzeView();
            view.ViewPoint1Coord.Item = job.Load("A");
            view.ViewPoint2Coord.Item = job.Load("B");
            view.ViewDivisionWay.Item = BaseStakeoutDivisionLogic.Division_Way.Division;
            view.ViewDivisionNum.Item = 4;
            view.ViewOutsidePoint.Item = false;
            Assert.True(view.DoWork(false));
            var cogoLogic = new CogoLogic();
            cogoLogic.SetCoordCalc(new CogoDivisionPointsSelectListView(logic).DoWork(), CogoLogic.CogoType.Division);

            var save = new CogoSaveCoordView(job.DataCenter);
            Assert.True(save.Initialize(cogoLogic));
            Assert.Equal("Div:1", save.ViewAddString.Item);
            save.ViewUserInput.Item = "W";
            Assert.True(AppJob.Done(save.DoWork(cogoLogic, new CogoAllLogic(null, null, null, null, logic))));
            Assert.Equal(2020.0, (double)job.Load("Div:W+1").Coordinate.E, 3);
            Assert.Equal(2060.0, (double)job.Load("Div:W+3").Coordinate.E, 3);
        }

        [Fact]
        public void LineOffset_PlacesThePointBesideTheLineBelowItsGradeAndSavesIt()
        {
            // L1-L2 runs due east for 100 m and rises 10 m. 30 m along it and 5 m to the right
            // (south): N 995, E 2030; the line's grade there is 10 + 30 x 0.1 = 13, and the
            // height screen puts the point 1 m below it: Z 12.
            job.Save("L1", 1000.0, 2000.0, 10.0);
            job.Save("L2", 1000.0, 2100.0, 20.0);
            var logic = new StakeoutLineOffsetLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var referenceView = new CogoLineOffsetReferencePositionView(logic);
            referenceView.OnInitialzeView();
            referenceView.ViewStartPointCoord.Item = job.Load("L1");
            referenceView.ViewEndPointCoord.Item = job.Load("L2");
            Assert.True(referenceView.DoWork());

            var offsetView = new StakeoutOffsetPrmView(logic);
            offsetView.OnInitialzeView();
            offsetView.ViewLength.Item = (Distance)30.0;
            offsetView.ViewRightLeft.Item = RightLeft.R;
            offsetView.ViewWidth.Item = (Distance)5.0;
            offsetView.ViewDimention.Item = true;
            offsetView.ViewP1HeightConst.Item = false;
            Assert.True(offsetView.DoWork(false));
            Assert.Equal(Dimention.Three_Dimentiaon, logic.Dimention);

            var heightView = new StakeoutOffsetPrmVDView(logic);
            heightView.OnInitialzeView();
            heightView.ViewSelectWayHeight.Item = RoadPlanXSectionInputPrmView.InputTypeT.W_H;
            heightView.ViewRightLeft.Item = RightLeft.R;
            heightView.ViewWidth.Item = (Distance)5.0;
            heightView.ViewDiffHeight.Item = (Distance)(-1.0);
            Assert.True(heightView.DoWork(false));
            var cogoLogic = new CogoLogic();
            cogoLogic.SetCoordCalc(heightView.StakeoutInfo.TargetCoordinate, CogoLogic.CogoType.OffsetLine);

            SurveyCoordinate saved = SaveResult(cogoLogic, new CogoAllLogic(null, null, logic, null, null), "Q1");
            Assert.Equal(995.0, (double)saved.Coordinate.N, 3);
            Assert.Equal(2030.0, (double)saved.Coordinate.E, 3);
            Assert.Equal(12.0, (double)saved.Coordinate.Z, 3);
        }

        [Fact]
        public void RoadWidthStake_PlacesThePointBesideTheCentreLineAndSavesIt()
        {
            // The straight road due north from N 1000, E 2000; section NO.3 lies 60 m along it,
            // and 8 m to its left (west) is N 1060, E 1992. The section is picked by name on the
            // section select map, the width typed on the point screen.
            StakeoutJobTests.StraightRoad(job);
            var logic = new StakeoutRoadPointLogic(job.DataCenter, CoordinateControl.StakeoutType.EndStationMeasureOffset);
            logic.SetupUserXSection(StakeoutJobTests.Section(job, "NO.3"));
            var view = new CogoRoadSelectPointView(job.DataCenter, logic);
            view.SetInitialIndex(0);
            view.OnInitialzeView();
            logic.XSection = view.XSection;
            view.SetupData();
            view.SetStakeoutPoint(view.XSection);
            view.SetStakeoutType(logic.XSection);
            view.ViewStakeoutType.Item = RoadPlanXSectionInputPrmView.InputTypeT.W;
            view.ViewRightLeft.Item = RightLeft.L;
            view.ViewWidth.Item = (Distance)8.0;
            Assert.True(view.DoWork());
            var cogoLogic = new CogoLogic();
            cogoLogic.SetCoordCalc(logic.StakeoutInfo.TargetCoordinate, CogoLogic.CogoType.RoadWidthStake);

            SurveyCoordinate saved = SaveResult(cogoLogic, new CogoAllLogic(null, null, null, logic, null), "W1");
            Assert.Equal(1060.0, (double)saved.Coordinate.N, 3);
            Assert.Equal(1992.0, (double)saved.Coordinate.E, 3);
            // No station is set up, so the job works in plan: the point has no height.
            Assert.False(saved.Coordinate.Z.HasValue);
        }

        [Fact]
        public void RoadPosition_GivesTheChainageAndWidthOfAPointAndLogsThem()
        {
            // The straight road due north from N 1000, E 2000: X1 (N 1050, E 2006) lies 50 m
            // along it (10 m past NO.2) and 6 m to its right (east). The result screen shows them
            // and records them to the log under the road's start and end.
            StakeoutJobTests.StraightRoad(job);
            SurveyCoordinate x1 = job.Save("X1", 1050.0, 2006.0, 3.0);
            var logic = new StakeoutRoadPointLogic(job.DataCenter, CoordinateControl.StakeoutType.LineOffset);
            var list = new CogoRoadRefCoordPointSelectListView(job.DataCenter);
            list.OnInitialzeView();
            Assert.True(list.IsCalcOK(x1));
            var cogoLogic = new CogoLogic();
            cogoLogic.SetCoordCalc(x1, CogoLogic.CogoType.RoadRefWidthStake);

            var result = new CogoRoadRefResultView(logic, cogoLogic.CoordCalcList[0]);
            result.OnInitialzeView();
            Assert.Equal("NO.2+10.000", result.ViewList[1].TextData);
            Assert.Equal("6.000 m", result.ViewList[2].TextData);
            Assert.Equal("50.000 m", result.ViewList[3].TextData);

            // Record, then back to the point list, which closes the road's record in the log.
            Assert.True(result.DoWork());
            CogoRoadRefLogRecordTool.LogEnd(logic);
            XElement road = LastLogged("CogoRefPt");
            Assert.Equal("NO.0", (string)road.Attribute("BP"));
            Assert.Equal("NO.10", (string)road.Attribute("EP"));
            XElement point = road.Element("RefPtData");
            Assert.Equal("X1", (string)point.Attribute("PN"));
            Assert.Equal("NO.2+10.000", (string)point.Attribute("CP"));
            Assert.Equal("2000.000 m", (string)point.Attribute("CPE"));
            Assert.Equal("6.000 m", (string)point.Attribute("W"));
            Assert.Equal("50.000 m", (string)point.Attribute("AD"));
        }
    }
}
