using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

// The app keeps its state in statics (the open job, the settings registry, the UI thread of the Android
// stand-in), as one process on a phone does: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObveDex.Tests
{
    internal static class TestAssembly
    {
        /// <summary>
        /// Android's runtime has Shift_JIS and the other code pages, as the host program registers them: before
        /// any test, since Utility's static initializer needs them in whichever test first starts the app.
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterCodePages() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }
}
