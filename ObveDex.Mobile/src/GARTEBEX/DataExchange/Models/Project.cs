/*
 * Models a project as mapped from JSON: timestamps, counters, size, root folder id, descriptive
 * text, thumbnail and a nested License. Dates such as updatedOn, startDate and endDate stay as
 * strings and are not parsed here. AccessLevel is excluded from JSON and set in code.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// Inherits id and modifiedOn from Entity. UpdatedBy and License are nested objects
    /// deserialized as Person and License.
    /// </summary>
    public class Project : Entity
    {
        /// <summary>
        /// When the project was last updated.  Value contains W3C formatted ISO 8601 date.
        /// </summary>
        [JsonProperty(PropertyName = "updatedOn")]
        public string UpdatedOn { get; set; }

        /// <summary>
        /// The person who last updated the item.
        /// </summary>
        [JsonProperty(PropertyName = "updatedBy")]
        public Person UpdatedBy { get; set; }

        /// <summary>
        /// Size in bytes of the files attached to the project.
        /// </summary>
        [JsonProperty(PropertyName = "size")]
        public long Size { get; set; }

        /// <summary>
        /// The ID of the root folder in the project.
        /// </summary>
        [JsonProperty(PropertyName = "rootId")]
        public string RootFolderIdentifier { get; set; }

        /// <summary>
        /// The number of historical revisions for the project.
        /// </summary>
        [JsonProperty(PropertyName = "versionsCount")]
        public int VersionsCount { get; set; }


        /// <summary>
        /// The number of users in the project.
        /// </summary>
        [JsonProperty(PropertyName = "usersCount")]
        public int UsersCount { get; set; }

        /// <summary>
        /// The number of folders in the project (direct children and all descendants).
        /// </summary>
        [JsonProperty(PropertyName = "foldersCount")]
        public int FoldersCount { get; set; }

        /// <summary>
        /// The number of files in the project (direct children and all descendants, including linked files).
        /// </summary>
        [JsonProperty(PropertyName = "filesCount")]
        public int FilesCount { get; set; }


        /// <summary>
        /// Start and end dates are kept as raw text, so any parsing or comparison is left to the
        /// caller.
        /// </summary>
        [JsonProperty(PropertyName = "endDate")]
        public string EndDate {get;set;}
		
        [JsonProperty(PropertyName = "startDate")]
        public string StartDate {get;set;}
		
        /// <summary>
        /// Description, Name and LastVisited use their C# names as JSON keys.
        /// </summary>
        [JsonProperty]
        public string Description {get;set;}
		
        [JsonProperty]
        public string Name {get;set;}
		
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }
		
        [JsonProperty]
        public string LastVisited {get;set;}
		
        /// <summary>
        /// The thumbnail URL of the project.
        /// </summary>
        [JsonProperty(PropertyName = "thumbnail")]
        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// The access level of current user.
        /// </summary>
        [JsonIgnore]
        public string AccessLevel { get; set; }

        /// <summary>
        /// Keyed by its C# name; when the key is absent from the JSON, the property stays null.
        /// </summary>
        [JsonProperty]
        public License License {get;set;}
    }
}
