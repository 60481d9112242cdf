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
        ExternalStorage,

        /// <summary>
        /// Other name of the internal storage, which keeps one file per scan.
        /// </summary>
        InternalStorageFilePerScan = InternalStorage
    }
}
