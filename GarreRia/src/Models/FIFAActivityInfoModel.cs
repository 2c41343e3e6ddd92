/*
 * Maps the current FIFA activity's details from JSON: competition, both teams with their images,
 * three numbered JoinNumber/Reward pairs, totals, times and amounts. Each property is bound to a
 * short lowercase key by JsonProperty, and only the counts and rewards are typed as int; status,
 * times, score and amounts are kept as strings for the caller to interpret.
 */
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class FIFAActivityInfoModel
    {
        [JsonProperty("actionstatus")]
        public string Actionstatus { get; set; }

        [JsonProperty("lsname")]
        public string CompetitionName { get; set; }

        [JsonProperty("zname")]
        public string HomeName { get; set; }
        [JsonProperty("zimage")]
        public string HomeImage { get; set; }
        [JsonProperty("kname")]
        public string AwayName { get; set; }
        [JsonProperty("kimage")]
        public string AwayImage { get; set; }
        /// <summary>
        /// Keys c1 to c3 bind to JoinNumber1 to JoinNumber3, and n1 to n3 bind to Reward1 to
        /// Reward3, in matching order.
        /// </summary>
        [JsonProperty("c1")]
        public int JoinNumber1 { get; set; }
        [JsonProperty("c2")]
        public int JoinNumber2 { get; set; }
        [JsonProperty("c3")]
        public int JoinNumber3 { get; set; }

        [JsonProperty("n1")]
        public int Reward1 { get; set; }
        [JsonProperty("n2")]
        public int Reward2 { get; set; }
        [JsonProperty("n3")]
        public int Reward3 { get; set; }

        /// <summary>
        /// JoinNumber reads "ppnumber" here, while FIFAActivityHistoryModel reads "pcpnumber".
        /// </summary>
        [JsonProperty("ppnumber")]
        public int JoinNumber { get; set; }
        [JsonProperty("winnumber")]
        public int WinNumber { get; set; }


        [JsonProperty("endtime")]
        public string EndTime { get; set; }
        [JsonProperty("pctime")]
        public string GiveRewardTime { get; set; }

        [JsonProperty("avgpc")]
        public string AvgAmount { get; set; }
        [JsonProperty("scode")]
        public string DefaultScore { get; set; }
        [JsonProperty("actionjp")]
        public string ActionTotalPrize { get; set; }

    }
}
