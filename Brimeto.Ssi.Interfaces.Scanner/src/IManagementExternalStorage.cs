namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Extends the IScanManager-interface to describe the behavior and control when scan management is handled by the external storage mode.
    /// </summary>
    public interface IManagementExternalStorage : IScanManagement
    {
        /// <summary>
        /// Gets or sets the folder path where to store the scan file after each scanning event if the <see cref="ScanManageType"/> is set to ExternalStorage.
        /// </summary>
        /// <value>String defining the folder path relative to controller's execution environment.</value>
        string ScanFileFolder { get; set; }
    }
}
