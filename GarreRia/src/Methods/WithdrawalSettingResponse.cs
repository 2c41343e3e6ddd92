/*
 * Withdrawal bounds read as floats from "minamount" and "maxamount"; nothing in this class
 * enforces them.
 */
namespace GarreRia.Methods
{
    using Newtonsoft.Json;

    public class WithdrawalSettingResponse : ResponseBase
    {
        [JsonProperty("minamount")]
        public float MinAmount { get; set; }

        [JsonProperty("maxamount")]
        public float MaxAmount { get; set; }
    }
}
