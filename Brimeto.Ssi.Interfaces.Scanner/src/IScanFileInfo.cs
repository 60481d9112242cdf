using System;
using System.IO;
using Brimeto.Ssi.Interfaces.Files;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Represents information about a scanned file.
    /// </summary>
    public interface IScanFileInfo : IFileInfo
    {
        /// <summary>
        /// Gets the scan ID which identifies this scan (ScanID).
        /// </summary>
        int ScanId { get; }

        /// <summary>
        /// Gets the scan UUID which identifies this scan equal to the file name (ScanUUID).
        /// </summary>
        Guid ScanUuid { get; }

        /// <summary>
        /// Gets the scan parameters which were used while performing the scan.
        /// </summary>
        IScanParameter ScanParameter { get; }

        /// <summary>
        /// Gets a stream of a JPEG preview image - if supported by the instrument.
        /// </summary>
        /// <returns>Preview image stream.</returns>
        Stream PreviewImage();

        /// <summary>
        /// Gets a stream of a JPEG thumbnail image - if supported by the instrument.
        /// </summary>
        /// <returns>Thumbnail stream.</returns>
        Stream Thumbnail();

        /// <summary>
        /// Indicates if the instrument was leveled while scanning.
        /// </summary>
        bool InstrumentLeveled { get; }
    }
}
