using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the preset-based resolution, which is an extension of Spatial- and Angular- based resolution property.
    /// </summary>
    public interface IResolutionPreset : IScanResolution, IEquatable<IScanResolution>
    {
        /// <summary>
        /// Gets a list of supported preset types in <see cref="PresetType"/> enumeration.
        /// </summary>
        IEnumerable<PresetType> ListSupportedPresetTypes { get; }

        /// <summary>
        /// Gets or sets the preset type for the preset class resolution property set.
        /// </summary>
        PresetType PresetType { get; set; }

        /// <summary>
        /// Gets the un-modifiable list of supported sub levels for current preset level.
        /// </summary>
        /// <value>Indicator of resolution level.</value>
        IEnumerable<int> ListSupportedSubLevel { get; }

        /// <summary>
        /// Gets or sets the sub-level for the preset based resolution.
        /// </summary>
        /// <value>Value of preset resolution sub-level. May only use values available in <see cref="ListSupportedSubLevel"/>.</value>
        int SubLevel { get; set; }
    }
}
