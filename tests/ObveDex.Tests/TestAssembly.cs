using Xunit;

// The app keeps its state in statics (the open job, the settings registry, the UI thread of the Android
// stand-in), as one process on a phone does: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
