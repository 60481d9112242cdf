/*
 * Holds one process-wide login session and hides whether it talks to the TCC service or the
 * Connect service behind a single set of properties. DoTCCLogin or DoConnectLogin replaces the
 * current session object with a new LoginContextBase subclass. DoLogin then runs that object's
 * Login, either inline or on a new thread that reports to a callback. Every public property reads
 * from the session object and returns an empty string, None, false or an unnamed error value while
 * none exists. Web service classes read BaseUrl and AuthenticationToken from Instance, so the
 * session must be assigned before Login runs, and the region, file space and project setters only
 * work after the matching login call has created it.
 */
using System;
using System.Threading;
using GARTEBEX.DataExchange.WebClient;

namespace GARTEBEX.DataExchange
{
    /// <summary>
    /// Singleton class to maintain the logged in context / encapsulates the login and
    /// token management for all connections
    /// </summary>
    public class LoginContext
    {
        /// <summary>
        /// Failure kinds reported through Error; where no failure kind applies the code uses
        /// (ErrorCode)(-1), which matches neither member.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// Set by TCC login when the request failed with a WebException whose status is
            /// ConnectFailure.
            /// </summary>
            Unavailable,
            /// <summary>
            /// Set by TCC login for any other outcome that did not end in success, such as an
            /// exception, a web error or a cancel.
            /// </summary>
            LoginFaile,
        }

        /// <summary>
        /// Sole instance; the constructor is private, so Instance is the only way to obtain one.
        /// </summary>
        private static LoginContext _instance;

        /// <summary>
        /// The active session: null until the first DoTCCLogin or DoConnectLogin call, and replaced
        /// rather than reset by each later call.
        /// </summary>
        private LoginContextBase _loginContext;
        private LoginContext() { }

        #region Public properties
        public static LoginContext Instance
        {
            get
            {
                // Creates the instance on first access; later reads return the stored one.
                LoginContext ret = _instance ?? new LoginContext();
                _instance = ret;
                return ret;
            }
        }

        public string UserName
        {
            get
            {
                if (_loginContext != null)
                {
                    return _loginContext.UserName;
                }

                return "";
            }
        }

        public bool UsingTID
        {
            get
            {
                // True only for a Connect session, since only ConnectLoginContext creates a
                // BrimetoIdentity.
                return _loginContext != null && _loginContext.UsingTID;
            }
        }

        public LoginContextType LoginType
        {
            get
            {
                if (_loginContext != null)
                {
                    return _loginContext.LoginType;
                }

                return LoginContextType.None;
            }
        }

        public string ErrorMessage
        {
            get
            {
                if (_loginContext != null)
                {
                    return _loginContext.ErrorMessage;
                }

                return "";
            }
        }

        public ErrorCode Error
        {
            get
            {
                if (_loginContext != null)
                {
                    return _loginContext.Error;
                }

                // With no session this returns -1 cast to ErrorCode, the same value a TCC login
                // stores before it classifies a failure.
                return (ErrorCode)(-1);
            }
        }

        public string AuthenticationToken
        {
            get
            {
                if (_loginContext != null)
                {
                    // Already formatted for the Authorization header: "ticket=<token>" for TCC and
                    // "Bearer <token>" for Connect. With an empty token the prefix is still
                    // returned.
                    return _loginContext.AuthenticationValue;
                }

                return "";
            }
        }

        public string BaseUrl
        {
            get
            {
                if (_loginContext != null)
                {
                    return _loginContext.BaseUrl;
                }

                return "";
            }
        }

        internal LoginContextBase CurrentLoginContext
        {
            get
            {
                return _loginContext;
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                // Requires a session that has stored a non-empty token, so a failed or never-run
                // Login leaves this false.
                return _loginContext != null &&
                    _loginContext.IsLoggedIn &&
                    !String.IsNullOrEmpty(_loginContext.Token);
            }
        }

