using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// This represents a default Cateye 360 degree target.
    /// </summary>
    public class DefaultCateye360DegreeTarget : DefaultPrismWithSizeTarget, ICateye360DegreeTarget
    {
        /// <summary>
        /// Constructor for the <see cref="DefaultCateye360DegreeTarget"/> class.
        /// </summary>
        /// <param name="supportedWorkingModes">The prism working modes supported by <em>this</em>.</param>
        /// <param name="initialWorkingMode">The (initial) working mode of <em>this</em>.</param>
        /// <param name="targetSize">The target size of <em>this</em>.</param>
        public DefaultCateye360DegreeTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode,
            double targetSize) : base(supportedWorkingModes, initialWorkingMode, targetSize, TargetType.Cateye360DegreeTarget)
        {
        }
    }
}
