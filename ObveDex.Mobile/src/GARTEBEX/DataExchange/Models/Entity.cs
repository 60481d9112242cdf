/*
 * Base for dated entities. It adds creator, creation and modification data on top of the
 * identifier inherited from ObjectIdentity.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// Of these members only ModifiedOn takes part in JSON, as "modifiedOn". The JsonIgnore members
    /// are neither read from nor written to JSON and must be set in code.
    /// </summary>
    public class Entity : ObjectIdentity
    {
		
		/// <summary>
		/// The person who created the entity.
		/// </summary>
		[JsonIgnore]
        public Person CreatedBy { get; set; }
		
		/// <summary>
		/// When the entity was created. Value contains W3C formatted ISO 8601 date.
		/// </summary>
		[JsonIgnore]
        public string CreatedOn { get; set; }
		
		/// <summary>
		/// The person who last updated the entity.
		/// </summary>
		[JsonIgnore]
        public Person ModifiedBy { get; set; }
		
		/// <summary>
		/// When the entity was last updated. Value contains W3C formatted ISO 8601 date.
		/// </summary>
		[JsonProperty(PropertyName = "modifiedOn")]
        public string ModifiedOn { get; set; }
    }
}
