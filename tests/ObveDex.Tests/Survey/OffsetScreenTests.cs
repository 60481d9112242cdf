using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Harness;
using ObveDex.Tests.Utilities;
using Xunit;

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// Survey > Basic > Offset > Angle on the Android screens with the mock total station: the
    /// reference shot is measured, and on the second screen, which takes angles only, the measure
    /// button is disabled and OK enabled; OK gives the offset shot with the reference's horizontal
    /// distance and moves on to recording it.
    /// </summary>
    [Collection("Instruments")]
    public class OffsetScreenTests
    {
        [Fact]
        public void AngleOffset_SecondScreen_TakesOKWithoutAShotOfItsOwn()
        {
            UtilityCommTests.StartApp();
            try
            {
                var app = (BaseApplication)Host.Application;
                Assert.True(AppJob.Done(AppTestHost.CreateJob(app.JobLogic, Path.GetDirectoryName(Host.FilesDirectory), "offset")));
                MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationTSActivity));
                UtilityCommTests.Wait(() => app.TSControl != null);

                var intent = new Intent(Host.Application, typeof(BasicMeasureOffsetSubMenuActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                UtilityCommTests.Wait(() => Host.CurrentActivity is BasicMeasureOffsetSubMenuActivity && Host.Find("Frag_BaseDependOS_ListView") != null);
                Assert.True(Host.PickItem(Host.Find("Frag_BaseDependOS_ListView"), 0));
                Tap("buttonX");
                Tap("buttonY");
                UtilityCommTests.Wait(() => Shown() is BasicMeasureAngleOffsetMeasureFragment && Host.Find("buttonY") != null);
                Host.Run(500);
                Assert.False(Host.Find("buttonX").Enabled);
                Assert.True(Host.Find("buttonY").Enabled);

                Assert.True(Host.Click(Host.Find("buttonY")));
                UtilityCommTests.Wait(() => Shown() is SurveyBasicSaveRawDataFragment);
                Assert.Equal((double)app.BasicMeasureOffsetLogic.TSRawData1.HorizontalDistance, (double)app.SelectData.TSRawData.HorizontalDistance, 6);
            }
            finally
            {
                JobReturnPrmIO.Clear();
                UtilityCommTests.StopApp();
            }
        }

        private static object Shown()
        {
            return ((Android.Support.V4.App.FragmentActivity)Host.CurrentActivity).SupportFragmentManager.Fragments.LastOrDefault();
        }

        /// <summary>Taps the view once it is shown and enabled, answering what covers it first.</summary>
        private static void Tap(string idName)
        {
            UtilityCommTests.Wait(() => Host.Find(idName)?.Enabled == true);
            Assert.True(Host.Click(Host.Find(idName)));
        }
    }
}
