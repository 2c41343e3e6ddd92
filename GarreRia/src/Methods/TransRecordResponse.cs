/*
 * Page of transaction records read from the "items" array; this is the response type for
 * GetTransListMethod.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Models;
    using Newtonsoft.Json;

    public class TransRecordResponse : ResponseBase
    {
        [JsonProperty("items")]
        public List<TransRecordModel> Items { get; set; }
    }
}
