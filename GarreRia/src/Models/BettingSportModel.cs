/*
 * Holds one selection on a bet slip, parsed from a JSON object, with its event, teams, scores,
 * odds and status. Initialize fills it only when a usable "eid" is present. Each Did* method
 * answers a question about the parsed Status by passing one BetSportStatus value to the Has
 * extension.
 */
using GarreRia.Extensions;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
	public class BettingSportModel : BaseModel
	{
		public string Sport { get; set; }
		public string Competition { get; set; }
		public string EventId { get; set; }
		public string Home { get; set; }
		public int HomeScore { get; set; }
		public string Away { get; set; }
		public int AwayScore { get; set; }
		public bool Inplay { get; set; }

		public string PeriodName { get; set; }

		public float Odds { get; set; }
		public float EOdds { get; set; }

		public string OddsId { get; set; }
		public string OddsParameter { get; set; }
		public OddsType BaseOddsType { get; set; }

		public string BetName { get; set; }
		public string ParlayTitle { get; set; }
		public string OddsName { get; set; }

		public bool DisplayScore { get; set; }

		public BetSportStatus Status { get; set; }
		public string StatusMessage { get; set; }

		public string Date { get; set; }
		public string Time { get; set; }

		public override void Initialize(JObject data)
		{
			if(data==null)
			{
				return;
			}

			// Without an event id nothing is read, and the value "-1" below is handled the same
			// way, so the object keeps whatever it held before.
			if(data["eid"]==null)
			{
				return;
			}

			var eid = data["eid"]?.ToObject<string>() ?? "-1";
			if(eid=="-1")
			{
				return;
			}
			this.EventId = eid;
			this.Away = data["an"]?.ToObject<string>();
			// Scores absent from the payload read as 0, so a match with no score yet gives 0 for
			// both sides.
			this.AwayScore = data["as"] == null ? 0 : data["as"].ToObject<int>();
			this.BetName = data["bn"]?.ToObject<string>();
			// Keys read without a null-conditional, such as "bot", "f" with its "ds" and "ip"
			// entries, "o", "s" and "slid", must be present or the read throws.
			this.BaseOddsType = (OddsType)data["bot"].ToObject<int>();
			var flag = data["f"]?.ToObject<JObject>();
			this.DisplayScore = flag["ds"].ToObject<bool>();
			this.Inplay = flag["ip"].ToObject<bool>();
			this.Home = data["hn"]?.ToObject<string>();
			this.Date = data["ed"]?.ToObject<string>();
			this.Time = data["et"]?.ToObject<string>();
			this.OddsParameter = data["hp"]?.ToObject<string>();
			this.HomeScore = data["hs"] == null ? 0 : data["hs"].ToObject<int>();
			this.Competition = data["ln"]?.ToObject<string>();
			this.Odds = data["o"].ToObject<float>();
			var eo = data["eo"];
			// "eo" is optional; when it is absent, EOdds is left unchanged rather than reset.
			if(eo!=null)
			{
				this.EOdds = eo.ToObject<float>();
			}

			this.PeriodName = data["pn"]?.ToObject<string>();
			this.StatusMessage = data["rst"]?.ToObject<string>();
			this.Status = (BetSportStatus)data["s"].ToObject<int>();
			this.OddsId = data["slid"].ToObject<string>();
			this.OddsName = data["sln"]?.ToObject<string>();
			this.Sport = data["sn"]?.ToObject<string>();
			this.ParlayTitle = data["tp"]?.ToObject<string>();
		}

		/// <summary>
		/// Each Did* query passes one BetSportStatus value to Status.Has, so the answer depends
		/// only on the Status set in Initialize.
		/// </summary>
		public bool DidOpened()
		{
			return Status.Has(BetSportStatus.BetSportOpened);
		}

		public bool DidPaused()
		{
			return Status.Has(BetSportStatus.BetSportPaused);
		}

		public bool DidClosed()
		{
			return Status.Has(BetSportStatus.BetSportClosed);
		}

		public bool DidScoreChanged()
		{
			return Status.Has(BetSportStatus.BetSportScoreChanged);
		}

		public bool DidParameterChanged()
		{
			return Status.Has(BetSportStatus.BetSportParameterChanged);
		}

		public bool DidOddsChanged()
		{
			return Status.Has(BetSportStatus.BetSportOddsChanged);
		}

		public bool DidOddsInscreased()
		{
			return Status.Has(BetSportStatus.BetSportOddsInscreased);
		}

		public bool DidOddsDescreased()
		{
			return Status.Has(BetSportStatus.BetSportOddsDescreased);
		}
	}
}
