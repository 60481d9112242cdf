using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using Xunit;

namespace ObveDex.Tests.Communications
{
    [Collection("Instruments")]
    public class TsControlTests
    {
        [Fact]
        public void TSControl_ConnectsToTheMockTotalStation_AndMeasuresADistance()
        {
            var activity = MockInstruments.Start();
            MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));

            // As Utility.SetMockInstance makes it.
            var ts = new TSControl(TSControl.TotalStationID.TR_MOCK);
            ts.SetTotalStationID(TSControl.TotalStationID.TR_MOCK);
            ts.Activity = activity;
            Assert.False(TSControl.IsDataRecorderMode);

            Assert.True(MockInstruments.Pump(ts.AutoConnect(new TSControl.TInitializeOrionInfo { bEnableInternal = true })));
            Assert.Equal(TSControl.TConnectionState.Connected, ts.ConnectionState);

            MsrDistEventType last = MsrDistEventType.ResetMsr;
            ts.MsrDistChanged += (sender, e) => last = e.EventType;
            Assert.True(TSControl.MeasureStartDist(TSControl.MsrMode.MSR_ACCURATE, TSControl.MsrTarget.TARGET_PR, false));
            Assert.True(Host.RunUntil(() => last == MsrDistEventType.GetDistData, 10000));

            // The simulated prism stands 10 m ± 2.5 m away.
            Assert.InRange((double)ts.MeasureDistData.SD, 7.5, 12.5);
            Assert.True(ts.MeasureDistData.HA.HasValue && ts.MeasureDistData.VA.HasValue);
            Assert.True(ts.Disconnect());
        }

        [Fact]
        public void TsSearchOperation_SearchEndingWithoutATarget_ReportsNoTargetFound()
        {
            var activity = MockInstruments.Start();
            MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
            var ts = new TSControl(TSControl.TotalStationID.TR_MOCK);
            ts.SetTotalStationID(TSControl.TotalStationID.TR_MOCK);
            ts.Activity = activity;
            Assert.True(MockInstruments.Pump(ts.AutoConnect(new TSControl.TInitializeOrionInfo { bEnableInternal = true })));

            // In direct-reflex mode the instrument cannot search, so the search ends at once with no target.
            ts.TargetType = TSControl.MsrTarget.TARGET_DR;
            var search = ts.Search(0.1, 0.1);
            Assert.True(Host.RunUntil(() => search.IsFinished(), 20000));
            Assert.False(search.WasTargetFound());
            Assert.True(ts.Disconnect());
        }
    }
}
