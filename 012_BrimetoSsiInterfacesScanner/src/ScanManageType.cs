namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the scan manage types.
    /// </summary>
    public enum ScanManageType
    {
        /// <summary>
        /// Scan manage type defined as instrument internal storage.
        /// </summary>
        InternalStorage,

        /// <summary>
        /// Scan manage type defined as instrument external storage.
        /// </summary>
        ExternalStorage
    }
}
