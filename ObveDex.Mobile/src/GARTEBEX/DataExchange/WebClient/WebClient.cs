/*
 * Builds request addresses for two web services and carries out logins and token requests against
 * them. QueryString joins a base and a relative address and appends escaped name-value pairs.
 * TCCWebService uses it for each cloud file request and passes the rendered address to the generic
 * download helpers it inherits from WebServiceBase. A login stores the returned ticket in a static
 * field shared by every TCCWebService instance, and AddSessionAuthorization puts that ticket on a
 * request as a cookie, so requests carry the ticket of the last login; a cancelled or failed login
 * clears it. BrimetoIdentity gets an access token with the password grant and Basic client
 * credentials, and reuses it while more than an hour of its lifetime remains.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

using Newtonsoft.Json;

using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Utilities;
using System.Collections.Specialized;

namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// Absolute address plus an ordered set of query pairs, rendered by ToString.
    /// </summary>
    public class QueryString
    {
        protected Uri m_oUri;
        protected NameValueCollection m_oNameValues = new NameValueCollection();

        public QueryString(String sBaseUri, String sRelativeUri)
        {
            // Trimming both sides leaves exactly one slash at the join: a base ending in "/" and a
            // relative part "/dir" give base + "dir".
            String sAbsoluteUri = sBaseUri.TrimEnd('/') + "/" + sRelativeUri.TrimStart('/');
            // Uri accepts only an absolute address and throws UriFormatException for anything
            // else.
            m_oUri = new Uri(sAbsoluteUri);
        }

        /// <summary>
        /// Leaves m_oUri null, so ToString renders only the "?name=value" part.
        /// </summary>
        public QueryString()
        {
        }

        public override string ToString()
        {
            StringBuilder oStringBuilder = new StringBuilder();
            if (m_oUri != null)
            {
                oStringBuilder.Append(m_oUri.AbsoluteUri);
            }

            // Keys are written as they are, and only values go through EscapeDataString. For
            // example, Path with value "/a b" renders as "Path=%2Fa%20b". The "&" goes between
            // pairs only, with none after the last pair.
            if (m_oNameValues.Count > 0)
            {
                oStringBuilder.Append("?");
                for (int iIndex = 0; iIndex < m_oNameValues.AllKeys.Length; iIndex++)
                {
                    String sKey = m_oNameValues.GetKey( iIndex );
                    String sValue = m_oNameValues.Get( iIndex );
                    oStringBuilder.Append( sKey );

                    oStringBuilder.Append( "=" );
                    oStringBuilder.Append( Uri.EscapeDataString( sValue ));
                    if (iIndex < m_oNameValues.AllKeys.Length - 1)
                    {
                        oStringBuilder.Append("&");
                    }
                }
            }

            return oStringBuilder.ToString();
        }

        public virtual void AddValue(String sName, String sValue)
        {
            // NameValueCollection keeps keys in insertion order and merges a repeated key into one
            // entry with comma-joined values, so adding x=1 and then x=2 renders "x=1%2C2".
            m_oNameValues.Add(sName, sValue);
        }

    }

    public class TCCWebService : WebServiceBase
    {

        /// <summary>
        /// Static, so one login's ticket is used by every instance until the next login replaces or
        /// clears it.
        /// </summary>
        private static String _sessionCookie = null;
        private static readonly string _cookieHeader = "Cookie";
        private static readonly string _cookiePrefix = "ticket=";

        public static readonly String _GetFileSpaces = "getfilespaces";
        public static readonly String _Dir = "dir";
        public static readonly String _FileSpaceId = "filespaceId";
        public static readonly String _Path = "Path";
        public static readonly String _OrgId = "ordId";
        public static readonly String _OrgFilter = "filter";
        public static readonly String _Recursive = "recursive";

        protected override void AddSessionAuthorization(WebRequest request)
        {
            // With no ticket stored, the header is sent as a bare "ticket=".
            request.Headers.Add( _cookieHeader, _cookiePrefix + _sessionCookie );
        }

        public QueryString CreateQueryStringBase(String relativePath)
        {
            // Every cloud request address is built from this base, so the rendered query string is
            // a full URL.
            return new QueryString( DevStageConstants.TCCUrlBase, relativePath );
        }

        public WebClientResult<String> DownloadFile(QueryString query, String filePath)
        {
            return DownloadFile<String>(query.ToString(), filePath, null);
        }

        public void DownloadFileAsync(QueryString query, String filePath, Action<WebClientResult<String>> callback, bool callbackMainThread )
        {
            DownloadFileAsync<string>(query.ToString(), filePath, callback, callbackMainThread, null);
        }

        public WebClientResult<FileEntries> GetFiles(string fileSpaceID, string path, bool recursive)
        {
            // Forces a leading slash and collapses the doubled slash that results, so "docs" and
            // "/docs" both become "/docs", and a null path becomes "/".
            path = "/" + path;
            path = path.Replace("//", "/");
            if (String.IsNullOrEmpty(path))
            {
                path = "/";
            }

            QueryString queryString = CreateQueryStringBase( _Dir );
            queryString.AddValue( _FileSpaceId, fileSpaceID );
            queryString.AddValue( _Path, path );
            // bool.ToString sends "True" or "False".
            queryString.AddValue( _Recursive, recursive.ToString() );

            String relativePath = queryString.ToString();

            return DownloadJson<FileEntries>( relativePath, null );
        }

        public void GetFilesAsync(string fileSpace, string path, Action<WebClientResult<FileEntries>> callback, bool recursive, bool callbackMainThread)
        {
            QueryString queryString = CreateQueryStringBase( _Dir );
            queryString.AddValue( _FileSpaceId, fileSpace );
            // Unlike GetFiles, this overload sends the path exactly as given.
            queryString.AddValue( _Path, path );
            queryString.AddValue( _Recursive, recursive.ToString() );

            String relativePath = queryString.ToString();

            DownloadJsonAsync<FileEntries>( relativePath, callback, callbackMainThread, null );
        }

        public void GetFilesAsync(string fileSpaceID, Action<WebClientResult<FileEntries>> callback, bool recursive, bool callbackMainThread)
        {
            QueryString queryString = CreateQueryStringBase( _Dir );
            queryString.AddValue( _FileSpaceId, fileSpaceID );
            // This overload always lists from the root.
            queryString.AddValue( _Path, "/" );
            queryString.AddValue( _Recursive, recursive.ToString() );

            String relativePath = queryString.ToString();

            DownloadJsonAsync<FileEntries>( relativePath, callback, callbackMainThread, null );
        }

        public void GetFileSpacesAsync(Action<WebClientResult<FileSpaces>> callback, bool callbackOnMainThread, OrgFilterTCC filter)
        {
            QueryString queryString = CreateQueryStringBase( _GetFileSpaces );
            queryString.AddValue( _OrgFilter, GetFriendlyStringFromOrgFilter( filter ) );

            DownloadJsonAsync<FileSpaces>( queryString.ToString(), callback, callbackOnMainThread, null );
        }

        public WebClientResult<FileSpaces> GetFileSpaces(OrgFilterTCC filter)
        {
            QueryString queryString = CreateQueryStringBase( _GetFileSpaces );
            queryString.AddValue( _OrgFilter, GetFriendlyStringFromOrgFilter( filter ) );

            return DownloadJson<FileSpaces>( queryString.ToString(), null );
        }

        public void LogInAsync(string userName, string password, string organization, Action<WebClientResult<Login>> callback, bool callbackOnMainThread, TimeSpan? timeout)
        {
            TidyUp();

            _invokeCallbackOnMainThread = callbackOnMainThread;
            // The timeout is changed only when one is given; otherwise the value from an earlier
            // call stays in effect.
            if (timeout.HasValue)
            {
                _timeout = timeout.Value;
            }

            _canceled = false;
            // The login and its callback run on this new thread, and the method returns before the
            // request is made.
            _worker = new Thread( () => WorkerTCCLogIn( userName, password, organization, callback ) );
            _worker.Start();
        }

        public void LogInAsync(string userName, string password, string organization, Action<WebClientResult<Login>> callback, TimeSpan? timeout)
        {
            // Callbacks from this overload are not handed to the main thread.
            LogInAsync(userName, password, organization, callback, false, timeout);
        }

        public WebClientResult<Login> LogIn(string userName, string password, string orgName, TimeSpan? timeout)
        {
            TidyUp();

            _invokeCallbackOnMainThread = false;
            _canceled = false;
            if (timeout.HasValue)
            {
                _timeout = timeout.Value;
            }

            // Runs on the calling thread with no callback, and the result is returned directly.
            return WorkerTCCLogIn( userName, password, orgName, null );
        }

        private WebClientResult<Login> WorkerTCCLogIn(string userName, string password, string organization, Action<WebClientResult<Login>> callBack)
        {
            WebClientResult<Login> result = null;
            // When cancelled before this point, no request is sent, and the result has only
            // Canceled set.
            if (!_canceled)
            {
                QueryString queryString = new QueryString(DevStageConstants.TCCUrlBase, "login");
                queryString.AddValue("username", userName);
                queryString.AddValue("orgname", organization);
                // User name, organisation and password all travel as escaped query values of the
                // login address.
                queryString.AddValue("password", password);

                HttpWebRequest loginRequest = (HttpWebRequest)HttpWebRequest.Create(queryString.ToString());
                loginRequest.KeepAlive = false;
                // A zero or negative timeout leaves HttpWebRequest at its default of 100 seconds;
                // 30 seconds becomes 30000 ms.
                if (_timeout.TotalMilliseconds > 0)
                {
                    loginRequest.Timeout = (int)_timeout.TotalMilliseconds;
                }

                result = ReadJsonString<Login>(loginRequest);
            }
            else
            {
                result = new WebClientResult<Login>(null, null, null, _canceled, _invokeCallbackOnMainThread);
            }

            // The ticket is taken whenever an uncancelled request returned a Login body. Any other
            // outcome clears the shared ticket for all instances.
            if (!result.Canceled && result.Result != null)
            {
                _sessionCookie = result.Result.ticket;
            }
            else
            {
                _sessionCookie = null;
            }

            DoCallback<Login>(callBack, result);

            // Runs after the callback, so the callback sees the worker's state before it is
            // tidied.
            TidyUp();

            return result;
        }

        /// <summary>
        /// Any value other than the three named members falls back to "myorg".
        /// </summary>
        private string GetFriendlyStringFromOrgFilter(OrgFilterTCC filter)
        {
            switch (filter)
            {
                case OrgFilterTCC.All:
                    {
                        return "all";
                    }
                case OrgFilterTCC.MyOrg:
                    {
                        return "myorg";
                    }
                case OrgFilterTCC.OtherOrgs:
                    {
                        return "otherorgs";
                    }
            }

            return "myorg";
        }
    }

    public class BrimetoIdentity {
        /// <summary>
        /// Token reply of the identity server. expires_in is kept as text and parsed into Expiry
        /// after reading.
        /// </summary>
        private class AccessTokenData
        {
            [JsonProperty("token_type")]
            public String Type { get; set; }
            
            [JsonProperty("expires_in")]
            public String SecondsUntilExpiry { get; set; }

            [JsonProperty("access_token")]
            public String AccessToken { get; set; }

            public string id_token { get; set; }

            public DateTime Expiry { get; set; }

            public bool IsValid()
            {
                // Valid only while more than one hour remains. A token with expires_in 7200 is
                // reused for about its first hour; one with 3600 or less is requested anew on
                // every call.
                return (Expiry - DateTime.UtcNow) > new TimeSpan( 1, 0, 0 );
            }
        }

        private string _consumerKey;
        private string _consumerSecret;

        private AccessTokenData _accessTokenData;

        public BrimetoIdentity(string consumerKey, string consumerSecret)
        {
            _consumerKey = consumerKey;
            _consumerSecret = consumerSecret;
        }

        public string ID_Token { get; private set; }

        public string GetAccessToken(string user, string password)
        {
            // The cache is not keyed by user: a still-valid token is returned whatever user and
            // password are passed.
            if(_accessTokenData != null && _accessTokenData.IsValid())
                return _accessTokenData.AccessToken;

            try
            {
                // Interface to BrimetoIdentity authentication server.		
                string tokenUrl = "?grant_type=password&" +
                        String.Format( "username={0}&password={1}&", Uri.EscapeDataString( user ?? String.Empty ), Uri.EscapeDataString( password ?? String.Empty ) ) +
                        "tenantDomain=brimeto.com" +
                        "&scope=openid";

                var authenticationRequest = (HttpWebRequest)HttpWebRequest.Create(DevStageConstants.BrimetoIdentityUrlBase + "/token/" + tokenUrl);
                
                authenticationRequest.Method = "POST";
                authenticationRequest.ContentType = "application/x-www-form-urlencoded";
                authenticationRequest.Credentials = CredentialCache.DefaultCredentials;
                // The client is identified by Base64 of "key:secret", for example key "k" and
                // secret "s" give "azpz".
                String auth = Convert.ToBase64String( Encoding.UTF8.GetBytes( String.Format( "{0}:{1}", _consumerKey, _consumerSecret ) ) );

                authenticationRequest.Headers.Add( "Cache-Control", "no-cache" );
                // Add the consumerKey value and client secret (consumer secret) in the Base64 format
                authenticationRequest.Headers.Add( "Authorization", "Basic " + auth );

                // GetResponse throws WebException for error status codes, which reaches the catch
                // below.
                using(var response = authenticationRequest.GetResponse()){
                    using(var sr = new System.IO.StreamReader(response.GetResponseStream())) {
                        var responseRead = sr.ReadToEnd();
                        _accessTokenData = JsonConvert.DeserializeObject<AccessTokenData>(responseRead);

                        var expirySeconds = _accessTokenData.SecondsUntilExpiry;
                        var expirySecondsInt = 0;
                        // int.Parse throws on null or non-numeric text. The new data is then
                        // already cached with a default Expiry, so IsValid is false and the next
                        // call asks again.
                        expirySecondsInt = int.Parse(expirySeconds);

                        // expires_in "7200" gives an Expiry two hours after the reply was read.
                        _accessTokenData.Expiry = DateTime.UtcNow.AddSeconds(expirySecondsInt);
                        this.ID_Token = _accessTokenData.id_token;
                    }
                }
            }
            catch (Exception ex)
            {
                GARTEBEX.DataExchange.Utilities.Log.Error("Failed to get BrimetoId Access Token", ex);
                // Rethrows with the original stack after logging, so callers still get the
                // failure.
                throw;
            }

            return _accessTokenData.AccessToken;
        }
    }
}
