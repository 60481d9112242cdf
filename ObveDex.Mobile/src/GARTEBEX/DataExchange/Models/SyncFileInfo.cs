using System;
using System.IO;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// What a sync does with one file (FileManager.GetSyncList sets it, the devices read it).
    /// </summary>
    public enum SyncAction
    {
        None,
        Upload,
        Download,
        Conflict
    }

    /// <summary>
    /// One file or folder on either side of a sync: the local disk, the cloud or a Bluetooth peer.
    /// </summary>
    public class SyncFileInfo
    {
        public string FileName { get; set; }

        /// <summary>
        /// Path below Root; LocalDevice takes it by cutting Root off the full name.
        /// </summary>
        public string RelativePath { get; set; }

        public string Root { get; set; }

        /// <summary>
        /// Root and RelativePath joined back into the full name the file was listed under.
        /// </summary>
        public string FullPath
        {
            get { return (Root ?? string.Empty) + RelativePath; }
        }

        /// <summary>
        /// Identifier of the file on the cloud service.
        /// </summary>
        public string Identifier { get; set; }

        public long Size { get; set; }
        public bool IsDirectory { get; set; }
        public bool IsRemoteFile { get; set; }
        public bool PhysicallyExists { get; set; }
        public DateTime? ModifiedOnLocal { get; set; }
        public DateTime? ModifiedOnRemote { get; set; }
        public DateTime SyncDate { get; set; }
        public string MD5AsBase64 { get; set; }
        public SyncAction Action { get; set; }
        public object Tag { get; set; }

        public string GetExtension()
        {
            return Path.GetExtension(FileName);
        }
    }
}
