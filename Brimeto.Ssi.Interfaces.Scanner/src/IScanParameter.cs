using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Scanner.Points;
using Brimeto.Ssi.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Types;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Describes the parameters which define how a scan should be executed and what resolution the point data should be saved at.
    /// </summary>
    public interface IScanParameter
    {
        /// <summary>
        /// Gets or sets the scan resolution to be used while scanning and for the resolution property available in the scanned file.
        /// </summary>
        IScanResolution Resolution { get; set; }

        /// <summary>
        /// Gets or sets the scan file frame converting the values from the instrument coordinate frame while compressing the scan file.
        /// </summary>
        /// <value>The scan frame to use when scanning.</value>
        IFrame Frame { get; set; }

        /// <summary>
        /// Gets or sets the point data format while scanning. Communicated to a process of real-time (online) scanning.
        /// </summary>
        /// <value><see cref="PointFormatType"/> during scanning.</value>
        PointFormatType PointFormatType { get; set; }

        /// <summary>
        /// Gets or sets the scan file management handling raw scan data.
        /// </summary>
        /// <value>The data management when scanning.</value>
        IScanManagement Manager { get; set; }

        /// <summary>
        /// Creates a list of all available resolution types in <see cref="ResolutionType"/> enumeration.
        /// </summary>
        /// <returns>All <see cref="ResolutionType"/> options.</returns>
        IEnumerable<ResolutionType> ListAllScanResolutionTypes();

        /// <summary>
        /// Creates a scan manager in <see cref="ScanManageType"/> that defines how to handle raw scan data.
        /// </summary>
        /// <param name="manageType">The type to create.</param>
        /// <returns>The scan management object.</returns>
        IScanManagement CreateScanManager(ScanManageType manageType);

        /// <summary>
        /// Creates a list of supported scan management types in <see cref="ScanManageType"/> enumeration.
        /// </summary>
        /// <returns>All <see cref="ScanManageType"/> options.</returns>
        IEnumerable<ScanManageType> ListSupportedScanManageTypes();

        /// <summary>
        /// Creates a scan resolution object which defines the scanning properties at a specific <see cref="ResolutionType"/>.
        /// </summary>
        /// <param name="resolutionType">Type of scan resolution.</param>
        /// <returns>Scan resolution object for specific ResolutionType.</returns>
        IScanResolution CreateScanResolution(ResolutionType resolutionType);

        /// <summary>
        /// Creates a list of all available frame types in <see cref="FrameType"/> enumeration.
        /// </summary>
        /// <returns>All defined <see cref="FrameType"/> options</returns>
        IEnumerable<FrameType> ListAllFrameTypes();

        /// <summary>
        /// Creates a scan frame in <see cref="FrameType"/> which defines the scan frame for scanned files. A scan frame is the coordinate reference frame on the player side.
        /// </summary>
        /// <param name="scanFrameType">Frame type to be created.</param>
        /// <returns>A horizontal coordinate frame object.</returns>
        IFrame CreateScanFrame(FrameType scanFrameType);

        /// <summary>
        /// Creates a list of all available point data formats in <see cref="PointFormatType"/> enumeration.
        /// </summary>
        /// <returns>All <see cref="PointFormatType"/> options.</returns>
        IEnumerable<PointFormatType> ListAllPointFormatTypes();

        /// <summary>
        /// Starts an async scan estimation of the current scanning parameters.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <param name="state">An object containing state information for this request.</param>
        /// <returns>System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginEstimateScan(AsyncCallback callback, object state);
        
        /// <summary>
        /// Ends a pending async scan estimation.
        /// </summary>
        /// <param name="asyncResult">The reference to the pending asynchronous request to finish.</param>
        /// <returns>Estimation of scan properties.</returns>
        IScanEstimate EndEstimateScan(IAsyncResult asyncResult);
        
        /// <summary>
        /// Scan estimation based on the current scan properties.
        /// </summary>
        /// <returns>Estimation of scan properties.</returns>
        IScanEstimate EstimateScan();

        /// <summary>
        /// Save scan parameters to player.
        /// </summary>
        /// <remarks>No need to save to instrument before a scan because that is done implicitly.</remarks>
        /// <returns>True if success else false.</returns>
        bool SaveParameter();
    }
}
