/*
 * Access-check response that adds the caller's IP and area to the shared error fields.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class CheckAccessResponse : ResponseBase
    {
        [JsonProperty("ip")]
        public string IP { get; set; }

        [JsonProperty("area")]
        public string Area { get; set; }
    }
}
