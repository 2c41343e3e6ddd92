/*
 * Generic response that adds the JSON "items" array, read into a typed list, to ResponseBase.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class ArrayResponse<T> : ResponseBase
    {
        [JsonProperty("items")]
        public List<T> Items { get; set; }
    }
}
