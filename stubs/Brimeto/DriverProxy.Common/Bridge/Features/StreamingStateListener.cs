// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Bridge.Features), which can't be had: written from
// its callers in Brimeto.Ssi.DriverProxy.Vision, with only the members they use.
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.Interfaces;

namespace Brimeto.Ssi.DriverProxy.Common.Bridge.Features
{
    /// <summary>Turns the native streaming-state callbacks into <see cref="StreamingStateChangedEventArgs"/>.</summary>
    public class StreamingStateListener : IStreamingStateChangedListenerProxy, IListenerBridge<StreamingStateChangedEventArgs>
    {
        public IEventInvokeQueue<StreamingStateChangedEventArgs> EventInvokeQueue { get; set; }

        public System.EventHandler<StreamingStateChangedEventArgs> EventHandler { get; set; }

        public override void streamingStateChanged(StreamingStateProxy streamingState)
        {
            var queue = EventInvokeQueue;
            if (queue == null)
                return;
            queue.Enqueue(new StreamingStateChangedEventArgs(StreamingStateMap.Map.MapValueToKey(streamingState)));
        }

        public class StreamingStateMap : MappingTable<StreamingStateMap, StreamingState, StreamingStateProxy>
        {
            protected override void Fill()
            {
                Add(StreamingState.Stopped, StreamingStateProxy.SS_Stopped);
                Add(StreamingState.Starting, StreamingStateProxy.SS_Starting);
                Add(StreamingState.Streaming, StreamingStateProxy.SS_Streaming);
                Add(StreamingState.Stopping, StreamingStateProxy.SS_Stopping);
                Add(StreamingState.FalseStart, StreamingStateProxy.SS_FalseStart);
                Add(StreamingState.IdleAnglesUnavailable, StreamingStateProxy.SS_IdleAnglesUnavailable);
            }
        }
    }
}
