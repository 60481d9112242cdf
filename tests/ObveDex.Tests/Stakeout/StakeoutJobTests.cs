using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Stakeout
{
    /// <summary>
    /// Stakeout jobs that make their targets from reference points or a road (division, corner,
    /// curve offset, road point): the target made by the job's own screens, one picked as its
    /// list picks it, and a shot on it typed in as the measuring screen's manual entry takes it, from a
    /// station set up on P1 (N 1000, E 2000, ground 50.000, instrument height 1.500) oriented on
    /// P2 due north, so that the instrument reads bearings.
    /// </summary>
    [Collection("RawData settings")]
    public class StakeoutJobTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public StakeoutJobTests()
        {
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
        }

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>
        /// Stakeout measuring screen on the picked target: a shot 0.030 m north, 0.040 m east and
        /// 0.020 m above it (target height 1.600 on a 51.500 instrument axis), OK pressed, and
        /// the result recorded as the result screen records it. Returns the measured offset.
        /// </summary>
        private Coordinate StakeOut(StakeoutInfo target, StakeoutAllLogic allData)
        {
            Coordinate t = target.TargetCoordinate.Coordinate;
            double dn = (double)t.N + 0.03 - 1000.0, de = (double)t.E + 0.04 - 2000.0;
            TSRawData shot = AppJob.Shot(Math.Atan2(de, dn) * 180.0 / Math.PI, Math.Sqrt(dn * dn + de * de),
                (double)t.Z + 0.02 - 51.5 + 1.6, 1.6);

            DataCenter dataCenter = job.DataCenter;
            var logic = new StakeoutLogic(dataCenter) { StakeoutInfo = target };
            var measureView = new StakeoutMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), logic);
            measureView.SetCoordinate(target.TargetCoordinate);
            measureView.HeightTarget.Item = shot.TargetHeight;
            measureView.OnManualMeasureCompleted(shot);
            Assert.True(AppJob.Done(measureView.DoWork()));
            var resultView = new StakeoutResultView(logic);
            resultView.OnInitialzeView();
            Assert.True(resultView.DoWork(allData));
            return logic.StakeoutInfo.CalcDiffCoordinate();
        }

        /// <summary>
        /// The staked record the result screen writes to the job's log under the job's tag: the
        /// target, the measured point and the offset, in the display unit.
        /// </summary>
        private void AssertLogged(string tag, Coordinate diff, double n, double e, double z)
        {
            Assert.Equal(0.03, (double)diff.N, 6);
            Assert.Equal(0.04, (double)diff.E, 6);
            Assert.Equal(0.02, (double)diff.Z, 6);
            XElement record = XDocument.Parse(Log()).Root.Elements(tag).Last();
            Assert.Equal(n.ToString("F3", CultureInfo.InvariantCulture) + " m", (string)record.Attribute("N"));
            Assert.Equal(e.ToString("F3", CultureInfo.InvariantCulture) + " m", (string)record.Attribute("E"));
            Assert.Equal(z.ToString("F3", CultureInfo.InvariantCulture) + " m", (string)record.Attribute("Z"));
            Assert.Equal((n + 0.03).ToString("F3", CultureInfo.InvariantCulture) + " m", (string)record.Attribute("ON"));
            Assert.Equal((e + 0.04).ToString("F3", CultureInfo.InvariantCulture) + " m", (string)record.Attribute("OE"));
            Assert.Equal((z + 0.02).ToString("F3", CultureInfo.InvariantCulture) + " m", (string)record.Attribute("OZ"));
            Assert.Equal("0.030 m", (string)record.Attribute("dN"));
            Assert.Equal("0.040 m", (string)record.Attribute("dE"));
            Assert.Equal("0.020 m", (string)record.Attribute("dZ"));
        }

        /// <summary>The job's log as it stands, read beside the open writer.</summary>
        private string Log()
        {
            string path = Path.ChangeExtension(job.DataCenter.DBConnection.DBPath, ".log");
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void Division_DividesTheLineIntoEqualPartsAndStakesAnInnerPoint()
        {
            // A (N 1040, E 2000, Z 50) to B (N 1040, E 2080, Z 54) in 4 parts: A, three inner
            // points 20 m apart rising 1 m each, and B. The first inner point is N 1040, E 2020,
            // Z 51.
            job.Save("A", 1040.0, 2000.0, 50.0);
            job.Save("B", 1040.0, 2080.0, 54.0);
            var logic = new StakeoutDivisionLineLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var view = new StakeoutDivisionLineReferencePositionView(logic);
            view.OnInitialzeView();
            view.ViewPoint1Coord.Item = job.Load("A");
            view.ViewPoint2Coord.Item = job.Load("B");
            view.ViewDivisionWay.Item = BaseStakeoutDivisionLogic.Division_Way.Division;
            view.ViewDivisionNum.Item = 4;
            view.ViewOutsidePoint.Item = false;

            Assert.True(view.DoWork(true));
            Assert.Equal(5, logic.StakeoutInfos.Count);
            Assert.Equal("A", logic.StakeoutInfos[0].TargetCoordinate.PointName);
            Assert.Equal("B", logic.StakeoutInfos[4].TargetCoordinate.PointName);
            StakeoutInfo inner = logic.StakeoutInfos[1];
            Assert.Equal(1040.0, (double)inner.TargetCoordinate.Coordinate.N, 6);
            Assert.Equal(2020.0, (double)inner.TargetCoordinate.Coordinate.E, 6);
            Assert.Equal(51.0, (double)inner.TargetCoordinate.Coordinate.Z, 6);

            Coordinate diff = StakeOut(inner, new StakeoutAllLogic(null, null, logic, null, null));
            AssertLogged("StkDivisionData", diff, 1040.0, 2020.0, 51.0);
        }

        [Fact]
        public void Corner_RoundsTheCornerWithAnArcAndStakesItsMiddlePoint()
        {
            // Corner C (N 1040, E 2020, Z 50), legs north to A (N 1060, Z 52) and east to
            // B (E 2060, Z 50). A radius of 10 m touches the legs 10 m from C, at
            // N 1050 E 2020 Z 51 and N 1040 E 2030 Z 50, about the centre N 1050 E 2030; in two
            // parts the middle point lies on the bisector 10 m from the centre,
            // N/E = centre - 10/sqrt(2), halfway in height, Z 50.5.
            job.Save("A", 1060.0, 2020.0, 52.0);
            job.Save("B", 1040.0, 2060.0, 50.0);
            job.Save("C", 1040.0, 2020.0, 50.0);
            var logic = new StakeoutCornerLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var prmView = new StakeoutCornerPrmView(logic);
            prmView.OnInitialzeView();
            prmView.ViewCornerType.Item = StakeoutCornerLogic.CornerStyle.Curve;
            prmView.ViewCurveStyle.Item = CornerCutOffCurveType.Radius;
            prmView.ViewRadius.Item = (Distance)10.0;
            prmView.ViewDivisionWay.Item = BaseStakeoutDivisionLogic.Division_Way.Division;
            prmView.ViewDivisionNum.Item = 2;
            Assert.True(prmView.DoWork());

            var view = new StakeoutCornerReferencePositionView(logic);
            view.OnInitialzeView();
            view.ViewPointDefinition.Item = StakeoutCornerLogic.PointNumDefinition.Point3Definition;
            view.ViewPoint1Coord.Item = job.Load("A");
            view.ViewPoint2Coord.Item = job.Load("B");
            view.ViewPoint3Coord.Item = job.Load("C");

            Assert.True(view.DoWork());
            Assert.Equal(3, logic.StakeoutInfos.Count);
            Coordinate start = logic.StakeoutInfos[0].TargetCoordinate.Coordinate;
            Assert.Equal(1050.0, (double)start.N, 6);
            Assert.Equal(2020.0, (double)start.E, 6);
            Assert.Equal(51.0, (double)start.Z, 6);
            double middle = 10.0 / Math.Sqrt(2.0);
            StakeoutInfo target = logic.StakeoutInfos[1];
            Assert.Equal(1050.0 - middle, (double)target.TargetCoordinate.Coordinate.N, 6);
            Assert.Equal(2030.0 - middle, (double)target.TargetCoordinate.Coordinate.E, 6);
            Assert.Equal(50.5, (double)target.TargetCoordinate.Coordinate.Z, 6);

            Coordinate diff = StakeOut(target, new StakeoutAllLogic(null, logic, null, null, null));
            AssertLogged("StkCnrCurvData", diff, 1050.0 - middle, 2030.0 - middle, 50.5);
        }

        [Fact]
        public void CurveOffset_PlacesTheTargetAlongTheArcAndBesideItOnItsGrade()
        {
            // A quarter circle of radius 20 turning right (clockwise) from S (N 1040, E 2000,
            // Z 50) to F (N 1060, E 2020, Z 50 + 2pi) about the centre N 1040 E 2020: 10pi m long,
            // rising 0.2 m a metre. 10 m along it the arc has turned 0.5 rad; 5 m to the right
            // (towards the centre) the point lies 15 m from the centre:
            // N 1040 + 15 sin 0.5, E 2020 - 15 cos 0.5, Z 50 + 10 x 0.2 = 52.
            job.Save("S", 1040.0, 2000.0, 50.0);
            job.Save("F", 1060.0, 2020.0, 50.0 + 2.0 * Math.PI);
            var logic = new StakeoutCurveOffsetLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var prmView = new StakeoutCurveOffsetPrmView(logic);
            prmView.OnInitialzeView();
            prmView.ViewCurvePrmWay.Item = CurvePrmWay.StartFinish_Radius;
            prmView.ViewCurveDirection.Item = DirectionType.CW;
            prmView.ViewRadius.Item = (Distance)20.0;
            Assert.True(AppJob.Done(prmView.DoWork()));

            var referenceView = new StakeoutCurveOffsetReferencePositionView(logic);
            referenceView.OnInitialzeView();
            referenceView.ViewStartPointCoord.Item = job.Load("S");
            referenceView.ViewEndPointCoord.Item = job.Load("F");
            Assert.True(AppJob.Done(referenceView.DoWork()));

            var offsetView = new StakeoutOffsetPrmView(logic);
            offsetView.OnInitialzeView();
            offsetView.ViewLength.Item = (Distance)10.0;
            offsetView.ViewRightLeft.Item = RightLeft.R;
            offsetView.ViewWidth.Item = (Distance)5.0;
            offsetView.ViewDimention.Item = true;
            offsetView.ViewP1HeightConst.Item = false;
            Assert.True(offsetView.DoWork(true));

            double n = 1040.0 + 15.0 * Math.Sin(0.5), e = 2020.0 - 15.0 * Math.Cos(0.5);
            StakeoutInfo target = offsetView.StakeoutInfo;
            Assert.Equal(n, (double)target.TargetCoordinate.Coordinate.N, 6);
            Assert.Equal(e, (double)target.TargetCoordinate.Coordinate.E, 6);
            Assert.Equal(52.0, (double)target.TargetCoordinate.Coordinate.Z, 6);

            Coordinate diff = StakeOut(target, new StakeoutAllLogic(null, null, null, logic, null));
            AssertLogged("StkOfsLineData", diff, n, e, 52.0);
        }

        /// <summary>
        /// Job > Road select > New: a straight road 200 m due north from BP (N 1000, E 2000),
        /// pitch 20 m, by IP coordinates, then picked on the road list, which loads it.
        /// </summary>
        internal static void StraightRoad(AppJob job)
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
            start.ViewCoordBP.Item = new SurveyCoordinate(1000, 2000, 0, "BP");
            start.ViewCumulativeDist.Item = (Distance)0.0;
            Assert.True(AppJob.Done(start.OnDoWork()));
            var end = new RoadCenterLineInputIPCoordView(dataCenter) { ID = 0, Index = -1 };
            end.OnInitialzeView();
            end.ViewCoordIP.Item = new SurveyCoordinate(1200, 2000, 0, "EP");
            end.ViewRadius.Item = (Distance)0.0;
            Assert.True(AppJob.Done(end.OnDoWork()));
            var list = new RoadSelectView(new JobLogic(), dataCenter);
            list.OnInitialzeView();
            list.ViewRoadSelect = list.ViewRoadList.Single();
            Assert.True(list.DoWork());
        }

        /// <summary>The section select map's name field: a section through a centre-line point.</summary>
        internal static XSection Section(AppJob job, string name)
        {
            var select = new BaseXSectionUserSelectView(job.DataCenter);
            select.OnInitialzeView();
            select.ViewXSectionName.Item = name;
            Assert.True(select.CheckInputData());
            return select.UserXSection;
        }

        [Fact]
        public void Road_PlacesTheTargetBesideTheCentreLineAtTheSection()
        {
            // Section NO.2 lies 40 m along the road, at N 1040, E 2000; 10 m to the right (east)
            // and 1.5 m above the centre (height 0, the road has no vertical alignment):
            // N 1040, E 2010, Z 1.5. The section is picked by name on the section select map.
            StraightRoad(job);
            var logic = new StakeoutRoadPointLogic(job.DataCenter, CoordinateControl.StakeoutType.Road);
            logic.SetupUserXSection(Section(job, "NO.2"));
            var view = new StakeoutRoadSelectPointView(job.DataCenter, logic);
            view.SetInitialIndex(0);
            view.OnInitialzeView();
            logic.XSection = view.XSection;
            view.SetupData();
            view.SetStakeoutPoint(view.XSection);
            view.SetStakeoutType(logic.XSection);
            view.ViewStakeoutType.Item = RoadPlanXSectionInputPrmView.InputTypeT.W_H;
            view.ViewRightLeft.Item = RightLeft.R;
            view.ViewWidth.Item = (Distance)10.0;
            view.ViewDiffHeight.Item = (Distance)1.5;

            Assert.True(view.DoWork());
            StakeoutInfo target = logic.StakeoutInfo;
            Assert.Equal(1040.0, (double)target.TargetCoordinate.Coordinate.N, 6);
            Assert.Equal(2010.0, (double)target.TargetCoordinate.Coordinate.E, 6);
            Assert.Equal(1.5, (double)target.TargetCoordinate.Coordinate.Z, 6);

            Coordinate diff = StakeOut(target, new StakeoutAllLogic(null, null, null, null, logic));
            AssertLogged("StkRoadData", diff, 1040.0, 2010.0, 1.5);
        }
    }
}
