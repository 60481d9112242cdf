using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Evaluation method of target in MultiTrack prism
    /// </summary>
    public enum BrimetoMultiTrackCheckIdMode
    {
        /// <summary>
        /// Target will be locked ONLY ACTIVE from other MultiTrack prisms.
        /// </summary>
        Active,

        /// <summary>
        /// Target will be locked from other MultiTrack prisms and AccuTargets. 
        /// </summary>
        SemiActive
    }

    /// <summary>
    /// Target interface for a prism target with target ID.
    /// </summary>
    public interface IBrimetoMultiTrackTarget : IPrismIdTarget
    {
        /// <summary>
        /// Gets or sets how a prism checks the target ID of this type of target.
        /// </summary>
        /// <value>The checked mode.</value>
        BrimetoMultiTrackCheckIdMode CheckIdMode { get; set; }

        /// <summary>
        /// Gets a list of supported modes of this device regarding the target ID check.
        /// </summary>
        /// <returns>List of checked modes supported.</returns>
        IEnumerable<BrimetoMultiTrackCheckIdMode> ListSupportedCheckIdModes();
    }
}
