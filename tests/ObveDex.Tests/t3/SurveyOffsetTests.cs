using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.App2;
using ObveDex.Tests.Tests2;
using Xunit;

namespace ObveDex.Tests.T3
{
    /// <summary>
    /// Basic measure > Offset, from a station on P1 (N 1000, E 2000, ground 50.000, instrument
    /// height 1.500) oriented on P2 due north, so that the instrument reads bearings.
    /// </summary>
    [Collection("RawData settings")]
    public class SurveyOffsetTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public SurveyOffsetTests()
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
    }
}
