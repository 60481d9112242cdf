using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Job;
using ObveDex.Tests.Utilities;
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

        /// <summary>
        /// Mechanical misalignment calibration > Reset with the mock receiver, cancelled from its
        /// progress dialog before the receiver reported Executing; a calibration started afterwards
        /// then reaches its Executing step. The cancelled reset must not be confirmed then.
        /// </summary>
        [Fact]
        public void MechanicalMisalignmentReset_CancelledBeforeExecuting_IsNotConfirmedByALaterCalibration()
        {
            var resetStep = new CountingStep();
            UtilityCommTests.StartApp();
            try
            {
                MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationGNSSActivity));
                var app = (BaseApplication)Host.Application;
                UtilityCommTests.Wait(() => app.GNSSControl != null);
                // the mock offers no calibration; this step stands for the reset's step on a receiver
                ConstApiGNSS.MechanicalMisalignmentCalibrationResetSteps.Add(resetStep);

                var intent = new Intent(Host.Application, typeof(UtilityMechanicalMisalignmentCalibrationActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.Find("ButtonOK") != null);
                var fragment = ((BaseActivity)Host.CurrentActivity).SupportFragmentManager.Fragments.OfType<UtilityMechanicalMisalignmentCalibrationFragment>().Single();

                Assert.True(Host.SelectOptionsItem(AppResources.UtilityMechanicalMisalignmentCalibration_Reset));
                Dialog progress = Host.Dialogs.Last(d => Host.DialogMessage(d) == AppResources.CommonMessage_ProgressDoing);
                Assert.True(Host.AnswerDialog(progress, DialogButtonType.Positive));
                Host.Run(500);

                // what the receiver reports when a calibration started afterwards reaches Executing
                typeof(UtilityMechanicalMisalignmentCalibrationFragment).GetMethod("CalibrationStateChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(fragment, new object[] { null, new CalibrationEventArgs(GNSSControl.CalibrationState.Executing, 0) });
                Assert.False(Host.RunUntil(() => resetStep.Confirms > 0, 2000));
            }
            finally
            {
                ConstApiGNSS.MechanicalMisalignmentCalibrationResetSteps.Remove(resetStep);
                UtilityCommTests.StopApp();
            }
        }

        private class CountingStep : Brimeto.Ssi.Interfaces.Calibration.ICalibrationStepManual
        {
            public int Confirms;

            public event EventHandler<Brimeto.Ssi.Interfaces.Calibration.CalibrationStateChangedEventArgs> StateChanged { add { } remove { } }

            public void Confirm() => Confirms++;

            public void Cancel()
            {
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
