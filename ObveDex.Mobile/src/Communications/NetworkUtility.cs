/*
 * Checks for a usable local network address and runs HTTP GET requests, optionally with user name
 * and password credentials. One request method reports only whether a response arrived, and the
 * other saves the response body to a file. Every public method returns false instead of throwing,
 * whether the input is empty or an exception occurs. The download method passes its open response
 * stream to the private file writer before the response is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace ObveDex.Mobile.Communications
{
    public class NetworkUtility
    {
        public static Boolean IsConnectedToInternet()
        {
            try
            {
                // Resolves the local host name rather than contacting a remote server, and keeps
                // only IPv4 addresses, so IPv6 addresses never count.
                var list = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(x => x.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToList();
               
                var r = false;               
                foreach (IPAddress ipaddress in list)
                {
                    if (!IPAddress.IsLoopback(ipaddress))
                    {
                        r = true;
                    }
                }
                return r;

            }
            catch (System.Exception)
            {
                // A failed host name lookup is reported as not connected.
                return false;
            }
        }

        public static Boolean HttpSendGetMethod(String url, String user, String pass, Boolean isCredential)
        {
            // Empty arguments are rejected before any request is built, and user and pass are
            // checked only when isCredential is set.
            if(string.IsNullOrEmpty(url))
            {
                return false;
            }

            if (isCredential)
            {
                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pass))
                {
                    return false;
                }
            }

            try
            {
                WebRequest request = HttpWebRequest.Create(url);

                if (isCredential)
                {
                    request.Credentials = new NetworkCredential(user, pass);
                }

                // Success means only that GetResponse returned, because an error status from the
                // server raises WebException and yields false, and the body is never read.
                using (WebResponse response = request.GetResponse())
                {

                }
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public static Boolean MakeFileByHttpGetResponse(String url, String user, String pass, Boolean isCredential, String filePath)
        {
            if (String.IsNullOrEmpty(url) || String.IsNullOrEmpty(filePath))
            {
                return false;
            }

            if(isCredential)
            {
                if (String.IsNullOrEmpty(user) || String.IsNullOrEmpty(pass))
                {
                    return false;
                }
            }

            try
            {
                WebRequest request = HttpWebRequest.Create(url);
                
                if (isCredential)
                {
                    request.Credentials = new NetworkCredential(user, pass);
                }

                using (WebResponse response = request.GetResponse())
                {
              
                    // The copy runs inside the using block so the response stays open until
                    // MakeFile has finished reading its stream.
                    return MakeFile(response.GetResponseStream(), filePath);
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private static Boolean MakeFile(Stream reader, String path)
        {
            if(reader == null || String.IsNullOrEmpty(path))
            {
                return false;
            }

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                using (FileStream writer = new FileStream(path, FileMode.Create))
                {
                    byte[] data = new byte[4096];

                    int count = 0;

                    // Copies in 4096-byte chunks until Read returns 0, so a 10000-byte body is
                    // written as 4096, 4096 and 1808 bytes.
                    while ((count = reader.Read(data, 0, data.Length)) > 0)
                    {
                        writer.Write(data, 0, count);
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }
    }
}
