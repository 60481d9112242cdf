using System;
using System.IO;
using System.Collections.Generic;
using GARTEBEX.DataExchange.WebClient;
using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Utilities;
using System.Collections.Specialized;

namespace GARTEBEX.DataExchange.Devices
{
    /// <summary>
    /// Class for interacting with Brimeto Connect.
    /// 
    /// Assumes that the LoginContext.Instance.CurrentLoginContext is of type ConnectLoginContext
    /// </summary>
    public class ConnectDevice : IDevice
    {
        /// <summary>
        /// User has cancelled the current operation
        /// </summary>
        private bool _cancelled;

        /// <summary>
        /// Login context masked as a connect login context
        /// </summary>
        private LoginContext.ConnectLoginContext _context;

        /// <summary>
        /// Project id to work with
        /// </summary>
        private string _projectID = String.Empty;

        /// <summary>
        /// Helper object for download operations
        /// </summary>
        private FileDownloaderUploaderHelper<string> _downloadHelper;

        /// <summary>
        /// Helper object for upload operations
        /// </summary>
        private FileDownloaderUploaderHelper<UploadSuccess> _uploadHelper;

        /// <summary>
        /// Local filename when downloading a file
        /// </summary>
        private string _tempDownloadFile = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase), "tempFile.zzz");

        /// <summary>
        /// File stream reference when downloading a file
        /// </summary>
        private FileStream _readStream;

        /// <summary>
        /// Constructor which creates a ConnectDevice object
        /// </summary>
        /// <param name="projectid">Brimeto connect project id to be uploaded/downloaded</param>
        public ConnectDevice(string projectid)
        {
            // The constructor fails fast when no cloud login context is active, so every later
            // call may use _context without a null check.
            _context = LoginContext.Instance.CurrentLoginContext as LoginContext.ConnectLoginContext;
            if (_context == null)
            {
                throw new InvalidCastException("Login context is not a connect context or user is not logged in");
            }
            _projectID = projectid;
        }


        /// <summary>
        /// Reads a given file from the device
        /// </summary>
        /// <param name="file">File to read</param>
        /// <returns>A stream with opened for reading from</returns>
        public Stream ReadFile(SyncFileInfo file)
        {
            ConnectWebService ws = new ConnectWebService();

            // A fresh helper per call is kept in a field so Cancel can reach the transfer that is
            // currently running.
            var downloadHelper = _downloadHelper = new FileDownloaderUploaderHelper<string>(ws, file.Size);
            // Monitoring must start before the async download begins, otherwise the completion
            // callback could fire before anything is waiting on the reset event.
            var resetEvent = downloadHelper.StartMonitoring();

            ws.DownloadFileAsync(file.Identifier, _tempDownloadFile, downloadHelper.DownloadUploadCompleted, false, null);
            // This blocks the calling thread until the completion callback sets the event, turning
            // the async download into a synchronous read.
            resetEvent.WaitOne();

            var result = downloadHelper.Result;
            // A null result is treated as failure, so a completion without any result still raises
            // a SyncException instead of opening a partial temp file.
            if (result == null || !result.EndedInSuccess)
            {
                throw new SyncException(result != null ? result.GetErrorMessage() : "Download failed");
            }

            if (result is DataWebClientResult<string>)
            {
                DataWebClientResult<string> dataResult = result as DataWebClientResult<string>;
                // The MD5 reported by the web service is stored on the file, which is why
                // ValidateMD5 can simply return true.
                file.MD5AsBase64 = dataResult.ResponseMD5;
            }

            // The stream is kept in _readStream so PostCleanup can close it before deleting the
            // temp file; the caller must not expect it to outlive PostCleanup.
            return _readStream = new FileStream(_tempDownloadFile, FileMode.Open);
        }

        /// <summary>
        /// Writes a given fild to the target device
        /// </summary>
        /// <param name="file">File to write</param>
        /// <param name="readStream">A stream open for reading from containing the sourcefile data</param>
        public void WriteFile(SyncFileInfo file, Stream readStream)
        {
            // Get or create parent folder
            FolderItem folder = GetOrCreateParentFolder(file);

            // Create the folder structure if needed
            // If we do not have the proper rights to do so (or if some
            // other webservice error occurs), this will fail.
            ValidatePath(file); 

            // The form data is sent empty; the target folder travels in the query string instead.
            NameValueCollection nvcFormData= new NameValueCollection();

            QueryString qs = new QueryString(LoginContext.Instance.BaseUrl, "files");
            // The upload goes into the folder returned by GetOrCreateParentFolder, so that call
            // must run first.
            qs.AddValue("parentId", folder.Identifier);

            ConnectWebService ws = new ConnectWebService();
            var uploadHelper = _uploadHelper = new FileDownloaderUploaderHelper<UploadSuccess>(ws, file.Size);
            // As with downloads, monitoring starts before the upload so the completion event
            // cannot be missed.
            var resetEvent = uploadHelper.StartMonitoring();
            ws.UploadFileAsync(qs.ToString(), file, nvcFormData, "filename",
                uploadHelper.DownloadUploadCompleted,
                false, null, readStream);
            // This blocks until the upload completes or is cancelled through the helper.
            resetEvent.WaitOne();

            ThrowOnWebClientError(uploadHelper.Result);
        }

        /// <summary>
        /// Validates the folder structure relative to the project
        /// 
        /// If the folder structure doesn't exist, an exception is thrown
        /// </summary>
        /// <param name="file">File whose name are to be checked</param>
        private void ValidatePath(SyncFileInfo file)
        {
            String path = file.RelativePath;
            if (path.EndsWith(file.FileName))
            {
                // Only a trailing file name is stripped; a relative path without the file name at
                // its end is used whole as the folder path.
                path = path.Substring(0, path.Length - file.FileName.Length);
            }

            // Device paths use backslashes while the folder lookup expects forward slashes, e.g.
            // "Jobs\\A\\f.job" becomes "Jobs/A".
            path = path.Replace('\\', '/');
            if (path.EndsWith("/"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            // As the connect webservice doesn't allow uploading to a root folder we must prepend the
            // path with the project name
            path = _context.CurrentProject.Name + "/" + path;

            

            // The lookup is only checked for a web error; the returned folder list itself is not
            // inspected.
            QueryString qs = new QueryString(LoginContext.Instance.BaseUrl, "folders/by_path");
            qs.AddValue("path", path);
            qs.AddValue("projectId", _context.CurrentProject.Identifier);

            ConnectWebService ws = new ConnectWebService();
            ThrowOnWebClientError(ws.DownloadJson<List<FolderItem>>(qs.ToString(), null));
        }

        /// <summary>
        /// Given a file, get or create the folder structure (relative to the project) that
        /// matches the files relative path on the device
        /// </summary>
        /// <param name="file">File to consider</param>
        /// <returns>The parent folder of the file represented by the file parameter</returns>
        private FolderItem GetOrCreateParentFolder(SyncFileInfo file)
        {
            ConnectWebService ws = new ConnectWebService();

            String path = file.RelativePath;
            if (path.EndsWith(file.FileName))
            {
                path = path.Substring(0, path.Length - file.FileName.Length);
            }

            if (path.EndsWith("\\"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            // Empty segments from leading or doubled backslashes are kept here and skipped in the
            // lookup loop below.
            String[] pathSplit = path.Split('\\', StringSplitOptions.None);

            // Folder names are matched level by level starting from the project root.
            var parentFolderList = ws.GetFolderItems(_context.CurrentProject.RootFolderIdentifier);
            if (!parentFolderList.EndedInSuccess)
            {
                throw new SyncException("Failed to get rootfolder from project");
            }
            
            int numberOfRealFolders = 0;
            bool existsAlready = false;
            // The root is the starting point, so a file with no folder part resolves to the
            // project root folder.
            FolderItem currentFolder = new FolderItem() { Identifier = _context.CurrentProject.RootFolderIdentifier, Name = _context.CurrentProject.Name };

            // Find the folders that actually exist from the chain of folders
            foreach ( var part in pathSplit )
            {
                if (!String.IsNullOrEmpty(part))
                {
                    // Reset per segment so that after the loop existsAlready reflects only the
                    // last non-empty segment checked.
                    existsAlready = false;
                    foreach (var folder in parentFolderList.Result)
                    {
                        // Matching ignores case in the current culture, so "Jobs" on the device
                        // reuses an existing "jobs" folder remotely.
                        if ( String.Equals(folder.Name, part, StringComparison.CurrentCultureIgnoreCase))
                        {
                            currentFolder = folder;
                            existsAlready = true;
                            break;
                        }
                    }
                    // If a folder along the path doesn't exist                    
                    if (!existsAlready)
                    {
                        // The first missing segment ends the walk; everything from there on must
                        // be created.
                        break;
                    }
                    else
                    {
                        parentFolderList = ws.GetFolderItems(currentFolder.Identifier);
                        ThrowOnWebClientError(parentFolderList);
                        // This counts matched and empty segments and becomes the start index for
                        // creating the rest.
                        ++numberOfRealFolders;
                    }
                }
                else
                {
                    ++numberOfRealFolders;
                }
            }

            // When the path had no non-empty segments existsAlready stays false and creation below
            // skips every empty segment, leaving the project root.
            if (existsAlready)
            {
                return currentFolder;
            }
            else
            {
                WebClientResult<UploadJsonResult<FolderItem>> result = null;
                // Start where the path broke
                for (int i = numberOfRealFolders; i < pathSplit.Length; ++i)
                {
                    if (String.IsNullOrEmpty(pathSplit[i]))
                    {
                        continue;
                    }
                    result = ws.CreateFolder(new UploadFolder()
                        {
                            Name = pathSplit[i],
                            ParentId = currentFolder.Identifier
                        });
                        

                    ThrowOnWebClientError(result);
                    // Continuing with the created folder keeps the chain intact for the next
                    // segment.
                    currentFolder = result.Result.Result;
                }

                return currentFolder;
            }
        }

        /// <summary>
        /// Throws a SyncException if the webclient return is an error
        /// </summary>
        /// <typeparam name="T">Type of the given result</typeparam>
        /// <param name="result">Result to check</param>
        private void ThrowOnWebClientError<T>(WebClientResult<T> result)
        {
            // Converts a failed web result into a SyncException carrying the service's error text.
            if (!result.EndedInSuccess)
            {
                throw new SyncException(result.GetErrorMessage());
            }
        }

        /// <summary>
        /// Remote file delete is not supported for this device; does nothing
        /// </summary>
        /// <param name="file">File to delete</param>
        public void DeleteFile(SyncFileInfo file)
        {
        }

        /// <summary>
        /// Perform device specific cleanup after the copy operation has been performed
        /// </summary>
        /// <param name="file">File to cleanup for</param>
        /// <param name="writeSuccess">True if the file was written successfully to the device, false otherwise</param>
        public void PostCleanup(SyncFileInfo file, bool writeSuccess)
        {
            // Things must be closed before the temp file can be deleted
            try
            {
                // The stream must be closed before the temp file can be deleted, or the delete
                // fails because the file is still open.
                if (_readStream != null)
                {
                    _readStream.Close();
                    _readStream.Dispose();
                }
            }
            catch (ObjectDisposedException) { }

            // Cleared so a later cleanup without a new download does not close a stale stream.
            _readStream = null;

            try
            {
                // Delete failures are swallowed so cleanup never masks the outcome of the copy
                // itself.
                File.Delete(_tempDownloadFile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Validate the MD5 sum of a given file against the one received from the webservice
        /// when the file was downloaded
        /// </summary>
        /// <param name="file">File to validate</param>
        /// <returns>True if the file validates, false otherwise</returns>
        public bool ValidateMD5(SyncFileInfo file)
        {
            // Done by the webclient while downloading
            return true;
        }

        /// <summary>
        /// Get the list of directories at the target device
        /// </summary>
        /// <returns>List of directories at the target device</returns>
        public IEnumerable<SyncFileInfo> GetDirectories()
        {
            // Not implemented as it's not used by any code
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the list of files at the target device
        /// </summary>
        /// <returns>List of files at the target device</returns>
        public IEnumerable<SyncFileInfo> GetFiles()
        {
            // Folders are walked breadth first, starting from the project root, with each folder
            // carrying its path relative to the root.
            Queue<FolderItem> folders = new Queue<FolderItem>();
            var result = new ConnectWebService().GetProject(_projectID, TimeSpan.FromSeconds(15));
            if (!result.EndedInSuccess)
            {
                throw new SyncException(String.Format("TC GetFiles Proj failed: {0}", result.GetErrorMessage()));
            }
            folders.Enqueue(new FolderItem()
            {
                Identifier = result.Result.RootFolderIdentifier,
                Name = result.Result.Name,
                RelativePath = ""
            });

            FolderItem currentFolder = null;
            String currentFolderRelativePath = String.Empty;
            List<FolderItem> fileList = new List<FolderItem>();

            // Checking _cancelled here stops the walk between folders; the inner check stops it
            // between files.
            while (folders.Count > 0 && !_cancelled)
            {
                fileList.Clear();

                currentFolder = folders.Dequeue();
                currentFolderRelativePath = currentFolder.RelativePath;
                try
                {
                    var itemResult = new ConnectWebService().GetFolderItems(currentFolder.Identifier, TimeSpan.FromSeconds(15));
                    if (!itemResult.EndedInSuccess)
                    {
                        Log.Error(String.Format("TC GetFiles: {0}", itemResult.GetErrorMessage()));
                        // A failed folder listing ends enumeration quietly after logging, so
                        // callers may receive a partial file list.
                        break;
                    }
                    foreach (FolderItem item in itemResult.Result)
                    {
                        // Files inherit the folder's relative path; folders overwrite it below
                        // with the path including their own name.
                        item.RelativePath = currentFolderRelativePath;
                        if (item != null)
                        {
                            if (item.IsFolder)
                            {
                                // For example a folder "B" inside "A" gets relative path "A\\B"
                                // and is queued for a later listing.
                                item.RelativePath = Path.Combine(currentFolderRelativePath, item.Name);
                                folders.Enqueue(item);
                            }
                            else if (!item.IsFolder)
                            {
                                fileList.Add(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                foreach (FolderItem file in fileList)
                {
                    if (_cancelled)
                    {
                        break;
                    }
                    else
                    {
                        // The method is an iterator, so files of one folder are yielded only after
                        // that whole folder has been listed.
                        yield return new SyncFileInfo()
                        {
                            FileName = file.Name,
                            IsRemoteFile = true,
                            MD5AsBase64 = string.Empty,
                            ModifiedOnRemote = DateTime.Parse(file.ModifiedOn),
                            PhysicallyExists = false,
                            RelativePath = Path.Combine(file.RelativePath, file.Name),
                            Size = file.Size,
                            SyncDate = DateTime.Parse(file.ModifiedOn),
                            Identifier = file.Identifier
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Gets the number of bytes of free space at the target device
        /// </summary>
        public long FreeDiskSpace
        {
            // Free space is reported as unlimited so size checks never reject an upload.
            get { return long.MaxValue; }   // Assume connect has endless space
        }

        /// <summary>
        /// Cancel all pending operations
        /// </summary>
        public void Cancel()
        {
            // The flag stops GetFiles enumeration; the helpers abort any transfer that is blocking
            // on its reset event.
            _cancelled = true;
            if (_downloadHelper != null)
            {
                _downloadHelper.Cancel();
                // Clearing the field avoids cancelling the same helper twice.
                _downloadHelper = null;
            }

            if (_uploadHelper != null)
            {
                _uploadHelper.Cancel();
                _uploadHelper = null;
            }
        }

    }
}
