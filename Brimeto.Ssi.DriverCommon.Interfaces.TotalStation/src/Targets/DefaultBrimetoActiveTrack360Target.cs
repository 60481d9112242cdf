namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default BrimetoActiveTrack360 target.
    /// </summary>
    public class DefaultBrimetoActiveTrack360Target : DefaultPrismIdTarget, IBrimetoActiveTrack360Target
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultBrimetoActiveTrack360Target"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: Standard", "Optimized for long, offset mode", "Optimized for short, range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        /// <param name="supportedTargetIds">List of supported <see cref="DefaultPrismIdTarget.TargetId" />.</param>
        /// <param name="initialTargetId">Initial <see cref="DefaultPrismIdTarget.TargetId" />.</param>
        public DefaultBrimetoActiveTrack360Target(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, IEnumerable<int> supportedTargetIds, int initialTargetId)
            : base(supportedWorkingModes, initialWorkingMode, supportedTargetIds, initialTargetId, TargetType.BrimetoActiveTrack360)
        {
        }
    }
}
