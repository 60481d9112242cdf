using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// Survey tab (TS): from a station set up on P1 (N 1000, E 2000, ground 50.000, instrument
    /// height 1.500, axis 51.500) oriented on P2 due north, so that the instrument reads
    /// bearings. Each shot is typed in as the measuring screen's manual entry takes it.
    /// </summary>
    [Collection("RawData settings")]
    public class SurveyTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public SurveyTests()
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
        public void BasicMeasure_RecordsTheShotAsACoordinate()
        {
            // 40 m due east, rising 1.100 m to a 1.600 m target: N 1000, E 2040,
            // Z 51.500 + 1.100 - 1.600 = 51.000.
            DataCenter dataCenter = job.DataCenter;
            var measureView = new SurveyBasicMeasureView(dataCenter, null, TargetSetReg.ReadCurrent());
            measureView.OnInitialzeView();
            measureView.PointName.Item = "A1";
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 1.1, 1.6));

            // OK: a shot with a distance from a set-up station is saved as a coordinate, on the
            // save screen (the target settings do not record at once).
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, MockInstruments.Pump(measureView.RecordModule()));
            SurveyCoordinate a1 = SaveCoordinate(measureView.TSRawDataMeasured, measureView.PointName.Item);
            Assert.Equal(1000.0, (double)a1.Coordinate.N, 6);
            Assert.Equal(2040.0, (double)a1.Coordinate.E, 6);
            Assert.Equal(51.0, (double)a1.Coordinate.Z, 6);
        }

        [Fact]
        public void BasicMeasure_WritesTheSavedShotToTheJobLog()
        {
            // a plain shot (no offset) saved on the save screen: the log holds the observation
            // (FobsBase, which the raw exports read) and the new coordinate (CdtCreate)
            var measureView = new SurveyBasicMeasureView(job.DataCenter, null, TargetSetReg.ReadCurrent());
            measureView.OnInitialzeView();
            measureView.PointName.Item = "A1";
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 1.1, 1.6));
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, MockInstruments.Pump(measureView.RecordModule()));
            SaveCoordinate(measureView.TSRawDataMeasured, "A1");

            using (var stream = new FileStream(job.DataCenter.JobInfo.LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                XElement log = XDocument.Load(stream).Root;
                Assert.Equal("40.015 m", log.Elements("FobsBase").Single(e => (string)e.Attribute("PN") == "A1").Attribute("SD").Value);
                Assert.Equal("2040.000 m", log.Elements("CdtCreate").Single(e => (string)e.Attribute("PN") == "A1").Attribute("E").Value);
            }
        }

        /// <summary>The target settings as the target screen leaves them, with this target height.</summary>
        internal static TargetSetData Target(double height)
        {
            TargetSetData target = TargetSetReg.ReadCurrent();
            target.HeightTarget = (Distance)height;
            return target;
        }

        /// <summary>The save screen, as OK on a measuring screen opens it: the point named and stored.</summary>
        private SurveyCoordinate SaveCoordinate(TSRawData shot, string name)
        {
            var saveView = new SurveyBasicSaveCoordDataView(job.DataCenter);
            Assert.True(saveView.Initialize(shot));
            saveView.ViewPointName.Item = name;
            Assert.True(AppJob.Done(saveView.DoWork()));
            return job.Load(name);
        }

        [Fact]
        public void AngleOffset_KeepsTheReferenceDistanceOnTheSecondSighting()
        {
            // The prism stands 40 m due east (target 1.600); the point itself is sighted at a
            // bearing of 92° and 2.000 m above the axis at that distance:
            // N 1000 + 40 cos 92°, E 2000 + 40 sin 92°, Z 51.500 + 2.000 - 1.600 = 51.900.
            DataCenter dataCenter = job.DataCenter;
            var offset = new BasicMeasureOffsetLogic(dataCenter);
            var referenceView = new BasicMeasureAngleOffsetMeasureRefView(dataCenter, null, TargetSetReg.ReadCurrent());
            referenceView.OnInitialzeView();
            referenceView.HeightTarget.Item = (Distance)1.6;
            referenceView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 1.1, 1.6));
            offset.TSRawData1.Copy(referenceView.TSRawData);

            var sightingView = new BasicMeasureAngleOffsetMeasureView(dataCenter, null, TargetSetReg.ReadCurrent());
            sightingView.OnInitialzeView();
            sightingView.SetMeasuredData(offset);
            TSRawData sighting = AppJob.Shot(92.0, 40.0, 2.0, 1.6);
            sighting.SetSlopeDistance(Distance.DataEmpty);
            sightingView.OnManualMeasureCompleted(sighting);
            offset.TSRawData2.Copy(sightingView.TSRawData);
            TSRawData point = sightingView.CalcOffsetRawData(offset);
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, sightingView.RecordModule());

            Coordinate coordinate = SaveCoordinate(point, "OF1").Coordinate;
            double bearing = 92.0 * Math.PI / 180.0;
            Assert.Equal(1000.0 + 40.0 * Math.Cos(bearing), (double)coordinate.N, 6);
            Assert.Equal(2000.0 + 40.0 * Math.Sin(bearing), (double)coordinate.E, 6);
            Assert.Equal(51.9, (double)coordinate.Z, 6);
        }

        [Fact]
        public void XSectionByCoordinates_RecordsEachShotUnderTheNextName()
        {
            // Shots 10 m due east and 10 m due south, each 1.100 m above the axis on a 1.600 m
            // target (Z 51.000), named from the settings' base name: K1, then K2.
            DataCenter dataCenter = job.DataCenter;
            var settings = new SurveyXSectionCoordSettingsView();
            settings.OnInitialzeView();
            settings.ViewAddString.Item = "K";
            settings.DoWork();

            var measureView = new SurveyXSectionCoordMeasureTSView(dataCenter, null, Target(1.6));
            measureView.OnInitialzeView();
            foreach (double bearing in new[] { 90.0, 180.0 })
            {
                measureView.OnManualMeasureCompleted(AppJob.Shot(bearing, 10.0, 1.1, 1.6));
                measureView.OnButtonOKClick(null, EventArgs.Empty);
            }

            var points = dataCenter.CoordinateControlList.ListXSec.OrderBy(point => point.CoordID).ToList();
            Assert.Equal(new[] { "K1", "K2" }, points.Select(point => point.PointCtrl.PointName));
            SurveyCoordinate k2 = CoordinateControl.ConvertToSurveyCoordinate(points[1]);
            Assert.Equal(990.0, (double)k2.Coordinate.N, 6);
            Assert.Equal(2000.0, (double)k2.Coordinate.E, 6);
            Assert.Equal(51.0, (double)k2.Coordinate.Z, 6);
            Assert.Equal("K3", measureView.PointName.Item);
        }

        [Fact]
        public void RemoteDistance_FromTheFirstPointToTheNext_AndTheEndPointRecorded()
        {
            // Point 1: 30 m due north, Z 51.000; point 2: 40 m due east, 4.100 m above the axis,
            // Z 54.000. From 1 to 2: HD 50.000, VD 3.000, SD sqrt(2509) = 50.090, at a bearing of
            // 180° - atan(40/30) = 126°52'12".
            DataCenter dataCenter = job.DataCenter;
            var remote = new RemoteData(dataCenter) { RemoteSurvey = RemoteSurvey.RDM, RemoteWay = RemoteWay.Remote };
            var measureView = new SurveyRemoteRDMMeasureView(dataCenter, null, Target(1.6), remote);
            measureView.OnInitialzeView();
            measureView.OnManualMeasureCompleted(AppJob.Shot(0.0, 30.0, 1.1, 1.6));
            measureView.OnButtonOKClick(null, EventArgs.Empty);
            measureView.UpdatePointName();
            measureView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 4.1, 1.6));
            measureView.OnButtonOKClick(null, EventArgs.Empty);

            var resultView = new SurveyRemoteRDMResultView(remote);
            resultView.OnInitialzeView();
            Assert.Equal(new[] { "50.090 m", "3.000 m", "50.000 m", "126°52'12\"" },
                resultView.ViewList.Take(4).Select(row => row.TextData));
            Assert.Equal(new[] { "1", "2" }, resultView.ViewList.Skip(6).Select(row => row.TextData));

            var recordView = new SurveyRemoteRDMRecordView(dataCenter, remote);
            recordView.OnInitialzeView();
            recordView.ViewPointName.Item = "R2";
            Assert.True(AppJob.Done(recordView.DoWork()));
            Coordinate r2 = job.Load("R2").Coordinate;
            Assert.Equal(1000.0, (double)r2.N, 6);
            Assert.Equal(2040.0, (double)r2.E, 6);
            Assert.Equal(54.0, (double)r2.Z, 6);
        }

        /// <summary>
        /// Survey > Offset: the shot on the offset measuring screen, then OK: the result tab's
        /// rows, and the measured point recorded under the given name.
        /// </summary>
        private string[] MeasureOffset(BaseStakeoutOffsetLogic logic, TSRawData shot, string name)
        {
            var measureView = new SurveyLineOffsetMeasureTSView(job.DataCenter, null, Target(1.6), logic);
            measureView.OnInitialzeView();
            measureView.OnManualMeasureCompleted(shot);
            measureView.OnButtonOKClick(null, EventArgs.Empty);

            var resultView = new SurveyOffsetResultView(logic);
            resultView.OnInitialzeView();
            var recordView = new SurveyOffsetRecordView(job.DataCenter, logic);
            recordView.ViewPointName.Item = name;
            Assert.True(AppJob.Done(recordView.DoWork()));
            return resultView.ViewList.Select(row => row.TextData).ToArray();
        }

        [Fact]
        public void LineOffset_GivesChainageOffsetAndHeightAgainstTheLine_AndRecordsThePoint()
        {
            // L1 (990, 1990, 49) to L2 (990, 2090, 59) runs due east, rising 1 in 10. The shot,
            // 28.284 m at 45°, lands on (1020, 2020, 51.000): 30 m along, 30 m to the left
            // (negative), 1.000 m below the line's 52.000 there.
            job.Save("L1", 990.0, 1990.0, 49.0);
            job.Save("L2", 990.0, 2090.0, 59.0);
            var logic = new StakeoutLineOffsetLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var referenceView = new StakeoutLineOffsetReferencePositionView(logic);
            referenceView.OnInitialzeView();
            referenceView.ViewStartPointCoord.Item = job.Load("L1");
            referenceView.ViewEndPointCoord.Item = job.Load("L2");
            Assert.True(referenceView.DoWork());

            string[] rows = MeasureOffset(logic, AppJob.Shot(45.0, Math.Sqrt(800.0), 1.1, 1.6), "LO1");
            Assert.Equal(new[] { "30.000 m", "-30.000 m", "-1.000 m" }, rows.Skip(1).Take(3));
            Coordinate lo1 = job.Load("LO1").Coordinate;
            Assert.Equal(1020.0, (double)lo1.N, 6);
            Assert.Equal(2020.0, (double)lo1.E, 6);
            Assert.Equal(51.0, (double)lo1.Z, 6);
        }

        [Fact]
        public void CurveOffset_GivesArcLengthAndOffsetFromTheCurve_AndRecordsThePoint()
        {
            // A clockwise 50 m curve about (1000, 1950) from C1 (1050, 1950), north of the centre,
            // to C2 (1000, 2000), east of it. The shot lands 60 m from the centre at 45°:
            // (1042.426, 1992.426), 50π/4 = 39.270 m along the arc and 10 m outside it, to the
            // left of the clockwise run (negative, as on a line). From the station that is 43.097 m at a bearing of 349°52'.
            job.Save("C1", 1050.0, 1950.0, 50.0);
            job.Save("C2", 1000.0, 2000.0, 50.0);
            var logic = new StakeoutCurveOffsetLogic(job.DataCenter);
            logic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
            var curveView = new StakeoutCurveOffsetPrmView(logic);
            curveView.OnInitialzeView();
            curveView.ViewCurvePrmWay.Item = CurvePrmWay.StartFinish_Radius;
            curveView.ViewCurveDirection.Item = DirectionType.CW;
            curveView.ViewRadius.Item = (Distance)50.0;
            Assert.True(AppJob.Done(curveView.DoWork()));
            var referenceView = new StakeoutCurveOffsetReferencePositionView(logic);
            referenceView.OnInitialzeView();
            referenceView.ViewStartPointCoord.Item = job.Load("C1");
            referenceView.ViewEndPointCoord.Item = job.Load("C2");
            Assert.True(AppJob.Done(referenceView.DoWork()));

            double n = 1000.0 + 60.0 * Math.Sqrt(0.5), e = 1950.0 + 60.0 * Math.Sqrt(0.5);
            double bearing = Math.Atan2(e - 2000.0, n - 1000.0) * 180.0 / Math.PI + 360.0;
            double distance = Math.Sqrt((n - 1000.0) * (n - 1000.0) + (e - 2000.0) * (e - 2000.0));
            string[] rows = MeasureOffset(logic, AppJob.Shot(bearing, distance, 1.1, 1.6), "CO1");
            Assert.Equal(new[] { "39.270 m", "-10.000 m" }, rows.Skip(1).Take(2));
            Coordinate co1 = job.Load("CO1").Coordinate;
            Assert.Equal(n, (double)co1.N, 6);
            Assert.Equal(e, (double)co1.E, 6);
        }
    }
}
