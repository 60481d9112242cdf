/*
 * Two token wrappers for JSON bodies. JsonWebToken binds a "jwt" key through its lower-case
 * property name, and ConnectToken maps "token" explicitly.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
    public class JsonWebToken
    {
        public string jwt { get; set; }
    }

    public class ConnectToken
    {
        /// <summary>
        /// Gets/Sets the token.
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }
    }
}
