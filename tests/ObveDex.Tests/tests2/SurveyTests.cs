using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.App2;
using ObveDex.Tests.Communications;
using Xunit;

namespace ObveDex.Tests.Tests2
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
    }
}
