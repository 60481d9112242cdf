using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets {
	/// <summary>
	///     Default implementation of a Brimeto MultiTrack target.
	/// </summary>
	public class DefaultBrimetoMultiTrackTarget
		: DefaultPrismIdTarget, IBrimetoMultiTrackTarget {

		/// <summary>
		///     All supported check ID modes.
		/// </summary>
		private readonly IEnumerable<BrimetoMultiTrackCheckIdMode> supportedCheckIdModes;

		/// <summary>
		///     The current check ID mode.
		/// </summary>
		private BrimetoMultiTrackCheckIdMode checkIdMode;

		/// <summary>
		///     Initializes a new instance of DefaultBrimetoMultiTrackTarget.
		/// </summary>
		/// <param name="supportedWorkingModes">The working modes that are supported.</param>
		/// <param name="initialWorkingMode">The initial working mode of the target.</param>
		/// <param name="supportedTargetIds">The supported target IDs.</param>
		/// <param name="initialTargetId">The target ID where the target is initially set.</param>
		/// <param name="supportedCheckIdModes">The check ID modes which are supported.</param>
		/// <param name="initialCheckIdMode">The initial check ID mode.</param>
		/// <remarks>Constructor does not check the validity of the initial working mode and target ID.</remarks>
		public DefaultBrimetoMultiTrackTarget (IEnumerable<WorkingMode> supportedWorkingModes,
			WorkingMode initialWorkingMode, IEnumerable<int> supportedTargetIds, int initialTargetId,
			IEnumerable<BrimetoMultiTrackCheckIdMode> supportedCheckIdModes, BrimetoMultiTrackCheckIdMode initialCheckIdMode)
			: base (supportedWorkingModes, initialWorkingMode, supportedTargetIds, initialTargetId,
				TargetType.BrimetoMultiTrackTarget) {
			// The list must be assigned before the CheckIdMode setter runs, because the setter
			// checks membership in it; swapping these two lines would dereference null. The
			// sequence is kept by reference, so later changes to it by the caller affect
			// validation.
			this.supportedCheckIdModes = supportedCheckIdModes;
			// Going through the setter validates the initial mode, so an unsupported initial check
			// ID mode throws ArgumentException from the constructor.
			CheckIdMode = initialCheckIdMode;
		}

		/// <summary>
		///     Gets or sets the check ID mode.
		/// </summary>
		/// <exception cref="ArgumentException">Value is not in list of supported check target ID modes.</exception>
		public BrimetoMultiTrackCheckIdMode CheckIdMode {
			get { return checkIdMode; }
			set {
				// Contains enumerates the sequence on every set; an empty list rejects every
				// value.
				if (!supportedCheckIdModes.Contains (value))
					throw new ArgumentException ("Value is not in list of supported check target ID modes.", "value");
				checkIdMode = value;
			}
		}

		/// <summary>
		///     Returns the supported check ID modes.
		/// </summary>
		/// <returns>The supported check ID modes.</returns>
		public IEnumerable<BrimetoMultiTrackCheckIdMode> ListSupportedCheckIdModes () {
			// Returns the same sequence passed to the constructor, not a copy.
			return supportedCheckIdModes;
		}
	}
}
