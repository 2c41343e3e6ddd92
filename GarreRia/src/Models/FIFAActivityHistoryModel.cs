/*
 * Maps one finished FIFA activity record from JSON, binding short lowercase keys onto named
 * properties. Scores and counts are integers, while the end time and both amounts stay as unparsed
 * strings.
 */
using Newtonsoft.Json;
namespace GarreRia.Models
{
    public class FIFAActivityHistoryModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("endtime")]
        public string Endtime { get; set; }
        [JsonProperty("zname")]
        public string HomeName { get; set; }
        [JsonProperty("kname")]
        public string AwayName { get; set; }

        /// <summary>
        /// The JSON keys zscode and kscode feed HomeScore and AwayScore respectively.
        /// </summary>
        [JsonProperty("zscode")]
        public int HomeScore { get; set; }
        [JsonProperty("kscode")]
        public int AwayScore { get; set; }

        [JsonProperty("pcpnumber")]
        public int JoinNumber { get; set; }
        [JsonProperty("winnumber")]
        public int WinNumber { get; set; }

        [JsonProperty("jpamount")]
        public string JoinAmount { get; set; }
        [JsonProperty("avgamount")]
        public string AvgAmount { get; set; }
    }
}
