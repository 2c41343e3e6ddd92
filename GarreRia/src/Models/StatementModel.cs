/*
 * Parses a statement entry from JSON. StatementModel reads one wager's amounts, order data and
 * flags, formats its bet time, and builds a StatementBetModel for each leg in its "l" array. Each
 * leg fills itself through the same Initialize pattern.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using GarreRia.Extensions;

namespace GarreRia.Models
{
	public class StatementBetModel : BaseModel
	{
		public bool Settled { get; set; }
		public string BetName { get; set; }
		public string ParlayTitle { get; set; }
		public string Sport { get; set; }
		public string Competition { get; set; }
		public string Period { get; set; }
		public string HomeTeam { get; set; }
		public string AwayTeam { get; set; }
		public string Score { get; set; }
		public string Odds { get; set; }
		public string OddsName { get; set; }
		public string OddsParameter { get; set; }



		public override void Initialize(JObject data)
		{
			if(data==null)
			{
				return;
			}

			// The payload flag "nu" is inverted, so "nu" true means not settled.
			Settled = !data["nu"].ToObject<bool>();
			BetName = data["bn"]?.ToObject<string>();
			ParlayTitle = data["tp"]?.ToObject<string>();
			Sport = data["sn"]?.ToObject<string>();
			Competition = data["ln"]?.ToObject<string>();
			HomeTeam = data["hn"]?.ToObject<string>();
			AwayTeam = data["an"]?.ToObject<string>();
			OddsParameter = data["hp"]?.ToObject<string>();
			OddsName = data["sln"]?.ToObject<string>();
			Odds = data["o"]?.ToObject<string>();
			Period = data["pn"]?.ToObject<string>();
			Score = data["s"]?.ToObject<string>();


		}

	}

	public class StatementModel : BaseModel
	{
		public string BetName { get; set; }
		public string ParlayTitle { get; set; }

		public string Score { get; set; }
		public string BetDateTime { get; set; }
		public string Stake { get; set; }
		public string Currency { get; set; }
		public string EarnPrice { get; set; }
		public string WinLoss { get; set; }

		public string OrderName { get; set; }
		public string OrderNo { get; set; }
		public string OrderStatus { get; set; }

		public int NumberOfCombinations { get; set; }

		public bool Dangerous { get; set; }
		public string DangerString { get; set; }

		public bool Cancelled { get; set; }
		public bool Parlay { get; set; }
		public bool Settled { get; set; }

		public List<StatementBetModel> Bets;

		public override void Initialize(JObject data)
		{
			if(data==null)
			{
				return;
			}

			// Keys such as "bln", "pt", "bd", "ti", "wl", "d", "dst", "nc", "ust", "noc", "c" and
			// "l" must be present for this method to finish; reading any of them when absent
			// throws.
			BetName = data["bln"].ToObject<string>();
			ParlayTitle = data["pt"].ToObject<string>();
			var date = data["bd"].ToObject<string>();
			var time = data["ti"].ToObject<string>();
			// The date and time strings are joined with a space and parsed by DateTime.Parse,
			// which follows the current culture and throws if the combined text is not a date.
			var fullDate = DateTime.Parse(string.Format("{0} {1}", date, time));
			// "HH" is the 24-hour clock, so 14:05 and 02:05 print differently.
			BetDateTime = fullDate.ToString("yyyy年MM月dd日 HH:mm:ss");
			Stake = data["sa"]?.ToObject<string>();
			Currency = data["cc"]?.ToObject<string>();
			EarnPrice = data["ep"]?.ToObject<string>();
			WinLoss = data["wl"].ToObject<string>();
			Dangerous = data["d"].ToObject<bool>();
			DangerString = data["dst"].ToObject<string>();
			Cancelled = data["nc"].ToObject<bool>();
			// As with legs, "ust" is inverted: false in the payload means settled.
			Settled = !data["ust"].ToObject<bool>();
			OrderNo = data["wn"]?.ToObject<string>();
			OrderName = data["wt"]?.ToObject<string>();
			OrderStatus = data["ws"]?.ToObject<string>();
			NumberOfCombinations = data["noc"].ToObject<int>();

			var bets = data["l"]?.ToObject<JArray>();
			// The wager counts as a parlay when "c" is true or when it has at least one leg, so a
			// single leg is enough.
			Parlay = data["c"].ToObject<bool>() || bets.Count > 0;
			var st = new List<StatementBetModel>(bets.Count);
			foreach (var item in bets)
			{
				// Each leg must be a JSON object; the cast throws on any other token.
				var b = (JObject)item;
				var bet = new StatementBetModel();
				if(bet!=null)
				{
					bet.Initialize(b);
					st.Add(bet);
				}
			}
			Bets = st;
		}

	}
}
