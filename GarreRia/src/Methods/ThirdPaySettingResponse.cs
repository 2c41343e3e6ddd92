/*
 * Third-party payment settings: minimum and maximum amounts, payment ID, payment URL and a numeric
 * status, each read from its JSON field alongside the shared error fields.
 */
using Newtonsoft.Json;

namespace GarreRia.Methods
{
    public class ThirdPaySettingResponse : ResponseBase
    {
        [JsonProperty("minthirdpay")]
        public float MinAmount { get; set; }

        [JsonProperty("maxthirdpay")]
        public float MaxAmount { get; set; }

        [JsonProperty("PaymentId")]
        public string PaymentId { get; set; }

        [JsonProperty("thirdpayurl")]
        public string PayUrl { get; set; }

        [JsonProperty("thirdpaystatus")]
        public int Status { get; set; }
    }
}
