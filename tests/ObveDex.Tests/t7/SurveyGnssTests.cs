using System;
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.App2;
using ObveDex.Tests.Communications;
using Xunit;

namespace ObveDex.Tests.T7
{
    /// <summary>GNSS Survey > Basic with the mock receiver, in a job made by the job-create screen.</summary>
    [Collection("Instruments")]
    public class SurveyGnssTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void BasicMeasure_StoresTheFixedPositionAsAJobCoordinate()
        {
            // The measuring screen as its fragment starts it: a VRS rover survey, roving fixes
            // fed to the view, then Measure. After the averaging count of fixed readings (2 here)
            // the view records the position (Record type) under the point name: the ground
            // latitude and longitude projected in the job's coordinate system, the ellipsoid
            // height as Z (no geoid file). The save screen stores a coordinate only where GNSS is
            // the licensed style or a station is set up; the licence is left as it is, so a total
            // station is set up in the job first (a hybrid job).
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
            MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
            var gnss = new GNSSControl(GNSSControl.GNSSType.Mock) { Activity = new Activity() };
            Assert.True(MockInstruments.Pump(gnss.AutoConnect(new TSControl.TInitializeOrionInfo())));
            try
            {
                // The job-create screen gives a new job its (empty) coordinate transformation.
                job.DataCenter.JobInfo.CoordinateSystemNo = 9;
                job.DataCenter.TransCoordData = new TransCoordData();
                job.DataCenter.TransCoordData.SetCalcParameter();
                var view = new SurveyBasicMeasureGNSSView(job.DataCenter, gnss);
                view.OnInitialzeView();
                GNSSSurveySettings settings = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                settings.CorrectionDataSourceType = GNSSSurveySettings.Type.VRS;
                view.GNSSSurveySettings = settings;
                view.DataSourceType = GNSSSurveySettings.Type.VRS;
                var measureSettings = new MeasureSettingGNSSPrmIO();
                measureSettings.Read();
                measureSettings.AverageCount = 2;
                view.MeasureSettingGNSSPrm = measureSettings;
                view.PointName.Item = "G1";

                Assert.True(gnss.BeginStartSurveyRover(settings));
                Assert.True(gnss.StartPositioningRoving());
                gnss.PositionChanged += (sender, e) => view.OnMeasureDataReceived(gnss.GNSSRawData);
                Assert.True(view.OnButtonMsrClick(null, EventArgs.Empty));
                view.GNSSMeasureStatus = BaseMeasureGNSSView.GNSSMsrStatus.Measureing;

                // Once the record is stored the view tells the screen (MeasureAndRecord), which
                // sets the next point name, and starts positioning for the next point.
                GNSSRawData measured = null;
                view.MeasureAndRecord += (sender, e) =>
                {
                    measured = new GNSSRawData();
                    measured.Copy(view.GNSSRawDataMeasured);
                    view.SetDefualtMeasurePointName();
                };
                Assert.True(Host.RunUntil(() => measured != null, 20000));
                Assert.Equal(BaseMeasureGNSSView.GNSSMsrStatus.PreMeasureing, view.GNSSMeasureStatus);
                Assert.Equal("G2", view.PointName.Item);

                double? north = null, scale = null;
                Assert.True(CoordinateManager.GetInstance().Examination_BLtoXY(job.DataCenter.JobInfo.CoordinateSystemNo,
                    (double)measured.PositionGroundLatitude, (double)measured.PositionGroundLongitude, out double n, out double e, ref north, ref scale));
                Coordinate g1 = job.Load("G1").Coordinate;
                Assert.Equal(n, (double)g1.N, 6);
                Assert.Equal(e, (double)g1.E, 6);
                Assert.Equal((double)measured.PositionGroundWgsHgt, (double)g1.Z, 6);
            }
            finally
            {
                gnss.StopPositioning();
                gnss.EndSurvey();
                Assert.True(gnss.Disconnect());
            }
        }
    }
}
