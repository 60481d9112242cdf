using Android.App;
using System;
using ObveDex.Mobile.Communications;
using Xunit;

namespace ObveDex.Tests.Communications
{
    [Collection("Instruments")]
    public class GnssControlTests
    {
        /// <summary>
        /// Twice, as a user connects again from the connection screen: each time a new control
        /// takes the receiver over from the disconnected one, and the command thread of the first
        /// connection is stopped for the second.
        /// </summary>
        [Fact]
        public void GNSSControl_ConnectsToTheMockReceiver_AndGetsAPosition_AgainAfterADisconnect()
        {
            var activity = MockInstruments.Start();
            MockInstruments.Offer(typeof(SensorManagerGNSS), typeof(Brimeto.Ssi.Driver.MockGnss.MockDriver));

            for (int connection = 0; connection < 2; connection++)
            {
                // As the GNSS connection screen's mock connect makes it: no Bluetooth device.
                var gnss = new GNSSControl(GNSSControl.GNSSType.Mock);
                gnss.Activity = activity;
                Assert.True(MockInstruments.Pump(gnss.AutoConnect(new TSControl.TInitializeOrionInfo())));
                Assert.Equal(TSControl.TConnectionState.Connected, gnss.ConnectionState);

                int fixes = 0;
                gnss.PositionChanged += (sender, e) => fixes++;
                Assert.True(gnss.StartPositioningRoving());
                Assert.True(Host.RunUntil(() => fixes > 0, 10000));

                // The receiver reports radians: a latitude and longitude on the ellipsoid, a height in metres.
                Assert.InRange((double)gnss.GNSSRawData.PositionLatitude, -Math.PI / 2, Math.PI / 2);
                Assert.InRange((double)gnss.GNSSRawData.PositionLongitude, -Math.PI, Math.PI);
                Assert.InRange((double)gnss.GNSSRawData.PositionWgsHgt, 90.0, 92.0);
                Assert.True(gnss.GNSSRawData.NumberOfSatellites > 0);
                Assert.True(gnss.StopPositioning());
                Assert.True(gnss.Disconnect());
                Assert.Equal(TSControl.TConnectionState.Disconnected, gnss.ConnectionState);
            }
        }
    }
}
