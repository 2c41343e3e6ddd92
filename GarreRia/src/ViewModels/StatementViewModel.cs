/*
 * Turns a bet statement model into display strings for a bet-history row. Assigning Statement runs
 * SetWithStatement, which fills the flat properties. A parlay gets one StatementBetViewModel per
 * leg, while a single bet reads only its first leg. Settled decides whether MightWin shows the
 * win/loss or the earn price. It is read during that assignment, so it must be set before
 * Statement, which the two static loaders in LastBetOrderViewModel do in their object
 * initializers. The loaders parse the JSON arrays under "sl" (settled) and "aul" (unsettled) into
 * view models and return them in a dictionary under key "b".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using GarreRia.Models;
using GarreRia.Services;
using Newtonsoft.Json;
using MvvmCross.Plugins.Messenger;
using GarreRia.Messages;

namespace GarreRia.ViewModels
{
    public class StatementViewModel
    {
        public const string StatementCurrencyKey = "cc"; // 幣值
        public const string StatementStakeKey = "s"; // 投註金額
        public const string StatementEarnPriceKey = "ew";
        public const string StatementWinLossKey = "wl"; // 派彩金額
        public const string StatementBetsKey = "b"; // 明細

        StatementModel _Statement;

        /// <summary>
        /// Reads straight from the model, so it throws if Statement hasn't been assigned yet.
        /// </summary>
        public bool Cancelled { get { return _Statement.Cancelled; } }

        public bool Settled{ get; set; }

		public bool IsParlay{ get; set; }

        /// <summary>
        /// The setter is the only place display values are rebuilt; changing Settled afterwards
        /// leaves MightWin stale until Statement is assigned again.
        /// </summary>
        public StatementModel Statement
        {
            get
            {
                return _Statement;
            }
            set
            {
                _Statement = value;
                SetWithStatement();
            }
        }

        public string BetAmount { get; set; }

        public string MightWin { get; set; }

        public string BetName{ get; set; }

        public string BetDateTime{ get; set; }

        public string Sport{ get; set; }
		
        public string Competition{ get; set; }

		public string Period{ get; set; }

		public string HomeTeam{ get; set; }

		public string Score{ get; set; }

		public string AwayTeam{ get; set; }

        public string OddsName{ get; set; }

		public string OddsString{ get; set; }

        public string Currency{ get; set; }

		public string Stake{ get; set; }

		public string EarnPice{ get; set; }

		public string WinLoss{ get; set; }

        public string OrderName{ get; set; }

        public string OrderNo{ get; set; }

        public string OrderStatus{ get; set; }

        public int NumberOfCombinations{ get; set; }

        public string Status{ get; set; }

        public List<StatementBetViewModel> Bets{ get; set; }

        void SetWithStatement()
        {
            Status = AnalyzeStatus(_Statement);
            IsParlay = _Statement.Parlay;
            // Parlays get a fixed prefix before the order name; for single bets this value is
            // overwritten further down with the leg's bet name.
            BetName = Statement.Parlay ? $"复式 - {_Statement.OrderName}" : _Statement.BetName;
            BetDateTime = _Statement.BetDateTime;
            Currency = _Statement.Currency;
            Stake = _Statement.Stake;
            EarnPice = _Statement.EarnPrice;
            WinLoss = $"{_Statement.WinLoss:F}";
            OrderName = _Statement.OrderName;
            OrderNo = _Statement.OrderNo;
            OrderStatus = _Statement.OrderStatus;
            NumberOfCombinations = _Statement.NumberOfCombinations;
            BetAmount = $"{Stake}";
            if (_Statement.Parlay)
            {
                // One view model per leg, carrying only sport, home team, score and the combined
                // selection text; an empty or missing score is shown as "VS".
                var bets = new List<StatementBetViewModel>(_Statement.Bets.Count);
                foreach (var bet in _Statement.Bets)
                {
                    var statementBetViewModel = new StatementBetViewModel
                    {
                        Sport = bet.Sport,
                        HomeTeam = bet.HomeTeam,
                        Score = string.IsNullOrEmpty(bet.Score) ? "VS" : bet.Score,
                        SelectedBet = SelectedBetFrom(bet)
                    };

                    bets.Add(statementBetViewModel);
                }

                Bets = bets;
                // Settled rows show the win/loss amount, and open rows show the potential
                // earnings.
                if (Settled)
                    MightWin = $"{this.WinLoss}";
                else
                    MightWin = $"{this.EarnPice}";
            }
            else
            {
                // Non-parlay statements are read from the first leg only, so an empty Bets list
                // throws here.
                var singleBet = _Statement.Bets[0];

                Sport = singleBet.Sport;
                // The sport is prefixed in brackets, e.g. sport "Soccer" and competition "Cup"
                // give "[Soccer]Cup".
                Competition = $"[{Sport}]{singleBet.Competition}";
                Period = singleBet.Period;
                HomeTeam = singleBet.HomeTeam;
                OddsName = singleBet.OddsName;
                AwayTeam = singleBet.AwayTeam;
                // The score, when present, is appended directly after the bet name with no
                // separator.
                if (!string.IsNullOrEmpty(singleBet.Score))
                {
                    BetName = $"投注项: {singleBet.BetName}{singleBet.Score}";
                }
                else
                {
                    BetName = $"投注项: {singleBet.BetName}";
                }
                // The parameter sits between the odds name and "@ odds" when present, e.g. name
                // "X", parameter "-0.5", odds 1.95 give "X -0.5 @ 1.95".
                if (!string.IsNullOrEmpty(singleBet.OddsParameter))
                {
                    OddsString = $"{singleBet.OddsName} {singleBet.OddsParameter} @ {singleBet.Odds}";
                }
                else
                {
                    OddsString = $"{singleBet.OddsName} @ {singleBet.Odds}";
                }

                if (Settled)
                    MightWin = $"{this.WinLoss}";
                else
                    MightWin = $"{this.EarnPice}";
            }
        }

        /// <summary>
        /// Cancelled is checked before Dangerous, so a cancelled statement never shows the
        /// confirming text.
        /// </summary>
        string AnalyzeStatus(StatementModel statement)
        {
            if (statement.Cancelled)
                return "已取消";

            if (statement.Dangerous)
                return "注单正在确认中";

            return "投注成功";
        }

        /// <summary>
        /// Joins the odds name and the parlay title with four-space gaps, then the optional
        /// parameter plus a space, then "@ odds"; e.g. without a parameter, "A", "B" and 1.8 give
        /// "A    B    @ 1.8".
        /// </summary>
        string SelectedBetFrom(StatementBetModel bet)
        {
            var selectedBetBuilder = new StringBuilder();
            selectedBetBuilder.Append(bet.OddsName);
            selectedBetBuilder.Append("    ");
            selectedBetBuilder.Append(bet.ParlayTitle);
            selectedBetBuilder.Append("    ");
            if (!string.IsNullOrEmpty(bet.OddsParameter))
            {
                selectedBetBuilder.Append(bet.OddsParameter);
                selectedBetBuilder.Append(" ");
            }

            selectedBetBuilder.Append($"@ {bet.Odds}");
            return selectedBetBuilder.ToString();
        }

    }

    public class StatementBetViewModel
    {
        public string Sport { get; set; }

        public string HomeTeam { get; set; }

        public string Score { get; set; }

        public string OddsName { get; set; }

        public string OddsString { get; set; }

        public string AwayTeam { get; set; }

        public string Completition { get; set; }

        public string BetTime { get; set; }

        public string SelectedBet{ get; set; }

    }

	public class LastBetOrderViewModel : StatementViewModel
	{
		/// <summary>
		/// Returns null for null input; a missing "sl" key yields an empty list under "b" rather
		/// than null.
		/// </summary>
		public static Dictionary<string, object> LoadCompletedBetOrders(JObject data)
		{
			if (data == null)
				return null;

			var settledBetOrderList = data["sl"]?.ToObject<JArray>() ?? new JArray();

			var betOrders = new List<LastBetOrderViewModel>(settledBetOrderList.Count);
			
			foreach (JObject jsonElement in settledBetOrderList) // <-- Note that here we used JObject instead of usual JProperty
			{
				var lastBetOrderModel = new LastBetOrderModel();
				lastBetOrderModel.Initialize(jsonElement);
	           
				// Settled is assigned before Statement in the initializer, because the Statement
				// setter reads Settled when it chooses MightWin.
				var lastBetResult = new LastBetOrderViewModel
	            {
					Settled = true,
					Statement = lastBetOrderModel
	            };

				betOrders.Add(lastBetResult);
			}

			var properties = new Dictionary<string, object>();
			properties.Add("b", betOrders);
			return properties;
		}

		/// <summary>
		/// Mirrors the settled loader, reading key "aul" and setting Settled to false, so MightWin
		/// shows the earn price.
		/// </summary>
		public static Dictionary<string, object> LoadUnCompletedBetOrders(JObject data)
		{
			if (data == null)
				return null;
			
			var unSettledBetOrderList = data["aul"]?.ToObject<JArray>() ?? new JArray();

			var betOrders = new List<LastBetOrderViewModel>(unSettledBetOrderList.Count);
			
			foreach (JObject jsonElement in unSettledBetOrderList) // <-- Note that here we used JObject instead of usual JProperty
			{
				var lastBetOrderModel = new LastBetOrderModel();
				lastBetOrderModel.Initialize(jsonElement);
	           
				var lastBetResult = new LastBetOrderViewModel
	            {
					Settled = false,
					Statement = lastBetOrderModel
	            };

				betOrders.Add(lastBetResult);
			}

			var properties = new Dictionary<string, object>();
			properties.Add("b", betOrders);
			return properties;
		}

	}
}
