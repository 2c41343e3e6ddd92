/*
 * Holds one bet selection under short JSON keys; BettingModel.ConvertParameters fills one per
 * betting parameter, with the odds already formatted as a string.
 */
using Newtonsoft.Json;

namespace GarreRia.Models
{
	public class BetOddsModel
	{
		[JsonProperty("pid")]
		public ProgrammeId ProgrammeId { get; set; }
		[JsonProperty("slid")]
		public string OddsId { get; set; }
		[JsonProperty("eid")]
		public string EventId { get; set; }
		[JsonProperty("ods")]
		public string Odds { get; set; }
		[JsonProperty("hdp")]
		public string OddsParameter { get; set; }
		[JsonProperty("scr")]
		public string Score { get; set; }
		[JsonProperty("iip")]
		public bool IsInplay { get; set; }
	}
}
