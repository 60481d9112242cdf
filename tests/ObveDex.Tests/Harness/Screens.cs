using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Xunit;

namespace ObveDex.Tests.Harness
{
    /// <summary>What the user's finger does while a screen's task waits on a question box.</summary>
    internal static class Screens
    {
        /// <summary>Runs the UI thread until the task ends, answering every question it asks with OK or Cancel.</summary>
        public static T Answer<T>(Task<T> task, bool ok)
        {
            while (!task.IsCompleted)
            {
                Assert.True(Host.RunUntil(() => task.IsCompleted || Host.Dialogs.Any(d => d.IsShowing), 10000));
                Dialog question = Host.Dialogs.LastOrDefault(d => d.IsShowing);
                if (question != null)
                {
                    Assert.True(Host.AnswerDialog(question, ok ? DialogButtonType.Positive : DialogButtonType.Negative));
                }
            }
            return task.Result;
        }
    }
}
