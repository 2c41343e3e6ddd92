// SPORT site of the GarreRia backend replacement: sport login, menu, odds, bet slip, bets, settings and the wager status.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Sportsbook
{
    public partial class SportsbookServer
    {
        private static readonly string[] ListedMarkets = { "1x2", "ah", "ou", "ml", "oe" };

        partial void RegisterSport()
        {
            Map("/zh-cn/sports", LoginSport);
            MapSport("getmenu", Menu);
            MapSport("getodds", Odds);
            MapSport("getcomps", Comps);
            MapSport("getamodds", MoreOdds);
            MapSport("addbs", (r, m) => Slip(r, m, false));
            MapSport("placebet", (r, m) => Slip(r, m, true));
            MapSport("getbets", LastBets);
            MapSport("getbalance", (r, m) => new JObject { ["balance"] = m.Wallets["sportsbook"] });
            MapSport("updsettings", (r, m) => new JObject { ["ot"] = Store.OddsTypeFor(m, IntOf(r.Json?["ot"], 0)) });
            Map("/zh-cn/announcements", Announcements);
            Map(StatementPath + "settled-bets", r => r.Method == "POST" ? Statements(r, true) : StatementQuery(r, "settled-bets"));
            Map(StatementPath + "unsettled-bets", r => r.Method == "POST" ? Statements(r, false) : StatementQuery(r, "unsettled-bets"));
            Map("/api/WagerStatus", WagerStatus);
        }

        /// <summary>Maps a /zh-cn/serv/ request that needs the SPORT session; without one it answers {"syscode":200}.</summary>
        private void MapSport(string name, Func<Request, Member, JObject> handler)
        {
            Map("/zh-cn/serv/" + name, r =>
            {
                var member = Store.BySession(r);
                return Response.Json(member == null ? new JObject { ["syscode"] = 200 } : handler(r, member));
            });
        }

        private Response LoginSport(Request request)
        {
            var sni = request["sni"];
            var member = string.IsNullOrEmpty(sni) ? null : Store.Members.Values.FirstOrDefault(m => m.Sni == sni);
            if (member == null)
                return new Response { Status = 403, Body = "sni 无效", ContentType = "text/plain; charset=utf-8" };
            member.Sni = null;
            var session = Store.NewId(32);
            Store.Sessions[session] = member;
            var response = Response.Html("<html><head><title>体育</title></head><body><p>" + member.Name + "，欢迎进入体育。</p></body></html>");
            response.SetCookies.Add(Store.SessionCookie + "=" + session + "; Path=/");
            return response;
        }

        #region Menu, odds and competitions

        private static bool IsToday(SportEvent e) => !e.Live && e.Day == 0;
        private static bool IsEarly(SportEvent e) => !e.Live && e.Day >= 1;
        private static bool IsParlay(SportEvent e) => !e.Live && e.Parlay;

        private JObject Menu(Request request, Member member)
        {
            var live = Store.Events.Where(e => e.Live).ToList();
            var inplay = new JArray { MenuItem(0, "全部", live.Count) };
            foreach (var sport in Store.SportInfos.Where(s => live.Any(e => e.Sport == s)))
                inplay.Add(MenuItem(sport.Id, sport.Name, live.Count(e => e.Sport == sport)));
            return new JObject { ["v"] = Store.Version, ["im"] = inplay, ["tm"] = MenuList(IsToday), ["em"] = MenuList(IsEarly), ["pm"] = MenuList(IsParlay) };
        }

        private JArray MenuList(Func<SportEvent, bool> listed)
        {
            return new JArray(Store.SportInfos.Select(s => MenuItem(s.Id, s.Name, Store.Events.Count(e => e.Sport == s && listed(e)))));
        }

        private static JObject MenuItem(int sportId, string name, int count)
        {
            return new JObject { ["k"] = sportId, ["n"] = name, ["ec"] = count, ["ml"] = new JArray { new JObject { ["bt"] = "am", ["n"] = "所有盘口", ["ec"] = count } } };
        }

        /// <summary>The events a page type lists: 1 today, 2 early, 3 parlay, 4 in play; day is a date index of early and parlay pages, -1 for all.</summary>
        private static Func<SportEvent, bool> PageFilter(int pageType, int day)
        {
            switch (pageType)
            {
                case 2:
                    return e => IsEarly(e) && (day < 0 || e.Day == day);
                case 3:
                    return e => IsParlay(e) && (day < 0 || e.Day == day);
                case 4:
                    return e => e.Live;
                default:
                    return IsToday;
            }
        }

        /// <summary>A sport's events on a page in their order: by competition (sort 1, or none sent), or by kick-off (any other sort, as the app reads it).</summary>
        private List<SportEvent> Ordered(IEnumerable<SportEvent> events, bool byTime)
        {
            return byTime
                ? events.OrderBy(e => e.Day).ThenBy(e => e.Time, StringComparer.Ordinal).ToList()
                : events.OrderBy(e => Store.Competitions.IndexOf(e.Competition)).ThenBy(e => e.Day).ThenBy(e => e.Time, StringComparer.Ordinal).ToList();
        }

        private JObject Odds(Request request, Member member)
        {
            var body = request.Json;
            var pageType = IntOf(body?["pt"], 1);
            var oddsType = Store.OddsTypeFor(member, IntOf(body?["ot"], 0));
            var competitions = IntsOf(body?["cid"]);
            var filter = PageFilter(pageType, IntOf(body?["dc"], -1));
            var byTime = IntOf(body?["sb"], 1) != 1;
            var pageNo = IntOf(body?["pn"], 0);
            var size = (int)Store.Sports["pageSize"];
            var sports = IntsOf(body?["sid"]).Select(id => Store.SportInfos.FirstOrDefault(s => s.Id == id)).Where(s => s != null).ToList();
            var pages = 1;
            var listed = new List<List<SportEvent>>();
            foreach (var sport in sports)
            {
                var events = Ordered(Store.Events.Where(e => e.Sport == sport && filter(e) && (competitions.Count == 0 || competitions.Contains(e.Competition.Id))), byTime);
                pages = Math.Max(pages, (events.Count + size - 1) / size);
                listed.Add(events.Skip(pageNo * size).Take(size).ToList());
            }

            if (!BoolOf(body?["ifl"], true))
            {
                // A timer refresh: the ticker moves a price on the page; the answer is a full refresh with the moves since the versions sent.
                var versions = IntsOf(body?["v"]);
                for (var i = 0; i < sports.Count; i++)
                    Store.Tick(listed[i]);
                if (Enumerable.Range(0, sports.Count).All(i => i < versions.Count && versions[i] == Store.SportVersions[sports[i].Id]))
                    return new JObject();
                var refresh = new JObject();
                var down = new JArray();
                var up = new JArray();
                for (var i = 0; i < sports.Count; i++)
                    AddMoves(listed[i].SelectMany(e => e.Markets), i < versions.Count ? versions[i] : 0, down, up);
                if (pageType == 4)
                    refresh["i-ot"] = new JArray(sports.Select((s, i) => SportJson(s, listed[i], oddsType)));
                else if (sports.Count > 0)
                    refresh["ot"] = SportJson(sports[0], listed[0], oddsType);
                refresh["hd"] = down;
                refresh["hu"] = up;
                return refresh;
            }

            var answer = new JObject { ["tp"] = pages };
            if (pageType == 4)
            {
                answer["i-ot"] = new JArray(sports.Select((s, i) => SportJson(s, listed[i], oddsType)));
                return answer;
            }
            var first = sports.FirstOrDefault() ?? Store.SportInfos[0];
            if (pageType == 1)
                answer["i-ot"] = SportJson(first, Ordered(Store.Events.Where(e => e.Sport == first && e.Live), byTime), oddsType);
            else
            {
                var dayFilter = PageFilter(pageType, -1);
                var days = Store.Events.Where(e => e.Sport == first && dayFilter(e)).Select(e => e.Day).Distinct().OrderBy(d => d);
                var dates = new JArray(days.Select(d => new JObject { ["d"] = d, ["n"] = d == 0 ? "今天" : Store.Now8.AddDays(d).ToString("MM/dd", CultureInfo.InvariantCulture) }));
                answer["tf"] = new JObject { ["dt"] = new JObject { ["dts"] = dates } };
            }
            answer["n-ot"] = SportJson(first, listed.FirstOrDefault() ?? new List<SportEvent>(), oddsType);
            return answer;
        }

        /// <summary>Adds to hd/hu the selections whose price fell or rose since a version.</summary>
        private static void AddMoves(IEnumerable<Market> markets, int version, JArray down, JArray up)
        {
            foreach (var selection in markets.SelectMany(m => m.Selections))
            {
                var then = Store.PriceAt(selection, version);
                if (selection.Price < then)
                    down.Add(selection.Id);
                else if (selection.Price > then)
                    up.Add(selection.Id);
            }
        }

        /// <summary>A SPORT object: the events, already ordered, in runs of the same competition.</summary>
        private JObject SportJson(SportInfo sport, IEnumerable<SportEvent> events, int oddsType)
        {
            var competitions = new JArray();
            JObject current = null;
            foreach (var e in events)
            {
                if (current == null || (int)current["k"] != e.Competition.Id)
                {
                    current = new JObject { ["k"] = e.Competition.Id, ["n"] = e.Competition.Name, ["es"] = new JArray() };
                    competitions.Add(current);
                }
                ((JArray)current["es"]).Add(EventJson(e, oddsType, false));
            }
            return new JObject { ["sid"] = sport.Id, ["n"] = sport.Name, ["v"] = Store.SportVersions[sport.Id], ["cs"] = competitions };
        }

        /// <summary>An EVENT object: with the list markets only, or (all) with every market and the propositions.</summary>
        private JObject EventJson(SportEvent e, int oddsType, bool all)
        {
            var odds = new JObject();
            foreach (var market in e.Markets.Where(m => all || ListedMarkets.Contains(m.Key)))
                odds[market.Key] = new JObject { ["s"] = 1, ["k"] = market.Key, ["n"] = market.Name, ["v"] = MarketArray(market, oddsType) };
            var total = e.AllMarkets.Count();
            var inRow = e.Markets.Count(m => ListedMarkets.Contains(m.Key));
            var kickoff = Store.Kickoff(e);
            var info = new JArray
            {
                e.Home, e.Away, total, e.Live || e.LiveCover, kickoff.ToString("MM/dd", CultureInfo.InvariantCulture),
                e.Live ? (e.Sport.Id == 1 ? Store.ClockOf(e) : "") : e.Time, total - inRow, true,
                e.Live ? e.RedCards[0].ToString() : "", e.Live ? e.RedCards[1].ToString() : "",
                e.Live ? e.Score[0].ToString() : "", e.Live ? e.Score[1].ToString() : "",
                e.Live ? e.Period : "", e.Live ? e.Period : "",
            };
            var json = new JObject { ["k"] = e.Id, ["i"] = info, ["pci"] = new JObject { ["ctid"] = 0, ["ctn"] = "赛事" } };
            if (e.Live)
                json["sb"] = new JObject { ["ct"] = Store.ClockOf(e), ["cp"] = e.Period };
            json["o"] = odds;
            if (all && e.Propositions.Count > 0)
                json["p-o"] = new JArray(e.Propositions.Select(m => new JObject { ["k"] = m.Key, ["n"] = m.Name, ["v"] = MarketArray(m, oddsType) }));
            if (all && e.NonPropositions.Count > 0)
                json["n-o"] = new JArray(e.NonPropositions.Select(m => new JObject { ["k"] = m.Key, ["n"] = m.Name, ["v"] = MarketArray(m, oddsType) }));
            return json;
        }

        /// <summary>A market's flat array in the layout of its client model.</summary>
        private static JArray MarketArray(Market market, int oddsType)
        {
            var array = new JArray();
            var selections = market.Selections;
            if (market.HasLine)
            {
                for (var i = 0; i + 1 < selections.Count; i += 2)
                {
                    var home = selections[i];
                    var away = selections[i + 1];
                    foreach (var value in new JToken[] { "h" + home.Id, home.Line, "h" + away.Id, away.Line, home.Id, Price(home, oddsType), away.Id, Price(away, oddsType) })
                        array.Add(value);
                }
                return array;
            }
            foreach (var selection in selections)
            {
                if (market.Kind == "prop")
                    array.Add(selection.Name);
                array.Add(selection.Id);
                array.Add(Price(selection, oddsType));
            }
            return array;
        }

        /// <summary>The price shown for a selection: 0 (closed) while its market is paused.</summary>
        private static decimal Price(Selection selection, int oddsType) => selection.Market.Paused ? 0 : Store.Quote(selection, oddsType);

        private JObject Comps(Request request, Member member)
        {
            var body = request.Json;
            var pageType = IntOf(body?["pt"], 1);
            // The parlay page asks with pt 2, so early and parlay competitions are listed together.
            Func<SportEvent, bool> listed = pageType == 2 || pageType == 3 ? e => IsEarly(e) || IsParlay(e) : PageFilter(pageType, -1);
            var sports = IntsOf(body?["sid"]).Select(id => Store.SportInfos.FirstOrDefault(s => s.Id == id)).Where(s => s != null).ToList();
            var competitions = Store.Competitions.Where(c => sports.Contains(c.Sport) && Store.Events.Any(e => e.Competition == c && listed(e))).ToList();
            var groups = new JArray(competitions.Select(c => c.Region).Distinct().Select(region => new JObject
            {
                ["gn"] = region,
                ["fc"] = new JArray(competitions.Where(c => c.Region == region).Select(c => new JObject { ["id"] = c.Id, ["nm"] = c.Name })),
            }));
            return new JObject { ["s"] = sports.Count == 1 ? sports[0].Name : "滚球", ["gs"] = groups };
        }

        private JObject MoreOdds(Request request, Member member)
        {
            var body = request.Json;
            var oddsType = Store.OddsTypeFor(member, IntOf(body?["ot"], 0));
            var e = Store.Events.FirstOrDefault(x => x.Id == (string)body?["eid"]);
            if (e == null)
                return new JObject { ["v"] = Store.Version, ["i"] = 1, ["eg"] = new JObject { ["es"] = new JArray() } };
            var version = IntOf(body?["v"], 0);
            var down = new JArray();
            var up = new JArray();
            if (!BoolOf(body?["ifl"], true))
            {
                // A timer refresh: the ticker moves a price of the event; in play the answer is a full one, before kick-off the price changes since the version sent.
                Store.Tick(new[] { e });
                if (!e.Live)
                {
                    var changes = new JArray(e.AllMarkets.SelectMany(m => m.Selections).Where(s => Store.PriceAt(s, version) != s.Price).Select(s => new JArray("o" + s.Id, Price(s, oddsType))));
                    return changes.Count == 0 ? new JObject() : new JObject { ["au"] = new JObject { ["v"] = e.Version, ["d"] = changes } };
                }
                AddMoves(e.AllMarkets, version, down, up);
            }
            var answer = new JObject { ["v"] = e.Version };
            if (e.Live)
                answer["i"] = 1;
            answer["hd"] = down;
            answer["hu"] = up;
            answer["eg"] = new JObject { ["es"] = new JArray { EventJson(e, oddsType, true) } };
            return answer;
        }

        #endregion

        #region Bet slip

        /// <summary>
        /// Prices a slip (addbs), or places it (placebet): each leg at its current price, line and score with the flags of
        /// what changed since the prices sent; the bet kinds with their limits; on placing, the checks, the debit and the wagers.
        /// </summary>
        private JObject Slip(Request request, Member member, bool place)
        {
            var body = request.Json;
            var single = BoolOf(body?["is"], true);
            var oddsType = Store.OddsTypeFor(member, 0);
            var picks = ((body?["ep"] as JArray) ?? new JArray()).OfType<JObject>().Take(single ? 1 : 10).ToList();
            var selections = new List<Selection>();
            var legs = new JArray();
            var refusal = "";
            var parlayValid = true;
            foreach (var pick in picks)
            {
                Store.Selections.TryGetValue((string)pick["slid"] ?? "", out var selection);
                var status = LegStatus(selection, pick, oddsType);
                var message = "";
                if (!single && (selection == null || !IsParlay(selection.Market.Event) || selections.Any(s => s?.Market.Event == selection.Market.Event)))
                {
                    message = "此选项不能过关";
                    parlayValid = false;
                }
                if (refusal == "" && status != 16)
                    refusal = StatusMessage(status);
                selections.Add(selection);
                legs.Add(LegJson(selection, pick, oddsType, status, message));
            }

            var kinds = new JArray();
            if (single && selections.Count == 1)
            {
                var selection = selections[0];
                var sport = selection?.Market.Event.Sport ?? Store.SportInfos[0];
                kinds.Add(KindJson("单注", 1, selection == null ? 0 : Price(selection, oddsType), sport.MinBet, sport.MaxBet));
            }
            else if (!single && parlayValid)
            {
                var limit = Store.Sports["parlayLimit"];
                var prices = selections.Select(s => s.Price).ToList();
                // n串1 first, then the smaller combinations: each kind's o is its return per unit over all its combinations.
                for (var size = prices.Count; size >= 2; size--)
                {
                    var combinations = Store.Combinations(prices.Count, size).ToList();
                    var odds = combinations.Sum(c => c.Aggregate(1m, (p, i) => p * prices[i]));
                    kinds.Add(KindJson(size + "串1", combinations.Count, Math.Round(odds, 2), (decimal)limit[0], (decimal)limit[1]));
                }
            }
            var answer = new JObject { ["ot"] = oddsType, ["cc"] = (string)Store.Sports["currency"], ["rst"] = parlayValid ? 0 : 402, ["bs"] = kinds, ["ss"] = legs };
            if (!place || !parlayValid || kinds.Count == 0)
                return answer;

            var stakes = ((body?["am"] as JArray) ?? new JArray()).Select(x => DecimalOf(x)).ToList();
            var total = 0m;
            for (var i = 0; i < kinds.Count && refusal == ""; i++)
            {
                var stake = i < stakes.Count ? stakes[i] : 0;
                var limits = kinds[i]["bs"];
                if (stake != 0 && (stake < (decimal)limits["minb"] || stake > (decimal)limits["maxb"]))
                    refusal = "投注额须在" + limits["minb"] + "-" + limits["maxb"] + "之间";
                total += stake * (int)kinds[i]["noc"];
            }
            if (refusal == "" && total <= 0)
                refusal = "请输入投注额";
            if (refusal == "" && total > member.Wallets["sportsbook"])
                refusal = "余额不足";
            if (refusal != "")
            {
                foreach (var kind in kinds)
                    kind["rst"] = refusal;
                return answer;
            }

            member.Wallets["sportsbook"] -= total;
            var inPlay = single && selections[0].Market.Event.Live;
            for (var i = 0; i < kinds.Count; i++)
            {
                if (i >= stakes.Count || stakes[i] <= 0)
                    continue;
                var wager = new Wager
                {
                    No = Store.NewOrderNo(),
                    Kind = (string)kinds[i]["wt"],
                    Size = single ? 1 : selections.Count - i,
                    Combinations = (int)kinds[i]["noc"],
                    Stake = stakes[i],
                    Placed = Store.Now8,
                    Status = inPlay ? 0 : 1,
                };
                foreach (var selection in selections)
                {
                    var e = selection.Market.Event;
                    wager.Legs.Add(new WagerLeg { Selection = selection, Price = selection.Price, Quote = Store.Quote(selection, oddsType), Score = e.Live ? e.Score[0] + ":" + e.Score[1] : "", Kickoff = Store.Kickoff(e) });
                }
                member.Wagers.Add(wager);
                kinds[i]["sa"] = wager.Stake;
                kinds[i]["wn"] = wager.No;
            }
            answer["rst"] = inPlay ? 8889 : 8888;
            return answer;
        }

        /// <summary>The BetSportStatus flags of a leg: open 16, paused 32, closed 64, plus score 1, line 2, price up 4 or down 8 changed.</summary>
        private static int LegStatus(Selection selection, JObject pick, int oddsType)
        {
            if (selection == null)
                return 64;
            if (selection.Market.Paused)
                return 32;
            var status = 16;
            var e = selection.Market.Event;
            var score = (string)pick["scr"] ?? "";
            if (e.Live && Regex.IsMatch(score, @"^\d+:\d+$") && score != e.Score[0] + ":" + e.Score[1])
                status |= 1;
            if (selection.Market.HasLine && (string)pick["hdp"] != selection.Line)
                status |= 2;
            var sent = DecimalOf(pick["ods"]);
            if (Math.Abs(sent - Store.Quote(selection, oddsType)) >= 0.005m)
                status |= Store.ToDecimal(sent, Store.QuoteType(selection, oddsType)) < selection.Price ? 4 : 8;
            return status;
        }

        private static string StatusMessage(int status)
        {
            if ((status & 64) != 0)
                return "已关闭受注";
            if ((status & 32) != 0)
                return "暂停投注";
            if ((status & 1) != 0)
                return "比分已更改";
            if ((status & 2) != 0)
                return "让球已更改";
            return "赔率已更改";
        }

        private static JObject KindJson(string name, int combinations, decimal odds, decimal minBet, decimal maxBet)
        {
            return new JObject { ["noc"] = combinations, ["o"] = odds, ["sa"] = 0, ["wn"] = 0, ["wt"] = name, ["s"] = 0, ["rst"] = "", ["bs"] = new JObject { ["minb"] = minBet, ["maxb"] = maxBet } };
        }

        private JObject LegJson(Selection selection, JObject pick, int oddsType, int status, string message)
        {
            if (selection == null)
                return new JObject { ["eid"] = (string)pick["eid"] ?? "0", ["bot"] = 1, ["f"] = new JObject { ["ds"] = false, ["ip"] = false }, ["o"] = 0, ["rst"] = "已关闭受注", ["s"] = status, ["slid"] = (string)pick["slid"] ?? "0", ["sln"] = "" };
            var market = selection.Market;
            var e = market.Event;
            return new JObject
            {
                ["eid"] = e.Id, ["hn"] = e.Home, ["an"] = e.Away, ["hs"] = e.Live ? e.Score[0] : 0, ["as"] = e.Live ? e.Score[1] : 0,
                ["bn"] = market.Name, ["bot"] = Store.QuoteType(selection, oddsType), ["f"] = new JObject { ["ds"] = e.Live, ["ip"] = e.Live },
                ["ed"] = Store.Kickoff(e).ToString("MM/dd", CultureInfo.InvariantCulture), ["et"] = e.Live ? Store.ClockOf(e) : e.Time,
                ["hp"] = selection.Line, ["ln"] = e.Competition.Name, ["o"] = Price(selection, oddsType), ["eo"] = selection.Price,
                ["pn"] = market.FirstHalf ? "上半场" : "全场", ["rst"] = message, ["s"] = status, ["slid"] = selection.Id,
                ["sln"] = selection.Name, ["sn"] = e.Sport.Name, ["tp"] = market.FirstHalf ? market.Name : market.Name + " 全场",
            };
        }

        #endregion

        #region Bets

        private JObject LastBets(Request request, Member member)
        {
            Store.SettleShown(member);
            var newest = member.Wagers.AsEnumerable().Reverse().ToList();
            var answer = new JObject
            {
                ["sl"] = new JArray(newest.Where(w => w.Settled).Take(20).Select(OrderJson)),
                ["aul"] = new JArray(newest.Where(w => !w.Settled).Select(OrderJson)),
            };
            Store.MarkShown(member);
            return answer;
        }

        private JObject OrderJson(Wager wager)
        {
            return new JObject
            {
                ["bsn"] = wager.Single ? wager.Legs[0].Selection.Market.Name : "混合过关",
                ["sa"] = Money(wager.Total),
                ["cc"] = (string)Store.Sports["currency"],
                ["ep"] = Money(PossiblePayout(wager)),
                ["nr"] = wager.Status == 0,
                ["dst"] = wager.Status == 0 ? "确认中" : "",
                ["nc"] = false,
                ["pdt"] = wager.Placed.ToString("yyyy MMM MM dd HH:mm:ss", CultureInfo.InvariantCulture),
                ["wn"] = wager.No.ToString(CultureInfo.InvariantCulture),
                ["wt"] = wager.Kind,
                ["wl"] = wager.Settled ? Money(wager.Payout - wager.Total) : "",
                ["l"] = new JArray(wager.Legs.Select(leg =>
                {
                    var market = leg.Selection.Market;
                    var e = market.Event;
                    return new JObject
                    {
                        ["nu"] = !wager.Settled, ["bn"] = leg.Selection.Name, ["tp"] = market.FirstHalf ? market.Name : market.Name + " 全场",
                        ["sn"] = e.Sport.Name, ["ln"] = e.Competition.Name, ["hn"] = e.Home, ["an"] = e.Away, ["hp"] = leg.Selection.Line,
                        ["sln"] = market.Name, ["o"] = Money(leg.Quote), ["pn"] = market.FirstHalf ? "上半场" : "全场",
                        ["s"] = wager.Settled ? (market.FirstHalf ? e.HalfTime : e.FullTime)[0] + ":" + (market.FirstHalf ? e.HalfTime : e.FullTime)[1] : leg.Score,
                    };
                })),
            };
        }

        /// <summary>What a wager returns if every leg wins.</summary>
        private static decimal PossiblePayout(Wager wager)
        {
            var prices = wager.Legs.Select(l => l.Price).ToList();
            return Math.Round(Store.Combinations(prices.Count, wager.Size).Sum(c => wager.Stake * c.Aggregate(1m, (p, i) => p * prices[i])), 2);
        }

        private static string Money(decimal amount) => amount.ToString("F2", CultureInfo.InvariantCulture);

        /// <summary>The vendor's wager status: 0 while an in-play bet is being confirmed (the first poll confirms it), 1 confirmed, 2 settled.</summary>
        private Response WagerStatus(Request request)
        {
            long.TryParse(request["ids[]"], out var orderNo);
            var wager = Store.Members.Values.SelectMany(m => m.Wagers).FirstOrDefault(w => w.No == orderNo);
            var list = new JArray();
            if (wager != null)
            {
                list.Add(new JObject { ["bid"] = wager.No, ["ts"] = wager.Status });
                if (wager.Status == 0)
                    wager.Status = 1;
            }
            return Response.Json(new JObject { ["t"] = list });
        }

        #endregion

        #region Request values

        private static int IntOf(JToken token, int fallback)
        {
            if (token == null || token.Type == JTokenType.Null)
                return fallback;
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return (int)token;
            return int.TryParse((string)token, out var value) ? value : fallback;
        }

        private static bool BoolOf(JToken token, bool fallback)
        {
            if (token == null || token.Type == JTokenType.Null)
                return fallback;
            if (token.Type == JTokenType.Boolean)
                return (bool)token;
            return bool.TryParse((string)token, out var value) ? value : fallback;
        }

        private static List<int> IntsOf(JToken token)
        {
            return token is JArray array ? array.Select(x => IntOf(x, 0)).ToList() : new List<int>();
        }

        /// <summary>A number sent as a number or as text in any culture's decimal mark.</summary>
        private static decimal DecimalOf(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
                return 0;
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return (decimal)token;
            return decimal.TryParse(((string)token).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        #endregion
    }
}
