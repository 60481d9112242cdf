/*
 * Holds an RGBA colour as four bytes, each 0 to 255, mapped by Newtonsoft.Json to the
 * single-letter keys r, g, b and a.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// Defines the custom background color for an item.
    /// </summary>
    public class Color
    {
        [JsonProperty(PropertyName = "r")]
        public byte R { get; set; }

        [JsonProperty(PropertyName = "g")]
        public byte G { get; set; }

        [JsonProperty(PropertyName = "b")]
        public byte B { get; set; }

        [JsonProperty(PropertyName = "a")]
        public byte A { get; set; }
    }
}
