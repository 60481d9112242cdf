using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Brimeto.Ssi.DriverManagement;
using Xunit;

namespace ObveDex.Tests.Mocks
{
    public class DriverManagerTests
    {
        /// <summary>Holds what is posted to it until it is run, as the app's UI looper does.</summary>
        private sealed class QueuedContext : SynchronizationContext
        {
            public readonly Queue<Action> Posted = new Queue<Action>();

            public override void Post(SendOrPostCallback d, object state) => Posted.Enqueue(() => d(state));
        }

        [Fact]
        public void RegisteredDrivers_AreRefusedOnceRegistrationHasReturned_AndNoneIsReady()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            var uiThread = new QueuedContext();
            SynchronizationContext.SetSynchronizationContext(uiThread);
            try
            {
                // As SensorManagerTS.LoadReceiverDriver does with includeGNSS.
                var manager = new DriverManager(LicensingMode.Beta, new IsvDetails("ObveDex", "TS"),
                    new Android.App.Application(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer));
                var refusals = new List<Exception>();
                bool ready = false;
                manager.NewDriver += (sender, e) => ready = true;

                manager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.CarpoBased.Driver.Focus30.Android"));
                manager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.MockTotalStation.Android"));
                manager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android"));
                manager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.CarpoBased.Driver.RSeries.Android"));
                manager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.MockGnss.Android"));
                // The app attaches its handler only after registering.
                manager.LicenseException += (sender, e) => refusals.Add(e);

                while (uiThread.Posted.Count > 0)
                {
                    uiThread.Posted.Dequeue()();
                }

                // One refusal per driver found: the stand-ins of the real drivers hold none.
                Assert.Equal(2, refusals.Count);
                Assert.Contains("BrimetoMockTS", refusals[0].Message);
                Assert.Contains("BrimetoMockGnss", refusals[1].Message);
                Assert.False(ready);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
