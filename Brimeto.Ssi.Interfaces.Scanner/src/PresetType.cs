namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the available preset types available for angular preset or spatial preset resolutions.
    /// </summary>
    public enum PresetType
    {
        /// <summary>
        /// Coarse instrument resolution preset. Coarse has the lowest resolution of the four preset options.
        /// </summary>
        Coarse,

        /// <summary>
        /// Standard instrument resolution preset. Standard has a lower resolution than Fine, but a higher resolution than Coarse.
        /// </summary>
        Standard,

        /// <summary>
        /// Fine instrument resolution preset. Fine has a higher resolution than Standard but lower than Super Fine.
        /// </summary>
        Fine,

        /// <summary>
        /// Super Fine instrument resolution preset. Super Fine has the highest resolution of the four preset options.
        /// </summary>
        SuperFine
    }
}
