/*
 * Wraps HttpWebRequest to fetch bytes, JSON or a file from a URL, and to post JSON or a multipart
 * file upload. Each operation has a synchronous form that returns a WebClientResult, and an
 * asynchronous form that runs the same worker on a new Thread and hands the result to a callback.
 * Every public entry point first calls TidyUp, then stores the URL, timeout and callback-thread
 * choice in instance fields, then calls a Worker method, so one instance carries the state of one
 * operation at a time. The workers build requests through CreateRequest and read responses through
 * DownloadBytes or their own loop. They turn WebException bodies into ErrorInfo via
 * ReadExceptionStream and finish with DoCallback, while ShouldFireEvent throttles progress events
 * and CancelAsync sets the shared _canceled flag that the read loops check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Utilities;
using System.Linq;
using System.Collections.Specialized;
using MimeTypes;

namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// Per-operation state lives in instance fields rather than locals. Starting a second call on
    /// the same instance while a worker thread is still running resets and overwrites the first
    /// call's URL, error and cancel flag.
    /// </summary>
    public class WebServiceBase
    {
        #region Member Variables and Constructor 

        /// <summary>
        /// Guards the ServicePointManager setup in the constructor; that setup runs whenever this
        /// flag is false.
        /// </summary>
        private static bool IsInitialized = false;
        protected Thread _worker;
        /// <summary>
        /// Set by CancelAsync and cleared by TidyUp and by each public entry point. The read and
        /// write loops test it before every chunk, so cancellation takes effect at the next buffer
        /// boundary rather than in the middle of a read.
        /// </summary>
        protected bool _canceled;
        protected string _urlString;
        private string _method;
        private string _filePath;
        private object _userToken;
        /// <summary>
        /// Holds a non-web failure, or a WebException whose body could not be turned into
        /// ErrorInfo, for the current operation. Workers test it after DownloadBytes, so TidyUp
        /// must clear it before each call or an old error would mark a new call as failed.
        /// </summary>
        protected Exception _error;

        protected object _sendObject;
        protected string _sendString;
        protected byte[] _response;
        /// <summary>
        /// Copied into each result, and read by DoCallback to choose between queuing the callback
        /// through MainThreadInvoker and calling it directly on the worker thread.
        /// </summary>
        protected bool _invokeCallbackOnMainThread = false;

        protected static string _authenticationCookie = null;
        protected static string _systemInfo = null;

        protected const uint CertEXPIRED = 0x800B0101;
        protected const uint CertVALIDITYPERIODNESTING = 0x800B0102;
        protected const uint CertROLE = 0x800B0103;
        protected const uint CertPATHLENCONST = 0x800B0104;
        protected const uint CertCRITICAL = 0x800B0105;
        protected const uint CertPURPOSE = 0x800B0106;
        protected const uint CertISSUERCHAINING = 0x800B0107;
        protected const uint CertMALFORMED = 0x800B0108;
        protected const uint CertUNTRUSTEDROOT = 0x800B0109;
        protected const uint CertCHAINING = 0x800B010A;
        protected const uint CertREVOKED = 0x800B010C;
        protected const uint CertUNTRUSTEDTESTROOT = 0x800B010D;
        protected const uint CertREVOCATION_FAILURE = 0x800B010E;
        protected const uint CertCN_NO_MATCH = 0x800B010F;
        protected const uint CertWRONG_USAGE = 0x800B0110;
        protected const uint CertUNTRUSTEDCA = 0x800B0112;
        /// <summary>
        /// Accumulates the text of an error response in ReadExceptionStream. ReadJsonString and
        /// TidyUp replace it with a fresh builder so one call's error body is not appended to the
        /// next.
        /// </summary>
        protected StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// Headers added by callers through RequestHeaders; CreateRequest copies them onto every
        /// request this instance builds.
        /// </summary>
        WebHeaderCollection _extraRequestHeaders = new WebHeaderCollection();
        /// <summary>
        /// Created by each worker. ShouldFireEvent reports true only once this timer has been
        /// started and more than a second has passed, and it tolerates the field being null between
        /// operations.
        /// </summary>
        Stopwatch _eventTimer;
        /// <summary>
        /// Zero means no timeout is applied, so the request keeps its platform default; a positive
        /// value becomes HttpWebRequest.Timeout in milliseconds. It is replaced only when a call
        /// passes a non-null timeout, so a value set by one call carries over to later calls that
        /// pass null.
        /// </summary>
        protected TimeSpan _timeout = TimeSpan.FromMilliseconds(0);

        /// <summary>
        /// Chunk size in bytes for each Read in DownloadBytes. The next field is the chunk size in
        /// characters for ReadExceptionStream.
        /// </summary>
        protected int _bufferLength = 8096;
        protected int _charBufferLength = 4048;
        protected WebHeaderCollection _headers = new WebHeaderCollection();
        /// <summary>
        /// Initializes the Web API Queryer.
        /// </summary>
        public WebServiceBase()
        {
            // ServicePointManager settings are static and apply to every request in the process,
            // not only to those made by this class.
            if (!IsInitialized)
            {
                // With this callback installed, a TLS connection succeeds only if the platform
                // reports no SSL policy error, because HandleProblem returns false for every
                // problem.
                ServicePointManager.ServerCertificateValidationCallback = new CertificateValidationPolicy().CheckValidationResult;
                // Requests with a body send it at once, instead of first sending an Expect:
                // 100-continue header and waiting for the server's interim reply.
                ServicePointManager.Expect100Continue = false;
            }
        }
        /// <summary>
        /// Supplies the certificate validation callback that the constructor registers
        /// process-wide.
        /// </summary>
        private class CertificateValidationPolicy
        {
            public CertificateValidationPolicy()
            { }

            /// <summary>
            /// A problem value of None means the platform found no certificate issue. Any other
            /// value is passed to HandleProblem to decide the outcome.
            /// </summary>
            public bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors problem)
            {
                bool Result = problem == System.Net.Security.SslPolicyErrors.None;

                if (!Result)
                {
                    Result = HandleProblem(sender, cert, chain, problem);
                }

                return Result;
            }

            protected bool HandleProblem(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors problem)
            {
                // Every problem is rejected, whether a name mismatch, chain errors or no
                // certificate, so the request fails with a WebException carrying no response.
                bool Result = false;

                return Result;
            }
        }
        /// <summary>
        /// Hook that CreateRequest calls on every request, before the extra headers are copied.
        /// Subclasses override it to attach session credentials; the base version adds nothing.
        /// </summary>
        protected virtual void AddSessionAuthorization(WebRequest request)
        {

        }

        /// <summary>
        /// Builds the request that every worker uses: it follows redirects, turns keep-alive off
        /// (the upload workers turn it back on), and applies Credentials and a positive _timeout.
        /// It then lets the hook and the extra headers decorate the request. It reads _urlString,
        /// so the caller must have set that field first.
        /// </summary>
        protected HttpWebRequest CreateRequest()
        {
            // The cast holds for http and https URLs; another scheme produces a different
            // WebRequest type and the cast throws InvalidCastException.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_urlString);
            request.AllowAutoRedirect = true;
            request.KeepAlive = false;
            if (Credentials != null)
            {
                request.Credentials = Credentials;
            }
            if (_timeout.TotalMilliseconds > 0)
            {
                // Example: a 30 second TimeSpan gives 30000. With the default zero TimeSpan this
                // branch is skipped and the platform default timeout stays.
                request.Timeout = (int)_timeout.TotalMilliseconds;
            }

            // Runs before the extra headers are copied. A header set here and one in
            // RequestHeaders with the same name both go through WebHeaderCollection, where Add
            // appends a value rather than replacing it.
            AddSessionAuthorization(request);

            SetProxy(request);


            // Adding a restricted header such as Content-Type or Host this way makes Headers.Add
            // throw ArgumentException, and that exception comes out of CreateRequest.
            foreach (string key in _extraRequestHeaders.AllKeys)
            {
                request.Headers.Add(key, _extraRequestHeaders[key]);
            }


            return request;
        }

        /// <summary>
        /// Extra headers sent with requests.
        /// </summary>
        public WebHeaderCollection RequestHeaders
        {
            // Returns the collection itself, so callers change it in place rather than setting it
            // per call.
            get { return _extraRequestHeaders; }
        }

        /// <summary>
        /// Raised on whichever thread runs the worker, with the bytes received so far and the
        /// response's ContentLength, which HttpWebResponse reports as -1 when the server sends
        /// none.
        /// </summary>
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        /// <summary>
        /// Raised during the upload copy loop, with the bytes written so far and file.Size as the
        /// total.
        /// </summary>
        public event UploadProgressChangedEventHandler UploadProgressChanged;

        #endregion

        #region Properties 

        /// <summary>
        /// When null, CreateRequest leaves request.Credentials untouched.
        /// </summary>
        public NetworkCredential Credentials
        {
            get;
            set;
        }

        #endregion
        protected void SetProxy(HttpWebRequest request)
        {
        }

        /// <summary>
        /// Streams the response body straight to filePath on the calling thread. The returned
        /// result is built with default(T) as its data and carries the errors, cancel state,
        /// content type and Content-MD5.
        /// </summary>
        public WebClientResult<T> DownloadFile<T>(string url, string filePath, TimeSpan? timeout)
        {
            TidyUp();

            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _filePath = filePath;
            _urlString = url;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            // A null callback makes DoCallback return at once; the result is returned directly
            // instead.
            return WorkerDownloadFile<T>(null);
        }

        /// <summary>
        /// Returns as soon as the thread starts; the result reaches the caller only through the
        /// callback.
        /// </summary>
        public void DownloadFileAsync<T>(string url, string filePath, Action<WebClientResult<T>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            TidyUp();

            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _filePath = filePath;
            _urlString = url;
            _invokeCallbackOnMainThread = callbackOnMainThread;
            _canceled = false;
            // The lambda captures only the callback. _urlString, _filePath and _timeout are read
            // later by the thread, so another call on this instance before CreateRequest runs
            // would change them.
            _worker = new Thread(() =>
            {
                WorkerDownloadFile<T>(callback);
            });
            _worker.Start();
        }

        /// <summary>
        /// Synchronously Downloads bytes from Web API.
        /// </summary>
        /// <param name="queryPath">address to query</param>
        public WebClientResult<byte[]> DownloadData(string queryPath, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            // The result carries the raw body, or an empty array when the call is canceled or the
            // request fails.
            return WorkerDownloadData(null);
        }

        /// <summary>
        /// Asynchronously Downloads bytes from Web API.
        /// </summary>
        /// <param name="queryPath">address to query</param>
        /// <param name="callback">Triggered when download is done</param>
        /// <param name="callbackOnMainThread">if true callback will happen on main thread</param>
        public void DownloadDataAsync(string queryPath, Action<WebClientResult<byte[]>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = callbackOnMainThread;
            _canceled = false;
            _worker = new Thread(() =>
            {
                WorkerDownloadData(callback);
            });
            _worker.Start();

        }

        /// <summary>
        /// Synchronously Downloads Json from Web API. 
        /// </summary>
        /// <typeparam name="T">Type of data to download as.</typeparam>
        /// <param name="queryPath">address to query</param>
        public WebClientResult<T> DownloadJson<T>(string queryPath, TimeSpan? timeout = null)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            // Parsing happens in ReadJsonString; an HTTP error body comes back as ErrorInfo in the
            // result and is not thrown.
            return WorkerDownloadJson<T>(null);
        }

        /// <summary>
        /// Asynchronously Downloads Json from Web API. 
        /// </summary>
        /// <typeparam name="T">Type of data to download as.</typeparam>
        /// <param name="queryPath">address to query</param>
        /// <param name="callback">Triggered when download is done</param>
        /// <param name="callbackOnMainThread">Triggers callback on main thread of platform.</param>
        public void DownloadJsonAsync<T>(string queryPath, Action<WebClientResult<T>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = callbackOnMainThread;
            _canceled = false;
            _worker = new Thread(() =>
            {
                WorkerDownloadJson<T>(callback);
            });
            _worker.Start();

        }

        /// <summary>
        /// Synchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public WebClientResult<UploadSuccess> UploadFile(string queryPath, SyncFileInfo file, NameValueCollection arguments, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            // A null fileKeyName makes WorkerUploadFile name the file part "filename", and a null
            // stream makes it open file.FullPath itself.
            return WorkerUploadFile(file, arguments, null, null, null);
        }


        /// <summary>
        /// Synchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="timeout"></param>
        /// <param name="stream">stream to read the file from instead of its path</param>
        /// <returns></returns>
        public WebClientResult<UploadSuccess> UploadFile(string queryPath, SyncFileInfo file, NameValueCollection arguments, TimeSpan? timeout, Stream stream)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            // The caller's stream is read from its current position to its end and is not disposed
            // here.
            return WorkerUploadFile(file, arguments, null, null, stream);
        }

        /// <summary>
        /// Synchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="fileKeyName">form field name for the file</param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public WebClientResult<UploadSuccess> UploadFile(string queryPath, SyncFileInfo file, NameValueCollection arguments, string fileKeyName, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            return WorkerUploadFile(file, arguments, fileKeyName, null, null);
        }

        /// <summary>
        /// Synchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="fileKeyName">form field name for the file</param>
        /// <param name="timeout"></param>
        /// <param name="stream">stream to read the file from instead of its path</param>
        /// <returns></returns>
        public WebClientResult<UploadSuccess> UploadFile(string queryPath, SyncFileInfo file, NameValueCollection arguments, string fileKeyName, TimeSpan? timeout, Stream stream)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            return WorkerUploadFile(file, arguments, fileKeyName, null, stream);
        }

        /// <summary>
        /// Asynchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="callback">Triggered when upload is done</param>
        /// <param name="callbackOnMainThread">Triggers callback on main thread of platform.</param>
        /// <param name="timeout"></param>
        public void UploadFileAsync(string queryPath, SyncFileInfo file, NameValueCollection arguments, Action<WebClientResult<UploadSuccess>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            // With seven arguments this resolves to the overload taking fileKeyName, which in turn
            // forwards a null stream. The file part is therefore named "filename" and the file is
            // opened from its path.
            UploadFileAsync(queryPath, file, arguments, null, callback, callbackOnMainThread, timeout);
        }

        /// <summary>
        /// Asynchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="callback">Triggered when upload is done</param>
        /// <param name="callbackOnMainThread">Triggers callback on main thread of platform.</param>
        /// <param name="timeout"></param>
        /// <param name="stream">stream to read the file from instead of its path</param>
        public void UploadFileAsync(string queryPath, SyncFileInfo file, NameValueCollection arguments, Action<WebClientResult<UploadSuccess>> callback, bool callbackOnMainThread, TimeSpan? timeout, Stream stream)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = callbackOnMainThread;
            _canceled = false;
            _worker = new Thread(() =>
            {
                WorkerUploadFile(file, arguments, null, callback, stream);
            });
            _worker.Start();
        }

        /// <summary>
        /// Asynchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="fileKeyName">form field name for the file</param>
        /// <param name="callback">Triggered when upload is done</param>
        /// <param name="callbackOnMainThread">Triggers callback on main thread of platform.</param>
        /// <param name="timeout"></param>
        public void UploadFileAsync(string queryPath, SyncFileInfo file, NameValueCollection arguments, string fileKeyName, Action<WebClientResult<UploadSuccess>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            UploadFileAsync(queryPath, file, arguments, fileKeyName, callback, callbackOnMainThread, timeout, null);
        }

        /// <summary>
        /// Asynchronously uploads a file as a multipart form post.
        /// </summary>
        /// <param name="queryPath">address to post to</param>
        /// <param name="file">file to upload</param>
        /// <param name="arguments">form fields sent with the file</param>
        /// <param name="fileKeyName">form field name for the file</param>
        /// <param name="callback">Triggered when upload is done</param>
        /// <param name="callbackOnMainThread">Triggers callback on main thread of platform.</param>
        /// <param name="timeout"></param>
        /// <param name="stream">stream to read the file from instead of its path</param>
        public void UploadFileAsync(string queryPath, SyncFileInfo file, NameValueCollection arguments, string fileKeyName, Action<WebClientResult<UploadSuccess>> callback, bool callbackOnMainThread, TimeSpan? timeout, Stream stream)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = callbackOnMainThread;
            _canceled = false;
            _worker = new Thread(() =>
            {
                WorkerUploadFile(file, arguments, fileKeyName, callback, stream);
            });
            _worker.Start();
        }

        /// <summary>
        /// Syncronously Uploads Json to API. Result is uploaded data in data. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="json"></param>
        public WebClientResult<UploadJsonResult<T>> UploadJson<T, V>(string queryPath, V json, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = false;
            _canceled = false;
            return WorkerUploadJson<T, V>(json, null);
        }

        /// <summary>
        /// Asynchronously Uploads Json to to API.  Result is uploaded data in data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="json"></param>
        /// <param name="callback"></param>
        public void UploadJsonAsync<T, V>(string queryPath, V json, Action<WebClientResult<UploadJsonResult<T>>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            TidyUp();
            if (timeout != null)
                _timeout = (TimeSpan)timeout;

            _urlString = queryPath;
            _invokeCallbackOnMainThread = callbackOnMainThread;
            _canceled = false;
            _worker = new Thread(() =>
            {
                WorkerUploadJson<T, V>(json, callback);
            });
            _worker.Start();
        }

        /// <summary>
        /// Serializes json to UTF-8, posts it with a fixed Content-Length, then reads the response
        /// through DownloadBytes. On success the result holds the posted JSON text in RawrJson and
        /// that same text deserialized as T, matching the summary that the result is the uploaded
        /// data.
        /// </summary>
        protected WebClientResult<UploadJsonResult<T>> WorkerUploadJson<T, V>(V json, Action<WebClientResult<UploadJsonResult<T>>> callback)
        {
            ErrorInfo webError = null;
            string contentType = string.Empty;
            string contentMD5 = string.Empty;
            UploadJsonResult<T> result = new UploadJsonResult<T>();

            // CreateRequest runs outside the try, so a failure while building the request, such as
            // a malformed URL or a restricted extra header, leaves this method as an exception
            // instead of becoming _error.
            HttpWebRequest request = CreateRequest();
            request.Method = "POST";
            request.KeepAlive = true;
            request.ContentType = "application/json";
            Log.WebVerbose(string.Format("Address: {0}", request.Address.ToString()));

            // When the call is already canceled nothing is sent, and the result carries an empty
            // UploadJsonResult with the canceled flag set.
            if (!_canceled)
            {
                _eventTimer = new Stopwatch();
                try
                {
                    var postString = JsonConvert.SerializeObject(json);
                    byte[] data = Encoding.UTF8.GetBytes(postString);

                    // ContentLength must be set before GetRequestStream and counts bytes, not
                    // characters. For {"a":"é"} the string has 9 characters but 10 bytes, because
                    // é takes two bytes in UTF-8.
                    request.ContentLength = data.Length;

                    // Disposing the request stream completes the body; the response is read
                    // afterwards in DownloadBytes.
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }

                    byte[] responseBytes = DownloadBytes(request, out webError, out contentType, out contentMD5);
                    // _error is tested as well as webError, because DownloadBytes records non-web
                    // exceptions in that field instead of returning them.
                    if ((webError == null) && (_error == null) && (!_canceled))
                    {
                        result.RawrJson = postString;

                        try
                        {
                            result.Result = JsonConvert.DeserializeObject<T>(postString);
                        }
                        catch (JsonSerializationException jse)
                        {
                            // JSON that cannot map to T is only logged. Result stays at its
                            // default while RawrJson is still filled, and no error reaches the
                            // result.
                            Log.Error(jse.Message, jse);
                        }
                    }
                }
                catch (WebException webException)
                {
                    // Status codes the platform treats as errors arrive here. The error body
                    // becomes webError, or _error is set if the body cannot be read.
                    webError = ReadExceptionStream(webException);
                }
                catch (Exception e)
                {
                    _error = e;
                }

                if (_error != null)
                {
                    Log.Error(_error.Message, _error);
                }
            }

            // Built on every path through the method, including cancellation and failure, so a
            // supplied callback receives a result in each case.
            var res = new WebClientResult<UploadJsonResult<T>>(result, webError, _error, _canceled, _invokeCallbackOnMainThread);

            DoCallback(callback, res);
            return res;
        }

        /// <summary>
        /// Writes a multipart/form-data body by hand: one part per argument, then a part holding
        /// the file bytes, then the closing delimiter. It mirrors the text parts into builder for a
        /// verbose log. After the body is closed it reads the response with DownloadBytes and
        /// parses it as UploadSuccess.
        /// </summary>
        protected WebClientResult<UploadSuccess> WorkerUploadFile(SyncFileInfo file, NameValueCollection arguments, string fileNameKey, Action<WebClientResult<UploadSuccess>> callback, Stream stream)
        {
            UploadSuccess success = null;
            ErrorInfo webError = null;
            _eventTimer = new Stopwatch();
            StringBuilder builder = new StringBuilder();
            Log.WebVerbose(string.Format("Request string: {0}", _urlString));

            if (string.IsNullOrEmpty(fileNameKey))
                fileNameKey = "filename";

            //wrap up as a multi part post
            try
            {
                // The boundary is a fixed prefix plus the current tick count in hexadecimal, so it
                // differs between calls. It must not occur inside any field value or file content,
                // or the server would split the body at that point.
                string boundary = "----NtjvboUnDriES" + System.DateTime.Now.Ticks.ToString("x");

                // Each field part starts with CRLF before its delimiter, so the body opens with an
                // empty preamble line. Example: key "id" and value "7" produce CRLF, --boundary,
                // CRLF, Content-Disposition: form-data; name="id", CRLF CRLF, then 7.
                string FORMDATAFORMAT = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";

                HttpWebRequest request = CreateRequest();
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Method = "POST";
                request.KeepAlive = true;
                // With write buffering on, the body is kept in memory and sent once it is
                // complete, so no Content-Length is set here.
                request.AllowWriteStreamBuffering = true;

                Stream rs = request.GetRequestStream();

                //write 'meta'
                foreach (string key in arguments.Keys)
                {
                    // A null arguments collection throws before any part is written, and the
                    // exception ends up in _error through the catch below.
                    string formitem = string.Format(FORMDATAFORMAT, key, arguments[key]);
                    byte[] formitembytes = Encoding.UTF8.GetBytes(formitem);
                    rs.Write(formitembytes, 0, formitembytes.Length);
                    builder.Append(formitem);
                }

                string headerTemplate = "\r\n--" + boundary + "\r\n" +
                    "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" +
                    "Content-Type: {2}\r\n\r\n";

                //write the file header
                string headerFile = string.Format(headerTemplate, fileNameKey, file.FileName, MimeTypeMap.GetMimeType(file.GetExtension()));
                // The file part's Content-Type comes from MimeTypeMap for the file's extension;
                // file.FileName is placed inside the quotes exactly as given.
                byte[] headerbytes = Encoding.UTF8.GetBytes(headerFile);
                rs.Write(headerbytes, 0, headerbytes.Length);
                builder.Append(headerFile);

                //write the file
                int total = 0;
                // Copies in 4096-byte chunks: a 10000-byte file goes out as 4096, 4096 and 1808
                // bytes, and total ends at 10000.
                byte[] fileBuffer = new byte[4096];
                int read;

                _eventTimer.Start();
                Stream fileStream = null;

                // A stream passed in by the caller is left open; only a FileStream opened here is
                // disposed after the loop.
                if (stream == null)
                {
                    fileStream = new FileStream(file.FullPath, FileMode.Open, FileAccess.Read);
                    stream = fileStream;
                }

                // Cancellation stops the copy at a chunk boundary, but the trailer is still
                // written. DownloadBytes then returns without asking for a response.
                while (!_canceled && (read = stream.Read(fileBuffer, 0, fileBuffer.Length)) > 0)
                {
                    rs.Write(fileBuffer, 0, read);
                    total += read;
                    if (ShouldFireEvent())
                    {
                        if (UploadProgressChanged != null)
                            UploadProgressChanged(this, new UploadProgressChangedEventArgs(total, file.Size));
                    }
                }
                if (fileStream != null)
                    fileStream.Dispose();

                // The log records a byte count in place of the file content.
                builder.Append(string.Format("-----FILE: Wrote {0}bytes of file {1} to stream.----", total, file.FileName));

                //write the footer
                byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                // The closing delimiter carries two trailing dashes, which marks the end of the
                // multipart body.
                rs.Write(trailer, 0, trailer.Length);
                builder.Append("\r\n--" + boundary + "--\r\n");

                Log.WebVerbose(builder.ToString());
                // The request stream has to be closed before DownloadBytes calls GetResponse.
                rs.Close();

                string contentType, contentMD5;
                byte[] responseBytes = DownloadBytes(request, out webError, out contentType, out contentMD5);
                if ((webError == null) && (_error == null) && (!_canceled))
                {
                    string jsonRes = Encoding.UTF8.GetString(responseBytes, 0, responseBytes.Length);
                    try
                    {
                        // A response that does not parse as UploadSuccess still yields a result,
                        // with the raw text kept in JsonStringRaw.
                        success = JsonConvert.DeserializeObject<UploadSuccess>(jsonRes);
                    }
                    catch
                    {
                        success = new UploadSuccess() { JsonStringRaw = jsonRes };
                    }
                }
            }
            catch (Exception e)
            {
                // Failures while building the body, opening or reading the file, or reading the
                // response all land here, including a file missing at file.FullPath.
                Log.Error(e.Message, e);
                _error = e;
            }
            _eventTimer.Stop();
            // Nulling the timer makes ShouldFireEvent return false until the next worker creates a
            // new one.
            _eventTimer = null;

            WebClientResult<UploadSuccess> res = new WebClientResult<UploadSuccess>(success, webError, _error, _canceled, _invokeCallbackOnMainThread);
            DoCallback(callback, res);

            return res;
        }

        /// <summary>
        /// Unlike the upload and file workers, this one calls TidyUp after dispatching the
        /// callback. Clearing _worker there is what lets a waiting CancelAsync see the thread
        /// finish.
        /// </summary>
        protected WebClientResult<T> WorkerDownloadJson<T>(Action<WebClientResult<T>> callback)
        {
            WebClientResult<T> result = null;
            if (!_canceled)
            {
                Log.WebVerbose(string.Format("Request string: {0}", _urlString));
                HttpWebRequest request = CreateRequest();
                result = ReadJsonString<T>(request);
            }
            else
            {
                // A canceled call never sends the request and returns default(T) with the canceled
                // flag set.
                result = new WebClientResult<T>(default(T), null, null, _canceled, _invokeCallbackOnMainThread);
            }

            DoCallback(callback, result);

            TidyUp();

            return result;
        }


        /// <summary>
        /// Returns the body bytes together with the response's content type and Content-MD5 header.
        /// On cancel or error the bytes are an empty array, and the strings stay empty unless the
        /// failure happened after the headers were read.
        /// </summary>
        protected WebClientResult<byte[]> WorkerDownloadData(Action<WebClientResult<byte[]>> callback)
        {
            WebClientResult<byte[]> result = null;
            ErrorInfo webError = null;
            string contentType = string.Empty;
            string contentMD5 = string.Empty;
            byte[] bytes = new byte[0];

            if (!_canceled)
            {

                HttpWebRequest request = CreateRequest();
                bytes = DownloadBytes(request, out webError, out contentType, out contentMD5);
            }

            result = new DataWebClientResult<byte[]>(bytes, webError, _error, _canceled, _invokeCallbackOnMainThread, contentType, contentMD5);
            DoCallback(callback, result);
            TidyUp();

            return result;
        }
        /// <summary>
        /// Sends the request and reads the whole body into memory in _bufferLength chunks,
        /// reporting progress when ShouldFireEvent allows. Web errors come back through webError
        /// and other exceptions are stored in _error; in both cases the returned array is empty, so
        /// callers check both before using the bytes.
        /// </summary>
        protected byte[] DownloadBytes(HttpWebRequest request, out ErrorInfo webError, out string contentType, out string contentMD5)
        {
            byte[] responseBytes = new byte[0];
            webError = null;
            contentType = string.Empty;
            contentMD5 = string.Empty;

            Log.WebVerbose(string.Format("Address: {0}", request.Address.ToString()));

            // Checked before GetResponse, so a canceled operation makes no network call.
            if (_canceled)
                return responseBytes;

            _eventTimer = new Stopwatch();

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    long length = response.ContentLength;
                    contentType = response.ContentType;

                    // When the response has no Content-MD5 header, contentMD5 stays empty.
                    if (response.Headers.AllKeys.Contains("Content-MD5"))
                    {
                        contentMD5 = response.Headers["Content-MD5"];
                    }

                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            int bytesRead;
                            long soFar = 0;
                            byte[] byteBuffer = new byte[_bufferLength];

                            // If canceled, the loop exits early and the bytes read so far are
                            // still returned, so callers also check _canceled.
                            while (!_canceled && (bytesRead = responseStream.Read(byteBuffer, 0, _bufferLength)) > 0)
                            {
                                soFar += bytesRead;
                                memoryStream.Write(byteBuffer, 0, bytesRead);

                                // length is -1 when the server sends no Content-Length, and that
                                // value is passed on to the event as the total.
                                if (ShouldFireEvent() && DownloadProgressChanged != null)
                                    DownloadProgressChanged(this, new DownloadProgressChangedEventArgs(soFar, length));
                            }

                            memoryStream.Flush();

                            // ToArray copies the whole buffer regardless of Position.
                            memoryStream.Position = 0;

                            responseBytes = memoryStream.ToArray();

                        }
                    }

                }
            }
            catch (WebException webException)
            {
                webError = ReadExceptionStream(webException);
            }
            catch (Exception e)
            {
                _error = e;
            }

            if (_error != null)
            {
                Log.Error(_error.Message, _error);
            }
            return responseBytes;
        }

        /// <summary>
        /// Streams the response body to _filePath in 4096-byte chunks, creating the parent
        /// directory first. A failed or canceled download leaves behind whatever part of the file
        /// had been written.
        /// </summary>
        protected WebClientResult<T> WorkerDownloadFile<T>(Action<WebClientResult<T>> callback)
        {
            _eventTimer = new Stopwatch();

            string contentMD5 = string.Empty;
            string contentType = string.Empty;
            ErrorInfo webError = null;

            if (!_canceled)
            {

                try
                {

                    HttpWebRequest request = CreateRequest();
                    request.KeepAlive = false;

                    Log.WebVerbose("File Download");
                    Log.WebVerbose(string.Format("Address: {0}", request.Address.ToString()));


                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        contentType = response.ContentType;

                        if (response.Headers.AllKeys.Contains("Content-MD5"))
                        {
                            contentMD5 = response.Headers["Content-MD5"];
                        }

                        FileMode fmore;
                        // FileMode.Create truncates an existing file at _filePath before writing.
                        fmore = FileMode.Create;

                        long size = response.ContentLength;
                        Log.WebVerbose(_filePath);
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            using (var reader = new BinaryReader(responseStream))
                            {
                                // Runs only after the response has arrived, so the directory is
                                // not created when the request itself fails.
                                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                                using (var fileStream = new FileStream(_filePath, fmore))
                                {
                                    using (var writer = new BinaryWriter(fileStream))
                                    {
                                        byte[] buffer = new byte[4096];
                                        int byteCount;
                                        int soFar = 0;

                                        _eventTimer.Start();
                                        while (!_canceled && (byteCount = reader.Read(buffer, 0, buffer.Length)) > 0)
                                        {
                                            writer.Write(buffer, 0, byteCount);
                                            soFar += byteCount;
                                            if (ShouldFireEvent())
                                            {
                                                if (DownloadProgressChanged != null)
                                                    DownloadProgressChanged(this, new DownloadProgressChangedEventArgs(soFar, size));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (WebException webException)
                {
                    webError = ReadExceptionStream(webException);
                }
                catch (Exception e)
                {
                    _error = e;
                }

            }

            // The timer was assigned at the top of this method, so it is not null here even when
            // cancellation skipped the download.
            _eventTimer.Stop();
            _eventTimer = null;

            if (_error != null)
            {
                Log.Error(_error.Message, _error);
            }

            // The data is default(T); the downloaded content lives only in the file at _filePath.
            var data = new DataWebClientResult<T>(default(T), webError, _error, _canceled, _invokeCallbackOnMainThread, contentType, contentMD5);
            DoCallback(callback, data);

            return data;
        }

        /// <summary>
        /// Either calls back on the current thread or queues the call through MainThreadInvoker,
        /// depending on _invokeCallbackOnMainThread at that moment. Exceptions from a direct
        /// callback are logged and swallowed so the worker can finish; on the main-thread path this
        /// method does not catch them.
        /// </summary>
        protected void DoCallback<T>(Action<WebClientResult<T>> callBack, WebClientResult<T> callBackItem)
        {
            if (callBack == null)
                return;

            if (_invokeCallbackOnMainThread)
            {
                MainThreadInvoker.Instance.BeginInvokeOnMainThread(new Action(() =>
                {
                    callBack(callBackItem);
                }));
            }
            else
            {
                try
                {
                    callBack(callBackItem);
                }
                catch (Exception e)
                {
                    Log.Error(e.Message, e);
                }
            }
        }

        /// <summary>
        /// Returns true at most once per interval of just over a second, and restarts the timer
        /// when it does. Example: at 1200 ms elapsed it returns true and counting restarts from
        /// zero; at exactly 1000 ms it returns false. A null or unstarted timer always gives false.
        /// </summary>
        protected bool ShouldFireEvent()
        {
            if (_eventTimer != null && _eventTimer.ElapsedMilliseconds > 1000)
            {
                _eventTimer.Reset();
                _eventTimer.Start();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Downloads the body with DownloadBytes and deserializes it from UTF-8 as T. Cancellation
        /// or a web error returns default(T) with the matching error fields, and a parse error is
        /// stored in _error rather than thrown.
        /// </summary>
        protected WebClientResult<T> ReadJsonString<T>(HttpWebRequest request)
        {
            // A fresh builder, so an error body read by ReadExceptionStream during this call is
            // not prefixed by text from an earlier one.
            _stringBuilder = new StringBuilder();
            T responseResult = default(T);
            ErrorInfo webError = null;
            string contentMD5 = string.Empty;
            string contentType = string.Empty;

            Log.WebVerbose(string.Format("Reading request of type {0}.", typeof(T).ToString()));

            if (_canceled)
                return new WebClientResult<T>(responseResult, webError, _error, _canceled, _invokeCallbackOnMainThread);


            byte[] responseBytes = DownloadBytes(request, out webError, out contentType, out contentMD5);

            if (_error != null || _canceled || webError != null)
                return new WebClientResult<T>(responseResult, webError, _error, _canceled, _invokeCallbackOnMainThread);

            try
            {
                string responseString = Encoding.UTF8.GetString(responseBytes, 0, responseBytes.Length);
                // Strings get a lenient path. A body of "abc" with quotes is a JSON string and
                // deserializes to abc; a bare abc is not valid JSON and falls back to the raw
                // text.
                if (typeof(T) == typeof(string))
                {
                    try
                    {
                        responseResult = JsonConvert.DeserializeObject<T>(responseString);
                    }
                    catch (JsonException)
                    {
                        responseResult = (T)(object)responseString;
                    }
                }
                else
                {
                    responseResult = JsonConvert.DeserializeObject<T>(responseString);
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                _error = e;
            }

            return new WebClientResult<T>(responseResult, webError, _error, _canceled, _invokeCallbackOnMainThread);
        }

        /// <summary>
        /// Tries to get error information out of the response stream of a webexception.
        /// </summary>
        /// <param name="webException">The webexception to try read from.</param>
        /// <returns>Error info from response stream.</returns>
        protected ErrorInfo ReadExceptionStream(WebException webException)
        {
            ErrorInfo result = null;
            Log.Error("Web exception", webException);
            try
            {
                HttpWebResponse response = (HttpWebResponse)webException.Response;
                if (response != null && !_canceled)
                {
                    // The comparison is exact apart from case. A value such as application/json;
                    // charset=utf-8 does not count as JSON, and that body becomes the plain
                    // message.
                    bool isJson = String.Equals(response.ContentType, "application/json", StringComparison.OrdinalIgnoreCase);

                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (StreamReader sreader = new StreamReader(responseStream))
                        {
                            char[] charBuffer = new char[_charBufferLength];
                            int count;

                            while (!_canceled && (count = sreader.Read(charBuffer, 0, _charBufferLength)) > 0)
                            {
                                _stringBuilder.Append(new string(charBuffer, 0, count));
                            }
                        }
                    }

                    Log.WebVerbose("WebException response: " + _stringBuilder.ToString());

                    if (!_canceled & isJson)
                    {
                        // A body of the literal null deserializes to null, and a malformed body
                        // throws into the catch. In both cases result stays null, and _error ends
                        // up as the original WebException.
                        result = JsonConvert.DeserializeObject<ErrorInfo>(_stringBuilder.ToString());
                    }
                    else
                    {
                        result = new ErrorInfo() { message = _stringBuilder.ToString() };
                    }

                }
                else
                {
                    // Timeouts, name resolution failures and other errors that carry no response
                    // are kept as the WebException itself.
                    _error = webException;
                }
            }
            catch (Exception e)
            {
                _error = e;
            }
            if (result == null)
            {
                _error = webException;
            }

            return result;
        }

        /// <summary>
        /// Example: OK and NoContent pass, while NotModified or any redirect status does not; only
        /// the seven 2xx codes in the list below count.
        /// </summary>
        protected bool IsGoodResponseCode(HttpStatusCode code)
        {
            return _goodResponseCodes.Contains(code);
        }

        /// <summary>
        /// Resets per-operation state before each call and after the JSON and data workers finish;
        /// nulling _worker is what CancelAsync waits for. _timeout and Credentials are left
        /// unchanged.
        /// </summary>
        protected void TidyUp()
        {
            _urlString = null;
            _filePath = null;
            _stringBuilder = new StringBuilder();
            _userToken = null;
            _error = null;
            _sendObject = null;
            _sendString = null;
            _worker = null;
            _canceled = false;
            _invokeCallbackOnMainThread = false;
            // The extra request headers are not reset here. Headers added through RequestHeaders
            // before a call are sent with that call and later ones.
        }

        /// <summary>
        /// Probes a URL with a separate request that bypasses CreateRequest. It uses none of
        /// Credentials, the session hook or RequestHeaders, and it does not follow redirects. Any
        /// exception, including an error status or a timeout, yields false.
        /// </summary>
        public bool CanOpen(string url, TimeSpan timeout)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.AllowAutoRedirect = false;
            // A 5 second TimeSpan becomes 5000 ms; unlike in CreateRequest, a zero value is
            // applied as it is.
            req.Timeout = (int)timeout.TotalMilliseconds;
            try
            {
                using (var stream = req.GetResponse().GetResponseStream())
                { }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Static, so the same list answers IsGoodResponseCode for every instance.
        /// </summary>
        protected static List<HttpStatusCode> _goodResponseCodes = new List<HttpStatusCode>() {
            HttpStatusCode.Created,
            HttpStatusCode.Accepted,
            HttpStatusCode.OK,
            HttpStatusCode.NoContent,
            HttpStatusCode.NonAuthoritativeInformation,
            HttpStatusCode.PartialContent,
            HttpStatusCode.ResetContent
        };

        /// <summary>
        /// Cancels the current network action being taken.
        /// </summary>
        public void CancelAsync()
        {
            // Has an effect only while an asynchronous call holds a worker. Synchronous calls
            // never set _worker, so they cannot be canceled this way.
            if (_worker != null)
            {
                // The worker's loops see this flag at their next chunk. The wait below polls every
                // 100 ms for up to 20 rounds, about two seconds, for _worker to become null, which
                // TidyUp does at the end of the JSON and data workers.
                _canceled = true;
                //time to wait for thread to cancel.
                for (int i = 0; i < 20; i++)
                {
                    if (_worker == null)
                        break;
                    Thread.Sleep(100);
                }

                //If the thread is still around, time to kill it.
                if (_worker != null)
                {
                    try
                    {
                        // If the thread is still alive it is aborted, any exception from Abort is
                        // ignored, and the per-operation state is reset afterwards.
                        _worker.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    TidyUp();
                }
            }
        }

        public delegate void DownloadProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs e);
        public delegate void UploadProgressChangedEventHandler(object sender, UploadProgressChangedEventArgs e);
    }
}
