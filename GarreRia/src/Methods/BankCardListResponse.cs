/*
 * Response for the bank card list, mapping the JSON "items" array onto MemberBankModel entries.
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Models;
    using Newtonsoft.Json;

    public class BankCardListResponse : ResponseBase
    {
        [JsonProperty("items")]
        public List<MemberBankModel> Items { get; set; }
    }
}
