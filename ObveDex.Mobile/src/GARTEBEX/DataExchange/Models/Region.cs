/*
 * Describes one region of a project as mapped from JSON: whether it is the main region, its origin
 * template name and its location.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// All three keys are mapped explicitly, and a missing isMaster deserializes as false.
    /// </summary>
    public class Region
    {
        /// <summary>
        /// Indicates if this is the project's main region.
        /// </summary>
        [JsonProperty(PropertyName = "isMaster")]
        public bool IsMaster { get; set; }

        /// <summary>
        /// Specific to UMDL, this is the name of the 3D Modeler template file for the region.
        /// </summary>
        [JsonProperty(PropertyName = "origin")]
        public string Origin { get; set; }

        /// <summary>
        /// The name of this region.
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }
    }
}
