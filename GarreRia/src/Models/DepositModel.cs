/*
 * Describes one deposit option read from JSON, where the enabled flag and the amount limits arrive
 * as strings. Expand must be called after deserialization to turn those strings into Type,
 * IsEnable, MinAmount and MaxAmount.
 */
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class DepositModel
    {
        [JsonProperty("ShowName")]
        public string Name { get; set; }

        [JsonProperty("NotMaintain")] public string StrIsEnable { get; set; }

        [JsonProperty("DepositType")]
        public string DepositType { get; set; }
        public string PaymentId { get; set; }
        public string PaymentUrl { get; set; }
        [JsonProperty("TradeMin")]
        public string StrMinAmount { get; set; }
        [JsonProperty("TradeMax")]
        public string StrMaxAmount { get; set; }
        public DepositEnum Type { get; set; }

        public bool IsEnable { get; set; }


        public float MinAmount { get; set; }


        public float MaxAmount { get; set; }


        public void Expand()
        {
            // Only the six listed DepositType strings set Type; any other value, including null,
            // leaves Type as it was.
            switch (DepositType)
            {
                case "bank":
                    Type = DepositEnum.BANK;
                    break;
                case "thirdbank":
                    Type = DepositEnum.THIRDBANK;
                    break;
                case "third":
                    Type = DepositEnum.THIRD;
                    break;
                case "third-fix":
                    Type = DepositEnum.THIRDFIX;
                    break;
                case "bigalipay":
                    Type = DepositEnum.BIGALIPAY;
                    break;
                case "kj-bank":
                    Type = DepositEnum.BANKWITHNUMBER;
                    break;
            }

            // Only the exact string "1" enables the option; "0", "true" or null give false.
            IsEnable = StrIsEnable == "1";

            float temp;
            // A limit that is null, empty or fails to parse becomes 0, so "100" gives 100 and
            // "abc" gives 0; parsing follows the current culture.
            MinAmount = float.TryParse(StrMinAmount, out temp) ? temp : 0;
            MaxAmount = float.TryParse(StrMaxAmount, out temp) ? temp : 0;
        }
    }
}
