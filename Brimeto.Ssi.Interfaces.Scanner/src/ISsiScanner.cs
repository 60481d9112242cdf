using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Encapsulates the Brimeto Scanning Interface.
    /// </summary>
    public interface ISsiScanner : ISsiInterface
    {
        /// <summary>
        /// Raised at certain intervals during scanning with new scan data to be presented.
        /// </summary>
        event EventHandler<ScanDataEventArgs> ScanData;

        /// <summary>
        /// Raised at certain intervals during scanning with new estimates of scan progress.
        /// </summary>
        event EventHandler<ScanProgressEventArgs> ScanProgress;

        /// <summary>
        /// Raised when the scan state changes.
        /// </summary>
        event EventHandler<ScanStateChangeEventArgs> ScanStateChanged;

        /// <summary>
        /// Raised when the scan file is ready.
        /// </summary>
        event EventHandler<ScanFileEventArgs> ScanFile;

        /// <summary>
        /// Gets the current scanning status.
        /// </summary>
        ScanState ScanningState { get; }

        /// <summary>
        /// Starts scanning.
        /// </summary>
        /// <param name="scanParameter">Parameters to be used during scanning.</param>
        void StartScan(IScanParameter scanParameter);

        /// <summary>
        /// Starts an asynchronous scan from a scan parameter.
        /// </summary>
        /// <param name="scanParameter">Parameters to be used during scanning.</param>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <param name="state">An object containing state information for this request.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginStartScan(IScanParameter scanParameter, AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous scan from a scan parameter.
        /// </summary>
        /// <param name="scanParameter">Parameters to be used during scanning.</param>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginStartScan(IScanParameter scanParameter, AsyncCallback callback);

        /// <summary>
        /// Ends a pending asynchronous scan start.
        /// </summary>
        /// <param name="asyncResult">The reference to the pending asynchronous request to finish.</param>
        void EndStartScan(IAsyncResult asyncResult);

        /// <summary>
        /// Stops the scan.
        /// </summary>
        void StopScan();

        /// <summary>
        /// Starts an asynchronous stopping scan.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <param name="state">An object containing state information for this request.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginStopScan(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous stopping scan.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginStopScan(AsyncCallback callback);

        /// <summary>
        /// Ends a pending asynchronous scan stop.
        /// </summary>
        /// <param name="asyncResult">The reference to the pending asynchronous request to finish.</param>
        void EndStopScan(IAsyncResult asyncResult);

        /// <summary>
        /// Suspends the scan in order to resume it at a later time.
        /// </summary>
        void SuspendScan();

        /// <summary>
        /// Starts an asynchronous suspending scan.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <param name="state">An object containing state information for this request.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginSuspendScan(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous suspending scan.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginSuspendScan(AsyncCallback callback);

        /// <summary>
        /// Ends a pending asynchronous scan suspension.
        /// </summary>
        /// <param name="asyncResult">The reference to the pending asynchronous request to finish.</param>
        void EndSuspendScan(IAsyncResult asyncResult);

        /// <summary>
        /// Resumes the scan.
        /// </summary>
        void ResumeScan();

        /// <summary>
        /// Starts an asynchronous resuming scan.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <param name="state">An object containing state information for this request.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginResumeScan(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous resuming scan.
        /// </summary>
        /// <param name="callback">The AsyncCallback delegate.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        IAsyncResult BeginResumeScan(AsyncCallback callback);

        /// <summary>
        /// Ends a pending asynchronous scan resumption.
        /// </summary>
        /// <param name="asyncResult">The reference to the pending asynchronous request to finish.</param>
        void EndResumeScan(IAsyncResult asyncResult);

        /// <summary>
        /// Creates a new IScanParameter object and fills it in with your instrument's current settings.
        /// </summary>
        /// <returns>Fresh object that contains the current scan parameters.</returns>
        IScanParameter CreateScanParameter();
    }
}
