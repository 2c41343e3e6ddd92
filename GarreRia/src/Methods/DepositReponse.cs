/*
 * Response with the details needed for a deposit. It holds the receiving bank's name, code, owner,
 * account and address, the amount as a float, and the comments text. Each field is mapped from its
 * lowercase JSON key.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class DepositReponse : ResponseBase
    {
        [JsonProperty("bankname")]
        public string BankName { get; set; }

        [JsonProperty("bankcode")]
        public string BankCode { get; set; }

        [JsonProperty("bankownername")]
        public string BankOwnerName { get; set; }

        [JsonProperty("bankaccount")]
        public string BankAccount { get; set; }

        [JsonProperty("depositamount")]
        public float DepositAmount { get; set; }

        [JsonProperty("bankaddress")]
        public string BankAddress { get; set; }

        /// <summary>
        /// 附言
        /// </summary>
        [JsonProperty("comments")]
        public string Comments { get; set; }
    }
}
