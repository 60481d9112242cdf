/*
 * Models a file or folder entry. It has JSON-mapped size, parent, project, type and name data,
 * plus client-side fields excluded from JSON. Whether the entry is a folder is derived from its
 * Type text rather than stored. RelativePath carries no attribute, so Newtonsoft.Json maps it
 * under its own name by default.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
	/// <summary>
	/// BIM 360 FolderItem
	/// </summary>
	public class FolderItem : Entity
	{
		/// <summary>
		/// This member and the other JsonIgnore members are never filled by deserialization and
		/// never written out; they hold values assigned in code.
		/// </summary>
		[JsonIgnore]
		public string ThumbnailUrl { get; set; }

		[JsonIgnore]
		public long TrianglesCount { get; set; }

		/// <summary>
		/// Size in bytes
		/// </summary>
		[JsonProperty(PropertyName = "size")]
		public long Size { get; set; }

		/// <summary>
		/// Reserved for internal use.
		/// </summary>
		[JsonProperty(PropertyName = "parentVersionId")]
		public string ParentVersionIdentifier { get; set; }

		/// <summary>
		/// The parent type
		/// </summary>
		[JsonProperty(PropertyName = "parentType")]
		public string ParentType { get; set; }

		/// <summary>
		/// Identifier for the folder item's parent folder.
		/// </summary>
		[JsonProperty(PropertyName = "parentId")]
		public string ParentIdentifier { get; set; }
		
		[JsonIgnore]
		public string Hash { get; set; }

		/// <summary>
		/// Indicates whether the file has related versions.
		/// </summary>
		[JsonProperty(PropertyName = "hasChildren")]
		public bool HasChildren { get; set; }

		[JsonIgnore]
		public bool IsFolder
		{
			get
			{
				// The comparison is case-sensitive, so "folder" or a null Type both give false.
				// Because the value is computed from Type, it is excluded from JSON.
				return Type == "FOLDER";
			}
		}

		/// <summary>
		/// When this file is checked out, the checked out datetime is stored here. If this
		/// file is not checked out, the value is null.
		/// </summary>
		[JsonIgnore]
		public string CheckedOut { get; set; }

		/// <summary>
		/// The person who has checked the file out.
		/// </summary>
		[JsonIgnore]
		public Person CheckedOutBy { get; set; }

		[JsonIgnore]
		public string Status { get; set; }

		/// <summary>
		/// Gets / Sets the Foldeitem name
		/// </summary>
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Indicates the current revision number.
		/// </summary>
		[JsonIgnore]
		public long? Revision { get; set; }

		[JsonIgnore]
		public string VersionIdentifier { get; set; }

		/// <summary>
		/// The identifier of the project containing this folder item. Should match the identifier in the
		/// URL.
		/// </summary>
		[JsonProperty(PropertyName = "projectId")]
		public string ProjectIdentifier { get; set; }

		/// <summary>
		/// The type of the folder item (i.e. FOLDER, FILE, POD_LINK).
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		public string Type { get; set; }

		[JsonIgnore]
		public string AccessLevel { get; set; }

		/// <summary>
		/// Relative  path of this folder item.
		/// </summary>
		public string RelativePath { get; set; }
	}
}
