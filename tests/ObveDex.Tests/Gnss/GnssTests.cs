/*
 * Tests GNSS hardware screens against the mock receiver driver: the sky plot's list and map, the
 * antenna screen, the rover correction settings and the default measure items. Tests that change
 * stored settings read them first and write them back in finally, so later tests see the earlier
 * values. Tests that connect the mock receiver disconnect it in finally. The job is opened for
 * each test instance and closed by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    /// <summary>GNSS Utility > Hardware: the receiver's sky plot and the rover's correction source.</summary>
    [Collection("Instruments")]
    public class GnssTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test runs in its own job.
        /// </summary>
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void SkyPlot_ListsTheSatellitesAboveTheMaskSet_AndMapsThemAll()
        {
            // Read before the test so the limits, including the elevation mask the test changes,
            // can be written back in finally.
            var before = new MeasureSettingGNSSPrmIO();
            before.Read();
            try
            {
                SkyPlot();
            }
            finally
            {
                before.WriteLimit();
            }
        }

        /// <summary>
        /// Connects the mock receiver and saves a 30° mask through the limits view. It then feeds
        /// each satellite update to a list view and a map view and waits up to 10 s for a non-empty
        /// update. Finally it checks what each view kept from that update.
        /// </summary>
        private static void SkyPlot()
        {
            MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
            var gnss = new GNSSControl(GNSSControl.GNSSType.Mock);
            gnss.Activity = new Activity();
            // The connection must succeed before satellite streaming can start.
            Assert.True(MockInstruments.Pump(gnss.AutoConnect(new TSControl.TInitializeOrionInfo())));
            // Measure settings > Limits: a 30° elevation mask.
            var limits = new MeasureSettingGNSSLimitView();
            limits.OnInitialzeView();
            limits.ViewVerticalMask.Item = 30;
            var saving = limits.DoWork();
            // Waits up to 10 s for the saving task, so the mask is stored before the sky plot
            // views are created.
            Assert.True(Host.RunUntil(() => saving.IsCompleted, 10000));
            var list = new HardwareControlSkyPlotListView(gnss);
            list.OnInitialzeView();
            var map = new HardwareControlSkyPlotMapView(gnss);
            map.OnInitialzeView();
            List<ISatellite> satellites = null;
            // As the sky plot tabs take the receiver's updates.
            EventHandler update = (sender, e) =>
            {
                // The sender is the update's SatelliteInfo; satellites keeps the latest list, and
                // both views are given the same update.
                var info = (SatelliteInfo)sender;
                satellites = info.Sattelites;
                list.OnSatellitesUpdate(info);
                map.OnSatellitesUpdate(info);
            };
            gnss.SatellitesUpdate += update;
            try
            {
                // As the sky plot tab starts it.
                Assert.True(gnss.StartSatelliteStreaming());
                Assert.True(Host.RunUntil(() => satellites != null && satellites.Count > 0, 10000));
            }
            finally
            {
                // Unsubscribed before streaming stops, so no later update replaces satellites or
                // changes the views after the wait.
                gnss.SatellitesUpdate -= update;
                gnss.StopSatelliteStreaming();
                Assert.True(gnss.Disconnect());
            }

            // The list keeps those at or above the mask, QZSS L1/L2 aside; the map keeps all.
            var listed = satellites.Where(s => s.SatelliteType != SatelliteType.QZSS_L1 && s.SatelliteType != SatelliteType.QZSS_L2
                && s.Elevation >= 30.0 * Math.PI / 180.0).ToList();
            // Rows are compared in order, each as the type name, a space and the satellite number.
            Assert.Equal(listed.Select(s => s.SatelliteType + " " + s.Number), list.ViewList.Select(row => row.TextMain));
            // The map holds every satellite, including QZSS L1/L2 and those below the mask.
            Assert.Equal(satellites.Count, map.SkyPlotDatas.Count);
        }

        [Fact]
        public void AntennaInfo_ShowsTheReceiversAntenna_AndItsTotalHeight()
        {
            // The mock reports its built-in antenna (type 90), which has no offset: the antenna
            // screen offers it, and the total height is the height typed.
            MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
            var gnss = new GNSSControl(GNSSControl.GNSSType.Mock) { Activity = new Activity() };
            Assert.True(MockInstruments.Pump(gnss.AutoConnect(new TSControl.TInitializeOrionInfo())));
            try
            {
                var view = new HardwareControlAntennaGNSSView(gnss, false);
                view.OnInitialzeView();
                // The type list holds only the mock's antenna, and it is also the one selected.
                Assert.Equal(new[] { "Mock" }, view.ViewAntennaType.StackList.Select(item => item.Text));
                Assert.Equal("Mock", view.ViewAntennaType.Item.AntennaName);
                view.ViewAntennaHeight.Item = 1.5;
                Assert.Equal(1.5, (double)view.ViewAntennaTotalHeight.Item, 9);
            }
            finally
            {
                Assert.True(gnss.Disconnect());
            }
        }

        [Fact]
        public void RoverSettings_SaveTheVRSProvidersLogin_AndShowItAgain()
        {
            // Both correction settings are read first and written back in finally, so the login
            // saved here does not outlast the test.
            var vrs = new CorrectionDataSourceVRSPrmIO();
            vrs.Read();
            var rtk = new CorrectionDataSourceRtkRoverPrmIO();
            rtk.Read();
            try
            {
                var view = new HardwareGNSSRoverPrmView();
                view.OnInitialzeView();
                view.ViewGNSSRoverType.Item = GNSSSurveySettings.Type.VRSRover;
                view.ViewCompany.Item = CorrectionDataSourceVRSDefine.Company.Jenoba;
                view.ViewPortType.Item = CorrectionDataSourceVRSDefine.Port.Port80;
                view.ViewUserID.Item = "surveyor";
                view.ViewPassword.Item = "secret";
                Assert.True(view.DoWork());

                // The screen opened again shows the provider and its login; the rover uses VRS.
                view = new HardwareGNSSRoverPrmView();
                view.OnInitialzeView();
                Assert.Equal(GNSSSurveySettings.Type.VRSRover, view.ViewGNSSRoverType.Item);
                Assert.Equal(CorrectionDataSourceVRSDefine.Company.Jenoba, view.ViewCompany.Item);
                Assert.Equal(CorrectionDataSourceVRSDefine.Port.Port80, view.ViewPortType.Item);
                Assert.Equal("surveyor", view.ViewUserID.Item);
                Assert.Equal("secret", view.ViewPassword.Item);
                var current = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                // The Port80 choice is stored as server port 80 in the VRS rover settings.
                Assert.Equal(80, current.VrsRover.ServerPort);
            }
            finally
            {
                vrs.Write();
                rtk.Write();
            }
        }

        [Fact]
        public void MeasureItems_ByDefault_ShowTheHeightOnTheCoordinatePage()
        {
            // As the GNSS measuring screen reads its display items with no geoid in the job:
            // the coordinate page holds X, Y and the height h.
            var items = new MeasureItemGNSSPrmIO(false).ReadPrm(1, BaseMeasureItemPrmIO.ModeType.NormalGNSS);
            Assert.Equal(MeasureDataTool.MeasureViewItemsType.h, items.ListItem[2]);
        }
    }
}
