/*
 * Walks the GNSS Hardware screens with the mock receiver to check that serial settings made from
 * Rover's options menu are saved and shown again. The app is started, the mock offered and picked
 * on the GNSS communication utility, and the test waits for the app's GNSSControl before opening
 * the hardware activity. Rows and spinners are chosen by position and screens recognised by their
 * resource texts, and the app is stopped in finally.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Tests.Communications;
using ObveDex.Tests.Utilities;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    /// <summary>
    /// GNSS Hardware > Rover with the mock receiver connected by Comm settings > Mock: the options
    /// menu's serial item opens the serial screen, and a port and baud rate set there show on Rover
    /// after going back and reopening it; data bits 7 and stop bits 2 show on the serial screen again.
    /// </summary>
    [Collection("Instruments")]
    public class RoverSerialScreenTests
    {
        [Fact]
        public void Rover_SerialItem_SetsPortAndBaudRate()
        {
            UtilityCommTests.StartApp();
            try
            {
                var app = (BaseApplication)Host.Application;
                MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));
                UtilityCommTests.PickMock(typeof(UtilityCommunicationGNSSActivity));
                // Nothing is opened until the app holds a GNSSControl for the hardware screens to
                // use.
                UtilityCommTests.Wait(() => app.GNSSControl != null);

                var intent = new Intent(Host.Application, typeof(HardwareControlGNSSActivity));
                intent.AddFlags(ActivityFlags.NewTask);
                Host.Application.StartActivity(intent);
                OpenRover();
                // Picking the first spinner's second item brings the port name row onto Rover,
                // which the next wait looks for.
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<Spinner>().First(), 1));
                UtilityCommTests.Wait(() => Host.Describe().Contains(AppResources.CommunicationsSerial_PortName));
                Assert.True(Host.SelectOptionsItem(AppResources.CommunicationsDevice_Serial));
                UtilityCommTests.Wait(() => Host.Describe().Contains(AppResources.CommunicationsSerial_DataBits));

                // The first textview_data row takes the port, typed as 3 in its dialog, which
                // Rover later lists as the port name with :3.
                Assert.True(Host.Click(Host.Find("textview_data")));
                Assert.True(Host.RunUntil(() => Host.Dialogs.Any(), 5000));
                Assert.True(Host.Type(Host.Views(Host.TopWindowView).OfType<EditText>().Single(), "3"));
                Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive));
                // Spinners are set by position: the first to its fourth item, the second to its
                // first, the fourth to its second. The checks below expect these picks to give
                // 38400 baud, data bits 7 and stop bits 2.
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<Spinner>().First(), 3));
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<Spinner>().ElementAt(1), 0));
                Assert.True(Host.PickItem(Host.Views(Host.TopWindowView).OfType<Spinner>().ElementAt(3), 1));
                // The first back returns to Rover and the second to the hardware list, so
                // OpenRover builds Rover anew from the saved settings.
                Host.PressBack();
                UtilityCommTests.Wait(() => Host.Describe().Contains(AppResources.CommunicationsGNSSReferenceType));
                Host.PressBack();

                OpenRover();
                string rover = Host.Describe();
                Assert.Contains(AppResources.CommunicationsSerial_PortName + ":3", rover);
                Assert.Contains("\"38400\"", rover);
                Assert.True(Host.SelectOptionsItem(AppResources.CommunicationsDevice_Serial));
                UtilityCommTests.Wait(() => Host.Describe().Contains(AppResources.CommunicationsSerial_DataBits));
                Assert.Contains("\"7\"", Host.Describe());
                Assert.Contains("\"2\"", Host.Describe());
            }
            finally
            {
                UtilityCommTests.StopApp();
            }
        }

        /// <summary>Picks Rover in the GNSS Hardware list once it shows, and waits for its rows.</summary>
        private static void OpenRover()
        {
            UtilityCommTests.Wait(() => Host.CurrentActivity is HardwareControlGNSSActivity && Host.Describe().Contains(AppResources.CommunicationsGNSSSettingsBase));
            // Rover is the fifth item of the hardware list.
            Assert.True(Host.PickItem(Host.Find("Frag_BaseDependOS_ListView"), 4));
            UtilityCommTests.Wait(() => Host.Describe().Contains(AppResources.CommunicationsGNSSReferenceType));
        }
    }
}
