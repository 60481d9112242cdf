namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Brimeto360Passive target.
    /// </summary>
    public class DefaultBrimeto360PassiveTarget : DefaultPrismAdvancedTarget, IBrimeto360PassiveTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultBrimeto360PassiveTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: "Standard", "Optimized for long offset mode", "Optimized for short range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        public DefaultBrimeto360PassiveTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode)
            : base(supportedWorkingModes, initialWorkingMode, TargetType.Brimeto360Passive)
        {
        }
    }
}
