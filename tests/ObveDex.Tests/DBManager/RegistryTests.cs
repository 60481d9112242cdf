using System;
using System.IO;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.DBManager
{
    /// <summary>
    /// The settings registry as the application starts it (RegistryMgr.Initialize with its own
    /// connection), on a file in a temporary folder. RegistryMgr keeps the first connection it is
    /// given for the whole run, so the file stays open until the test process ends.
    /// </summary>
    public class RegistryTests
    {
        [Fact]
        public void RegistryValues_AreWrittenAndReadBackAfterTheFileIsReopened()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ObveDexRegistry" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "registry.sqlite");
            DBConnection connection = new DBConnection();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                connection.Close();
                Directory.Delete(folder, true);
            };
            RegistryMgr.Initialize(connection, path);

            Assert.True(RegistryMgr.SetValue<int>("Settings\\RegistryTests", "Distance", 2, 0));
            Assert.True(RegistryMgr.SetValue<Distance>("Settings", "InstrumentHeight", (Distance)1.55, (Distance)0.0));
            string longText = new string('x', 300);
            Assert.True(RegistryMgr.SetValue<string>("Settings", "Note", longText));

            connection.Close();
            RegistryMgr.Initialize(connection, path);

            Assert.Equal(2, RegistryMgr.GetValue<int>("Settings\\RegistryTests", "Distance", 0));
            Assert.Equal(1.55, (double)RegistryMgr.GetValue<Distance>("Settings", "InstrumentHeight", (Distance)0.0));
            Assert.Equal(longText, RegistryMgr.GetValue<string>("Settings", "Note", string.Empty));
            Assert.Equal(7, RegistryMgr.GetValue<int>("Settings", "Missing", 7));
        }
    }
}
