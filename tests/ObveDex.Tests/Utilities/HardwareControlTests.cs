using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Brimeto.Ssi.Interfaces.Joystick;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using Xunit;

namespace ObveDex.Tests.Utilities
{
    /// <summary>
    /// The hardware control screen with the mock total station, paused and resumed without being
    /// stopped (as under a partial overlay): its switches still reach the instrument.
    /// </summary>
    [Collection("Instruments")]
    public class HardwareControlTests
    {
        [Fact]
        public void HardwareControl_PausedAndResumed_StillSetsTheReticleLight()
        {
            UtilityCommTests.StartApp();
            try
            {
                MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationTSActivity));
                UtilityCommTests.Wait(() => Host.Find("textBubbleX") != null);
                TSControl ts = ((BaseApplication)Host.Application).TSControl;
                var intent = new Intent(Host.Application, typeof(HardwareControlActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.CurrentActivity is HardwareControlActivity && Host.Find("widget_spinner") != null);
                Assert.Equal(TSControl.ReticleSwitch.OFF, ts.Reticle);

                foreach (string step in new[] { "Pause", "Resume" })
                {
                    typeof(Host).GetMethod(step, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { Host.CurrentActivity });
                }
                Assert.True(Host.PickItem(Host.Find("widget_spinner"), 2));
                Host.Run(300);
                Assert.Equal(TSControl.ReticleSwitch.ON2, ts.Reticle);
            }
            finally
            {
                UtilityCommTests.StopApp();
            }
        }

        [Fact]
        public void Joystick_TouchCancelledWhileTurning_StopsTheTurnAndFreesBack()
        {
            UtilityCommTests.StartApp();
            try
            {
                MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationTSActivity));
                UtilityCommTests.Wait(() => Host.Find("textBubbleX") != null);
                TSControl ts = ((BaseApplication)Host.Application).TSControl;
                var intent = new Intent(Host.Application, typeof(HardwareControlActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.CurrentActivity is HardwareControlActivity && Host.Find("widget_spinner") != null);
                // The second row opens the joystick.
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<AdapterView>().First(), 1));
                UtilityCommTests.Wait(() => Host.Find("joystickTouch") != null);

                // On a device the joystick picture has its bitmap's size; the layout here has no
                // bitmap, so the picture is given the rest of the screen and laid out again.
                View image = Host.Find("joystickTouch");
                image.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1);
                image.Visibility = ViewStates.Invisible;
                image.Visibility = ViewStates.Visible;
                Host.Run(100);

                // A finger held right of centre turns the instrument; then the system takes the
                // gesture away (Home, the screen going off), which Android reports as a cancel.
                var joystick = ts.SensorData.Sensor.GetInterface<ISsiJoystick>();
                Button back = (Button)Host.Find("quitButton");
                Assert.True(Host.Touch(image, MotionEventActions.Down, image.Width * 0.9f, image.Height / 2f));
                Assert.True(Host.RunUntil(() => joystick.TurningState == TurningState.Turning, 5000));
                Assert.False(back.Enabled);
                Assert.True(Host.Touch(image, MotionEventActions.Cancel, image.Width * 0.9f, image.Height / 2f));

                Assert.True(Host.RunUntil(() => back.Enabled && joystick.TurningState == TurningState.NotTurning, 5000),
                    "back " + back.Enabled + ", " + joystick.TurningState);
            }
            finally
            {
                UtilityCommTests.StopApp();
            }
        }
    }
}
