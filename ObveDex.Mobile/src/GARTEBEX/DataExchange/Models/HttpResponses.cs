using System;

namespace GARTEBEX.DataExchange.Models.HttpResponses
{
    /// <summary>
    /// One entry of a cloud folder listing; a folder holds its own entries.
    /// </summary>
    public class FileEntry
    {
        public string FileName { get; set; }
        public bool isFolder { get; set; }
        public DateTime Modified { get; set; }
        public long Size { get; set; }
        public FileEntry[] entries { get; set; }
    }

    /// <summary>
    /// Reply of a cloud call that only reports that it succeeded.
    /// </summary>
    public class Success
    {
    }
}
