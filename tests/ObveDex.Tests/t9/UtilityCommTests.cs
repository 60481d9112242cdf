using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Widget;
using Brimeto.Ssi.Driver.MockBase;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using Xunit;

namespace ObveDex.Tests.T9
{
    /// <summary>
    /// Utility > Comm settings on the Android screens as the host program starts them: the debug
    /// setting offers the simulator ("Mock") in the options menu, which connects the mock
    /// instrument. The driver licence is refused (a dialog says so), so the mock driver is handed
    /// to the sensor manager first, as MockInstruments does.
    /// </summary>
    [Collection("Instruments")]
    public class UtilityCommTests
    {
        [Fact]
        public void TSCommSettings_MockConnectsTheTotalStation_AndOpensTheBubbleScreen()
        {
            StartApp();
            try
            {
                TSControl ts = ConnectMockTS();
                Assert.Equal(TSControl.TConnectionState.Connected, ts.ConnectionState);
                // Utility.SetParameter recorded the connected instrument.
                var instrument = new InstrumentPrmIO();
                instrument.Read();
                Assert.Equal("Mock", instrument.ModelName);
                Assert.NotNull(Host.Find("switchTilt"));
            }
            finally
            {
                StopApp();
            }
        }

        [Fact]
        public void Bubble_ShowsTheTiltOfTheMockTotalStation()
        {
            StartApp();
            try
            {
                TSControl ts = ConnectMockTS();
                // The simulated instrument's tilt is its two zero offsets c, b turned by its
                // horizontal angle a: trunnion c·sin a + b·cos a, sighting c·cos a + b·sin a. Aimed
                // at a = 0 with c = 0.01° (36") and b = -0.02° (-72"): X is the trunnion tilt,
                // -72" = -1'12"; Y is the sighting tilt with its sign turned, -36" = -0'36".
                var sensor = (MockSensorBase)((System.Collections.ObjectModel.ObservableCollection<SensorManagerCommon.SensorItem>)typeof(SensorManagerTS)
                    .GetField("m_SensorList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))[0].sensor;
                SetField(sensor.Simulator, "zeroAngleHorizontalOffset", 0.01 / 180.0 * Math.PI);
                SetField(sensor.Simulator, "zeroAngleVerticalOffset", -0.02 / 180.0 * Math.PI);
                Assert.True(ts.TurnTo((ObveDex.Mobile.Common.Angle)0.0, (ObveDex.Mobile.Common.Angle)(Math.PI / 2)));

                var x = (TextView)Host.Find("textBubbleX");
                var y = (TextView)Host.Find("textBubbleY");
                Assert.True(Host.RunUntil(() => x.Text == "-1'12\"" && y.Text == "-0'36\"", 10000), x.Text + " " + y.Text);
            }
            finally
            {
                StopApp();
            }
        }

        [Fact]
        public void GNSSCommSettings_MockConnectsTheReceiver()
        {
            StartApp();
            try
            {
                MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
                PickMock(typeof(UtilityCommunicationGNSSActivity));
                var app = (BaseApplication)Host.Application;
                Assert.True(Host.RunUntil(() => app.GNSSControl != null, 20000));
                Assert.Equal(TSControl.TConnectionState.Connected, app.GNSSControl.ConnectionState);
            }
            finally
            {
                StopApp();
            }
        }

        /// <summary>
        /// GNSS Utility > Calibration with the mock receiver: the menu offers the tilt sensor
        /// calibration alone (the IMU one needs antenna 610), whose screen opens at its first step
        /// with OK to start. The calibration itself can't run on the mock, which offers no
        /// calibration feature: OK then waits for a Confirm step that never comes.
        /// </summary>
        [Fact]
        public void GNSSCalibration_OpensTheTiltSensorCalibrationScreen()
        {
            StartApp();
            try
            {
                MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
                PickMock(typeof(UtilityCommunicationGNSSActivity));
                var app = (BaseApplication)Host.Application;
                Assert.True(Host.RunUntil(() => app.GNSSControl != null, 20000));

                var intent = new Intent(Host.Application, typeof(UtilityCalibrationSubMenuActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                Assert.True(Host.RunUntil(() => Host.CurrentActivity is UtilityCalibrationSubMenuActivity && Host.Find("Frag_BaseDependOS_ListView") != null, 5000));
                var menu = (ListView)Host.Find("Frag_BaseDependOS_ListView");
                Assert.Equal(new[] { AppResources.UtilityTiltSensorCalibration_Title },
                    Host.Views(menu).OfType<TextView>().Where(t => Host.IdName(t) == "textview_main").Select(t => t.Text));

                Assert.True(Host.PickItem(menu, 0));
                Assert.True(Host.RunUntil(() => Host.Find("buttonOK") != null, 5000));
                Assert.True(Host.Find("buttonOK").Enabled);
                Assert.False(Host.Find("buttonCancel").Enabled);
            }
            finally
            {
                StopApp();
            }
        }

        private static void SetField(object target, string name, object value)
        {
            typeof(MockSimulatorBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        internal static void StartApp()
        {
            if (Host.FilesDirectory == null)
            {
                string root = Path.Combine(Path.GetTempPath(), "ObveDexT9" + Guid.NewGuid().ToString("N"));
                Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
                Host.FilesDirectory = Path.Combine(root, "files");
                Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
            }
            Host.Start(typeof(UtilityCommunicationTSActivity).Assembly);
            new DebugPrmIO { UseDebugPrm = DebugWay.Debug }.WriteDebug();
        }

        internal static void StopApp()
        {
            var app = (BaseApplication)Host.Application;
            app.TSControl?.Disconnect();
            app.GNSSControl?.Disconnect();
            app.TSControl = null;
            app.GNSSControl = null;
            new DebugPrmIO { UseDebugPrm = DebugWay.Release }.WriteDebug();
            Host.Exit();
        }

        /// <summary>Opens the screen and picks "Mock" in its options menu, answering the licence refusal.</summary>
        internal static void PickMock(Type activity)
        {
            var intent = new Intent(Host.Application, activity);
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
            Assert.True(Host.RunUntil(() => activity.IsInstanceOfType(Host.CurrentActivity), 5000));
            Assert.Contains("Mock", Host.OptionsMenu());
            Assert.True(Host.SelectOptionsItem("Mock"));
            Assert.True(Host.RunUntil(() => Host.Dialogs.Any(d => Host.DialogButtons(d).ContainsKey(DialogButtonType.Positive)), 10000));
            Assert.True(Host.AnswerDialog(Host.Dialogs.Last(d => Host.DialogButtons(d).ContainsKey(DialogButtonType.Positive)), DialogButtonType.Positive));
        }

        private static TSControl ConnectMockTS()
        {
            new HardwarePrmIO { AutoLock = false, TrackLight = false, AutoFocus = false }.Write();
            MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
            PickMock(typeof(UtilityCommunicationTSActivity));
            Assert.True(Host.RunUntil(() => Host.Find("textBubbleX") != null, 20000));
            return ((BaseApplication)Host.Application).TSControl;
        }
    }
}
