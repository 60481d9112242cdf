namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Describes the options for downloading raw scan data after scanning.
    /// </summary>
    public interface IDownloadOption
    {
        /// <summary>
        /// Gets or sets a value indicating whether to download raw scan data after scanning or not.
        /// </summary>
        bool AutoDownloadFile { get; set; }

        /// <summary>
        /// Gets or sets the folder location of where to store the downloaded raw scan data.
        /// </summary>
        /// <value>String defining the folder path.</value>
        string DownloadFileFolder { get; set; }
    }
}
