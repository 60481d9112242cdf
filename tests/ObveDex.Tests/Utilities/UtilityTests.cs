using System;
using System.IO;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Utilities
{
    /// <summary>
    /// Utility tab jobs that need no instrument. A test that needs a package begins behind the
    /// passcode check: it stores the package as an accepted code does (AuthCheck.UpdateRegistry)
    /// and puts the one it found back.
    /// </summary>
    [Collection("Instruments")]
    public class UtilityTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();
        private readonly uint package = AppPackageTool.Package;

        public void Dispose()
        {
            AuthCheck.UpdateRegistry((int)package);
            job.Dispose();
        }

        [Fact]
        public void ChangeInstrument_OffersTheChoiceByPackage_AndSavesTheStyle()
        {
            var saved = new ConnectInstrumnetStylePrmIO();
            saved.Read();
            try
            {
                // TS alone: TS is the only choice and nothing is saved.
                AuthCheck.UpdateRegistry((int)AppPackage.TSBasic);
                var view = new UtilityChangeInstrumentView();
                view.OnInitialzeView();
                Assert.Equal(new object[] { ConnectInstrumnetStyle.TS }, view.ViewConnectInstrumnetStyle.StackList.Select(item => item.Data));
                Assert.False(view.DoWork());

                // GNSS alone: GNSS is the only choice.
                AuthCheck.UpdateRegistry((int)AppPackage.GNSSBasic);
                view = new UtilityChangeInstrumentView();
                view.OnInitialzeView();
                Assert.Equal(new object[] { ConnectInstrumnetStyle.GNSS }, view.ViewConnectInstrumnetStyle.StackList.Select(item => item.Data));

                // Both: TS and GNSS; picking the other one saves it and reports a change, and the
                // app's GNSS mode follows it.
                AuthCheck.UpdateRegistry((int)(AppPackage.TSBasic | AppPackage.GNSSBasic));
                new ConnectInstrumnetStylePrmIO(ConnectInstrumnetStyle.TS).Write();
                view = new UtilityChangeInstrumentView();
                view.OnInitialzeView();
                Assert.Equal(new object[] { ConnectInstrumnetStyle.TS, ConnectInstrumnetStyle.GNSS }, view.ViewConnectInstrumnetStyle.StackList.Select(item => item.Data));
                Assert.Equal(ConnectInstrumnetStyle.TS, view.ViewConnectInstrumnetStyle.Item);
                view.ViewConnectInstrumnetStyle.Item = ConnectInstrumnetStyle.GNSS;
                Assert.True(view.DoWork());
                Assert.True(ConnectInstrumnetStylePrmIO.IsGNSS);
                // The same pick again is no change.
                view = new UtilityChangeInstrumentView();
                view.OnInitialzeView();
                Assert.Equal(ConnectInstrumnetStyle.GNSS, view.ViewConnectInstrumnetStyle.Item);
                Assert.False(view.DoWork());
            }
            finally
            {
                saved.Write();
            }
        }
            [Fact]
        public void RegisteredCodes_ListTheCodeFilesCodesInOrder_AndThePickedRowCarriesItsCode()
        {
            // Groups are flattened in document order; each row reads "code remark".
            string folder = Path.Combine(Path.GetTempPath(), "t6codes" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Codes.xml"),
                "<codeList><group name=\"road\"><code remark=\"kerb\">30</code><group name=\"edge\"><code remark=\"fence\">12</code></group></group>"
                + "<note>skipped</note><code remark=\"pole\">7</code></codeList>");
            string stored = RegistryMgr.GetValue<string>(@"Settings\CodeList", "FullPath", string.Empty);
            try
            {
                new CodeListPrmIO { Path = folder, FileName = "Codes.xml" }.Write();
                var view = new UtilityRegCodeView();
                view.OnInitialzeView();
                Assert.Equal(new[] { "30 kerb", "12 fence", "7 pole" }, view.ViewList.Select(row => row.TextMain));
                // The code screen hands back the picked row's code as text.
                Assert.Equal("12", view.ViewList[1].SelectItemData.Data.ToString());
            }
            finally
            {
                RegistryMgr.SetValue<string>(@"Settings\CodeList", "FullPath", stored);
                Directory.Delete(folder, true);
            }
        }
    }
}
