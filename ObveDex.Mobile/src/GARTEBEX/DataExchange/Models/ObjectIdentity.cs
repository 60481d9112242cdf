/*
 * Root of the model hierarchy. It supplies Identifier, which is read from and written as the JSON
 * key "id".
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    public class ObjectIdentity
    {
        [JsonProperty(PropertyName = "id")]
        public string Identifier { get; set; }
    }
}