        public bool HasConnectivity
        {
            get
            {
                try
                {
                    // Probes a fixed host with a 5 second limit; any exception, including one from
                    // constructing the client, yields false instead of propagating.
                    return new WebClient.WebServiceBase().CanOpen("https://app.stage.connect.brimeto.com", TimeSpan.FromSeconds(5));
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion // Public properties
        #region internal classes

        internal abstract class LoginContextBase
        {
            /// <summary>
            /// Filled only by SetType during construction.
            /// </summary>
            protected LoginContextType _webContextType;
            protected readonly string _userName;
            /// <summary>
            /// Holds the output of Utilities.Encrypt; each Login call decrypts it again.
            /// </summary>
            protected readonly byte[] _userSecret; // Oooo.. spooky (password in memory) note this is not secure... just stored encrypted
            /// <summary>
            /// Used as the timeout for the Login requests of both subclasses.
            /// </summary>
            protected TimeSpan _loginTimeout = TimeSpan.FromSeconds(15);
            /// <summary>
            /// Empty until a successful Login; IsLoggedIn and AuthenticationValue both derive from
            /// it.
            /// </summary>
            protected string _token = string.Empty;
            protected BrimetoIdentity _tid;

            public LoginContextBase(string userName, string secret)
            {
                _userName = userName;
                // The secret is kept in a field only in encrypted form; the plain string is not
                // stored.
                _userSecret = GARTEBEX.DataExchange.Utilities.Utilities.Encrypt(secret);
               // Runs from the base constructor, where GetType already reports the derived type,
               // so LoginType is set before the subclass constructor body runs.
               SetType();
            }

            public abstract string BaseUrl { get; set; }
            public abstract bool Login();
            public abstract string AuthenticationValue { get; }
            public string Token
            {
                get
                {
                    return _token;
                }
            }

            public string UserName
            {
                get
                {
                    return _userName;
                }
            }

            public BrimetoIdentity TID
            {
                get
                {
                    return _tid;
                }
            }

            public bool UsingTID
            {
                get
                {
                    return _tid != null;
                }
            }

            public bool IsLoggedIn
            {
                get
                {
                    return !String.IsNullOrEmpty(Token);
                }
            }

            public LoginContextType LoginType
            {
                get
                {
                    return _webContextType;
                }
            }

            public string ErrorMessage
            {
                get;
                set;
            }

            public ErrorCode Error { get; protected set; }

            private void SetType()
            {
                // Matches exact runtime types, so any other subclass, including one derived from
                // these two, reaches the throw and fails construction.
                if (this.GetType() == typeof(TCCLoginContext))
                {
                    _webContextType = LoginContextType.TCC;
                }
                else if (this.GetType() == typeof(ConnectLoginContext))
                {
                    _webContextType = LoginContextType.TC;
                }
                else
                {
                    throw new InvalidOperationException("LoginContext type not found");
                }
            }
        }

        internal class TCCLoginContext : LoginContextBase
        {
            /// <summary>
            /// Sent together with the user name and secret on every TCC login.
            /// </summary>
            public readonly string _orgName;

            public TCCLoginContext(string user, string secret, string org) :
                base(user, secret)
            {
                _orgName = org;
            }

            public string FileSpaceID
            {
                get;
                set;
            }

            public string OrgName
            {
                get
                {
                    return _orgName;
                }
            }

            public override string BaseUrl
            {
                get
                {
                    // Fixed TCC address. The setter discards any value, so only Connect sessions
                    // support regions.
                    return DevStageConstants.TCCUrlBase;
                }
                set
                {
                }
            }

            public override string AuthenticationValue
            {
                get
                {
                    // Example: token "abc" gives "ticket=abc".
                    return String.Format("ticket={0}", _token);
                }
            }

            public override bool Login()
            {
                string secretString;
                secretString = Utilities.Utilities.Decrypt(_userSecret);

                // The decrypted secret, the organisation and the 15 second timeout go to
                // TCCWebService.LogIn, and the result then selects one of the three branches
                // below.
                var result = new WebClient.TCCWebService().LogIn(_userName, secretString, _orgName, _loginTimeout);

                // Resets the error code for this attempt to the unnamed -1 value; only the
                // transport-failure branch replaces it.
                Error = (ErrorCode)(-1);

                if (result.EndedInSuccess && result.Result.success)
                {
                    // Success: the service ticket becomes the token, which makes IsLoggedIn true.
                    _token = result.Result.ticket;
                }
                else if (result.EndedInSuccess && !result.Result.success)
                {
                    // The service answered but refused the login, so its errorid becomes the
                    // message and Error stays -1 because the request itself worked.
                    ErrorMessage = result.Result.errorid;
                }
                else
                {
                    // The request did not complete cleanly, so the message comes from
                    // GetErrorMessage: the exception text first, then the web error id, then the
                    // cancel text.
                    ErrorMessage = result.GetErrorMessage();
                    Error = ErrorCode.LoginFaile;
                    if (result.ResultException != null)
                    {
                        var webException = result.ResultException as System.Net.WebException;
                        // A refused connection means the server could not be reached, so it is
                        // reported as Unavailable instead of LoginFaile.
                        if (webException != null &&
                            webException.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Error = ErrorCode.Unavailable;
                        }
                    }
                }

                // Same test as the first branch, so the return value is true exactly when a ticket
                // was stored.
                return result.EndedInSuccess && result.Result.success;
            }
        }

        internal class ConnectLoginContext : LoginContextBase
        {
            private string _baseUrl;
            private string RegionUrl
            {
                get 
                {
                    return _baseUrl;
                }
                set
                {
                    _baseUrl = value;
                    if(!value.StartsWith("https:"))
                    {
                        _baseUrl = "https:" + value;
                    }
                    if(!value.EndsWith("/tc/api/2.0"))
                    {
                        _baseUrl += "/tc/api/2.0";
                    }
                }
            }
            public ConnectLoginContext(string user, string secret) :
                base(user, secret)
            {
                // Only Connect sessions get an identity client, which is what makes UsingTID true.
                _tid = new BrimetoIdentity(WebClient.DevStageConstants.BrimetoIdentityConsumerKey, WebClient.DevStageConstants.BrimetoIdentityConsumerSecret);
            }

            public override string BaseUrl
            {
                get
                {
                    // Until a region is set, this falls back to the default Connect address.
                    if (!String.IsNullOrEmpty(this.RegionUrl))
                    {
                        return this.RegionUrl;
                    }

                    return DevStageConstants.ConnectUrlBase;
                }
                set
                {
                    this.RegionUrl = value;
                }
            }

            public override string AuthenticationValue
            {
                get
                {
                    return string.Format("Bearer {0}", this._token);
                }
            }

            public Models.Project CurrentProject { get; set; }

            public override bool Login()
            {
                // Cleared first, so a failed or throwing attempt leaves IsLoggedIn false instead
                // of keeping an older token.
                _token = string.Empty;
                string authString;
                authString = Utilities.Utilities.Decrypt(_userSecret);
                try
                {
                    // Login has two steps: the identity service trades the user name and password
                    // for an ID token, then Connect trades that ID token for its own access token.
                    _tid.GetAccessToken(_userName, authString);

                    string token = _tid.ID_Token;

                    // ConnectWebService captures LoginContext.Instance.BaseUrl when it is
                    // constructed. That value already reflects this session, because
                    // DoConnectLogin assigns the session before Login runs.
                    var resultGettingCCI = new WebClient.ConnectWebService().Login(token, _loginTimeout);

                    if (resultGettingCCI.EndedInSuccess)
                    {
                        _token = resultGettingCCI.Result.Token;
                    }
                    else
                    {
                        ErrorMessage = resultGettingCCI.GetErrorMessage();
                    }

                    return resultGettingCCI.EndedInSuccess;
                }
                catch (Exception ee)
                {
                    // Any exception from either step becomes the message; Error is not changed
                    // here.
                    this.ErrorMessage = ee.Message;
                    return false;
                }
            }
        }
        #endregion // Internal Classes

        #region internal methods
        #region .NET TCC Login Methods
        public bool DoTCCLogin(string userName, string password, string orgName, Action<bool> callback)
        {
            // Assigned before DoLogin, so the properties reflect the new session even while the
            // login is still running.
            _loginContext = new TCCLoginContext(userName, password, orgName);
            return DoLogin(_loginContext, callback);
        }
        #endregion

        #region .NET Connect Login Methods
        public bool DoConnectLogin(string userName, string password, Action<bool> callback)
        {
            // The new context replaces any previous one before login starts, so even a failed
            // login leaves a session with LoginType TC.
            _loginContext = new ConnectLoginContext(userName, password);

            bool success = DoLogin(_loginContext, callback);

            return success;
        }
        #endregion

        /// <summary>
        /// Set the base url for connect regions.
        /// </summary>
        /// <param name="regionUrl"></param>
        public void SetConnectRegion(string regionUrl)
        {
            // With no session, LoginType is None and this throws. The new URL passes through the
            // RegionUrl normalisation and affects requests built afterwards; the token is kept.
            if (this.LoginType != LoginContextType.TC)
            {
                throw new InvalidOperationException("Can only apply regions to connect login contexts");
            }

            ConnectLoginContext ctxt = this._loginContext as ConnectLoginContext;
            if(ctxt != null)
            {
                ctxt.BaseUrl = regionUrl;
            }
        }

        #region Setting TCC fileSpaceIDs
        /// <summary>
        /// Set the fileSpaceID for TCC login
        /// must be done during app context to preserve context
        /// for each thread to use.
        /// </summary>
        /// <param name="id"></param>
        public void SetTCCFileSpaceID(string id)
        {
            // Throws unless a TCC session exists; the id is stored on that session and is lost at
            // the next login.
            if (this.LoginType != LoginContextType.TCC)
            {
                throw new InvalidOperationException("Can only set filespaces on TCC login contexts");
            }

            TCCLoginContext ctxt = this._loginContext as TCCLoginContext;

            if (ctxt != null)
            {
                ctxt.FileSpaceID = id;
            }
        }
        #endregion

        public void SetConnectSelectedProject(GARTEBEX.DataExchange.Models.Project project)
        {
            // Throws unless a Connect session exists; the project is stored on the session and is
            // replaced by the next login.
            if (this.LoginType != LoginContextType.TC)
            {
                throw new InvalidOperationException("Can only set project for a Connect login context");
            }

            ConnectLoginContext conProjectContext = this._loginContext as ConnectLoginContext;

            if (conProjectContext != null)
            {
                conProjectContext.CurrentProject = project;
            }
        }
        #endregion

        #region private methods

        private bool DoLogin(LoginContextBase context, Action<bool> callback)
        {
            // With a callback, Login runs on a new thread that passes its result to the callback
            // on that thread. This method then returns true at once, which means only that the
            // attempt started.
            if (callback != null)
            {
                var th = new Thread(() => { callback(context.Login()); });
                th.Start();
                return true;
            }

            // Without a callback, the caller blocks until Login finishes and receives its result.
            return context.Login();
        }
#endregion // end private methods
    }
}
