using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets {
	/// <summary>
	///     Default implementation of a Brimeto MultiTrack target for machine control.
	/// </summary>
	public class DefaultBrimetoMultiTrackMachineControlTarget
		: DefaultPrismIdTarget, IBrimetoMultiTrackMachineControlTarget {

		/// <summary>
		///     Initializes a new instance of DefaultBrimetoMultiTrackMachineControlTarget.
		/// </summary>
		/// <param name="supportedWorkingModes">The working modes that are supported.</param>
		/// <param name="initialWorkingMode">The initial working mode of the target.</param>
		/// <param name="supportedTargetIds">The supported target IDs.</param>
		/// <param name="initialTargetId">The target ID where the target is initially set.</param>
		/// <remarks>Constructor does not check the validity of the initial working mode and target ID.</remarks>
		public DefaultBrimetoMultiTrackMachineControlTarget (IEnumerable<WorkingMode> supportedWorkingModes,
			WorkingMode initialWorkingMode, IEnumerable<int> supportedTargetIds, int initialTargetId)
			: base (supportedWorkingModes, initialWorkingMode, supportedTargetIds, initialTargetId, TargetType.BrimetoMultiTrackMachineControlTarget) {}
	}
}
