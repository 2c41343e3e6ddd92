/*
 * Response holding the URL read from the "location" JSON field.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class GetSportUrlResponse : ResponseBase
    {
        [JsonProperty("location")]
        public string LocationUrl { get; set; }
    }
}
