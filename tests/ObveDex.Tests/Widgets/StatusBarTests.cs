using System.Reflection;
using Android.App;
using Android.Content;
using MelteRex.Droid;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Utilities;
using Xunit;

namespace ObveDex.Tests.Widgets
{
    /// <summary>
    /// The status bar with the mock total station: the total station is taken from it while the
    /// one-second prism lock countdown runs; its tick then plays no sound and the app goes on.
    /// </summary>
    [Collection("Instruments")]
    public class StatusBarTests
    {
        [Fact]
        public void LockCountdown_TotalStationGoneBeforeTheTick_DoesNotCrash()
        {
            UtilityCommTests.StartApp();
            try
            {
                MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationTSActivity));
                UtilityCommTests.Wait(() => Host.Find("textBubbleX") != null);
                // The next screen's status bar shows the connected total station.
                var intent = new Intent(Host.Application, typeof(HardwareControlActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.CurrentActivity is HardwareControlActivity && Host.Find("statusbar") != null);
                var statusBar = (StatusBarWidget)Host.Find("statusbar");
                Assert.NotNull(statusBar.TSControl);

                // A prism lock change starts the countdown; the total station goes before it ends.
                var timer = (System.Timers.Timer)typeof(StatusBarWidget).GetField("timer_TargetLock", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(statusBar);
                timer.Enabled = true;
                statusBar.TSControl = null;
                Host.Run(2000);
                Assert.False(timer.Enabled);
            }
            finally
            {
                UtilityCommTests.StopApp();
            }
        }
    }
}
