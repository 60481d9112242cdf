namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Extends the IScanManager-interface to describe the control and behavior when scan management is handled by the internal storage mode.
    /// </summary>
    public interface IManagementInternalStorage : IScanManagement
    {
        /// <summary>
        /// Gets the next unique scan ID to the default scan file folder location.
        /// </summary>
        int NextScanId { get; }

        /// <summary>
        /// Gets or sets the scan file storage folder location on the instrument storage device. 
        /// </summary>
        /// <value>Scan file storage folder on the instrument.</value>
        string InstrumentFileFolder { get; set; }
    }
}
