using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Target interface for a prism target with target ID.
    /// </summary>
    public interface IPrismIdTarget : IPrismAdvancedTarget
    {
        /// <summary>
        /// Gets or sets the target ID
        /// </summary>
        /// <value>Target ID.</value>
        int TargetId { get; set; }

        /// <summary>
        /// Gets a list of supported target IDs.
        /// </summary>
        /// <returns>List of supported target IDs.</returns>
        IEnumerable<int> ListSupportedTargetIds();
    }
}
