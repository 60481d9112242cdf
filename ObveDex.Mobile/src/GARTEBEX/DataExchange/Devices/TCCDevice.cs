/*
 * Implements IDevice over a remote TCC file space for the user of the current TCC login. Paths
 * come from the root folder plus each file's relative path, changed to forward slashes. ReadFile
 * and WriteFile start an asynchronous transfer through TCCWebService, block on the helper's wait
 * handle until it is signalled, and then check the result. Every download goes into one temporary
 * file beside the assembly, which the caller reads through the returned stream; PostCleanup then
 * closes that stream and deletes the file. The listing methods fetch the whole tree under the root
 * and then flatten or filter it.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using GARTEBEX.DataExchange.WebClient;
using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Models.HttpResponses;
using GARTEBEX.DataExchange.Utilities;
namespace GARTEBEX.DataExchange.Devices
{
    public class TCCDevice : IDevice
    {
        /// <summary>
        /// Kept so PostCleanup can close the stream over the temporary download file.
        /// </summary>
        FileStream _readStream;
        LoginContext.TCCLoginContext _currentContext;
        /// <summary>
        /// Kept so Cancel can stop a running download.
        /// </summary>
        FileDownloaderUploaderHelper<string> _readHelper;
        FileDownloaderUploaderHelper<UploadSuccess> _writeHelper;
        /// <summary>
        /// Each ReadFile downloads into this same path, so reads on one instance share a single
        /// temporary file.
        /// </summary>
        string _tempDownloadFile =
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase), "tempFile.zzz");
        string _root = "/";
        public TCCDevice(string rootFolder)
        {
            // FileSpaceID is taken from the context captured here, while BaseUrl is read from
            // LoginContext.Instance on each call.
            _currentContext = LoginContext.Instance.CurrentLoginContext as LoginContext.TCCLoginContext;
            if(!LoginContext.Instance.IsLoggedIn
                || _currentContext == null)
            {
                throw new InvalidOperationException("User is not logged in for TCC");
            }
            // Null or "" becomes "/", and "Jobs" becomes "/Jobs".
            if(string.IsNullOrEmpty(rootFolder))
            {
                rootFolder = "/";
            }
            if(!rootFolder.StartsWith("/"))
            {
                rootFolder = "/" + rootFolder;
            }
            _root = rootFolder;
        }

        void ValidatePath(string path)
        {
            var service = new TCCWebService();
            var queryString = service.CreateQueryStringBase("dir");
            queryString.AddValue("filespaceid", _currentContext.FileSpaceID);
            queryString.AddValue("path", path);
            var result = service.DownloadJson<FileEntries>(queryString.ToString());
            // If the listing succeeds, the folder exists. Any failure is taken to mean it is
            // missing and must be created.
            if (result.EndedInSuccess) return;
            Log.Debug(string.Format("Failed to get dir {0}. Creating now.", result.GetErrorMessage()));

            var mkdirService = new TCCWebService();
            queryString = mkdirService.CreateQueryStringBase("MkDir");
            queryString.AddValue("path", path);
            // bool.ToString gives "True" here, while WriteFile sends its flag in lowercase.
            queryString.AddValue("force", true.ToString());
            queryString.AddValue("filespaceid", _currentContext.FileSpaceID);
            var mkdirResult = mkdirService.DownloadJson<Success>(queryString.ToString());
            if(!mkdirResult.EndedInSuccess)
            {
                throw new SyncException(string.Format("Failed to create directory {0}", path));
            }
        }
        string GetFullTCCPath(SyncFileInfo file)
        {

            // With separator '\', root "/Jobs" and "\A\b.txt" give "/Jobs/\A\b.txt", then
            // "/Jobs//A/b.txt", then "/Jobs/A/b.txt". A second "//" pass is needed because one
            // pass only shortens "///" to "//".
            return (_root + "/" + file.RelativePath)
                .Replace(Path.DirectorySeparatorChar.ToString()+Path.DirectorySeparatorChar.ToString(), @"/")
                .Replace(Path.DirectorySeparatorChar, '/')
                .Replace("//", "/")
                .Replace("//", "/");
        }
        string GetHexMD5FromBase64(string base64)
        {
            // Bytes AB 01 become "AB-01" and then "ab01", the lowercase hex sent as md5hash. A
            // null input throws from Convert.FromBase64String.
            return BitConverter.ToString(Convert.FromBase64String(base64)).Replace("-", "").ToLower();
        }
        List<SyncFileInfo> GetRecursizeFiles(FileEntry[] entries)
        {
            var list = new List<SyncFileInfo>();
            // Folders are descended depth-first and their files gathered into one flat list; an
            // empty or null folder adds nothing.
            if (entries == null || entries.Length == 0)
                return list;

            foreach(var entry in entries)
            {
                if(entry.isFolder)
                {
                    list.AddRange(GetRecursizeFiles(entry.entries));
                }
                else
                {
                    list.Add(new SyncFileInfo()
                    {
                        FileName = GetFileName(entry.FileName),
                        ModifiedOnRemote = entry.Modified,
                        IsRemoteFile = true,
                        PhysicallyExists =  false,
                        RelativePath = GetWindowsRelativePath(entry.FileName),
                        Size = entry.Size,
                        SyncDate = entry.Modified
                    });
                }
            }
            return list;
        }

        string GetWindowsRelativePath(string tccPath)
        {
            return tccPath.Replace('/', Path.DirectorySeparatorChar);
        }
        string GetFileName(string entryName)
        {
            if (string.IsNullOrEmpty(entryName))
                throw new InvalidOperationException("entry name cannot be empty");
            var windowsRelative = GetWindowsRelativePath(entryName);
            // The service names use '/', so "Jobs/A/b.txt" gives "b.txt".
            return string.IsNullOrEmpty(windowsRelative) ? entryName : Path.GetFileName(windowsRelative);
        }
        public Stream ReadFile(SyncFileInfo file)
        {
            var queryString = new QueryString(LoginContext.Instance.BaseUrl, "getFile");
            queryString.AddValue(TCCWebService._FileSpaceId, _currentContext.FileSpaceID);
            queryString.AddValue("path", GetFullTCCPath(file));

            var service = new TCCWebService();
            _readHelper = new FileDownloaderUploaderHelper<string>(service, file.Size);
            // The wait handle is taken before the download starts, and WaitOne blocks until it is
            // signalled.
            var flag = _readHelper.StartMonitoring();
            service.DownloadFileAsync(queryString, _tempDownloadFile, _readHelper.DownloadUploadCompleted, false);
            flag.WaitOne();

            var result = _readHelper.Result;
            if(result == null || !result.EndedInSuccess)
            {
                // A missing or failed result throws. On success the server's MD5 is copied onto
                // the file.
                throw new SyncException(result != null ? result.GetErrorMessage() : "File download returned no result");
            }
            else if (result is DataWebClientResult<string>)
            {
                var dataResult = (result as DataWebClientResult<string>);
                file.MD5AsBase64 = dataResult.ResponseMD5;
            }
            // The caller reads the data from the temporary file through this stream, which
            // PostCleanup later closes.
            return _readStream = new FileStream(_tempDownloadFile, FileMode.Open);
        }

        public void WriteFile(SyncFileInfo file, Stream fileStream)
        {
            var tccFilePath = GetFullTCCPath(file);
            var directory = tccFilePath;
            // The target folder is the TCC path minus the file name; ValidatePath checks it and
            // creates it if needed before the upload.
            if (directory.EndsWith(file.FileName))
            {
                directory = tccFilePath.Substring(0, tccFilePath.Length - (file.FileName.Length));
            }
            ValidatePath(directory);
            var queryString = new QueryString(LoginContext.Instance.BaseUrl, "PutFile");

            var nvc = new NameValueCollection();
            nvc.Add("filespaceId", _currentContext.FileSpaceID);
            nvc.Add("path", tccFilePath);
            nvc.Add("replace", true.ToString().ToLower());
            // The file must carry its MD5 in base64, since it is converted to hex here.
            nvc.Add("md5hash", GetHexMD5FromBase64(file.MD5AsBase64));

            var server = new TCCWebService();
            _writeHelper = new FileDownloaderUploaderHelper<UploadSuccess>(server, file.Size);
            var flag = _writeHelper.StartMonitoring();
            server.UploadFileAsync(queryString.ToString(), file, nvc, "upfile", _writeHelper.DownloadUploadCompleted,
                false, null, fileStream);
            flag.WaitOne();
            
            var result = _writeHelper.Result;
            if (!result.EndedInSuccess)
            {
                throw new SyncException(result.GetErrorMessage());
            }
            // After the upload the file is listed again without recursion. The first entry's
            // modification time becomes SyncDate, which LocalDevice.PostCleanup applies to the
            // local copy.
            var fileInfo = new TCCWebService().GetFiles(_currentContext.FileSpaceID, tccFilePath, false);
            if(!fileInfo.EndedInSuccess)
            {
                throw new SyncException("Failed to get file status after upload of file");
            }
            var syncDate = fileInfo.Result.entries[0].Modified;
            file.SyncDate = syncDate;
        }

        public void DeleteFile(SyncFileInfo file)
        {
            var queryString = new QueryString(LoginContext.Instance.BaseUrl, "del");
            queryString.AddValue(TCCWebService._FileSpaceId, _currentContext.FileSpaceID);
            queryString.AddValue("path", GetFullTCCPath(file));
            
            var service = new TCCWebService();
            // The delete waits at most 15 seconds. A failure throws with the full query string and
            // the service message.
            var result = service.DownloadJson<Dictionary<string, string>>(queryString.ToString(), TimeSpan.FromSeconds(15));
            if (!result.EndedInSuccess)
            {
                throw new SyncException(string.Format("Failed to delete TCC file path: {0}.{1}Message: {2}",
                    queryString.ToString(), Environment.NewLine, result.GetErrorMessage()));
            }
        }

        /// <summary>
        /// Closes the download stream and deletes the temporary file whatever the transfer's
        /// outcome, ignoring errors from both.
        /// </summary>
        public void PostCleanup(SyncFileInfo file, bool writeSuccess)
        {
            try
            {
                if (_readStream != null)
                {
                    _readStream.Close();
                    _readStream.Dispose();
                }
            }
            catch(ObjectDisposedException)
            {}
            _readStream = null;
            try
            {

                File.Delete(_tempDownloadFile);
            }
            catch (Exception)
            { }
        }

        public long FreeDiskSpace
        {
            // Remote space is not measured, so any free-space check against this device passes.
            get { return long.MaxValue; }
        }

        public bool ValidateMD5(SyncFileInfo file)
        {
            // Always passes here. ReadFile records the server's MD5 on the file instead.
            return true;
        }

        public static string ByteArrayToString(byte[] ba)
        {
            // Two lowercase hex digits per byte, so {0xAB, 0x01} gives "ab01", the same form as
            // GetHexMD5FromBase64.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        public IEnumerable<SyncFileInfo> GetDirectories()
        {
            var list = new List<SyncFileInfo>();
            // The whole tree under the root is fetched, but only its top-level folder entries are
            // kept, marked as directories.
            var result = new TCCWebService().GetFiles(_currentContext.FileSpaceID, _root, true);
            if (!result.EndedInSuccess)
            {
                Log.Error(string.Format("TCC Get Files failed: {0}", result.GetErrorMessage()));
                return list;
            }
            foreach (var entry in result.Result.entries)
            {
                if (entry.isFolder)
                {
                    list.Add(new SyncFileInfo()
                    {
                        FileName = GetFileName(entry.FileName),
                        ModifiedOnRemote = entry.Modified,
                        IsDirectory = true,
                        IsRemoteFile = false,
                        PhysicallyExists = false,
                        RelativePath = GetWindowsRelativePath(entry.FileName),
                        Size = entry.Size,
                        SyncDate = entry.Modified
                    });
                }
            }
            return list;
        }

        public IEnumerable<SyncFileInfo> GetFiles()
        {
            var list = new List<SyncFileInfo>();
            // Same listing as GetDirectories. Folders are flattened through GetRecursizeFiles, and
            // every file is marked remote and not yet present locally.
            var result = new TCCWebService().GetFiles(_currentContext.FileSpaceID, _root, true);
            if (!result.EndedInSuccess)
            {
                Log.Error(string.Format("TCC Get Files failed: {0}", result.GetErrorMessage()));
                return list;
            }
            foreach(var entry in result.Result.entries)
            {
                if(entry.isFolder)
                {
                    list.AddRange(GetRecursizeFiles(entry.entries));
                }
                else
                {
                    list.Add(new SyncFileInfo()
                    {
                        FileName = GetFileName(entry.FileName),
                        ModifiedOnRemote = entry.Modified,
                        IsRemoteFile = true,
                        PhysicallyExists = false,
                        RelativePath = GetWindowsRelativePath(entry.FileName),
                        Size = entry.Size,
                        SyncDate = entry.Modified
                    });
                }
            }
            return list;
        }


        #region IDevice Members


        public void Cancel()
        {
            // Only the download helper is cancelled; _writeHelper is left alone.
            if(_readHelper != null)
            {
                _readHelper.Cancel();
            }
        }

        #endregion
    }
}
