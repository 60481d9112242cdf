/*
 * Holds an organisation's plan limits and current usage as mapped from JSON, each limit paired
 * with a used counterpart for projects, storage and invites. Storage values are long because byte
 * counts can exceed the int range. OrganizationName and UpgradeLink keep their C# names as JSON
 * keys.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// Derives directly from ObjectIdentity rather than Entity, so a license has an id but no
    /// modifiedOn or creator fields.
    /// </summary>
    public class License : ObjectIdentity
    {
        /// <summary>
        /// The name of the organization holding the project.
        /// </summary>
        [JsonProperty]
        public string OrganizationName { get; set; }
        
        /// <summary>
        /// Token URL  for requesting an upgrade.
        /// </summary>
        [JsonProperty]
        public string UpgradeLink { get; set; }

        /// <summary>
        /// The maximum number of active projects allowed for the organization.
        /// </summary>
        [JsonProperty(PropertyName = "maxProjects")]
        public int ProjectsLimit { get; set; }

        /// <summary>
        /// The maximum storage allowed for the organization in bytes.
        /// </summary>
        [JsonProperty(PropertyName = "maxStorage")]
        public long StorageLimit { get; set; }

        /// <summary>
        /// The maximum number of invitations allowed for the organization.
        /// </summary>
        [JsonProperty(PropertyName = "maxInvites")]
        public int InvitesLimit { get; set; }


        /// <summary>
        /// The number of active projects used in the organization.
        /// </summary>
        [JsonProperty(PropertyName = "usedProjects")]
        public int ProjectsUsed { get; set; }

		/// <summary>
		/// The storage used in the organization in bytes.
		/// </summary>
		[JsonProperty(PropertyName = "usedStorage")]
		public long StorageUsed { get; set; }
    }
}
