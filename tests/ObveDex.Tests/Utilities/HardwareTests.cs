using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Utilities
{
    /// <summary>
    /// TS Utility > Hardware with the mock total station, on a station set up on P1 oriented on
    /// P2 (60 m north, 80 m east: a backsight bearing of atan(80/60) = 53.1301°).
    /// </summary>
    [Collection("Instruments")]
    public class HardwareTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly HardwarePrmIO hardware = new HardwarePrmIO();
        private readonly AnglePrmIO angle = new AnglePrmIO();
        private readonly TSControl ts;

        public HardwareTests()
        {
            hardware.Read();
            angle.Read();
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1060.0, 2080.0, 52.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(10.0, 100.0, 2.1, 1.6));
            ts = StationCheckTests.ConnectMockTS();
        }

        public void Dispose()
        {
            Assert.True(ts.Disconnect());
            hardware.Write();
            angle.Write();
            job.Dispose();
        }

        [Fact]
        public void Rotate_TurnsToAnAngleFromTheBacksight_AndToACoordinate()
        {
            // Initial settings > Angle: HA 0 on the backsight, so 10° entered is 10° + 53.1301°
            // = 63.1301° on the circle.
            var angleTab = new InitSettAngleTSView();
            angleTab.OnInitialzeView();
            angleTab.ViewHorizontal.SelectItemData.Data = AngleH0Direction.BackSight;
            angleTab.DoWork();
            var byAngle = new UtilityRotateAngleView(job.DataCenter, ts);
            byAngle.OnInitialzeView();
            byAngle.ViewHA.Item = (Angle)(10.0 * Math.PI / 180.0);
            Assert.True(AppJob.Done(byAngle.Rotate()));
            StationCheckTests.WaitForHA(ts, (10.0 * Math.PI / 180.0) + Math.Atan2(80.0, 60.0));

            // P3 lies 100 m due east of P1: a bearing of 90°, whatever the zero direction.
            job.Save("P3", 1000.0, 2100.0, 51.5);
            var byCoordinate = new UtilityRotateCoordinateView(job.DataCenter, ts);
            byCoordinate.OnInitialzeView();
            byCoordinate.ViewCoordinate.Item = job.Load("P3");
            Assert.True(AppJob.Done(byCoordinate.Rotate()));
            StationCheckTests.WaitForHA(ts, Math.PI / 2);
        }
            [Fact]
        public void Hardware_TogglesAreSentToTheInstrument_AndSaved()
        {
            // Switching auto-focus over sends it and saves it, the other flags left as they were.
            var view = new HardwareControlMoterView(ts);
            view.SetEvent();
            bool focus;
            try
            {
                Assert.NotNull(view.ViewAutoFocus);
                focus = !view.ViewAutoFocus.Item;
                view.ViewAutoFocus.Item = focus;
                Assert.Equal(focus, ts.AutoFocusEnable);
            }
            finally
            {
                view.UnSetEvent();
            }
            var saved = new HardwarePrmIO();
            saved.Read();
            Assert.Equal(focus, saved.AutoFocus);
            Assert.Equal(hardware.AutoLock, saved.AutoLock);
            Assert.Equal(hardware.TrackLight, saved.TrackLight);
        }

        [Fact]
        public void Hardware_LaserPointer_TurnsOnAfterADirectReflexShot()
        {
            // A direct reflex shot turns the track light off, as the laser needs.
            ts.TargetType = TSControl.MsrTarget.TARGET_DR;
            bool measured = false;
            ts.MsrDistChanged += (sender, e) => measured |= e.EventType == MsrDistEventType.GetDistData;
            Assert.True(TSControl.MeasureStartDist(TSControl.MsrMode.MSR_ACCURATE, TSControl.MsrTarget.TARGET_DR, false));
            Assert.True(Android.App.Host.RunUntil(() => measured, 10000));
            var view = new HardwareControlMoterView(ts);
            view.SetEvent();
            try
            {
                view.ViewLaser.Item = true;
                Assert.True(view.ViewLaser.Item);
                Assert.Equal(TSControl.HardwareSwitch.ON, ts.LaserPointer);
            }
            finally
            {
                view.UnSetEvent();
            }
        }

        [Fact]
        public void Demo_ExpandsTheScriptsLoops_AndTurnsTheInstrumentByIt()
        {
            // An absolute turn to 30°, then a loop of two relative 10° turns: 30 + 2 x 10 = 50°.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            string file = Path.Combine(Path.GetTempPath(), "t6demo" + Guid.NewGuid().ToString("N") + ".scp");
            File.WriteAllLines(file, new[]
            {
                "REM two steps", "TURN HA=30.0000 VA=90.0000", "WAIT 500", "LOOP 2", "TURN HA=+10.0000 SPEED=NORMAL", "WAIT 500", "LOOP END",
            });
            var script = new DemoScriptAnalysis();
            var lines = new List<string>();
            try
            {
                Assert.True(script.ReadScriptFile(file, ref lines));
            }
            finally
            {
                File.Delete(file);
            }
            var run = new List<string>();
            int errorLine = 0;
            Assert.Equal(DemoScriptAnalysis.ErrType.Succeeded, script.AnalysisList(lines, ref run, ref errorLine));
            Assert.Equal(new[]
            {
                "TURN HA=30.0000 VA=90.0000", "WAIT 500",
                "TURN HA=+10.0000 SPEED=NORMAL", "WAIT 500", "TURN HA=+10.0000 SPEED=NORMAL", "WAIT 500",
            }, run);

            // Each line as the demo screen hands it on, on a worker thread while the UI thread
            // runs (a relative turn starts from the last streamed angle): the keyword, then the
            // rest with its space.
            var control = new DemoControl(ts, false);
            Assert.True(AppJob.Done(System.Threading.Tasks.Task.Run(() =>
            {
                foreach (string line in run)
                {
                    int space = line.IndexOf(' ');
                    DemoCommand.CmdTblDemoCommand[line.Substring(0, space)].Invoke(control, line.Substring(space));
                }
                return true;
            })));
            StationCheckTests.WaitForHA(ts, 50.0 * Math.PI / 180.0);
        }
    }
}
