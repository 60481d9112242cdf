using GARTEBEX.DataExchange.Models.HttpResponses;
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// Organisations whose file spaces the cloud file service lists.
    /// </summary>
    public enum OrgFilterTCC
    {
        All,
        MyOrg,
        OtherOrgs
    }

    /// <summary>
    /// Reply of the cloud file service to a login: the session ticket, or the id of the error.
    /// </summary>
    public class Login
    {
        public bool success { get; set; }
        public string ticket { get; set; }
        public string errorid { get; set; }
    }

    /// <summary>
    /// Reply of a cloud folder listing.
    /// </summary>
    public class FileEntries
    {
        public FileEntry[] entries { get; set; }
    }

    /// <summary>
    /// Reply of the cloud file-space listing.
    /// </summary>
    public class FileSpaces
    {
    }

    /// <summary>
    /// Reply of an upload; when it is no JSON, the raw text is kept.
    /// </summary>
    public class UploadSuccess
    {
        public string JsonStringRaw { get; set; }
    }

    /// <summary>
    /// Body of a Connect request that creates a folder.
    /// </summary>
    public class UploadFolder
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }
    }
}
