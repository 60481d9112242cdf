using System.Collections.Generic;
using System.IO;
using GARTEBEX.DataExchange.Models;

namespace GARTEBEX.DataExchange.Devices
{
    /// <summary>
    /// One side of a sync (FileManager): the local disk, the cloud file service or a Connect project.
    /// </summary>
    public interface IDevice
    {
        long FreeDiskSpace { get; }
        IEnumerable<SyncFileInfo> GetFiles();
        IEnumerable<SyncFileInfo> GetDirectories();
        Stream ReadFile(SyncFileInfo file);
        void WriteFile(SyncFileInfo file, Stream stream);
        bool ValidateMD5(SyncFileInfo file);
        void DeleteFile(SyncFileInfo file);
        void PostCleanup(SyncFileInfo file, bool success);
        void Cancel();
    }
}
