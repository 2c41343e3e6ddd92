/*
 * Wallet balance answer: the wallet code from "walletcode" and the amount from "balance" as a
 * double.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class GetUserWalletResponse : ResponseBase
    {
        [JsonProperty("walletcode")]
        public string WalletCode { get; set; }

        [JsonProperty("balance")]
        public double Balance { get; set; }
    }
}
