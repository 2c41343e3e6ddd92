/*
 * Registration result with the member name, the access token and a nested "plocations" object
 * whose "sports" field gives the sports URL.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    /// <summary>
    /// Maps only the "sports" entry; other members of "plocations" are ignored during
    /// deserialization.
    /// </summary>
    public class LocationUrl
    {
        [JsonProperty("sports")]
        public string SportUrl { get; set; }
    }

    public class RegisterResponse : ResponseBase
    {
        [JsonProperty("membername")]
        public string UserName { get; set; }


        [JsonProperty("access_token")]
        public string AccessToken { get; set; }


        [JsonProperty("plocations")]
        public LocationUrl LocationUrl { get; set; }
    }
}
