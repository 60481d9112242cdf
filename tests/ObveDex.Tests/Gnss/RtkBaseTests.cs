using System;
using Android.App;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Microsoft.Data.Sqlite;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    /// <summary>GNSS Hardware > Base settings, then the RTK base screen, with the mock receiver.</summary>
    [Collection("Instruments")]
    public class RtkBaseTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly GNSSSurveySettings savedBase = GNSSSurveySettings.GetCurrentSettingsRTKBase();
        private readonly GNSSSurveySettings.RS232C savedSerial = GNSSSurveySettings.GetCurrentSerialPrm();

        public void Dispose()
        {
            GNSSSurveySettings.SetCurrentSettingsRTKBase(savedBase);
            GNSSSurveySettings.SetCurrentSerialPrm(savedSerial);
            job.Dispose();
        }

        [Fact]
        public void BaseOnAJobPoint_StartsTheReceiversRadioBaseThere_AndRecordsIt()
        {
            // The settings screen refuses OK until a base point is chosen, then (as its fragment
            // does) hands the point on as an RTK base coordinate in the job's system.
            job.DataCenter.JobInfo.CoordinateSystemNo = 9;
            var prm = new HardwareGNSSBasePrmView();
            prm.OnInitialzeView();
            prm.ViewBasePosition.Item = new SurveyCoordinate();
            Assert.False(prm.DoWork());
            prm.ViewBasePosition.Item = job.Save("B1", 1000.0, 2000.0, 50.0);
            Assert.True(prm.DoWork());
            Assert.Equal(CoordInputType.Grid, prm.ViewBasePosition.InputType);
            SurveyCoordinate point = prm.ViewBasePosition.Item;
            var baseCoordinate = new RTKBaseCoordinate(point.CoordID, point.DataSource, (double)point.Coordinate.N,
                (double)point.Coordinate.E, (double)point.Coordinate.Z, prm.ViewBasePosition.InputType, point.PointName,
                job.DataCenter.JobInfo.GeoidFilePath, job.DataCenter.JobInfo.CoordinateSystemNo);
            // Plane system IX has its origin at 36°N 139°50'E (scale 0.9999). On the GRS80
            // ellipsoid a degree of latitude there is 110,960 m, so 1000 m north is
            // 1000 / 0.9999 / 110,960 = 0.00901°; a degree of longitude at 36.009° is
            // 111,319.5 m · cos 36.009° / √(1 − 0.00669 · sin² 36.009°) = 90,155 m, so 2000 m
            // east is 2000 / 0.9999 / 90,155 = 0.02219°.
            Assert.Equal(36.00901, baseCoordinate.Latitude * 180 / Math.PI, 4);
            Assert.Equal(139.85552, baseCoordinate.Longitude * 180 / Math.PI, 4);

            MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
            var gnss = new GNSSControl(GNSSControl.GNSSType.Mock) { Activity = new Activity() };
            Assert.True(MockInstruments.Pump(gnss.AutoConnect(new TSControl.TInitializeOrionInfo())));
            try
            {
                // The RTK base screen: roving fixes shown, then OK starts the base survey with
                // the stored base settings and the chosen coordinate, and records the base.
                var view = new RTKBaseGNSSView(job.DataCenter, gnss);
                view.OnInitialzeView();
                Assert.True(gnss.StartPositioningRoving());
                view.SetData(baseCoordinate);
                GNSSSurveySettings settings = GNSSSurveySettings.GetCurrentSettingsRTKBase();
                settings.RTKBase.Coordinate = baseCoordinate;
                var gnssPrm = new MeasureSettingGNSSPrmIO();
                gnssPrm.Read();
                settings.RTKBase.AntennaHeight = gnssPrm.AntennaTotalHeight;
                Assert.True(MockInstruments.Pump(gnss.StartSurveyBase(settings)));
                Assert.True(gnss.StopPositioning());

                var survey = SensorManagerCommon.Sensor.GetInterface<ISsiRtkSurvey>();
                Assert.Equal(SurveyState.Running, survey.SurveyState);
                var radioBase = Assert.IsType<CorrectionDataSourceRadioBaseSettings>(survey.SurveySettings.CorrectionDataSource);
                Assert.Equal(baseCoordinate.Latitude, radioBase.Coordinates.Latitude, 12);
                Assert.Equal(baseCoordinate.Longitude, radioBase.Coordinates.Longitude, 12);
                Assert.Equal(50.0, radioBase.Coordinates.Height, 9);

                Assert.True(view.AddtoDB(job.DataCenter.DBConnection, job.DataCenter.JobInfo, baseCoordinate, gnssPrm));
                using (var raw = new SqliteConnection("Data Source=" + job.DataCenter.DBConnection.DBPath))
                {
                    raw.Open();
                    SqliteCommand command = raw.CreateCommand();
                    command.CommandText = "SELECT PointName || ' ' || No || ' ' || LocalX || ' ' || LocalY || ' ' || WgsHgt FROM RTKBaseData";
                    Assert.Equal("B1 9 1000.0 2000.0 50.0", command.ExecuteScalar());
                }
            }
            finally
            {
                gnss.EndSurvey();
                Assert.True(gnss.Disconnect());
            }
        }
    }
}
