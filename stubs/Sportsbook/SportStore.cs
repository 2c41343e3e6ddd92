// The sportsbook half of the backend replacement's state: sports, competitions, events and markets from sports.json, the price ticker, wagers and their settlement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Sportsbook
{
    public partial class Member
    {
        /// <summary>The odds type the member last asked for (1 Euro, 2 HK, 3 Malay, 4 Indo); 0 until then.</summary>
        public int OddsType { get; set; }
        public List<Wager> Wagers { get; } = new List<Wager>();
        /// <summary>The statement query token q that the statement query pages hand out.</summary>
        public string QueryToken { get; set; }
    }

    public sealed class SportInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal MinBet { get; set; }
        public decimal MaxBet { get; set; }
    }

    public sealed class Competition
    {
        public int Id { get; set; }
        public SportInfo Sport { get; set; }
        public string Name { get; set; }
        public string Region { get; set; }
    }

    public sealed class SportEvent
    {
        public string Id { get; set; }
        public Competition Competition { get; set; }
        public SportInfo Sport => Competition.Sport;
        public string Home { get; set; }
        public string Away { get; set; }
        /// <summary>Days from today (UTC+8) of the kick-off, and its time HH:mm.</summary>
        public int Day { get; set; }
        public string Time { get; set; }
        public bool Parlay { get; set; }
        public bool LiveCover { get; set; }
        public bool Live { get; set; }
        public string Period { get; set; }
        /// <summary>Clock at server start in seconds, and where it stops (0: it stands still).</summary>
        public int Clock { get; set; }
        public int ClockStop { get; set; }
        public int[] Score { get; set; } = { 0, 0 };
        public int[] RedCards { get; set; } = { 0, 0 };
        /// <summary>The result the event's wagers are settled by: full time, half time, first scorer (h/a).</summary>
        public int[] FullTime { get; set; }
        public int[] HalfTime { get; set; }
        public string FirstScorer { get; set; }
        public List<Market> Markets { get; } = new List<Market>();
        public List<Market> Propositions { get; } = new List<Market>();
        public List<Market> NonPropositions { get; } = new List<Market>();
        public int Version { get; set; }
        public IEnumerable<Market> AllMarkets => Markets.Concat(Propositions).Concat(NonPropositions);
    }

    public sealed class Market
    {
        public string Key { get; set; }
        public string Name { get; set; }
        /// <summary>1x2, ah, ou, ml, oe, cs, tg, hf, tts1st or prop.</summary>
        public string Kind { get; set; }
        public bool FirstHalf => Name.Contains("上半场");
        public bool Paused { get; set; }
        public SportEvent Event { get; set; }
        public List<Selection> Selections { get; } = new List<Selection>();
        /// <summary>Whether the ticker last moved this market up (so it moves it back next time).</summary>
        public bool Raised { get; set; }
        public bool HasLine => Kind == "ah" || Kind == "ou";
        /// <summary>Markets quoted in the member's odds type; all others are always decimal.</summary>
        public bool Converts => Kind == "ah" || Kind == "ou" || Kind == "ml" || Kind == "oe";
    }

    public sealed class Selection
    {
        public string Id { get; set; }
        public Market Market { get; set; }
        public string Name { get; set; }
        /// <summary>What the selection backs: h/d/a (a two-way market's second side is a), a score, a goal band, two results.</summary>
        public string Code { get; set; }
        public string Line { get; set; } = "";
        /// <summary>Decimal price.</summary>
        public decimal Price { get; set; }
        /// <summary>Propositions only: whether the selection wins.</summary>
        public bool Wins { get; set; }
        /// <summary>Earlier prices: the version that replaced each and the price it replaced.</summary>
        public List<KeyValuePair<int, decimal>> History { get; } = new List<KeyValuePair<int, decimal>>();
    }

    public sealed class Wager
    {
        public long No { get; set; }
        /// <summary>单注, or n串1 for a parlay kind whose combinations hold Size legs.</summary>
        public string Kind { get; set; }
        public int Size { get; set; }
        public int Combinations { get; set; }
        /// <summary>Stake per combination.</summary>
        public decimal Stake { get; set; }
        public DateTime Placed { get; set; }
        public List<WagerLeg> Legs { get; } = new List<WagerLeg>();
        /// <summary>The wager status of WagerStatus: 0 being confirmed, 1 confirmed, 2 settled.</summary>
        public int Status { get; set; }
        /// <summary>Whether a listing of unsettled wagers has shown it.</summary>
        public bool Shown { get; set; }
        public bool Settled { get; set; }
        public decimal Payout { get; set; }
        public string Result { get; set; }
        public bool Single => Size == 1;
        public decimal Total => Stake * Combinations;
    }

    public sealed class WagerLeg
    {
        public Selection Selection { get; set; }
        public decimal Price { get; set; }
        public decimal Quote { get; set; }
        /// <summary>The score when the bet was placed (h:a, in play only) and the kick-off shown with the leg.</summary>
        public string Score { get; set; }
        public DateTime Kickoff { get; set; }
    }

    public partial class Store
    {
        private static readonly string[] MainKinds = { "1x2", "ah", "ou", "ml", "oe" };
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public List<SportInfo> SportInfos { get; } = new List<SportInfo>();
        public List<Competition> Competitions { get; } = new List<Competition>();
        public List<SportEvent> Events { get; } = new List<SportEvent>();
        public Dictionary<string, Selection> Selections { get; } = new Dictionary<string, Selection>();
        /// <summary>Grows by one with every price move; a sport's and an event's version is its value at their last move.</summary>
        public int Version { get; private set; } = 1;
        public Dictionary<int, int> SportVersions { get; } = new Dictionary<int, int>();
        private int _Ticks;
        private long _NextOrderNo;
        private DateTime _SportStarted;

        /// <summary>Now on the clock of the site's pages (UTC+8, as the client's tz 480).</summary>
        public static DateTime Now8 => DateTime.UtcNow.AddHours(8);

        partial void LoadSport()
        {
            _SportStarted = DateTime.UtcNow;
            _NextOrderNo = (long)Sports["firstOrderNo"];
            foreach (var s in Sports["sports"])
            {
                SportInfos.Add(new SportInfo { Id = (int)s["sid"], Name = (string)s["n"], MinBet = (decimal)s["lim"][0], MaxBet = (decimal)s["lim"][1] });
                SportVersions[(int)s["sid"]] = Version;
            }
            foreach (var c in Sports["competitions"])
                Competitions.Add(new Competition { Id = (int)c["k"], Sport = SportInfos.First(x => x.Id == (int)c["sid"]), Name = (string)c["n"], Region = (string)c["r"] });
            foreach (var e in Sports["events"])
                Events.Add(LoadEvent((JObject)e));
        }

        private SportEvent LoadEvent(JObject data)
        {
            var e = new SportEvent
            {
                Id = (string)data["k"],
                Competition = Competitions.First(x => x.Id == (int)data["c"]),
                Home = (string)data["h"],
                Away = (string)data["a"],
                Day = (int?)data["d"] ?? 0,
                Time = (string)data["t"] ?? "",
                Parlay = (bool?)data["pa"] ?? false,
                LiveCover = (bool?)data["lv"] ?? false,
                FullTime = data["r"]["ft"].ToObject<int[]>(),
                HalfTime = data["r"]["ht"].ToObject<int[]>(),
                FirstScorer = (string)data["r"]["fs"] ?? "",
                Version = Version,
            };
            var live = data["live"];
            if (live != null)
            {
                e.Live = true;
                e.Period = (string)live["p"];
                var clock = ((string)live["ct"]).Split(':');
                e.Clock = int.Parse(clock[0]) * 60 + int.Parse(clock[1]);
                e.ClockStop = ((int?)live["stop"] ?? 0) * 60;
                e.Score = live["sc"].ToObject<int[]>();
                e.RedCards = live["rc"]?.ToObject<int[]>() ?? e.RedCards;
            }
            var paused = data["ps"]?.ToObject<string[]>() ?? new string[0];
            var number = 0;
            Func<string> nextId = () => (long.Parse(e.Id) * 100 + ++number).ToString(Invariant);
            foreach (var pair in (JObject)data["m"])
            {
                var market = new Market { Key = pair.Key, Name = (string)Sports["markets"][pair.Key], Kind = KindOf(pair.Key), Event = e, Paused = paused.Contains(pair.Key) };
                AddSelections(market, (JArray)pair.Value, nextId);
                e.Markets.Add(market);
            }
            foreach (var list in new[] { "po", "no" })
            {
                var number2 = 0;
                foreach (var p in data[list] ?? new JArray())
                {
                    var market = new Market { Key = (list == "po" ? "p" : "n") + ++number2, Name = (string)p["n"], Kind = "prop", Event = e };
                    foreach (var s in p["s"])
                        Add(market, nextId(), (string)s[0], "", "", (decimal)s[1]).Wins = (int)s[2] == 1;
                    (list == "po" ? e.Propositions : e.NonPropositions).Add(market);
                }
            }
            return e;
        }

        /// <summary>The kind of a market key, chosen by prefix as the client chooses its model.</summary>
        private static string KindOf(string key)
        {
            foreach (var prefix in new[] { "1x2", "ah", "cs", "hf", "ml", "oe", "ou" })
                if (key.StartsWith(prefix, StringComparison.Ordinal))
                    return prefix;
            return key;
        }

        private void AddSelections(Market market, JArray prices, Func<string> nextId)
        {
            var e = market.Event;
            switch (market.Kind)
            {
                case "1x2":
                case "tts1st":
                    Add(market, nextId(), e.Home, "h", "", (decimal)prices[0]);
                    Add(market, nextId(), market.Kind == "1x2" ? "和局" : "无进球", "d", "", (decimal)prices[1]);
                    Add(market, nextId(), e.Away, "a", "", (decimal)prices[2]);
                    break;
                case "ah":
                case "ou":
                    foreach (var line in prices)
                    {
                        var text = (string)line[0];
                        Add(market, nextId(), market.Kind == "ah" ? e.Home : "大", "h", text, (decimal)line[1]);
                        Add(market, nextId(), market.Kind == "ah" ? e.Away : "小", "a", market.Kind == "ah" ? Negate(text) : text, (decimal)line[2]);
                    }
                    break;
                case "ml":
                case "oe":
                    Add(market, nextId(), market.Kind == "ml" ? e.Home : "单", "h", "", (decimal)prices[0]);
                    Add(market, nextId(), market.Kind == "ml" ? e.Away : "双", "a", "", (decimal)prices[1]);
                    break;
                case "cs":
                    // The client's order: home/away win pairs up to M goals, then the draws, then any other score.
                    var most = prices.Count == 17 ? 3 : 4;
                    var codes = new List<string>();
                    for (var i = 1; i <= most; i++)
                        for (var j = 0; j < i; j++)
                            codes.AddRange(new[] { i + "-" + j, j + "-" + i });
                    for (var i = 0; i <= most; i++)
                        codes.Add(i + "-" + i);
                    codes.Add("other");
                    for (var i = 0; i < codes.Count; i++)
                        Add(market, nextId(), codes[i] == "other" ? "其他" : codes[i], codes[i], "", (decimal)prices[i]);
                    break;
                case "tg":
                    var bands = new[] { "0-1", "2-3", "4-6", "7+" };
                    for (var i = 0; i < bands.Length; i++)
                        Add(market, nextId(), bands[i], bands[i], "", (decimal)prices[i]);
                    break;
                case "hf":
                    var names = new Dictionary<char, string> { ['h'] = "主", ['d'] = "和", ['a'] = "客" };
                    var results = new[] { "hh", "hd", "ha", "dh", "dd", "da", "ah", "ad", "aa" };
                    for (var i = 0; i < results.Length; i++)
                        Add(market, nextId(), names[results[i][0]] + "/" + names[results[i][1]], results[i], "", (decimal)prices[i]);
                    break;
            }
        }

        private Selection Add(Market market, string id, string name, string code, string line, decimal price)
        {
            var selection = new Selection { Id = id, Market = market, Name = name, Code = code, Line = line, Price = price };
            market.Selections.Add(selection);
            Selections[id] = selection;
            return selection;
        }

        /// <summary>The away side of a handicap line: "-0.5" gives "+0.5", "0" stays.</summary>
        private static string Negate(string line)
        {
            if (line == "0")
                return line;
            return line.StartsWith("-") ? "+" + line.Substring(1) : "-" + line.TrimStart('+');
        }

        public static DateTime Kickoff(SportEvent e)
        {
            var time = e.Time.Split(':');
            return Now8.Date.AddDays(e.Day).AddHours(int.Parse(time[0])).AddMinutes(int.Parse(time[1]));
        }

        /// <summary>A live event's clock as mm:ss: it runs from its seed value since the server started, up to where it stops.</summary>
        public string ClockOf(SportEvent e)
        {
            var seconds = e.Clock;
            if (e.ClockStop > 0)
                seconds = Math.Min(e.ClockStop, seconds + (int)(DateTime.UtcNow - _SportStarted).TotalSeconds);
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        /// <summary>The odds type of an odds request: 1–4 as asked (and kept as the member's choice), else the member's, else the site's default.</summary>
        public int OddsTypeFor(Member member, int asked)
        {
            if (asked >= 1 && asked <= 4)
                member.OddsType = asked;
            return member.OddsType != 0 ? member.OddsType : (int)Sports["defaultOddsType"];
        }

        /// <summary>The odds type a selection is quoted in: the member's for handicap-like markets, decimal (1) for the rest.</summary>
        public static int QuoteType(Selection selection, int oddsType) => selection.Market.Converts ? oddsType : 1;

        /// <summary>A decimal price as quoted in an odds type: 2 HK, 3 Malay, 4 Indo, else decimal.</summary>
        public static decimal Quote(decimal price, int type)
        {
            switch (type)
            {
                case 2:
                    return Math.Round(price - 1, 2);
                case 3:
                    return Math.Round(price <= 2 ? price - 1 : -1 / (price - 1), 2);
                case 4:
                    return Math.Round(price >= 2 ? price - 1 : -1 / (price - 1), 2);
                default:
                    return Math.Round(price, 2);
            }
        }

        public static decimal Quote(Selection selection, int oddsType) => Quote(selection.Price, QuoteType(selection, oddsType));

        /// <summary>The decimal price of a quoted one.</summary>
        public static decimal ToDecimal(decimal quote, int type)
        {
            if (type == 1)
                return quote;
            return quote < 0 ? 1 - 1 / quote : 1 + quote;
        }

        /// <summary>
        /// The ticker: moves one price among the main markets of the given events, taking the next market in turn on each
        /// call and moving its first selection up by 0.03 and its other side down, or both back, so each price swings
        /// between two values. Odds refreshes call it, so every refresh has a move to show.
        /// </summary>
        public void Tick(IEnumerable<SportEvent> events)
        {
            var markets = events.SelectMany(x => x.Markets).Where(x => MainKinds.Contains(x.Key) && !x.Paused).ToList();
            if (markets.Count == 0)
                return;
            var market = markets[_Ticks++ % markets.Count];
            var step = market.Raised ? -0.03m : 0.03m;
            market.Raised = !market.Raised;
            Version++;
            Move(market.Selections[0], step);
            Move(market.Selections[market.Kind == "1x2" ? 2 : 1], -step);
            market.Event.Version = Version;
            SportVersions[market.Event.Sport.Id] = Version;
        }

        private void Move(Selection selection, decimal step)
        {
            selection.History.Add(new KeyValuePair<int, decimal>(Version, selection.Price));
            selection.Price += step;
        }

        /// <summary>The decimal price a selection had at a version.</summary>
        public static decimal PriceAt(Selection selection, int version)
        {
            foreach (var change in selection.History)
                if (change.Key > version)
                    return change.Value;
            return selection.Price;
        }

        public long NewOrderNo() => _NextOrderNo++;

        /// <summary>
        /// Settlement rule: a wager is settled by the final scores that sports.json gives its events ("r") at the first
        /// listing of settled wagers (getbets, the settled statement page) after a listing of unsettled wagers (getbets,
        /// the unsettled statement page) has shown it; the payout goes to the sportsbook wallet.
        /// </summary>
        public void SettleShown(Member member)
        {
            foreach (var wager in member.Wagers.Where(x => x.Shown && !x.Settled))
            {
                var factors = wager.Legs.Select(LegFactor).ToList();
                wager.Payout = Math.Round(Combinations(factors.Count, wager.Size).Sum(c => wager.Stake * c.Aggregate(1m, (p, i) => p * factors[i])), 2);
                wager.Settled = true;
                wager.Status = 2;
                var factor = factors[0];
                var price = wager.Legs[0].Price;
                wager.Result = !wager.Single ? (wager.Payout > wager.Total ? "赢" : wager.Payout < wager.Total ? "输" : "和")
                    : factor == price ? "赢" : factor == 0 ? "输" : factor == 1 ? "和" : factor > 1 ? "赢半" : "输半";
                member.Wallets["sportsbook"] += wager.Payout;
            }
        }

        /// <summary>Marks the member's unsettled wagers as shown by a listing of unsettled wagers.</summary>
        public void MarkShown(Member member)
        {
            foreach (var wager in member.Wagers.Where(x => !x.Settled))
                wager.Shown = true;
        }

        /// <summary>Every way of taking size of count legs, as index lists.</summary>
        public static IEnumerable<List<int>> Combinations(int count, int size, int from = 0)
        {
            if (size == 0)
            {
                yield return new List<int>();
                yield break;
            }
            for (var i = from; i <= count - size; i++)
                foreach (var rest in Combinations(count, size - 1, i + 1))
                {
                    rest.Insert(0, i);
                    yield return rest;
                }
        }

        /// <summary>What a leg returns per unit staked on it: its price when it wins, 0 when it loses, 1 when void, halves on quarter lines.</summary>
        private static decimal LegFactor(WagerLeg leg)
        {
            var selection = leg.Selection;
            var market = selection.Market;
            var e = market.Event;
            var score = market.FirstHalf ? e.HalfTime : e.FullTime;
            int home = score[0], away = score[1], total = home + away;
            var price = leg.Price;
            bool wins;
            switch (market.Kind)
            {
                case "ah":
                    var own = selection.Code == "h" ? home - away : away - home;
                    return LineFactor(own, ParseLine(selection.Line), price);
                case "ou":
                    var line = ParseLine(selection.Line);
                    return selection.Code == "h" ? LineFactor(total, -line, price) : LineFactor(-total, line, price);
                case "ml":
                    if (home == away)
                        return 1;
                    wins = selection.Code == Outcome(home, away);
                    break;
                case "1x2":
                    wins = selection.Code == Outcome(home, away);
                    break;
                case "oe":
                    wins = selection.Code == (total % 2 == 1 ? "h" : "a");
                    break;
                case "tts1st":
                    wins = selection.Code == (total == 0 ? "d" : e.FirstScorer);
                    break;
                case "cs":
                    var result = home + "-" + away;
                    wins = selection.Code == result || selection.Code == "other" && market.Selections.All(x => x.Code != result);
                    break;
                case "tg":
                    wins = selection.Code == (total <= 1 ? "0-1" : total <= 3 ? "2-3" : total <= 6 ? "4-6" : "7+");
                    break;
                case "hf":
                    wins = selection.Code == Outcome(e.HalfTime[0], e.HalfTime[1]) + Outcome(e.FullTime[0], e.FullTime[1]);
                    break;
                default:
                    wins = selection.Wins;
                    break;
            }
            return wins ? price : 0;
        }

        private static string Outcome(int home, int away) => home > away ? "h" : home < away ? "a" : "d";

        private static decimal ParseLine(string line) => decimal.Parse(line.TrimStart('+'), Invariant);

        /// <summary>A line bet: result plus line above 0 wins, below loses, 0 is void; a quarter line is two half stakes on the lines beside it.</summary>
        private static decimal LineFactor(decimal result, decimal line, decimal price)
        {
            Func<decimal, decimal> half = x => x > 0 ? price : x < 0 ? 0 : 1;
            if (line * 4 % 2 != 0)
                return (half(result + line - 0.25m) + half(result + line + 0.25m)) / 2;
            return half(result + line);
        }
    }
}
