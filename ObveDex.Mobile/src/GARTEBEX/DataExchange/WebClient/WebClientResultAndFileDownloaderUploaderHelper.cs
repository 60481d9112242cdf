/*
 * Carries the outcome of web operations and watches long transfers for stalls. WebClientResult
 * records a value, a server error body, an exception and a cancel flag, and derives success and an
 * error text from them; DataWebClientResult adds the response content type and MD5.
 * FileDownloaderUploaderHelper is used in a set order: StartMonitoring first, then progress events
 * from the WebServiceBase client. After that comes DownloadUploadCompleted, Cancel or a stall
 * timeout, and each of these ends monitoring and sets the returned ManualResetEvent so a waiting
 * thread can resume.
 */
using System;
using System.Threading;
using System.Net;
using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Utilities;

namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// Adds the response content type and MD5 alongside the usual result fields; both default to
    /// empty strings.
    /// </summary>
    public class DataWebClientResult<T> : WebClientResult<T>
    {
        public readonly string ResponseContentType = string.Empty;
        public readonly string ResponseMD5 = string.Empty;

        public DataWebClientResult(T value, 
                                   ErrorInfo webError,
                                   Exception error, 
                                   bool canceled,
                                   bool invokesOnMainThread,
                                   string responseContentType,
                                   string fileMD5) :
            base(value, webError, error, canceled, invokesOnMainThread)
        {
            this.ResponseContentType = responseContentType;
            this.ResponseMD5 = fileMD5;
        }
    }

    /// <summary>
    /// Encapsulates the result of any async web manipulation (download, upload, login) 
    /// using GARTEBEX.DataExchange.WebClient.WebServiceBase derived models
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class WebClientResult<T>
    {
        public readonly T Result;
        public readonly ErrorInfo ErrorInfo;
        public readonly bool ResultEndedInWebError;
        public readonly bool ResultEndedInError;
        public readonly Exception ResultException;
        public readonly bool Canceled;
        public readonly bool InvokedOnMainThread;

        public WebClientResult(T value, 
                               ErrorInfo webError,
                               Exception error, 
                               bool canceled,
                               bool invokesOnMainThread)
        {
            this.Result = value;
            this.ErrorInfo = webError;
            // The error flags come from null checks, so passing a non-null ErrorInfo or exception
            // is what marks a failure.
            this.ResultEndedInWebError = webError != null;
            this.ResultEndedInError = error != null;
            this.ResultException = error;
            this.Canceled = canceled;
            this.InvokedOnMainThread = invokesOnMainThread;
        }

        public bool EndedInSuccess
        {
            get 
            { 
                // Success needs all three conditions; a null Result with no errors and no cancel
                // still counts as success, as in DeleteFile.
                return !this.ResultEndedInError && 
                       !this.ResultEndedInWebError && 
                       !this.Canceled;
            }
        }

        public string GetErrorMessage()
        {
            string ret = string.Empty;

            // Priority order is the exception message, then the server error id, then "User
            // Canceled"; the text is empty when the result succeeded.
            if (this.ResultEndedInError)
            {
                ret = this.ResultException.Message;
            }
            else if (this.ResultEndedInWebError)
            {
                ret = ErrorInfo.errorid;
            }
            else if (this.Canceled)
            {
                ret = "User Canceled";
            }

            return ret;
        }
    }

    public class FileDownloaderUploaderHelper<T>
    {
        /// <summary>
        /// Generally used with a manual reset event handle and is static to synronize events across threads.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="fileSize"></param>
        public FileDownloaderUploaderHelper(WebServiceBase client, long fileSize)
        {
            this.WebClient = client;
            this.FileSize = fileSize;
        }

        public WebServiceBase WebClient
        { 
            get; private set; 
        }
        
        public WebClientResult<T> Result
        { 
            get; private set; 
        }
        
        public long FileSize
        { 
            get; private set; 
        }

        /// <summary>
        /// Returned by StartMonitoring and set once monitoring ends, so a waiting thread wakes up.
        /// </summary>
        private System.Threading.ManualResetEvent _locker = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Time of the last timer re-arm in ticks, starting at construction.
        /// </summary>
        private long _currentTime = DateTime.Now.Ticks;
        /// <summary>
        /// 10,000,000 ticks of 100 ns is one second, so progress events re-arm the timer at most
        /// once a second.
        /// </summary>
        private const long EventFilterTime = 10000000;
        private System.Threading.Timer _stuckDownloadTimer;
        private bool _disposed = false;

        public System.Threading.ManualResetEvent StartMonitoring()
        {
            // Created disabled, so it only starts counting after the first progress event that
            // passes the filter; a transfer that never reports progress is not cancelled by it.
            _stuckDownloadTimer = new System.Threading.Timer(CheckForStuckTransfer, null, Timeout.Infinite, Timeout.Infinite);
            this.WebClient.DownloadProgressChanged += Client_DownloadProgressChanged;
            this.WebClient.UploadProgressChanged += Client_UploadProgressChanged;
            _locker.Reset();
            return _locker;
        }

        private void CheckForStuckTransfer(object state)
        {
            try
            {
                // don't use Cancel method because it will attempt to 
                // dispose after cancel.
                this.WebClient.CancelAsync();
            }
            catch (Exception ew)
            {
                Log.Error($"Error cancelling stuckfile.", ew);
            }
            finally
            {
                EndMonitoring();
            }
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Example: events 0.4 s and 0.9 s after the last re-arm are ignored and one at 1.2 s
            // re-arms. An event reporting exactly FileSize bytes always re-arms.
            if (_currentTime + EventFilterTime < DateTime.Now.Ticks ||
                e.BytesReceived == FileSize)
            {
                // Pushes the stall deadline to 120000 ms, two minutes from now; if no further
                // re-arm happens, CheckForStuckTransfer runs.
                _stuckDownloadTimer.Change(120000, 120000);
                _currentTime = DateTime.Now.Ticks;
            }
        }

        private void Client_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            if (_currentTime + EventFilterTime < DateTime.Now.Ticks ||
                e.BytesSent == FileSize)
            {
                _stuckDownloadTimer.Change(120000, 120000);
                _currentTime = DateTime.Now.Ticks;
            }
        }

        public void EndMonitoring()
        {
            // Stops and releases the timer first, so it cannot fire after the client reference is
            // dropped.
            if (_stuckDownloadTimer != null)
            {
                _stuckDownloadTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _stuckDownloadTimer.Dispose();
            }
            _stuckDownloadTimer = null;

            _disposed = true;
            this.WebClient.DownloadProgressChanged -= Client_DownloadProgressChanged;
            this.WebClient.UploadProgressChanged -= Client_UploadProgressChanged;
            // Clearing the client is what makes a later Cancel return early.
            this.WebClient = null;
            // Set last, after cleanup, so a waiter resumes only once the handlers are detached.
            this._locker.Set();
        }

        public void Cancel()
        {
            try
            {
                if (this.WebClient == null)
                {
                    return;
                }

                // Errors from cancelling or ending monitoring are swallowed by the empty catch.
                this.WebClient.CancelAsync();
                EndMonitoring();
            }
            catch (Exception)
            {
            }
        }

        public void DownloadUploadCompleted(WebClientResult<T> result)
        {
            // Stored before EndMonitoring sets the event, so a thread released by that event can
            // read Result.
            this.Result = result;
            EndMonitoring();
        }
    }
}
