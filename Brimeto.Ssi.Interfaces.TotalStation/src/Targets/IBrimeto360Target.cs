using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Evaluation method of target in 360 degree prism
    /// </summary>
    public enum Brimeto360CheckIdMode
    {
        /// <summary>
        /// The checked mode is search.
        /// </summary>
        Search,

        /// <summary>
        /// the checked mode is search and measure.
        /// </summary>
        SearchAndMeasure,

        /// <summary>
        /// Has most intense response
        /// </summary>
        Always,

        /// <summary>
        /// No id check, an id check, and an id check that waits for the target to be found again.
        /// </summary>
        DisableCheck,
        PerformCheck,
        PerformCheckAndWaitMigration
    }

    /// <summary>
    /// Target interface for a 360 degree prism with target ID.
    /// </summary>
    public interface IBrimeto360Target : IPrismIdTarget
    {
        /// <summary>
        /// Gets or sets how a prism checks the target ID of this type of target.
        /// </summary>
        /// <value>The checked mode.</value>
        Brimeto360CheckIdMode CheckIdMode { get; set; }

        /// <summary>
        /// Gets a list of supported modes of this device regarding the target ID check.
        /// </summary>
        /// <returns>List of checked modes supported.</returns>
        IEnumerable<Brimeto360CheckIdMode> ListSupportedCheckIdModes();
    }
}
