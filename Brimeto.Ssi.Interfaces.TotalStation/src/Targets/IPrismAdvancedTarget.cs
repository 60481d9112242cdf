using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
	/// <summary>
	/// Possible values for working modes for prisms
	/// </summary>
	public enum WorkingMode
    {
		/// <summary>
		/// Manual.
		/// </summary>
		Manual,

        /// <summary>
        /// Enables the so called searchlock mode. Known as PowerSearch
        /// </summary>
        Searchlock,

        /// <summary>
        /// Enables the so called autolock mode. Known as AutoTrack.
        /// </summary>
        Autolock,

        /// <summary>
        /// Fine lock without tracking, tracking without autolock, and no mode chosen yet.
        /// </summary>
        FineLock,
        Tracking,
        NotSpecified,

        /// <summary>
        /// Other names of the working modes above, as their callers write them.
        /// </summary>
        AutoLock = Autolock,
        Fine = FineLock,
        Searching = Autolock
    }

    /// <summary>
    /// Possible target states
    /// </summary>
    public enum TargetState
    {
        /// <summary>
        /// The target is locked.
        /// </summary>
        Locked,

        /// <summary>
        /// The target is not locked.
        /// </summary>
        Unlocked,

        /// <summary>
        /// A new target whose state is not known yet, an unknown state, and a lock that is kept while the
        /// target is out of sight.
        /// </summary>
        New,
        Unknown,
        LockedOutOfTarget,

        /// <summary>
        /// Other names of the locked state, as their callers write them.
        /// </summary>
        LockedOnTarget = Locked,
        LockingStable = Locked
    }

    /// <summary>
    /// Target interface for a prism target with advanced properties
    /// </summary>
    public interface IPrismAdvancedTarget : IPrismTarget
    {
        /// <summary>
        /// Gets or sets the mode for this target.
        /// </summary>
        WorkingMode WorkingMode { get; set; }

        /// <summary>
        /// Gets the current state of the target.
        /// </summary>
        TargetState State { get; }

        /// <summary>
        /// Gets a list of supported working modes for the instrument.
        /// </summary>
        /// <returns>List of working modes supported.</returns>
        IEnumerable<WorkingMode> ListSupportedWorkingModes();

        /// <summary>
        /// Probe for a supported working mode.
        /// </summary>
        /// <param name="workingMode">Working mode supported.</param>
        /// <returns>True if supported.</returns>
        bool IsSupported(WorkingMode workingMode);
	}
}
