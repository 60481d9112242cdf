using System;
using System.Net;
using System.Collections.Generic;
using GARTEBEX.DataExchange.Models;
using System.Threading;
using System.IO;

namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// Supports operations needed to fulfill ConnectedCommunity app
    /// </summary>
    public class ConnectWebService : WebServiceBase
    {
        /// <summary>
        /// Copied once when the instance is built and used only by WorkerLogin, so a region set
        /// later does not change where this instance signs in. The other calls read
        /// LoginContext.Instance.BaseUrl each time.
        /// </summary>
        private string _baseUrl = LoginContext.Instance.BaseUrl;

        #region Constructors

        public ConnectWebService()
        {
        }
        #endregion // Constructors

        #region Region Related Operations

        /// <summary>
        /// Because CCI is stateless header authorization must be defined in each call.
        /// TCC implementation set Cookie authorization on each download / upload / call action.
        /// CCI implementation sets Authorizatoin header parameter on each call from Webservice
        /// </summary>
        protected override void AddSessionAuthorization(WebRequest request)
        {
            // Reads the current context on every request. The value is "Bearer <token>" for
            // Connect and "ticket=<token>" for TCC. Before any login the header value is empty.
            request.Headers.Add("Authorization", string.Format("{0}", LoginContext.Instance.AuthenticationToken));
        }

        public void GetRegionsAsync(Action<WebClientResult<List<Region>>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            // Always the default API root, whatever region is set.
            string url = DevStageConstants.ConnectUrlBase + "/regions";
            DownloadJsonAsync<List<Region>>(url, callback, callbackOnMainThread, timeout);
        }

        /// <summary>
        /// get regions in a synchronous manner
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public WebClientResult<List<Region>> GetRegions(TimeSpan? timeout)
        {
            string url = DevStageConstants.ConnectUrlBase + "/regions";

            return DownloadJson<List<Region>>(url, timeout);
        }
        #endregion // Region related service calls

        #region Connect File Related Operations

        /// <summary>
        /// Deletes a file owned by an active connection (remember to login first)
        /// on complete the callback is called with the success or error status
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="timeout"></param>
        public WebClientResult<object> DeleteFile(string fileID, TimeSpan? timeout)
        {
            // Blocking. A non-success status puts the raw response body into ErrorInfo.message. A
            // WebException is turned into ErrorInfo by ReadExceptionStream, and any other
            // exception is kept in _error. Result is null in every case, so callers check
            // EndedInSuccess.
            ErrorInfo errorInfo = null;

            string url = string.Concat(LoginContext.Instance.BaseUrl, "/files/", fileID);
            _urlString = url;

            // The timeout stays in the shared _timeout field and also applies to later requests on
            // this instance.
            if (timeout != null)
            {
                _timeout = timeout.Value;
            }

            HttpWebRequest request = CreateRequest();
            request.Method = "DELETE";
            request.KeepAlive = false;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (!IsGoodResponseCode(response.StatusCode))
                    {
                        string responeString = string.Empty;
                        using (var stream = response.GetResponseStream())
                        {
                            byte[] bytes = new byte[stream.Length];
                            stream.Read(bytes, 0, (int)stream.Length);
                            stream.Flush();
                            responeString = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                        }

                        errorInfo = new ErrorInfo() 
                        {
                            message = responeString
                        }; 
                    }
                }
            }
            catch (WebException webe)
            {
                errorInfo = ReadExceptionStream(webe);
            }
            catch (Exception e)
            {
                this._error = e;
            }

            return new WebClientResult<object>(null, errorInfo, this._error, _canceled, _invokeCallbackOnMainThread);
        }

        /// <summary>
        /// deletes a file asynchronously, with a callback thats invoked after the result is acquired
        /// 
        /// timeout for operation default is 15 seconds.
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="callback"></param>
        /// <param name="timeout"></param>
        public void DeleteFileAsync(string fileID, Action<WebClientResult<object>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            // The request runs on the calling thread and blocks it. The callback is invoked
            // through DoCallback before this method returns. Error handling matches DeleteFile.
            ErrorInfo errorInfo = null;

            string url = string.Concat(LoginContext.Instance.BaseUrl, "/files/", fileID);

            if (timeout != null)
            {
                _timeout = timeout.Value;
            }

            // Stored on the instance, so later results from this instance carry the same flag.
            _invokeCallbackOnMainThread = callbackOnMainThread;

            _urlString = url;
            HttpWebRequest request = CreateRequest();
            request.Method = "DELETE";
            request.KeepAlive = false;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (!IsGoodResponseCode(response.StatusCode))
                    {
                        string responeString = string.Empty;
                        using (var stream = response.GetResponseStream())
                        {
                            byte[] bytes = new byte[stream.Length];
                            stream.Read(bytes, 0, (int)stream.Length);
                            stream.Flush();
                            responeString = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                        }

                        errorInfo = new ErrorInfo();
                        errorInfo.message = responeString;
                    }
                }
            }
            catch (WebException webe)
            {
                errorInfo = ReadExceptionStream(webe);
            }
            catch (Exception e)
            {
                this._error = e;
            }

            var result = new WebClientResult<object>(null, errorInfo, this._error, _canceled, _invokeCallbackOnMainThread);
            DoCallback(callback, result);
        }

        /// <summary>
        /// gets the project list for the active connect account
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="callbackOnMainThread"></param>
        /// <param name="timeout"></param>
        public void GetProjectsAsync(Action<WebClientResult<Project[]>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            // Uses the region set on the login context at the time of the call.
            string url = LoginContext.Instance.BaseUrl + "/projects";
            DownloadJsonAsync<Project[]>(url, callback, callbackOnMainThread, timeout);
        }

        /// <summary>
        /// gets the project list for the active connect account synchronously
        /// </summary>
        /// <param name="timeout"></param>
        public WebClientResult<Project[]> GetProjects(TimeSpan? timeout)
        {
            string url = LoginContext.Instance.BaseUrl + "/projects";
            return DownloadJson<Project[]>(url, timeout);
        }

        /// <summary>
        /// gets the project with the given id
        /// </summary>
        /// <param name="projectID"></param>
        /// <param name="callback"></param>
        /// <param name="callbackOnMainThread"></param>
        /// <param name="timeout"></param>
        public void GetProjectAsync(string projectID, Action<WebClientResult<Project>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            // projectID is appended as it is, without escaping. A null or empty ID yields the
            // collection URL ending in "/projects/".
            string url = LoginContext.Instance.BaseUrl + "/projects/" + projectID;
            DownloadJsonAsync<Project>(url, callback, callbackOnMainThread, timeout);
        }

        public WebClientResult<Project> GetProject(string projectID, TimeSpan? timeout)
        {
            string url = LoginContext.Instance.BaseUrl + "/projects/" + projectID;
            return DownloadJson<Project>(url, timeout);
        }

        /// <summary>
        /// Gets the folder itself: NOT the objects in the folder
        /// </summary>
        /// <param name="folderID"></param>
        /// <param name="callback"></param>
        /// <param name="callbackOnMainThread"></param>
        /// <param name="timeout"></param>
        public void GetFolderAsync(string folderID, Action<WebClientResult<FolderItem>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            string url = LoginContext.Instance.BaseUrl + "/folders/" + folderID;
            DownloadJsonAsync<FolderItem>(url, callback, callbackOnMainThread, timeout);
        }

        public WebClientResult<FolderItem> GetFolder(string folderID, TimeSpan? timeout)
        {
            string url = LoginContext.Instance.BaseUrl + "/folders/" + folderID;
            return DownloadJson<FolderItem>(url, timeout);
        }

        /// <summary>
        /// Gets the list of items within a folder
        /// </summary>
        /// <param name="folderID"></param>
        /// <param name="callback"></param>
        /// <param name="callbackOnMainThread"></param>
        /// <param name="timeout"></param>
        public void GetFolderItems(string folderID, Action<WebClientResult<List<FolderItem>>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            // Fetches the folder's children; GetFolder fetches the folder entry itself.
            string url = LoginContext.Instance.BaseUrl + "/folders/" + folderID + "/items";
            DownloadJsonAsync<List<FolderItem>>(url, callback, callbackOnMainThread, timeout);
        }

        public WebClientResult<List<FolderItem>> GetFolderItems(string folderID, TimeSpan? timeout = null)
        {
            string url = LoginContext.Instance.BaseUrl + "/folders/" + folderID + "/items";
            return DownloadJson<List<FolderItem>>(url, timeout);
        }

        /// <summary>
        /// Creates a folder in the connect cloud
        /// 
        /// note: changed to be a synchronous operation, dont have much choice atm since
        /// CCI needs folder ID parent for following uploadfile operations.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="timeout"></param>
        public WebClientResult<UploadJsonResult<FolderItem>> CreateFolder(UploadFolder folder, TimeSpan? timeout = null)
        {
            string url = LoginContext.Instance.BaseUrl + "/folders";
            return UploadJson<FolderItem, UploadFolder>(url, folder, timeout);
        }

        /// <summary>
        /// Creates a folder in the connect cloud.
        /// note: connect doesn't use or need any boundry or form coding
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="callback"></param>
        /// <param name="callbackOnMainThread"></param>
        /// <param name="timeout"></param>
        public void CreateFolderAsync(UploadFolder folder, 
                                      Action<WebClientResult<UploadJsonResult<FolderItem>>> callback,
                                      bool callbackOnMainThread, 
                                      TimeSpan? timeout)
        {
            string url = LoginContext.Instance.BaseUrl + "/folders";
            UploadJsonAsync <FolderItem, UploadFolder>(url, folder, callback, callbackOnMainThread, timeout);
        }

        /// <summary>
        /// Downloads a file to the given fullpath using brimeto connect
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="filePath"></param>
        /// <param name="callback"></param>
        /// <param name="callbackOnMainThread"></param>
        /// <param name="timeout"></param>
        public void DownloadFileAsync(string fileID, 
                                      string filePath, 
                                      Action<WebClientResult<string>> callback, 
                                      bool callbackOnMainThread, 
                                      TimeSpan? timeout)
        {
            // The file content endpoint; the response body is written to filePath.
            string url = LoginContext.Instance.BaseUrl + "/files/" + fileID + "/content";
            DownloadFileAsync<string>(url, filePath, callback, callbackOnMainThread, timeout);
        }

        public WebClientResult<string> DownloadFile(
                                string fileID,
                                string filePath,
                                TimeSpan? timeout)
        {
            string url = LoginContext.Instance.BaseUrl + "/files/" + fileID + "/content";
            return DownloadFile<string>(url, filePath, timeout);
        }
        #endregion // Connect File Related Operations

        #region  Login Services (note: Login on this class provides NO storage for logged states)

        /// <summary>
        /// Only returns the token; nothing is stored in LoginContext here.
        /// </summary>
        public WebClientResult<ConnectToken> Login(
                                string idToken, 
                                TimeSpan? timeout)
        {
            // Clears state left by an earlier request on this instance before the flags are reset.
            TidyUp();
            _invokeCallbackOnMainThread = false;
            _canceled = false;

            if (timeout != null)
            {
                _timeout = timeout.Value;
            }

            // No callback is passed, so the result is only returned.
            return WorkerLogin(idToken, null);
        }

        public void AsyncLogin(
                                string idToken, 
                                Action<WebClientResult<ConnectToken>> callback,
                                bool callbackOnMainThread, 
                                TimeSpan? timeout)
        {
            TidyUp();

            _invokeCallbackOnMainThread = callbackOnMainThread;

            if (timeout != null)
            {
                _timeout = timeout.Value;
            }

            _canceled = false;

            // Returns at once. The result reaches the caller only through the callback.
            _worker = new Thread(() =>
            {
                try
                {
                    WorkerLogin(idToken, callback);
                }
                catch (Exception e)
                {
                    // WorkerLogin's TidyUp has cleared the flag, so it is set again for DoCallback.
                    _invokeCallbackOnMainThread = callbackOnMainThread;
                    DoCallback(callback, new WebClientResult<ConnectToken>(null, null, e, false, callbackOnMainThread));
                }
            });
            _worker.Start();
        }

        /// <summary>
        /// Shared by both entry points. Exceptions are not caught here and propagate to whoever
        /// called this method. TidyUp runs either way.
        /// </summary>
        public WebClientResult<ConnectToken> WorkerLogin(
                        string idToken,
                        Action<WebClientResult<ConnectToken>> callBack)
        {
            WebClientResult<ConnectToken> result = null;

            try
            {
                string url = _baseUrl + "/auth/token";
                _urlString = url;

                // A cancel recorded before the request starts skips the network call. It yields a
                // result with no value and Canceled set, so EndedInSuccess is false.
                if (!_canceled)
                {
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/json";

                    // Example: ID token abc produces the body {"jwt":"abc"}. The token is inserted
                    // without JSON escaping.
                    string jsonBody = "{" + string.Format("\"jwt\":\"{0}\"", idToken) + "}";

                    byte[] stringBuffer = System.Text.Encoding.UTF8.GetBytes(jsonBody);
                    // ContentLength must be set before GetRequestStream is called, because
                    // HttpWebRequest rejects changes afterwards. It counts UTF-8 bytes, not
                    // characters.
                    webRequest.ContentLength = stringBuffer.Length;
                    webRequest.AllowWriteStreamBuffering = true;
                    using (Stream jcStream = webRequest.GetRequestStream())
                    {
                        jcStream.Write(stringBuffer, 0, stringBuffer.Length);
                    }
                    webRequest.KeepAlive = false;

                    result = ReadJsonString<ConnectToken>(webRequest);
                }
                else
                {
                    result = new WebClientResult<ConnectToken>(null, null, this._error, _canceled, _invokeCallbackOnMainThread);
                }

                // Called before returning, so the async path gets the same result the sync path
                // returns.
                DoCallback(callBack, result);

                return result;

            }
            finally
            {
                TidyUp();
            }
        }
        #endregion
    }
}
