/*
 * Checks that the hardware control screen still drives the instrument after its activity is paused
 * and resumed. The app starts, the mock total station is chosen through the communication screen,
 * and the test waits for that screen to show. Then the hardware screen is opened and its reticle
 * spinner is set while the shared TSControl is watched.
 */
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Widget;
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

                // Host's Pause and Resume are non-public, so they are called by reflection, in
                // that order, on the current activity, with no stop in between.
                foreach (string step in new[] { "Pause", "Resume" })
                {
                    typeof(Host).GetMethod(step, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { Host.CurrentActivity });
                }
                // Picking the spinner's third entry should switch the reticle light to ON2; Run
                // lets the app pass the choice to the mock before the check.
                Assert.True(Host.PickItem(Host.Find("widget_spinner"), 2));
                Host.Run(300);
                Assert.Equal(TSControl.ReticleSwitch.ON2, ts.Reticle);
            }
            finally
            {
                UtilityCommTests.StopApp();
            }
        }
    }
}
