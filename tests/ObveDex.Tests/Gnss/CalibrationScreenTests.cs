using System.Linq;
using Android.App;
using Android.Content;
using MelteRex.Droid;
using ObveDex.Tests.Job;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    /// <summary>
    /// Utility > Calibration > Bias calibration on the Android screens with no GNSS receiver
    /// connected: OK does nothing instead of crashing.
    /// </summary>
    [Collection("Instruments")]
    public class CalibrationScreenTests
    {
        [Fact]
        public void BiasCalibration_OKWithoutAReceiver_DoesNotCrash()
        {
            JobManagerScreenTests.StartApp();
            try
            {
                var intent = new Intent(Host.Application, typeof(UtilityBiasCalibrationActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                Assert.True(Host.RunUntil(() => Host.CurrentActivity is UtilityBiasCalibrationActivity, 5000));
                Host.Run(300);
                // what the start shows for the state earlier tests left (the open job's questions)
                for (int i = 0; i < 5 && Host.Dialogs.Count > 0; i++)
                {
                    Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive);
                    Host.Run(300);
                }

                Assert.True(Host.Click(Host.Find("buttonOK")));
                Host.Run(500);
                Assert.Empty(Host.Dialogs);
            }
            finally
            {
                Host.Exit();
            }
        }

        [Fact]
        public void TiltText_ShowsTheSecondsToTheHundredth()
        {
            // The tilt boxes of the calibration screens show the seconds as four digits, hundredths
            // last: 12.5" reads 1250 and 1.25" reads 0125.
            double second = System.Math.PI / 180 / 3600;
            Assert.Equal("00′1250″", ObveDex.Mobile.App.BubbleUtility.TiltStringGNSS((ObveDex.Mobile.Common.Angle)(12.5 * second)));
            Assert.Equal("00′0125″", ObveDex.Mobile.App.BubbleUtility.TiltStringGNSS((ObveDex.Mobile.Common.Angle)(1.25 * second)));
        }
    }
}
