// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces streaming state), which can't be had:
// written from the callers in the Brimeto.Ssi.* projects and ObveDex.Mobile, with only the members they use.
using System;

namespace Brimeto.Ssi.Interfaces
{
    /// <summary>Whether a feature streams its values. Members spelt in other ways by callers stand for the same state.</summary>
    public enum StreamingState
    {
        Stopped,
        Starting,
        Streaming,
        Stopping,
        FalseStart,
        IdleAnglesUnavailable,
        NotStreaming = Stopped,
        Started = Streaming,
        STOPPED = Stopped,
        STARTING = Starting,
        STREAMING = Streaming,
        STOPPING = Stopping,
    }

    public class StreamingStateChangedEventArgs : EventArgs
    {
        public StreamingStateChangedEventArgs(StreamingState streamingState)
        {
            StreamingState = streamingState;
        }

        public StreamingState StreamingState { get; }
    }
}
