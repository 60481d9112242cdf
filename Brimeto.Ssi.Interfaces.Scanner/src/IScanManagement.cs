namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Provides general scan manage configuration.
    /// </summary>
    public interface IScanManagement
    {
        /// <summary>
        /// Gets the manage type to be used when scanning for raw scan data handling.
        /// </summary>
        ScanManageType ScanManageType { get; }
    }
}
