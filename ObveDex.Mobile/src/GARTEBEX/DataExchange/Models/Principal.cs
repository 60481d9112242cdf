using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// BIM 360 principal
    /// </summary>
    public class Principal : Entity
    {
        /// <summary>
        /// Indicates whether this principal is a person or a company.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
    }
}
