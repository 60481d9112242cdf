using System;
using System.IO;
using System.Net;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// FTP client for the log upload of the About screen: log in to a server, change to a folder on
    /// it and send a file there, over .NET's FTP client. That client logs in anew for each command
    /// and closes the connection after it, so the login and the folder are kept here between them.
    /// </summary>
    public class FTP
    {
        private readonly string m_Host;
        private NetworkCredential m_Credential;
        private string m_Directory = "/";

        /// <summary>
        /// A server given as a host name or as an ftp:// address.
        /// </summary>
        public FTP(string url)
        {
            m_Host = url.Contains("://") ? new Uri(url).Host : url.Trim('/');
        }

        public int Port { get; set; } = 21;

        /// <summary>
        /// Time in milliseconds that one command may take.
        /// </summary>
        public int ConnectionTimeout { get; set; } = 100000;

        /// <summary>
        /// Logs in, and tells whether the server took the user and password.
        /// </summary>
        public bool Connect(string user, string pass)
        {
            m_Credential = new NetworkCredential(user, pass);
            return Execute(Create(m_Directory, WebRequestMethods.Ftp.PrintWorkingDirectory));
        }

        /// <summary>
        /// Changes to a folder, relative to the current one or from the root with a leading '/';
        /// false if the server has no such folder or no login was made.
        /// </summary>
        public bool ChangeDirectory(string directory)
        {
            if (m_Credential == null)
            {
                return false;
            }
            string path = (directory.StartsWith("/") ? directory : m_Directory + directory).TrimEnd('/') + "/";
            if (!Execute(Create(path, WebRequestMethods.Ftp.ListDirectory)))
            {
                return false;
            }
            m_Directory = path;
            return true;
        }

        /// <summary>
        /// Sends the stream to the current folder under the file name of path; false if that fails
        /// or no login was made.
        /// </summary>
        public bool SendFile(Stream input, string path)
        {
            if (m_Credential == null)
            {
                return false;
            }
            try
            {
                FtpWebRequest request = Create(m_Directory + Path.GetFileName(path), WebRequestMethods.Ftp.UploadFile);
                using (Stream output = request.GetRequestStream())
                {
                    input.CopyTo(output);
                }
                using (request.GetResponse())
                {
                }
                return true;
            }
            catch (Exception ex) when (ex is WebException || ex is IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Forgets the login and the folder; the next command needs Connect again.
        /// </summary>
        public void Disconnect()
        {
            m_Credential = null;
            m_Directory = "/";
        }

        private FtpWebRequest Create(string path, string method)
        {
            Uri uri = new UriBuilder(Uri.UriSchemeFtp, m_Host, Port, path).Uri;
#pragma warning disable SYSLIB0014
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
#pragma warning restore SYSLIB0014
            request.Method = method;
            request.Credentials = m_Credential;
            request.Timeout = ConnectionTimeout;
            request.ReadWriteTimeout = ConnectionTimeout;
            request.UseBinary = true;
            return request;
        }

        private static bool Execute(FtpWebRequest request)
        {
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception ex) when (ex is WebException || ex is IOException)
            {
                return false;
            }
        }
    }
}
