using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelteRex.Droid;
using AppResources = ObveDex.Mobile.App.AppResources;
using Xunit;
using static ObveDex.Tests.Job.JobManagerScreenTests;

namespace ObveDex.Tests.Road
{
    /// <summary>
    /// Job > Road select on the Android screens, with a new job open: New, a name and OK store the
    /// road and go on to its centre-line input; Road select opened again lists the road.
    /// </summary>
    public class RoadSelectScreenTests
    {
        [Fact]
        public void NewRoad_GoesOnToTheCentreLineInput_AndIsListed()
        {
            StartApp();
            try
            {
                NewJob();
                Open(typeof(RoadSelectActivity));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                Assert.True(Host.RunUntil(() => Row(AppResources.RoadManagerRoad_Name) != null, 5000));
                Assert.True(Host.Click(Row(AppResources.RoadManagerRoad_Name).FindViewById(Resource.Id.textview_data)));
                Assert.True(Host.Type(Host.Views(Host.TopWindowView).OfType<EditText>().Single(), "R1"));
                Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Positive));
                Assert.True(Host.RunUntil(() => Host.Dialogs.Count == 0, 5000));
                Assert.True(Host.Click(Host.Find("Frag_BaseDependOS_Button_OK")));
                Assert.True(Host.RunUntil(() => Host.CurrentActivity is RoadCenterLineInputActivity, 5000));

                Host.PressBack();
                Open(typeof(RoadSelectActivity));
                Assert.NotNull(Row("R1"));
            }
            finally
            {
                Host.Exit();
            }
        }
    }
}
