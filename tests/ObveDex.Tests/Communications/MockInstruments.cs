using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Brimeto.Ssi;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.Communications
{
    /// <summary>
    /// The instrument tests share the app's sensor managers and command thread, which are static as
    /// in the app, so they run one after the other.
    /// </summary>
    [CollectionDefinition("Instruments", DisableParallelization = true)]
    public class InstrumentsCollection
    {
    }

    /// <summary>
    /// The mock instruments as the app meets them. The driver manager refuses every licence, so a
    /// test begins behind that check: it makes the mock driver itself and hands its sensor to the
    /// sensor manager as the manager's NewDriver handler would have.
    /// </summary>
    internal static class MockInstruments
    {
        public static void Offer(Type manager, Type driverType)
        {
            var driver = (IDriver)Activator.CreateInstance(driverType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
            var list = (ObservableCollection<SensorManagerCommon.SensorItem>)manager
                .GetField("m_SensorList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            list.Clear();
            list.Add(new SensorManagerCommon.SensorItem { driver = driver, sensor = driver.CreateSensor() });
        }

        /// <summary>The UI thread on the test's thread, and the settings registry on a file of its own, as the app starts them.</summary>
        public static Activity Start()
        {
            Host.Start(typeof(TSControl).Assembly);
            string folder = Path.Combine(Path.GetTempPath(), "ObveDexComms" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RegistryMgr.Initialize(new DBConnection(), Path.Combine(folder, "registry.sqlite"));
            return new Activity();
        }

        /// <summary>Runs the UI thread until the task ends, as the app's await would.</summary>
        public static T Pump<T>(Task<T> task)
        {
            Assert.True(Host.RunUntil(() => task.IsCompleted, 20000));
            return task.Result;
        }
    }
}
