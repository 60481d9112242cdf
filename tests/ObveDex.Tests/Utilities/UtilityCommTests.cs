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

namespace ObveDex.Tests.Utilities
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
                Wait(() => app.GNSSControl != null);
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
                Wait(() => app.GNSSControl != null);

                var intent = new Intent(Host.Application, typeof(UtilityCalibrationSubMenuActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                Wait(() => Host.CurrentActivity is UtilityCalibrationSubMenuActivity && Host.Find("Frag_BaseDependOS_ListView") != null);
                var menu = (ListView)Host.Find("Frag_BaseDependOS_ListView");
                Assert.Equal(new[] { AppResources.UtilityTiltSensorCalibration_Title },
                    Host.Views(menu).OfType<TextView>().Where(t => Host.IdName(t) == "textview_main").Select(t => t.Text));

                Assert.True(Host.PickItem(menu, 0));
                Wait(() => Host.Find("buttonOK") != null);
                Assert.True(Host.Find("buttonOK").Enabled);
                Assert.False(Host.Find("buttonCancel").Enabled);
            }
            finally
            {
                StopApp();
            }
        }

        /// <summary>
        /// The IMU tilt sensor calibration screen opened while no receiver is connected (as when
        /// Android brings it back after the app was closed): OK is offered, and a press finds no
        /// receiver, so the screen only stays at its first step.
        /// </summary>
        [Fact]
        public void IMUCalibration_WithoutReceiver_OKLeavesTheScreenAtItsFirstStep()
        {
            StartApp();
            try
            {
                OpenIMUCalibration();
                var ok = Host.Find("btnUtilityMiddle");
                Assert.True(Host.Click(ok));
                Host.Run(500);
                Assert.True(ok.Enabled);
                Assert.False(Host.Find("btnUtilityRange").Enabled);
            }
            finally
            {
                StopApp();
            }
        }

        /// <summary>
        /// The IMU tilt sensor calibration screen comes back to the front (another screen was
        /// over it): one press of OK starts one calibration, with one state handler.
        /// </summary>
        [Fact]
        public void IMUCalibration_AfterComingBack_OKStartsOneCalibration()
        {
            StartApp();
            try
            {
                GNSSControl gnss = ConnectMockGNSSAtFineAlignment();
                OpenIMUCalibration();
                var other = new Intent(Host.Application, typeof(UtilityCommunicationGNSSActivity));
                other.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(other);
                Wait(() => Host.CurrentActivity is UtilityCommunicationGNSSActivity);
                Host.PressBack();
                Wait(() => Host.Activities.Last() is UtilityIMUTiltSensorCalibrationActivity);

                var ok = Host.Find("btnUtilityMiddle");
                Assert.True(Host.RunUntil(() => ok.Enabled, 10000));
                Assert.True(Host.Click(ok));
                var handlers = (Delegate)typeof(GNSSControl).GetField("TiltSensorCalibrationStateChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gnss);
                Assert.Single(handlers.GetInvocationList());
                // The run ends its wait for the confirm request, as the test leaves.
                RaiseConfirmRequired(gnss);
                Assert.True(Host.RunUntil(() => Host.Find("btnUtilityRange").Enabled, 10000));
            }
            finally
            {
                StopApp();
            }
        }

        /// <summary>
        /// While the IMU tilt sensor calibration runs (the receiver asked to confirm and was
        /// answered), a position at Fine alignment leaves OK disabled, so the run can't be started
        /// a second time.
        /// </summary>
        [Fact]
        public void IMUCalibration_WhileRunning_APositionAtFineAlignmentLeavesOKDisabled()
        {
            StartApp();
            try
            {
                GNSSControl gnss = ConnectMockGNSSAtFineAlignment();
                OpenIMUCalibration();
                var ok = Host.Find("btnUtilityMiddle");
                Assert.True(Host.RunUntil(() => ok.Enabled, 10000));
                Assert.True(Host.Click(ok));
                RaiseConfirmRequired(gnss);
                Assert.True(Host.RunUntil(() => Host.Find("btnUtilityRange").Enabled, 10000));

                int positions = 0;
                gnss.PositionChanged += (s, e) => positions++;
                Assert.True(Host.RunUntil(() => positions >= 2, 10000));
                Assert.False(ok.Enabled);
            }
            finally
            {
                StopApp();
            }
        }

        /// <summary>Connects the mock receiver and has it report the IMU at Fine alignment.</summary>
        private static GNSSControl ConnectMockGNSSAtFineAlignment()
        {
            MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
            PickMock(typeof(UtilityCommunicationGNSSActivity));
            var app = (BaseApplication)Host.Application;
            Wait(() => app.GNSSControl != null);
            var sensorData = (SensorDataGNSS)typeof(GNSSControl).GetProperty("SensorData", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).GetValue(app.GNSSControl);
            sensorData.GNSSRawData.AlignmentStatus = GNSSRawData.IMUAlignmentStatus.Fine;
            return app.GNSSControl;
        }

        /// <summary>The mock offers no calibration: its confirm request is raised as the driver would.</summary>
        private static void RaiseConfirmRequired(GNSSControl gnss)
        {
            typeof(GNSSControl).GetMethod("sensorDataField_TiltSensorCalibrationStateChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(gnss, new object[] { gnss, new CalibrationEventArgs(GNSSControl.CalibrationState.ConfirmRequired, 0) });
        }

        private static void OpenIMUCalibration()
        {
            var intent = new Intent(Host.Application, typeof(UtilityIMUTiltSensorCalibrationActivity));
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
            Wait(() => Host.CurrentActivity is UtilityIMUTiltSensorCalibrationActivity && Host.Find("btnUtilityMiddle") != null);
        }

        private static void SetField(object target, string name, object value)
        {
            typeof(MockSimulatorBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static string[] folders;

        /// <summary>The app started on folders of its own: no earlier job to restore.</summary>
        internal static void StartApp()
        {
            folders = new[] { Host.ExternalStorageDirectory, Host.FilesDirectory, Environment.GetEnvironmentVariable("HOME") };
            string root = Path.Combine(Path.GetTempPath(), "ObveDexUtility" + Guid.NewGuid().ToString("N"));
            Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
            Host.FilesDirectory = Path.Combine(root, "files");
            Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
            Host.Start(typeof(UtilityCommunicationTSActivity).Assembly);
            // The start screen first: its licence check is refused, and what follows it settles.
            Host.RunUntil(() => Question() != null, 10000);
            Wait(() => Question() == null);
            Host.Run(2000);
            Wait(() => Question() == null);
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
            Host.ExternalStorageDirectory = folders[0];
            Host.FilesDirectory = folders[1];
            Environment.SetEnvironmentVariable("HOME", folders[2]);
        }

        /// <summary>Opens the screen and picks "Mock" in its options menu.</summary>
        internal static void PickMock(Type activity)
        {
            var intent = new Intent(Host.Application, activity);
            intent.AddFlags(ActivityFlags.NewTask);
            Host.Application.StartActivity(intent);
            Wait(() => activity.IsInstanceOfType(Host.CurrentActivity));
            Assert.Contains("Mock", Host.OptionsMenu());
            Assert.True(Host.SelectOptionsItem("Mock"));
        }

        /// <summary>
        /// Runs the app until the screen shows, answering its questions as a user who only wants
        /// to connect: no to restoring the last job, OK to the licence refusal.
        /// </summary>
        internal static void Wait(Func<bool> shown)
        {
            for (int i = 0; i < 10; i++)
            {
                Host.RunUntil(() => shown() || Question() != null, 20000);
                Dialog question = Question();
                if (question == null)
                {
                    break;
                }
                Host.AnswerDialog(question, Host.DialogButtons(question).ContainsKey(DialogButtonType.Negative) ? DialogButtonType.Negative : DialogButtonType.Positive);
                Host.Run(300);
            }
            Assert.True(shown(), Host.CurrentActivity + "\n" + Host.Describe());
        }

        private static Dialog Question()
        {
            return Host.Dialogs.LastOrDefault(d => Host.DialogButtons(d).Count > 0);
        }

        private static TSControl ConnectMockTS()
        {
            MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
            PickMock(typeof(UtilityCommunicationTSActivity));
            Wait(() => Host.Find("textBubbleX") != null);
            return ((BaseApplication)Host.Application).TSControl;
        }
    }
}
