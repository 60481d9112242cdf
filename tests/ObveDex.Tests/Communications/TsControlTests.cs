/*
 * Exercises the app's instrument links. Two tests connect a TSControl to the mock total station
 * offered through MockInstruments, then run the host until a distance measurement or a search
 * ends. Further tests cover several links: a Bluetooth connect that never succeeds, a UDP link
 * with a loopback peer, and the button-listener callback table populated by reflection to check it
 * does not deadlock. The last two run TSRemoteDortator, once with no link and once wired by
 * reflection to a MemoryStream subclass that answers target-code commands by queueing reply bytes
 * into the communicator's receive queue.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Communications.TSControlDR;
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
            // Offer replaces the manager's sensor list with a single mock sensor, which the
            // connect below then uses.
            MockInstruments.Offer(typeof(SensorManagerTS), typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));

            // As Utility.SetMockInstance makes it.
            var ts = new TSControl(TSControl.TotalStationID.TR_MOCK);
            ts.SetTotalStationID(TSControl.TotalStationID.TR_MOCK);
            ts.Activity = activity;
            Assert.False(TSControl.IsDataRecorderMode);

            // AutoConnect returns a task that needs the UI thread to finish, so Pump runs the host
            // for up to 20 s and yields its bool result.
            Assert.True(MockInstruments.Pump(ts.AutoConnect(new TSControl.TInitializeOrionInfo { bEnableInternal = true })));
            Assert.Equal(TSControl.TConnectionState.Connected, ts.ConnectionState);

            // Starts at ResetMsr, so the wait below ends only on a GetDistData event and ignores
            // every other event type.
            MsrDistEventType last = MsrDistEventType.ResetMsr;
            ts.MsrDistChanged += (sender, e) => last = e.EventType;
            Assert.True(TSControl.MeasureStartDist(TSControl.MsrMode.MSR_ACCURATE, TSControl.MsrTarget.TARGET_PR, false));
            // RunUntil runs the host's UI thread while polling, so anything the measurement posts
            // to it can be raised.
            Assert.True(Host.RunUntil(() => last == MsrDistEventType.GetDistData, 10000));

            // The simulated prism stands 10 m ± 2.5 m away.
            Assert.InRange((double)ts.MeasureDistData.SD, 7.5, 12.5);
            // HA and VA are nullable; both must be filled alongside the distance.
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
            // The search finishes asynchronously, so IsFinished is polled while the host runs.
            Assert.True(Host.RunUntil(() => search.IsFinished(), 20000));
            Assert.False(search.WasTargetFound());
            Assert.True(ts.Disconnect());
        }

        /// <summary>No device answers (the stand-in has none), so every attempt and the fallback fail.</summary>
        [Fact]
        public void BluetoothCommunicator_ConnectFailingEveryAttempt_RaisesNoConnectedEvent()
        {
            var communicator = new BaseBluetoothCommunicator("00:11:22:33:44:55");
            var events = new List<ConnectionEventType>();
            communicator.ConnectionChanged += (sender, e) => events.Add(e.EventType);

            // Connect reports failure after its attempts; the event list checks that Connected was
            // never raised along the way, not even briefly.
            Assert.False(communicator.Connect());
            Assert.DoesNotContain(ConnectionEventType.Connected, events);
        }

        /// <summary>The camera's video link: a message pushed after a datagram came in goes back to its sender.</summary>
        [Fact]
        public void UdpCommunicator_PushMessage_ReachesThePeerThatSentTheLastDatagram()
        {
            // Binding to port 0 lets the system pick a free port; the probe is closed before the
            // communicator binds that number.
            int port;
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
            // Found by name in the assembly holding SsiVision and built with Activator's nonPublic
            // flag, so a non-public constructor can be used.
            var type = typeof(Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision.SsiVision).Assembly
                .GetType("Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision.UdpCommunicator");
            var communicator = (ICommunicator)Activator.CreateInstance(type, true);
            // Set before Connect so the communicator listens on the probed port.
            type.GetProperty("Port").SetValue(communicator, port);
            var received = new System.Threading.ManualResetEventSlim();
            communicator.MessageReceived = (sender, e) => received.Set();
            Assert.True(communicator.Connect());
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Makes Receive throw rather than hang if nothing comes back.
                peer.Client.ReceiveTimeout = 2000;
                // This first datagram tells the communicator who the peer is, since PushMessage
                // takes no address.
                peer.Send(new byte[] { 1 }, 1, new IPEndPoint(IPAddress.Loopback, port));
                // Waiting here makes sure the sender is recorded before the push.
                Assert.True(received.Wait(2000));

                communicator.PushMessage(new byte[] { 7, 8 });
                var from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal(new byte[] { 7, 8 }, peer.Receive(ref from));
            }
            Assert.True(communicator.Disconnect());
        }

        /// <summary>A button handler waits for another thread that releases a listener; the native library isn't here,
        /// so the listener is entered in the button table as its connect does, and the other thread runs the managed
        /// half of Dispose. The callback must not hold the table's lock while the handler runs.</summary>
        [Fact]
        public void ButtonListenerProxy_HandlerWaitingForAListenerReleasedOnAnotherThread_DoesNotDeadlock()
        {
            var flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            // Static table from native pointers to GC handles of listeners, in which the callback
            // looks up the listener it should call.
            var table = (Dictionary<IntPtr, GCHandle>)typeof(IButtonListenerProxy).GetField("OnButtonDown_GCHandleCache", flags).GetValue(null);
            // The static delegate is the entry point the native side calls, so invoking it
            // directly runs the same path.
            var onButtonDown = (IButtonListenerProxy.ButtonDownCallback)typeof(IButtonListenerProxy).GetField("OnButtonDownDelegate", flags).GetValue(null);
            var disconnect = typeof(IButtonListenerProxy).GetMethod("swigDirectorDisconnect", flags);
            // GetUninitializedObject skips every constructor, so no native object is made for
            // either listener.
            var listener = (WaitingButtonListener)RuntimeHelpers.GetUninitializedObject(typeof(WaitingButtonListener));
            var other = RuntimeHelpers.GetUninitializedObject(typeof(WaitingButtonListener));
            bool released = false;
            listener.Pressed = () =>
            {
                // The handler starts the release on a second thread and waits for it; if the
                // callback held the table's lock, that thread would block.
                var thread = new Thread(() => disconnect.Invoke(other, null));
                thread.Start();
                // Join's 5 s limit turns a deadlock into false instead of a hung test.
                released = thread.Join(5000);
            };
            var native = new IntPtr(0x6459);
            // The handle keeps the listener reachable from the table.
            var handle = GCHandle.Alloc(listener);
            lock (table) table.Add(native, handle);
            try
            {
                // The button type is passed as an int, as the native side passes it; the callback
                // then dispatches to onButtonDown.
                onButtonDown(native, (int)ButtonTypeProxy.BT_Enter);
            }
            finally
            {
                // Removed and freed in finally so the static table holds no entry for later tests,
                // even if the callback throws.
                lock (table) table.Remove(native);
                handle.Free();
            }
            Assert.True(released);
        }

        private class WaitingButtonListener : IButtonListenerProxy
        {
            public Action Pressed;

            public override void onButtonDown(ButtonTypeProxy type)
            {
                Pressed();
            }
        }

        /// <summary>A data-recorder link whose instrument sends no angle: GetHAngle gives up after the link's timeout.</summary>
        [Fact]
        public void TSRemoteBase_GetHAngleWithNoAngleArriving_ReturnsAfterTheLinkTimeout()
        {
            var remote = new TSRemoteDortator();
            // Run on a pool task so a hang shows up as Wait returning false after 20 s instead of
            // blocking the test.
            var call = Task.Run(() => remote.GetHAngle());
            Assert.True(call.Wait(20000));
        }

        /// <summary>The Dortator link over a Bluetooth port whose instrument keeps the target code it is sent.</summary>
        [Fact]
        public void TSRemoteDortator_SettingNonPrism_ReadsBackAsNonPrism()
        {
            const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            var communicator = new BaseBluetoothCommunicator("00:11:22:33:44:55");
            // BluetoothSocket is built through its non-public constructor for the remote device,
            // so the communicator has a socket object without any real connection.
            var socket = Activator.CreateInstance(typeof(BluetoothSocket), hidden, null,
                new object[] { BluetoothAdapter.DefaultAdapter.GetRemoteDevice("00:11:22:33:44:55") }, null);
            typeof(BaseBluetoothCommunicator).GetProperty("BluetoothSocket", hidden).SetValue(communicator, socket);
            // Every command written now reaches TargetInstrument.Write, which queues its answers
            // into the same communicator's receive queue.
            typeof(BaseBluetoothCommunicator).GetProperty("OutputStream", hidden).SetValue(communicator, new TargetInstrument(communicator));
            // Forced true so the communicator treats the link as open.
            typeof(BaseBluetoothCommunicator).GetProperty("IsConnected").SetValue(communicator, true);
            var port = new BaseBluetooth("");
            typeof(BaseBluetooth).GetField("m_BaseBluetoothCommunicator", hidden).SetValue(port, communicator);
            var remote = new TSRemoteDortator();
            // Completes the chain remote to port to communicator to TargetInstrument.
            typeof(TSRemoteBase).GetField("commObjectField", hidden).SetValue(remote, port);

            // A true result from the set, followed by the same code read back, shows the code
            // survives the round trip through the instrument.
            Assert.True((bool)typeof(TSRemoteDortator).GetMethod("SetTargetType", hidden).Invoke(remote, new object[] { TsMsrTargetType.TARGET_NONPRISM }));
            Assert.Equal(TsMsrTargetType.TARGET_NONPRISM, typeof(TSRemoteDortator).GetMethod("GetTargetType", hidden).Invoke(remote, null));
        }

        /// <summary>Answers "/C n" with an ACK and "C" with "C n", the target code last set.</summary>
        private sealed class TargetInstrument : System.IO.MemoryStream
        {
            private readonly BaseBluetoothCommunicator communicator;
            /// <summary>
            /// Stays "0" until a "/C " command arrives.
            /// </summary>
            private string target = "0";

            public TargetInstrument(BaseBluetoothCommunicator communicator)
            {
                this.communicator = communicator;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // Each Write is treated as one whole ASCII command.
                string command = Encoding.ASCII.GetString(buffer, offset, count);
                if (command.StartsWith("/C "))
                {
                    // Keeps the one character after "/C ", which the reply to "C" later echoes.
                    target = command.Substring(3, 1);
                    // 0x06 is the ASCII ACK byte, queued straight into the communicator's receive
                    // queue.
                    communicator.ReceivrBytes.Enqueue(0x06);
                }
                else if (command == "C\r\n")
                {
                    // The reply ends in CR LF and is queued byte by byte into the same receive
                    // queue.
                    foreach (byte b in Encoding.ASCII.GetBytes("C " + target + "\r\n"))
                    {
                        communicator.ReceivrBytes.Enqueue(b);
                    }
                }
            }
        }
    }
}
