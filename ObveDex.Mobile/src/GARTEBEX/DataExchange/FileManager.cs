/*
 * Compares the file lists of a host and a remote device and copies files between them. GetSyncList
 * pairs entries by normalized relative path and labels each one upload, download, none or
 * conflict; GetSyncListAsync runs it on a new thread. Syncfiles and WorkerSync (through Sync)
 * resolve conflicts, download remote-to-host first and upload host-to-remote second, check each
 * copy with ValidateMD5 and delete copies that fail. DownloadFile and UploadFile do the same for
 * one file. All of them share the volatile _cancelled flag, which Cancel sets and the loops check
 * between steps; Sync, GetDirectories, GetSyncListAsync and Cleanup reset it, while Syncfiles,
 * DownloadFile and UploadFile do not, so an earlier Cancel still stops them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ObveDex.Mobile.Common;
using GARTEBEX.DataExchange.Devices;
using GARTEBEX.DataExchange.Models;
using GARTEBEX.DataExchange.Utilities;

namespace GARTEBEX.DataExchange
{
    /// <summary>
    /// Thrown by the transfer methods when a copied file fails ValidateMD5; every throw in this
    /// class is caught by the enclosing catch, which logs the message.
    /// </summary>
    public class SyncException : Exception
    {
        public SyncException(string message) : base(message)
        {
        }
    }
    public class FileManager
    {
        /// <summary>
        /// Decides what happens to entries marked Conflict: ReplaceLocalFile queues them for
        /// download, ReplaceRemoteFile for upload, None leaves them alone, and IndividualPrompt
        /// hands them to the caller (Syncfiles) or to ConflictHandler (WorkerSync).
        /// </summary>
        public enum ConflictResolution
        {
            None,
            IndividualPrompt,
            ReplaceLocalFile,
            ReplaceRemoteFile
        }

        /// <summary>
        /// RemoteIsNewer is compared as the integer 1 against CompareTimeUTC results in
        /// SetSyncActionDates; LocalIsNewer is 0.
        /// </summary>
        private enum Modification
        {
            LocalIsNewer,
            RemoteIsNewer
        }
        /// <summary>
        /// Separate from Models.SyncAction, which is the type the sync lists carry and are filtered
        /// on in this class.
        /// </summary>
        public enum SyncAction
        {
            NoAction,
            DeleteLocal,
            DeleteRemote,
            Download,
            Upload,
            UserAction
        }

        public enum SyncMode
        {
            Auto,
            Manual
        }

        /// <summary>
        /// Syncfiles passes the same SyncEventArgs instance on every call, so a handler that keeps
        /// it sees later values.
        /// </summary>
        public delegate void SyncEventHandler(SyncEventArgs e);

        /// <summary>
        /// WorkerSync calls this once per conflict in IndividualPrompt mode; setting doForAllFiles
        /// to true makes the returned choice apply to every later conflict without more calls.
        /// </summary>
        public delegate ConflictResolution SyncFilesDelegate(List<SyncFileInfo> conflictFiles, SyncFileInfo currentFile, IDevice host, IDevice remote, out bool doForAllFiles);

        /// <summary>
        /// Syncfiles fills only FileCount, FileName and Progress; the other fields keep their
        /// defaults there.
        /// </summary>
        public class SyncEventArgs : EventArgs
        {
            public bool Cancel;
            public Exception Exception;
            public int Progress;
            public bool Completed;
            public string FileName;
            public long FileSize;
            public long FileSizeRemaining;
            public int FileCount;
            public long TotalFileSize;
            public long TotalFileSizeRemaining;
        }

        public SyncEventHandler SyncHandler;

        /// <summary>
        /// Volatile because Cancel may set it from another thread while a transfer loop reads it.
        /// </summary>
        private volatile bool _cancelled;
        /// <summary>
        /// Cancel forwards cancellation to these when they are non-null; Cleanup sets both to null.
        /// </summary>
        private IDevice _host;
        private IDevice _remote;
        private List<string> _syncErrors = new List<string>();

        /// <summary>
        /// When null, WorkerSync applies the given resolution to all conflicts at once.
        /// </summary>
        public SyncFilesDelegate ConflictHandler;

        /// <summary>
        /// Runs the whole sync on the calling thread and returns when WorkerSync ends; problems
        /// surface only through Log and MesBox.ShowError.
        /// </summary>
        public void Sync(IDevice host, IDevice remote, List<SyncFileInfo> files, ConflictResolution conflictResolution)
        {
            _cancelled = false;
            WorkerSync(host, remote, files, conflictResolution);
        }

        public void Cancel()
        {
            // The flag is set first so loops stop at their next check, then each device is asked
            // to stop its own operation.
            _cancelled = true;
            if (_host != null) _host.Cancel();
            if (_remote != null) _remote.Cancel();
        }

        /// <summary>
        /// Returns false for a null or empty list and after any download or upload failure.
        /// Conflicts under IndividualPrompt are only handed back in conflictsFiles and are not
        /// transferred here.
        /// </summary>
        public bool Syncfiles(IDevice host, IDevice remote, List<SyncFileInfo> files, ConflictResolution conflictResolution, out List<SyncFileInfo> conflictsFiles)
        {
            List<SyncFileInfo> filesToRemoveFromSynchronization = new List<SyncFileInfo>();
            conflictsFiles = new List<SyncFileInfo>();

            if (files == null || files.Count == 0)
                return false;

            SyncEventArgs eventArgs = new SyncEventArgs();

            // Resolved conflicts are appended after the plain downloads and uploads, so they
            // transfer last in each phase.
            List<SyncFileInfo> downloadList = files.Where(s => s.Action == Models.SyncAction.Download).ToList();
            List<SyncFileInfo> uploadList = files.Where(s => s.Action == Models.SyncAction.Upload).ToList();
            foreach (SyncFileInfo conflictFile in files.Where(s => s.Action == Models.SyncAction.Conflict).ToList())
            {
                switch (conflictResolution)
                {
                    case ConflictResolution.ReplaceLocalFile:
                        downloadList.Add(conflictFile);
                        break;
                    case ConflictResolution.ReplaceRemoteFile:
                        uploadList.Add(conflictFile);
                        break;
                    case ConflictResolution.IndividualPrompt:
                        conflictsFiles.Add(conflictFile);
                        break;
                    case ConflictResolution.None:
                        break;
                    default:
                        break;
                }
            }
            if (SyncHandler != null)
            {
                // FileCount starts as the number of files to transfer and counts down across both
                // the download and the upload loop.
                eventArgs.FileCount = downloadList.Count + uploadList.Count;
                if (downloadList.Count != 0)
                {
                    eventArgs.FileName = downloadList[0].FileName;
                }
                else if (uploadList.Count != 0)
                {
                    eventArgs.FileName = uploadList[0].FileName;
                }
            }

            bool isFirst = true;
            bool syncSuccesfull = true;


            // Warns when free space is below the total plus the largest file: files of 100, 100
            // and 80 MB need 280 + 100 = 380 MB, so 300 MB free logs the message, yet downloading
            // still starts.
            var totalSize = downloadList.Sum(x => x.Size);
            var maxSize = downloadList.Max(x => (long?)x.Size).GetValueOrDefault();
            if (host.FreeDiskSpace < totalSize + maxSize)
            {
                Log.Info("Not enough file space to download all items. Will download until space if full");
            }
            var remainingSize = totalSize;
            // Tracked locally rather than re-read, and lowered only by files that pass validation.
            var remainingFreeDiskSpace = host.FreeDiskSpace;
            foreach (SyncFileInfo currentFile in downloadList)
            {
                if (_cancelled)
                    break;

                // If file is larger than the available free size
                if (remainingFreeDiskSpace < currentFile.Size * 2)
                {
                    // Each file needs twice its size free: with 100 MB left, a 60 MB file needs
                    // 120 MB, so the download phase stops here and the failure flag also skips
                    // every upload.
                    Log.Error("File cannot be downloaded. Not enough free space");
                    syncSuccesfull = false;
                    break;
                }

                if (SyncHandler != null)
                {
                    // Progress is 100 divided by the files still to go; the first event keeps the
                    // initial count and later ones decrement first, so four files give 25, 33, 50
                    // and 100.
                    if (isFirst)
                        isFirst = false;
                    else
                        eventArgs.FileCount--;
                    eventArgs.Progress = eventArgs.FileCount == 0 ? 100 : (int)(100.0 / (double)eventArgs.FileCount);
                    eventArgs.FileName = currentFile.FileName;
                    SyncHandler(eventArgs);
                }


                bool okay = true;
                try
                {
                    // A break inside the using leaves the foreach after disposing the stream, and
                    // the finally still calls PostCleanup with okay left true.
                    using (Stream stream = remote.ReadFile(currentFile))
                    {
                        if (_cancelled)
                            break;
                        host.WriteFile(currentFile, stream);
                        if (_cancelled)
                            break;
                    }

                    // A copy that fails the MD5 check is deleted from the host; the throw sends it
                    // into the same catch as transfer errors.
                    if (!host.ValidateMD5(currentFile))
                    {
                        host.DeleteFile(currentFile);

                        syncSuccesfull = false;
                        throw new SyncException("File failed to validate");
                    }
                    remainingFreeDiskSpace -= currentFile.Size;

                    remainingSize -= currentFile.Size;
                }
                catch (Exception e)
                {
                    // A failed download marks the run as failed, but the loop moves on to the next
                    // file.
                    Log.Error(e.Message, e);
                    syncSuccesfull = false;
                    okay = false;
                    filesToRemoveFromSynchronization.Add(currentFile);
                }
                finally
                {
                    // Both devices learn the outcome of each file that passed the space check,
                    // including after a cancel break.
                    remote.PostCleanup(currentFile, okay);
                    host.PostCleanup(currentFile, okay);
                }
            }

            // Any download failure returns here, not only a lack of space, which also skips
            // Cleanup and the final 100% event.
            if (!syncSuccesfull) // Do not upload if there is insufficient space
                return false;

            totalSize = uploadList.Sum(x => x.Size);
            maxSize = uploadList.Max(x => (long?)x.Size).GetValueOrDefault();
            if (remote.FreeDiskSpace < totalSize + maxSize)
            {
                Log.Info("Not enough file space to upload all items. Will upload until space if full");
            }

            remainingSize = totalSize;
            // This figure is not lowered after each upload, so every file is checked against the
            // remote's starting free space.
            remainingFreeDiskSpace = remote.FreeDiskSpace;

            foreach (SyncFileInfo currentFile in uploadList)
            {
                if (_cancelled)
                    break;

                // If file is larger than the available free size
                if (remainingFreeDiskSpace < currentFile.Size * 2)
                {
                    Log.Error("File cannot be downloaded. Not enough free space");
                    syncSuccesfull = false;
                    break;
                }
                if (SyncHandler != null)
                {
                    if (isFirst)
                        isFirst = false;
                    else
                        eventArgs.FileCount--;
                    eventArgs.Progress = eventArgs.FileCount == 0 ? 100 : (int)(100.0 / (double)eventArgs.FileCount);
                    eventArgs.FileName = currentFile.FileName;
                    SyncHandler(eventArgs);
                }

                bool okay = true;
                try
                {
                    // The host is the source and the remote the target, the reverse of the
                    // download loop.
                    using (Stream stream = host.ReadFile(currentFile))
                    {
                        if (_cancelled)
                            break;
                        remote.WriteFile(currentFile, stream);

                        if (_cancelled)
                            break;
                    }

                    // A cancel that arrives between the write and validation skips the MD5 check.
                    if (_cancelled)
                        break;
                    if (!remote.ValidateMD5(currentFile))
                    {
                        remote.DeleteFile(currentFile);

                        syncSuccesfull = false;
                        throw new SyncException("File failed to validate");
                    }
                }
                catch (Exception e)
                {
                    // After a cancel, exceptions from the interrupted transfer are swallowed and
                    // the next top-of-loop check ends the loop; otherwise the first failed upload
                    // stops all remaining uploads.
                    if (!_cancelled)
                    {
                        Log.Error(e.Message, e);
                        okay = false;

                        syncSuccesfull = false;
                        filesToRemoveFromSynchronization.Add(currentFile);
                        break;
                    }
                }
                finally
                {
                    // Only the host is told the outcome of an upload.
                    host.PostCleanup(currentFile, okay);
                }
            }

            // Cleanup clears the cancel flag, so a run stopped by Cancel still reaches this point
            // and reports 100% progress.
            Cleanup();
            Log.Info("Sync Completed");
            if (SyncHandler != null)
            {
                eventArgs.Progress = 100;
                SyncHandler(eventArgs);
            }
            // A cancelled run with no failures returns true.
            return syncSuccesfull;
        }

        /// <summary>
        /// Copies one file from remote to host with the same validate-and-delete step as the sync
        /// loops. It returns false only for null arguments or a cancel seen around the write; read,
        /// write and MD5 failures are logged, passed to PostCleanup as okay = false, and the method
        /// still returns true.
        /// </summary>
        public bool DownloadFile(IDevice host, IDevice remote, SyncFileInfo file)
        {
            if (host == null || remote == null || file == null)
                return false;

            bool okay = true;
            try
            {
                using (Stream stream = remote.ReadFile(file))
                {
                    if (_cancelled)
                        return false;
                    host.WriteFile(file, stream);
                    if (_cancelled)
                        return false;
                }

                if (!host.ValidateMD5(file))
                {
                    host.DeleteFile(file);
                    throw new SyncException("File failed to validate");
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                okay = false;
            }
            finally
            {
                remote.PostCleanup(file, okay);
                // Set after the remote's cleanup and before the host's, so the host's PostCleanup
                // always sees the file as a download.
                file.Action = Models.SyncAction.Download;
                host.PostCleanup(file, okay);
            }

            return true;
        }

        /// <summary>
        /// Mirrors DownloadFile from host to remote with the same return rules; only the host
        /// receives PostCleanup, and the file's Action is left as it was.
        /// </summary>
        public bool UploadFile(IDevice host, IDevice remote, SyncFileInfo file)
        {
            if (host == null || remote == null || file == null)
                return false;

            bool okay = true;
            try
            {
                using (Stream stream = host.ReadFile(file))
                {
                    if (_cancelled)
                        return false;
                    remote.WriteFile(file, stream);
                    if (_cancelled)
                        return false;
                }

                if (!remote.ValidateMD5(file))
                {
                    remote.DeleteFile(file);
                    throw new SyncException("File failed to validate");
                }
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                okay = false;
            }
            finally
            {
                host.PostCleanup(file, okay);
            }

            return true;
        }

        /// <summary>
        /// Does what Syncfiles does, but builds the sync list itself when none is given, can prompt
        /// through ConflictHandler, reports problems through MesBox and Log, raises no progress
        /// events and still runs the upload phase after download failures.
        /// </summary>
        private void WorkerSync(IDevice host, IDevice remote, List<SyncFileInfo> files, ConflictResolution conflictResolution)
        {
            List<SyncFileInfo> filesToRemoveFromSynchronization = new List<SyncFileInfo>();

            if (files == null)
            {
                // Called synchronously with no callback, so the comparison runs on this thread.
                files = GetSyncList(host, remote, null);
            }

            List<SyncFileInfo> downloadList = files.Where(s => s.Action == Models.SyncAction.Download).ToList();
            List<SyncFileInfo> uploadList = files.Where(s => s.Action == Models.SyncAction.Upload).ToList();
            List<SyncFileInfo> conflictList = files.Where(s => s.Action == Models.SyncAction.Conflict).ToList();

            bool doForAll = false;

            // Example: five conflicts in IndividualPrompt mode, and the handler answers
            // ReplaceLocalFile with doForAll at i = 1; that file is queued in the first branch,
            // and at i = 2 the else branch queues the last three through Skip(2) and leaves the
            // loop.
            for (int i = 0; i < conflictList.Count; i++)
            {
                var conflictFile = conflictList[i];

                if (ConflictHandler != null && !doForAll)
                {
                    // The handler is asked only in IndividualPrompt mode; otherwise the given mode
                    // is applied to this one file.
                    ConflictResolution result = conflictResolution;

                    if (conflictResolution == ConflictResolution.IndividualPrompt)
                        result = ConflictHandler(conflictList, conflictFile, host, remote, out doForAll);

                    // Adopting the answer as the mode lets the else branch apply it to the rest;
                    // an answer of None or IndividualPrompt leaves the remaining conflicts
                    // untransferred.
                    if (doForAll) conflictResolution = result;

                    switch (result)
                    {
                        case ConflictResolution.None:
                            break;
                        case ConflictResolution.IndividualPrompt:
                            break;
                        case ConflictResolution.ReplaceLocalFile:
                            downloadList.Add(conflictFile);
                            break;
                        case ConflictResolution.ReplaceRemoteFile:
                            uploadList.Add(conflictFile);
                            break;
                    }
                }
                else
                {
                    // Reached on the first conflict when no ConflictHandler is set, or after a
                    // doForAll answer; one mode is applied to this and every later conflict.
                    switch (conflictResolution)
                    {
                        case ConflictResolution.None:
                            break;
                        case ConflictResolution.IndividualPrompt:
                            break;
                        case ConflictResolution.ReplaceLocalFile:
                            downloadList.AddRange(conflictList.Skip(i));
                            break;
                        case ConflictResolution.ReplaceRemoteFile:
                            uploadList.AddRange(conflictList.Skip(i));
                            break;
                    }
                    break;
                }
            }

            var totalSize = downloadList.Sum(x => x.Size);
            var maxSize = downloadList.Max(x => (long?)x.Size).GetValueOrDefault();
            if (host.FreeDiskSpace < totalSize + maxSize)
            {
                // Same space estimate as in Syncfiles, but shown to the user as well as not
                // stopping the run.
                MesBox.ShowError("Not enough file space to download all items. Will download until space if full");
            }

            var remainingSize = totalSize;
            var remainingFreeDiskSpace = host.FreeDiskSpace;
            foreach (SyncFileInfo currentFile in downloadList)
            {
                if (_cancelled)
                    break;

                // If file is larger than the available free size
                if (remainingFreeDiskSpace < currentFile.Size * 2)
                {
                    // Stops the downloads, and the upload phase still runs afterwards.
                    MesBox.ShowError("File cannot be downloaded. Not enough free space");

                    break;
                }

                bool okay = true;
                try
                {
                    using (Stream stream = remote.ReadFile(currentFile))
                    {
                        if (_cancelled)
                            break;
                        host.WriteFile(currentFile, stream);

                        if (_cancelled)
                            break;
                    }

                    if (!host.ValidateMD5(currentFile))
                    {
                        host.DeleteFile(currentFile);
                        throw new SyncException("File failed to validate");

                    }

                    remainingFreeDiskSpace -= currentFile.Size;

                    remainingSize -= currentFile.Size;
                }
                catch (Exception e)
                {
                    // Download errors are logged and the loop goes on to the next file.
                    Log.Error(e.Message, e);
                    okay = false;

                    filesToRemoveFromSynchronization.Add(currentFile);
                }
                finally
                {
                    remote.PostCleanup(currentFile, okay);
                    host.PostCleanup(currentFile, okay);
                }
            }

            totalSize = uploadList.Sum(x => x.Size);
            maxSize = uploadList.Max(x => (long?)x.Size).GetValueOrDefault();
            if (remote.FreeDiskSpace < totalSize + maxSize)
            {
                MesBox.ShowError("Not enough file space to upload all items. Will upload until space if full");
            }
            remainingSize = totalSize;
            remainingFreeDiskSpace = remote.FreeDiskSpace;

            foreach (SyncFileInfo currentFile in uploadList)
            {
                if (_cancelled)
                    break;
                // If file is larger than the available free size
                if (remainingFreeDiskSpace < currentFile.Size * 2)
                {
                    MesBox.ShowError("File cannot be downloaded. Not enough free space");

                    break;
                }

                bool okay = true;
                try
                {
                    using (Stream stream = host.ReadFile(currentFile))
                    {
                        if (_cancelled)
                            break;
                        // Unlike the other loops, nothing checks for a cancel inside the using
                        // after the write; the check below runs once the stream is disposed.
                        remote.WriteFile(currentFile, stream);
                    }

                    if (_cancelled)
                        break;

                    if (!remote.ValidateMD5(currentFile))
                    {
                        remote.DeleteFile(currentFile);
                        throw new SyncException("File failed to validate");
                    }
                }
                catch (Exception e)
                {
                    // As in Syncfiles, errors after a cancel are ignored and the first real
                    // failure ends the uploads.
                    if (!_cancelled)
                    {
                        Log.Error(e.Message, e);
                        okay = false;

                        filesToRemoveFromSynchronization.Add(currentFile);
                        break;
                    }
                }
                finally
                {
                    host.PostCleanup(currentFile, okay);
                }
            }

            Cleanup();
            Log.Info("Sync Completed");
        }

        private void Cleanup()
        {
            // Runs at the end of WorkerSync and of Syncfiles' full path; the early false return in
            // Syncfiles does not reach it.
            _cancelled = false;
            _host = null;
            _remote = null;
        }

        public List<SyncFileInfo> GetDirectories(IDevice remote)
        {
            _cancelled = false;
            // The cancel flag is cleared before listing, and the device's sequence is copied into
            // a new list.
            return remote.GetDirectories().ToList();
        }

        public void GetSyncListAsync(IDevice host, IDevice remote, Action<List<SyncFileInfo>> callback)
        {
            _cancelled = false;
            // The result reaches the caller only through callback, which runs on the new thread;
            // GetSyncList's return value is dropped.
            new Thread(() => GetSyncList(host, remote, callback)).Start();
        }

        public List<SyncFileInfo> GetSyncList(IDevice host, IDevice remote, Action<List<SyncFileInfo>> callback)
        {
            // Only the local entry of a matched pair is returned, labelled None or Conflict by
            // size; unmatched local files become uploads and unmatched remote files downloads. An
            // exception or a cancel yields an empty list, and the callback, when given, receives
            // the same list that is returned.
            try
            {
                List<SyncFileInfo> localFiles = host.GetFiles().ToList();
                List<SyncFileInfo> remoteFiles = remote.GetFiles().ToList();

                List<SyncFileInfo> compareResult = new List<SyncFileInfo>();

                foreach (SyncFileInfo localFile in localFiles)
                {
                    if (_cancelled)
                        break;

                    // SingleOrDefault throws if two remote entries match the same path. The outer
                    // catch then turns the whole comparison into an empty list and passes it to
                    // the callback.
                    SyncFileInfo remoteFile =
                        remoteFiles.SingleOrDefault(r => ArePathsEqual(r.RelativePath, localFile.RelativePath));

                    // A local entry with no remote match that does not physically exist is left
                    // out of the result.
                    if (remoteFile == null && localFile.PhysicallyExists)
                    {
                        localFile.Action = Models.SyncAction.Upload;
                        compareResult.Add(localFile);
                    }
                    else if (remoteFile != null)
                    {
                        // Removing the match keeps it out of the download pass below.
                        remoteFiles.Remove(remoteFile);

                        // After these two assignments both entries carry the remote entry's Tag.
                        localFile.Tag = remoteFile.Tag;
                        remoteFile.Tag = localFile.Tag;

                        localFile.ModifiedOnRemote = remoteFile.ModifiedOnRemote;

                        SetSyncAction(localFile, remoteFile);

                        compareResult.Add(localFile);
                    }
                }

                // The remaining files are all downloads
                foreach (SyncFileInfo remoteFile in remoteFiles)
                {
                    if (_cancelled)
                        break;

                    remoteFile.Action = Models.SyncAction.Download;
                    // A download has no local copy yet, so its local time is set to the remote
                    // one.
                    remoteFile.ModifiedOnLocal = remoteFile.ModifiedOnRemote;
                    compareResult.Add(remoteFile);
                }

                // Entries gathered before a cancel are dropped so a partial comparison is never
                // returned.
                if (_cancelled)
                    compareResult.Clear();

                if (callback != null)
                {
                    callback(compareResult);
                }
                return compareResult;
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                List<SyncFileInfo> emptyResult = new List<SyncFileInfo>();
                if (callback != null)
                {
                    callback(emptyResult);
                }
                return emptyResult;
            }
        }

        private bool ArePathsEqual(string path1, string path2)
        {
            // One leading backslash is stripped before slashes are unified, so "\Docs\a.txt" and
            // "docs/A.TXT" match, while a leading forward slash stays as a backslash and
            // "/Docs/a.txt" does not match "Docs/a.txt". A null path throws, which GetSyncList
            // turns into an empty list.
            string first = string.Empty, second = string.Empty;

            // remove any starting slashes to make a better comparison
            if (path1.StartsWith(@"\")) first = path1.Substring(1);
            else first = path1;

            if (path2.StartsWith(@"\")) second = path2.Substring(1);
            else second = path2;

            first = first.Replace("/", @"\");
            second = second.Replace("/", @"\");

            return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
        }

        private void SetSyncAction(SyncFileInfo localFile, SyncFileInfo remoteFile)
        {
            // Only the size rule is applied here.
            SetSyncActionFileSize(localFile, remoteFile);
        }

        private void SetSyncActionFileSize(SyncFileInfo localFile, SyncFileInfo remoteFile)
        {
            // Equal sizes give None and any difference gives Conflict: 1024 against 1024 bytes is
            // None, 1024 against 2048 is Conflict. Content and dates are not compared, and a
            // matched pair never gets Upload or Download here.
            string fileExtension = System.IO.Path.GetExtension(localFile.FileName);

            if (localFile.Size == remoteFile.Size)
            {
                localFile.Action = Models.SyncAction.None;
                return;
            }

            localFile.Action = Models.SyncAction.Conflict;
        }

        private void SetSyncActionDates(SyncFileInfo localFile, SyncFileInfo remoteFile)
        {
            // Decides by sync date first, then by modification time, both with a 2-second
            // tolerance. With equal sync dates, matching size and time give None, an earlier local
            // time Upload, a later one (1, equal to RemoteIsNewer) Download, otherwise Conflict. A
            // later local sync date gives Conflict when the local time is earlier, else Upload; an
            // earlier one gives Conflict when the local time is later, else Download. Both
            // modification times must have values or .Value throws.
            int dateSinceLastSynchronization = CompareTimeUTC(localFile.SyncDate, remoteFile.SyncDate);
            int dateHostRemote = CompareTimeUTC(localFile.ModifiedOnLocal.Value, remoteFile.ModifiedOnRemote.Value);

            if (dateSinceLastSynchronization == 0)
            {
                if (CompareFileSizeAndDate(localFile, remoteFile))
                {
                    localFile.Action = Models.SyncAction.None;
                    return;
                }

                if (dateHostRemote == -1)
                {
                    localFile.Action = Models.SyncAction.Upload;
                    return;
                }
                if (dateHostRemote == (int)Modification.RemoteIsNewer)
                {
                    localFile.Action = Models.SyncAction.Download;
                    return;

                }

                localFile.Action = Models.SyncAction.Conflict;

                return;
            }

            if (dateSinceLastSynchronization == 1)
            {
                if (dateHostRemote == -1)
                {
                    localFile.Action = Models.SyncAction.Conflict;

                    return;
                }

                localFile.Action = Models.SyncAction.Upload;
                return;
            }

            if (dateHostRemote == (int)Modification.RemoteIsNewer)
            {
                localFile.Action = Models.SyncAction.Conflict;

                return;
            }

            localFile.Action = Models.SyncAction.Download;
        }

        private static bool CompareFileSizeAndDate(SyncFileInfo localFile, SyncFileInfo remoteFile)
        {
            // True only when sizes match and the modification times lie within EqualTimeUTC's
            // tolerance.
            if (localFile.Size != remoteFile.Size) return false;

            return EqualTimeUTC(localFile.ModifiedOnLocal.Value, remoteFile.ModifiedOnRemote.Value);
        }

        // If datetimes are equal, return 0
        // If lhs is older than rhs, return -1 (LessThan)
        // If rhs is older than lhs, return 1 (GreaterThan)
        // Criteria for equal is now +- 2 sec.
        // Criteria for "newest" is at least 3 sec resolution:
        private static int CompareTimeUTC(DateTime lhs, DateTime rhs)
        {
            // Times within the tolerance count as equal before ordering, so 10:00:00 against
            // 10:00:01 gives 0 and against 10:00:03 gives -1. Ticks are compared as they are,
            // without regard to DateTimeKind.
            if (EqualTimeUTC(lhs, rhs)) return 0;

            if (lhs < rhs) return -1;

            return 1;
        }
        // To allow 2 sec. error
        private static bool EqualTimeUTC(DateTime lhs, DateTime rhs)
        {
            // A tick is 100 ns, so a difference of up to exactly 20,000,000 ticks counts as equal:
            // 10:00:00.0000000 against 10:00:02.0000000 is equal, against 10:00:02.0000001 it is
            // not. Subtracting the smaller from the larger keeps the difference non-negative.
            long sLhsTicks = lhs.Ticks;
            long sRhsTicks = rhs.Ticks;
            if (sLhsTicks == sRhsTicks) return true;

            if (sLhsTicks < sRhsTicks)
            {
                return sRhsTicks - sLhsTicks < 20000001; // 20000001 ticks = 2 sec. + 1 tick (smaller differences are considered equal)
            }
            return sLhsTicks - sRhsTicks < 20000001; // 20000001 ticks = 2 sec. + 1 tick (smaller differences are considered equal)
        }
    }
}
