using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets {
	/// <summary>
	///     Default implementation of a Brimeto MultiTrack passive target.
	/// </summary>
	public class DefaultBrimetoMultiTrackPassiveTarget
		: DefaultPrismAdvancedTarget, IBrimetoMultiTrackPassiveTarget {

		/// <summary>
		///     Initializes a new instance of DefaultBrimetoMultiTrackPassiveTarget.
		/// </summary>
		/// <param name="supportedWorkingModes">The working modes that are supported.</param>
		/// <param name="initialWorkingMode">The initial working mode of the target.</param>
		/// <remarks>Constructor does not check the validity of the initial working mode.</remarks>
		public DefaultBrimetoMultiTrackPassiveTarget (IEnumerable<WorkingMode> supportedWorkingModes,
			WorkingMode initialWorkingMode)
			: base (supportedWorkingModes, initialWorkingMode, TargetType.BrimetoMultiTrackPassiveTarget) {}
	}
}
