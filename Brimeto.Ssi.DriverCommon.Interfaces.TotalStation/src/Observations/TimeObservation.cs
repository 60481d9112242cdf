using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Observation of a timestamp
    /// </summary>
    public class TimeObservation : ITimeObservation
    {
        /// <summary>
        /// Creates a new <see cref="ITimeObservation"/> with the specified
        /// parameters.
        /// </summary>
        public TimeObservation(DateTime timeUtc, long tickCount)
        {
            // The UTC time and the tick count are kept side by side unchanged; nothing here checks
            // that timeUtc has DateTimeKind.Utc.
            this.TimeUtc = timeUtc;
            // The tick count is stored as passed, so its origin and unit are whatever the caller's
            // source uses.
            this.TickCount = tickCount;
        }

        /// <summary>
        /// See <see cref="ITimeObservation.TimeUtc"/>
        /// </summary>
        public DateTime TimeUtc { get; private set; }

        /// <summary>
        /// See <see cref="ITimeObservation.TickCount"/>
        /// </summary>
        public long TickCount { get; private set; }
    }
}
