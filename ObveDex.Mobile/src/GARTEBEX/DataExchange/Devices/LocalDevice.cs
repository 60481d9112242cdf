/*
 * Implements IDevice over a folder on the local file system, with every path kept under one root.
 * File paths from SyncFileInfo lose a leading backslash and go through CombineWithRoot, which
 * rejects anything that resolves outside the root. GetFiles walks the tree breadth-first and
 * builds SyncFileInfo entries with root-relative paths and MD5 hashes. WriteFile copies a stream
 * into place and sets the file times, and PostCleanup sets them again once a sync action is done.
 * Cancel raises a flag that WriteFile checks between blocks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Utilities;
using static GARTEBEX.DataExchange.Devices.DeviceIdentification;

namespace GARTEBEX.DataExchange.Devices
{
    public class LocalDevice : IDevice
    {
        string _rootPath;
        FileStream _stream;
        /// <summary>
        /// Set only by Cancel and never cleared in this class, so after Cancel every later
        /// WriteFile deletes what it wrote.
        /// </summary>
        bool _cancelled = false;
        public LocalDevice(string rootPath)
        {
            _rootPath = rootPath;
            // Path.Combine with an empty path gives the root itself, so this creates the root
            // folder before any read or listing.
            MakeDirectory("");
        }

        void MakeDirectory(string path)
        {
            string dir = string.Empty;
            // Paths that already begin with the root, such as the full path WriteFile builds, are
            // used as they are; all others are taken as relative to the root.
            if (!path.StartsWith(_rootPath))
            {
                dir = Path.Combine(_rootPath, path);
            }
            else
            {
                dir = path;
            }
            try
            {
                var info = Directory.CreateDirectory(dir);
                if (info == null)
                {
                    throw new Exception(string.Format("Failed to create directory {0}", dir));
                }
            }
            catch (Exception exc)
            {
                Log.Error(exc.Message, exc);
                throw exc;
            }
        }
        public Stream ReadFile(SyncFileInfo file)
        {
            string relativePath = file.RelativePath;
            // GetFiles produces paths like "\A\b.txt". The leading backslash is removed because
            // Path.Combine returns a rooted second path on its own, dropping the root.
            if(relativePath.StartsWith(@"\"))
            {
                relativePath = relativePath.Substring(1);
            }
            _stream = new FileStream(CombineWithRoot(relativePath), FileMode.Open, FileAccess.Read);
            return _stream;
        }

        string CombineWithRoot(string relativePath)
        {
            var combined = Path.Combine(_rootPath, relativePath);
            // The root is resolved and given exactly one trailing separator, so a sibling such as
            // "/data/jobs2" does not pass as inside "/data/jobs". An empty root stands for the
            // current directory.
            var rootFull = Path.GetFullPath(string.IsNullOrEmpty(_rootPath) ? "." : _rootPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(combined);
            // Root "/data/jobs" with "../x" resolves to "/data/x", which lacks the "/data/jobs/"
            // prefix and throws. With "A/b.txt" the check passes and the unresolved combined path
            // is returned.
            if (!full.StartsWith(rootFull, StringComparison.Ordinal))
            {
                throw new SyncException(string.Format("Path: {0} is outside of {1}", relativePath, _rootPath));
            }
            return combined;
        }
        public void WriteFile(SyncFileInfo file, Stream reader)
        {
            var completePath = GetFullPath(file);
            // The parent folder is found by cutting FileName off the end of the full path.
            MakeDirectory(completePath.EndsWith(file.FileName) ? completePath.Substring(0, completePath.Length - file.FileName.Length) : completePath);
            using (FileStream writer = new FileStream(completePath, FileMode.Create))
            {
                var buffer = new byte[4096];
                // The source is rewound first, so it must be seekable; it is copied from its start
                // in 4096-byte blocks.
                reader.Position = 0;
                int read;
                // Cancellation is checked before each read, so a cancel stops the copy after the
                // current block.
                while(!_cancelled &&  (read = reader.Read(buffer,0, buffer.Length)) > 0)
                {
                    writer.Write(buffer, 0, read);
                }
            }
            if (_cancelled == true)
            {
                // A cancelled write leaves a partial file, which is deleted here instead of
                // getting its times set.
                DeleteFile(completePath);
                return;
            }
            else
            {
                // Uses the remote modification time in UTC, or the current time when that is
                // unknown.
                DateTime utcConverted = file.ModifiedOnRemote.HasValue ? file.ModifiedOnRemote.Value.ToUniversalTime() : DateTime.UtcNow;

                // A result other than int.MaxValue is only logged; the write does not fail.
                if (NativeMethods.SetFileTimes(completePath, utcConverted, utcConverted) != int.MaxValue)
                {
                    Log.Error(string.Format("Error setting file date: {0}", file.FileName));
                }
            }
        }

        public string GetFullPath(SyncFileInfo file)
        {
            var relativePath = file.RelativePath;
            if(relativePath.StartsWith(@"\"))
            {
                relativePath = relativePath.Substring(1);
            }
            return CombineWithRoot(relativePath);
        }

        public void DeleteFile(SyncFileInfo file)
        {
            DeleteFile(GetFullPath(file));
        }

        void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void PostCleanup(SyncFileInfo file, bool sucess)
        {
            try
            {
                var path = GetFullPath(file);
                // After an upload the times become SyncDate, which TCCDevice.WriteFile takes from
                // the server. After a download they become the remote modified time, if known. Any
                // exception is swallowed, so cleanup never fails the sync.
                if (file.Action == SyncAction.Upload)
                    NativeMethods.SetFileTimes(path, file.SyncDate.ToLocalTime(), file.SyncDate.ToLocalTime());
                else if (file.Action == SyncAction.Download)
                {
                    if (file.ModifiedOnRemote.HasValue)
                    {
                        var utcConverted = file.ModifiedOnRemote.Value;
                        NativeMethods.SetFileTimes(path, utcConverted.ToLocalTime(), utcConverted.ToLocalTime());
                    }
                }
            }
            catch
            { }
        }

        public IEnumerable<SyncFileInfo> GetFiles()
        {
            foreach(var filePath in GetFiles(_rootPath))
            {
                SyncFileInfo info = null;
                try
                {
                    FileInfo fInfo = new FileInfo(filePath);
                    info = new SyncFileInfo()
                    {
                        FileName = fInfo.Name,
                        RelativePath = fInfo.FullName.Replace(_rootPath, string.Empty),
                        Size = fInfo.Length,
                        IsDirectory = false,
                        PhysicallyExists = fInfo.Exists,
                        ModifiedOnLocal = fInfo.LastWriteTime,
                        IsRemoteFile = false,
                        Root = _rootPath,
                        SyncDate = fInfo.CreationTime,
                        MD5AsBase64 = Utilities.Utilities.GetMD5AsBase64(fInfo.FullName)
                    };
                }
                catch(Exception exc)
                {
                    // A file that cannot be described is logged and skipped, and the enumeration
                    // goes on.
                    Log.Error(string.Format("Failed to get file: {0}", filePath));
                    Log.Error(exc.Message, exc);
                }
                if (info != null)
                {
                    yield return info;
                }
            }
        }

        public long FreeDiskSpace
        {
            get 
            {
                // A missing root throws, while a failed native query reports 0 free bytes.
                if (!Directory.Exists(_rootPath))
                {
                    throw new SyncException(string.Format("Path: {0} doesn't exist. Cannot calculate free space", _rootPath));
                }
                ulong freeBytesAvailable, totalNumberOfBytes, totalNumberOfFreeBytes;
                if (NativeMethods.GetDiskFreeSpaceEx(_rootPath, out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes))
                {
                    return (long)freeBytesAvailable;
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool ValidateMD5(SyncFileInfo file)
        {
            // A file with no expected hash passes without computing a local one.
            if(string.IsNullOrEmpty(file.MD5AsBase64))
            {
                return true;
            }
            var localBase64MD5 = Utilities.Utilities.GetMD5AsBase64(GetFullPath(file));
            return file.MD5AsBase64 == localBase64MD5;
        }

        IEnumerable<string> GetFiles(string rootDir) 
        {
            // Breadth-first: a folder's subfolders are queued before its files are yielded, so
            // files come out level by level from the root down.
            var toBeProcessed = new Queue<string>();
            toBeProcessed.Enqueue(rootDir);
            while(toBeProcessed.Count > 0)
            {
                rootDir = toBeProcessed.Dequeue();

                try
                {
                    string[] subFolders = Directory.GetDirectories(rootDir);
                    foreach (var subFolder in subFolders)
                    {
                        toBeProcessed.Enqueue(subFolder);
                    }
                }
                catch(Exception)
                {
                }
                string[] files = null;
                // Folders whose subfolders or files cannot be listed are skipped without an error.
                try
                {
                    files = Directory.GetFiles(rootDir);
                }
                catch(Exception)
                {
                    
                }
                if(files != null)
                {
                    for(int i=0; i < files.Length; ++i)
                    {
                        yield return files[i];
                    }
                }

                files = null;
            }
        }

        #region IDevice Members

        public IEnumerable<SyncFileInfo> GetDirectories()
        {
            // Job folders come from BTHelper rather than from this class's own walk.
            return BTHelper.GetLocalJobLists(_rootPath);
        }

        public void Cancel()
        {
            _cancelled = true;
        }

        #endregion
    }
}
