// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon.TimeEstimate), which can't be had: written from
// the callers in Brimeto.Ssi.DriverCommon.Interfaces.Scanner and Brimeto.Ssi.DriverProxy.Scanner, with only the members they use.
using System;
using Brimeto.Ssi.Interfaces.Utilities.Time;

namespace Brimeto.Ssi.DriverCommon
{
    /// <summary>How long an operation has run, how long it has left, and how long it is predicted to take.</summary>
    public class TimeEstimate : ITimeEstimate
    {
        public TimeEstimate()
            : this(TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero)
        {
        }

        /// <summary>An estimate made before the operation starts: nothing elapsed, all of the predicted time left.</summary>
        public TimeEstimate(TimeSpan predictedDuration)
            : this(TimeSpan.Zero, predictedDuration, predictedDuration)
        {
        }

        public TimeEstimate(TimeSpan timeElapsed, TimeSpan timeRemaining, TimeSpan predictedDuration)
        {
            TimeElapsed = timeElapsed;
            TimeRemaining = timeRemaining;
            PredictedDuration = predictedDuration;
        }

        public TimeSpan TimeElapsed { get; }

        public TimeSpan TimeRemaining { get; }

        public TimeSpan PredictedDuration { get; }
    }
}
