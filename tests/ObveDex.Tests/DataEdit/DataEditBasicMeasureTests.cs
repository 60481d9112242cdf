/*
 * Makes a basic-measure observation through the same view classes the measuring screens use. It
 * then walks the observation-data path: the station list, the observation list under the station,
 * an edit that renames the point and changes the target height, and a delete. AppJob supplies a
 * fresh job per test and is disposed after it. The xUnit collection "RawData settings" keeps this
 * test from running in parallel with others in that collection.
 */
using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.DataEdit
{
    /// <summary>
    /// Job > Observation data > Basic measure: the station list, the station's observation list,
    /// and Edit / Delete on a row, as DataEditBasicMeasure{StationList,ListTS,Edit}Fragment call them.
    /// </summary>
    [Collection("RawData settings")]
    public class DataEditBasicMeasureTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void BasicMeasureObservation_IsListedUnderItsStation_AndEditAndDeleteTakeEffect()
        {
            // Station on P1 (N 1000, E 2000, Z 50, instrument 1.500, axis 51.500) oriented due north;
            // A1 shot 40 m due east rising 1.100 m to a 1.600 m target: Z 51.000. Edited to A2 on a
            // 1.100 m target: Z 51.500 + 1.100 - 1.100 = 51.500, N and E unchanged.
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            // P2 lies 100 m north of P1 and serves as the backsight of the station on P1.
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
            DataCenter dataCenter = job.DataCenter;
            var measureView = new SurveyBasicMeasureView(dataCenter, null, TargetSetReg.ReadCurrent());
            measureView.OnInitialzeView();
            measureView.PointName.Item = "A1";
            measureView.HeightTarget.Item = (Distance)1.6;
            measureView.OnManualMeasureCompleted(AppJob.Shot(90.0, 40.0, 1.1, 1.6));
            // The record step must lead to the SaveCoord page. The save view is then built from
            // the raw data just measured, named A1 and saved.
            Assert.Equal(SurveyBasicRecordFlow.NextPage.SaveCoord, MockInstruments.Pump(measureView.RecordModule()));
            var saveView = new SurveyBasicSaveCoordDataView(dataCenter);
            Assert.True(saveView.Initialize(measureView.TSRawDataMeasured));
            saveView.ViewPointName.Item = "A1";
            Assert.True(AppJob.Done(saveView.DoWork()));

            // Job > Observation data (DataEditSubMenu's fragment makes and initialises the logic)
            var logic = new DataEditLogic(dataCenter);
            logic.Initialize();
            var stations = logic.GetDataEditBasicMeasureStationListView();
            stations.OnInitialzeView();
            // Rows without SelectItemData are skipped through ?.; exactly one row must hold a
            // DbStation.
            DbStation station = Assert.Single(stations.ViewList.Select(row => row.SelectItemData?.Data).OfType<DbStation>());
            var list = logic.GetDataEditBasicMeasureListView(station.StationID);
            list.OnInitialzeView();
            var row = Assert.Single(list.ViewList.Select(r => r.SelectItemData?.Data).OfType<DataEditBasicMeasureData.BasicMeasureLap>());

            var edit = new DataEditBasicMeasureEditView(dataCenter);
            // A missing TSRawID is passed as 0.
            Assert.True(edit.Initialize(station.StationID, row.BasicMsrPntID, row.TSRawID ?? 0, 0));
            edit.OnInitialzeView();
            Assert.Equal("A1", edit.ViewPointName.Item);
            Assert.Equal(1.6, (double)edit.ViewHeightTarget.Item, 6);
            edit.ViewPointName.Item = "A2";
            edit.ViewHeightTarget.Item = (Distance)1.1;
            Assert.True(edit.DoWork());
            // Renaming the observation leaves no point called A1 in the job.
            Assert.Empty(new CoordinateControl(dataCenter).SearchCoordinateByName("A1"));
            Coordinate a2 = job.Load("A2").Coordinate;
            Assert.Equal(1000.0, (double)a2.N, 6);
            Assert.Equal(2040.0, (double)a2.E, 6);
            Assert.Equal(51.5, (double)a2.Z, 6);

            // The list is read again before deleting, so the row ids come from the edited data.
            Assert.True(list.ReInitializeListView());
            row = Assert.Single(list.ViewList.Select(r => r.SelectItemData?.Data).OfType<DataEditBasicMeasureData.BasicMeasureLap>());
            // Screens.Answer with true confirms the delete question.
            Assert.True(Screens.Answer(list.Delete(row.BasicMsrPntID, row.TSRawID, row.GPSRawID), true));
            Assert.Empty(new CoordinateControl(dataCenter).SearchCoordinateByName("A2"));
            list.ReInitializeListView();
            // After the delete no observation row remains under the station.
            Assert.Empty(list.ViewList.Select(r => r.SelectItemData?.Data).OfType<DataEditBasicMeasureData.BasicMeasureLap>());
        }
    }
}
