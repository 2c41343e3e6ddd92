/*
 * Response carrying the bank list from the "banklist" JSON field, alongside the shared error
 * fields.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Models;
    using Newtonsoft.Json;

    public class BankListResponse : ResponseBase
    {
        [JsonProperty("banklist")]
        public List<BankModel> Items { get; set; }
    }
}
