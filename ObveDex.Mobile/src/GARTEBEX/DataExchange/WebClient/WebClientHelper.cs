/*
 * Event data for asynchronous string downloads and uploads and for transfer progress. The two
 * completion types extend AsyncCompletedEventArgs, which supplies the error, cancellation flag and
 * user token, and add a result. The two progress types stand alone and carry only byte counts.
 */
using System;
using System.ComponentModel;

namespace GARTEBEX.DataExchange.WebClient
{
    public class DownloadStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DownloadStringCompletedEventArgs(Exception error, bool cancelled, object userToken, string result) :
            base(error, cancelled, userToken)
        {
            Result = result;
        }

        /// <summary>
        /// The getter never calls RaiseExceptionIfNecessary, so Result can be read even when Error
        /// is set or the operation was cancelled.
        /// </summary>
        public string Result { get; protected set; }
    }

    public class UploadStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        public UploadStringCompletedEventArgs(Exception error, bool cancelled, object userToken, byte[] result) :
            base(error, cancelled, userToken)
        {
            Result = result;
        }

        /// <summary>
        /// The upload result is raw bytes, not a string, and is stored exactly as passed in.
        /// </summary>
        public byte[] Result { get; protected set; }
    }

    public class UploadProgressChangedEventArgs
    {
        public UploadProgressChangedEventArgs(long bytesSent, long totalBytesToSend)
        {
            // Counts are stored unchecked, so nothing keeps BytesSent at or below TotalBytesToSend
            // or above zero.
            BytesSent = bytesSent;
            TotalBytesToSend = totalBytesToSend;
        }

        public long BytesSent { get; protected set; }

        public long TotalBytesToSend { get; protected set; }
    }

    public class DownloadProgressChangedEventArgs
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create these arguments.
        /// </summary>
        internal DownloadProgressChangedEventArgs(Int64 bytesReceived, Int64 totalBytesToReceive)
        {
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public Int64 BytesReceived { get; protected set; }

        public Int64 TotalBytesToReceive { get; protected set; }
    }
}
