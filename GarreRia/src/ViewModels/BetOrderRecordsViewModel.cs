/*
 * Loads the user's bet statement records from an HTML page and turns each record row into a
 * StatementViewModel for display. ExecuteLoadDataCommand first gets a query token if the data
 * service holds none. It then builds a date range from DateType and posts it together with
 * VIEWSTATE and EVENTVALIDATION form values, and scans the returned HTML for <tr> rows. Rows
 * containing "bet-type" go to CreateParlayStatement when they contain "串", and to CreateStatement
 * otherwise; both parsers return null on any exception, so a row that fails to parse is dropped.
 * Selecting a parlay item opens a detail view listing its bets.
 */
namespace GarreRia.ViewModels
{
    using GarreRia.Helpers;
    using GarreRia.Methods;
    using GarreRia.Services;
    using MvvmCross.Core.Navigation;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;

    public class BetOrderRecordsViewModel : BaseViewModelWithStatus
    {
        /// <summary>
        /// Ranges the user can pick; ExecuteLoadDataCommand turns each one into a from date and an
        /// end date. Values start at 0 for LastMonth and rise in declaration order.
        /// </summary>
        public enum SelectDateEnum
        {
            LastMonth = 0,      //　上一个月 
            CurrentMonth,       //　本月 
            OneWeek,            //　近七天
            Hour48,             //　48小时
            Hour24,             //  24小时
        }

        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;

        private List<StatementViewModel> _Items;

        /// <summary>
        /// Range used by the next load, Hour48 by default. Setting it does not reload anything;
        /// LoadDataCommand has to run again.
        /// </summary>
        public SelectDateEnum DateType { get; set; } = SelectDateEnum.Hour48;

        public List<StatementViewModel> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                // The list is swapped as a whole, so bindings learn of new data only through this
                // notification and not through edits made to the list afterwards.
                RaisePropertyChanged(() => Items);
            }
        }

        public IMvxCommand LoadDataCommand { get; set; }

        public IMvxCommand ItemSelectedCommand { get; set; }

        /// <summary>
        /// Form values scraped from the first statements page that carries them. They start null,
        /// so the first request sends the fixed defaults; this class never clears them, so later
        /// loads on the same instance send the captured values.
        /// </summary>
        string VIEWSTATE { get; set; }

        string EVENTVALIDATION { get; set; }

        public BetOrderRecordsViewModel(IDataService dataService, IDialogService dialogService, INetworkResetService resetService)
        {
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;
            // The async command awaits the whole load; the IsBusy check at the start of
            // ExecuteLoadDataCommand drops a call made while the statements request is running.
            LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
            ItemSelectedCommand = new MvxCommand<StatementViewModel>(ExecuteItemSelectedCommand);
        }

        /// <summary>
        /// Status moves to Loading, then ends as Error when a request returns nothing, Maintain on
        /// login text or any parse exception, Empty when no records are found, or Normal when at
        /// least one row parsed.
        /// </summary>
        async Task ExecuteLoadDataCommand()
        {
            // IsBusy is true only while the statements request itself is awaited, not during the
            // token request.
            if (IsBusy)
            {
                return;
            }

            Status = StatusEnum.Loading;
            // The token lives on the data service, so once it is set this block is skipped on
            // every later load.
            if (string.IsNullOrEmpty(_DataService.QueryToken))
            {
                #region getToken

                var method3 = new GetStatementQueryMethod();
                var statementQueryRes = await _ResetService.Execute(method3);
                if (string.IsNullOrEmpty(statementQueryRes))
                {
                    Status = StatusEnum.Error;
                    return;
                }

                // The lazy .*? with Singleline stops each match at the first "> after src=", even
                // when that lies on another line.
                var statementQueryResMatch = Regex.Matches(statementQueryRes, "src=\".*?\">", RegexOptions.Singleline | RegexOptions.IgnoreCase);

                try
                {
                    // The first src="..."> match loses its closing "> before it is parsed as a
                    // query string. The token is the URL-decoded value of key q. If
                    // there is no match or no q key, the catch sets Maintain, but the method still
                    // goes on to request statements with the token it has.
                    var testStr = statementQueryResMatch[0].Value.Substring(0, statementQueryResMatch[0].Value.Length - 2);
                    var dict = GarreRia.Helpers.StringHelper.ParseString(testStr, true);

                    var token = dict["q"];
                    _DataService.QueryToken = System.Net.WebUtility.UrlDecode(token);
                }
                catch (System.Exception e)
                {
                    MaintainStatusText = "此功能维护，攻城狮正在攻坚中～";
                    Status = StatusEnum.Maintain;
                    Mvx.Trace("LoadStatements: Error" + e.StackTrace);
                }

                #endregion getToken
            }

            DateTime now = DateTime.Now;
            // from and thedayAMonthAgo start as now, so the default branch sends today for both
            // bounds. thedayAMonthAgo is the end bound in every case.
            DateTime from = DateTime.Now;
            DateTime thedayAMonthAgo = DateTime.Now;
            // Each range sends dd/MM/yyyy bounds, and a "/" in a custom format is the current
            // culture's date separator. LastMonth runs from the 1st to the last day of the previous
            // month. CurrentMonth runs from the 1st to today. Hour24
            // sends today for both bounds, and Hour48 starts two days back.
            switch (DateType)
            {
                // Example for LastMonth with now on 15 March: AddDays(-14) gives 1 March, and
                // AddMonths(-1) gives 1 February; AddDays(-15) gives the last day of February.
                case SelectDateEnum.LastMonth:
                    from = now.AddDays(1 - now.Day).AddMonths(-1);
                    thedayAMonthAgo = now.AddDays(-now.Day);
                    break;
                case SelectDateEnum.CurrentMonth:
                    from = now.AddDays(1 - now.Day);
                    thedayAMonthAgo = now;
                    break;
                case SelectDateEnum.OneWeek:
                    from = now.AddDays(-7);
                    thedayAMonthAgo = now;
                    break;
                case SelectDateEnum.Hour48:
                    from = now.AddDays(-2);
                    thedayAMonthAgo = now;
                    break;
                case SelectDateEnum.Hour24:
                    from = now;
                    thedayAMonthAgo = now;
                    break;
                default:
                    break;
            }

            // Todaydate is read from a fresh DateTime.Now. While VIEWSTATE or EVENTVALIDATION has
            // not yet been captured, the fixed literal values are sent instead.
            var method = new GetStatementsMethod()
            {
                Token = _DataService.QueryToken,
                FromDate = from.ToString("dd/MM/yyyy"),
                ToDate = thedayAMonthAgo.ToString("dd/MM/yyyy"),
                Todaydate = DateTime.Now.ToString("dd/MM/yyyy"),
                VIEWSTATE = string.IsNullOrEmpty(VIEWSTATE) ? "/wEPDwUKMTM0MDE5MTkwMGRkJwgEYMsWzG7ETLfcI3jq2VfqH+bTxQW1KnH0JXiUBhA=" : VIEWSTATE,
                EVENTVALIDATION = string.IsNullOrEmpty(EVENTVALIDATION) ? "/wEdAAcBV9ZGzoZjX7xkP2aHY4nKMrwsYgAeyKYqyUxBtrTwsoW4VAFYYhrxhj8+iCxahmRlpXpjOfrexs6nlMZ/NFE4AMb440XMHo1JRRqJUFI1JsWqI4mTaV40d2sdAs7wKlZQHwczUKbESpbqeGh1O34CKEtpq1HqloLWNAE32sxlzdumuz+gCeIyVHSP5FujUbU=" : EVENTVALIDATION
            };

            IsBusy = true;
            var methodRes = await _ResetService.Execute(method);
            IsBusy = false;
            // A null or empty response means Error; any exception raised while reading a non-empty
            // page is caught below and shown as Maintain.
            if (!string.IsNullOrEmpty(methodRes))
            {
                try
                {
                    if (string.IsNullOrEmpty(VIEWSTATE))
                    {
                        // Indexing [0] throws when the field is absent, which ends as Maintain.
                        // Substring(7, Length - 11) drops the 7 characters of value=" and the 4 of
                        // the closing quote, space, slash and bracket: for value="abc" /> the
                        // length is 14, giving Substring(7, 3), which is abc.
                        var viewStateInputStr = Regex.Matches(methodRes, "__VIEWSTATE\".*?\" />", RegexOptions.Singleline | RegexOptions.IgnoreCase)[0].Value;
                        var viewStateRegexValues = Regex.Matches(viewStateInputStr, "value=\".*?\" />", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        VIEWSTATE = viewStateRegexValues[0].Value.Substring(7, viewStateRegexValues[0].Value.Length - 11);
                    }

                    if (string.IsNullOrEmpty(EVENTVALIDATION))
                    {
                        var eventValidationInputStr = Regex.Matches(methodRes, "__EVENTVALIDATION\".*?\" />", RegexOptions.Singleline | RegexOptions.IgnoreCase)[0].Value;
                        var eventValidationRegexValues = Regex.Matches(eventValidationInputStr, "value=\".*?\" />", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        EVENTVALIDATION = eventValidationRegexValues[0].Value.Substring(7, eventValidationRegexValues[0].Value.Length - 11);
                    }

                    // The form values are captured before these text checks, so they are kept even
                    // when the page returns early. A page containing 登录 is treated as a login
                    // problem before the 找不到相关记录 check is reached.
                    if (methodRes.IndexOf("登录", StringComparison.CurrentCulture) >= 0)
                    {
                        MaintainStatusText = "您的登录异常，请重新登录试试～";
                        Status = StatusEnum.Maintain;
                        return;
                    }

                    if (methodRes.IndexOf("找不到相关记录", StringComparison.CurrentCulture) >= 0)
                    {
                        Status = StatusEnum.Empty;
                        return;
                    }

                    // ts1 is read only to trace parse time when the result turns out empty.
                    var ts1 = DateTime.Now;

                    var statementValueWholeStringList = new List<StatementViewModel>();
                    // <tr.* greedily takes the rest of the opening line (without Singleline the
                    // dot excludes newlines), then (.|\n)*? lazily extends to the nearest </tr>,
                    // so each match is one row ending at its first closing tag.
                    var trRegexValues = Regex.Matches(methodRes, "<tr.*(?=>)(.|\\n)*?</tr>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    foreach (Match item in trRegexValues)
                    {
                        var trValue = item.Value;
                        // Every match starts with "<tr", so "bet-type" cannot sit at index 0; in
                        // practice this skips only rows where it is absent (-1).
                        if (trValue.IndexOf("bet-type", StringComparison.CurrentCulture) <= 0)
                        {
                            continue;
                        }
                        StatementViewModel item1;
                        // Any "串" in the row selects the parlay parser, whose result has IsParlay
                        // set, which later drives navigation.
                        if (trValue.IndexOf("串", StringComparison.CurrentCulture) > 0)
                        {
                            item1 = CreateParlayStatement(trValue);
                        }
                        else
                        {
                            item1 = CreateStatement(trValue);
                        }
                        // A null result means the parser threw and traced the error. The row is
                        // left out, so a page where every row fails ends as Empty rather than
                        // Maintain.
                        if (item1 != null)
                        {
                            statementValueWholeStringList.Add(item1);
                        }
                    }
                    // Items is replaced even when the new list is empty, clearing records from an
                    // earlier load.
                    Items = statementValueWholeStringList;
                    if (Items.Count > 0)
                    {
                        Status = StatusEnum.Normal;
                    }
                    else
                    {
                        Mvx.Trace("ToatalTime:" + (DateTime.Now - ts1).TotalSeconds);
                        Status = StatusEnum.Empty;
                    }
                }
                catch (System.Exception e)
                {
                    MaintainStatusText = "此功能维护，攻城狮正在攻坚中～";
                    Status = StatusEnum.Maintain;
                    Mvx.Trace("LoadStatements: Error" + e.StackTrace);
                }
            }
            else
            {
                Status = StatusEnum.Error;
            }
        }

        void ExecuteItemSelectedCommand(StatementViewModel statement)
        {
            // Only parlay items navigate; selecting a single bet does nothing. A null statement
            // would throw here.
            if (statement.IsParlay)
            {
                // The navigation service is resolved from the Mvx container each time an item is
                // selected, not injected in the constructor.
                Mvx.Resolve<IMvxNavigationService>().Navigate<ParlayStatementDetailViewModel, List<StatementBetViewModel>>(statement.Bets);
            }
        }

        /// <summary>
        /// Reads a single-bet row by cell position. Cell 1 holds bet time and order number, cell 2
        /// odds name and bet name, cell 3 sport, teams, league and odds, and cells 4 to 6 stake,
        /// win/loss and status. Each text piece is a &gt;...&lt; match. Any missing index or bad
        /// substring throws; the exception is traced and null is returned.
        /// </summary>
        public StatementViewModel CreateStatement(string data)
        {
            try
            {
                // Line breaks are removed so none of the extracted text pieces carry them.
                data = data.Replace("\r\n", "");
                data = data.Replace("\n", "");

                // Cell 0 is never read; the fields come from cells 1 to 6.
                var totalTd = Regex.Matches(data, "<td.*?>.*?</td>", RegexOptions.Singleline | RegexOptions.IgnoreCase);

                var betTime = Regex.Matches(totalTd[1].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                // Substring(1, Length - 2) strips the surrounding > and <, so >12:30< (length 7)
                // becomes 12:30.
                var betDateTime = betTime[1].Value.Substring(1, betTime[1].Value.Length - 2);
                var orderString = betTime[3].Value.Substring(1, betTime[3].Value.Length - 2);

                var oddsNameList = Regex.Matches(totalTd[2].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var oddsName = oddsNameList[0].Value.Substring(1, oddsNameList[0].Value.Length - 2);
                oddsName = oddsName.Trim();
                var betName = oddsNameList[1].Value.Substring(1, oddsNameList[1].Value.Length - 2);
                betName = betName.Trim();

                var ttp2Index = totalTd[3].Value.IndexOf("ttp2=", StringComparison.CurrentCulture);
                var lastIndex = totalTd[3].Value.IndexOf("<br/>", StringComparison.CurrentCulture);
                // ttp2= is five characters, so + 6 skips one more character after it, and the text
                // runs to the first <br/>. For example, ttp2= at index 10 and <br/> at 20 give
                // Substring(16, 4).
                var sport = totalTd[3].Value.Substring(ttp2Index + 6, lastIndex - ttp2Index - 6);
                var competition = string.Empty;
                // Finds text from the cell's first > through a "vs">v</span> element up to the
                // next <. Substring from "participant" throws when IndexOf returns -1, so the
                // catch retries from "eventname"; if that is missing too, the exception reaches
                // the outer catch and the row is dropped.
                var competitionNameList = Regex.Matches(totalTd[3].Value, ">.*?\"vs\\\">v</span>.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                try
                {
                    competition = competitionNameList[0].Value.Substring(competitionNameList[0].Value.IndexOf("participant", StringComparison.CurrentCulture));
                }
                catch (Exception e)
                {
                    Mvx.Trace("participant: not found", e.StackTrace);
                    competition = competitionNameList[0].Value.Substring(competitionNameList[0].Value.IndexOf("eventname", StringComparison.CurrentCulture));
                }

                var competitionNames = Regex.Matches(competition, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);

                // The match ends right after the away team, so the last piece is the away team,
                // the one before it the v, and Count - 3 the home team.
                var homeTeam = competitionNames[competitionNames.Count - 3].Value.Substring(1, competitionNames[competitionNames.Count - 3].Value.Length - 2);
                homeTeam = homeTeam.Trim();
                var awayTeam = competitionNames[competitionNames.Count - 1].Value.Substring(1, competitionNames[competitionNames.Count - 1].Value.Length - 2);
                awayTeam = awayTeam.Trim();

                // Pieces are counted over the whole cell: piece 1 is the league and piece 2 the
                // odds string.
                var oddsList = Regex.Matches(totalTd[3].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var league = oddsList[1].Value.Substring(1, oddsList[1].Value.Length - 2);
                league = league.Trim();
                var oddsString = oddsList[2].Value.Substring(1, oddsList[2].Value.Length - 2);
                oddsString = oddsString.Trim();
                // Drops the last two characters of the trimmed odds text; text shorter than two
                // characters throws and the row is dropped.
                oddsString = oddsString.Substring(0, oddsString.Length - 2);
                var sb = new StringBuilder();
                // From piece 18 on, pieces containing 确认 are skipped and the rest lose >, <,
                // &nbsp; and spaces. A & follows each non-empty piece other than "@", and every &
                // then becomes two spaces: pieces A, @, 1.95 give A&@1.95& and then A  @1.95 with
                // two trailing spaces.
                for (int i = 18; i < oddsList.Count; i++)
                {
                    var value = oddsList[i].Value.Trim();
                    if (value.IndexOf("确认", StringComparison.CurrentCulture) >= 0)
                    {
                        continue;
                    }
                    value = StringTools.RemoveSeparatorString(value, new string[] { ">", "<", "&nbsp;", " " });
                    sb.Append(value);
                    if (!string.IsNullOrEmpty(value) && value != "@")
                    {
                        sb.Append("&");
                    }
                }
                var tempStr = Regex.Replace(sb.ToString(), "&", "  ");

                var stakeList = Regex.Matches(totalTd[4].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var stake = stakeList[0].Value.Substring(1, stakeList[0].Value.Length - 2);
                stake = stake.Trim();

                var winLossList = Regex.Matches(totalTd[5].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var winLoss = winLossList[0].Value.Substring(1, winLossList[0].Value.Length - 2);
                winLoss = winLoss.Trim();

                // This match stops at the first "</" and Length - 3 strips > and </, so the status
                // text keeps any opening tag that comes before the first closing tag.
                var contentList = Regex.Matches(totalTd[6].Value, ">.*?</", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var content = contentList[0].Value.Substring(1, contentList[0].Value.Length - 3);
                content = content.Trim();


                // OddsString is the odds name plus the joined pieces; Competition puts the sport
                // in brackets before the league, so sport A and league B give [A]B.
                return new StatementViewModel
                {
                    BetDateTime = betDateTime,
                    OddsName = oddsName,
                    OddsString = string.Format("{0} {1}", oddsName, tempStr),
                    OrderStatus = content,
                    HomeTeam = homeTeam,
                    AwayTeam = awayTeam,
                    BetName = betName,
                    OrderNo = orderString,
                    Stake = stake,
                    WinLoss = winLoss,
                    Competition = string.Format("[{0}]{1}", sport, league), //联赛
                    Sport = sport, //运动名
                };
            }
            catch (System.Exception e)
            {
                Mvx.Trace("CreateStatement: Error" + e.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Reads a parlay row. Cells 1, 2, 4, 5 and 6 are read as in CreateStatement, while cell 3
        /// is split on &lt;div class="tt" into one piece per leg, skipping the text before the
        /// first marker. An exception in any leg drops the whole row and returns null.
        /// </summary>
        public StatementViewModel CreateParlayStatement(string data)
        {
            try
            {
                data = data.Replace("\r\n", "");
                data = data.Replace("\n", "");
                var totalTd = Regex.Matches(data, "<td.*?>.*?</td>", RegexOptions.Singleline | RegexOptions.IgnoreCase);

                var betTime = Regex.Matches(totalTd[1].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var betDateTime = betTime[1].Value.Substring(1, betTime[1].Value.Length - 2);
                var orderString = betTime[3].Value.Substring(1, betTime[3].Value.Length - 2);

                var oddsNameList = Regex.Matches(totalTd[2].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var oddsName = oddsNameList[0].Value.Substring(1, oddsNameList[0].Value.Length - 2);
                oddsName = oddsName.Trim();
                var betName = oddsNameList[1].Value.Substring(1, oddsNameList[1].Value.Length - 2);
                betName = betName.Trim();
                var betDetailsList = totalTd[3].Value.Split(new string[] { "<div class=\"tt\"" }, StringSplitOptions.None);

                var statementBetViewModels = new List<StatementBetViewModel>();

                for (int i = 1; i < betDetailsList.Length; i++)
                {
                    var betDetailsValue = betDetailsList[i];

                    var ttp2Index = betDetailsValue.IndexOf("ttp2=", StringComparison.CurrentCulture);
                    var lastIndex = betDetailsValue.IndexOf("<br/>", StringComparison.CurrentCulture);
                    // Same ttp2= rule as the single-bet parser, applied within one leg.
                    var sport = betDetailsValue.Substring(ttp2Index + 6, lastIndex - ttp2Index - 6);

                    var competition = string.Empty;
                    var competitionNameList = Regex.Matches(betDetailsValue, ">.*?\"vs\\\">v</span>.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    try
                    {
                        competition = competitionNameList[0].Value.Substring(competitionNameList[0].Value.IndexOf("participant", StringComparison.CurrentCulture));
                    }
                    catch (Exception)
                    {
                        Mvx.Trace("participant: not found");
                        competition = competitionNameList[0].Value.Substring(competitionNameList[0].Value.IndexOf("eventname", StringComparison.CurrentCulture));
                    }

                    var competitionNames = Regex.Matches(competition, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    // Here the teams come from the start of the match: piece 0 is home, piece 1
                    // the v, piece 2 away.
                    var homeTeam = competitionNames[0].Value.Substring(1, competitionNames[0].Value.Length - 2);
                    homeTeam = homeTeam.Trim();
                    var awayTeam = competitionNames[2].Value.Substring(1, competitionNames[2].Value.Length - 2);
                    awayTeam = awayTeam.Trim();

                    var oddsList = Regex.Matches(betDetailsValue, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    // After the split, the leg's first text piece is the league.
                    var league = oddsList[0].Value.Substring(1, oddsList[0].Value.Length - 2);
                    league = league.Trim();
                    var betTimeString = oddsList[1].Value;
                    // Takes the text between the first full-width colon and the last > in piece 1.
                    // That needs a > after the colon inside the piece; otherwise the length is
                    // negative, Substring throws, and the whole parlay row is dropped.
                    ttp2Index = betTimeString.IndexOf('：');
                    lastIndex = betTimeString.LastIndexOf('>');
                    betTimeString = betTimeString.Substring(ttp2Index + 1, lastIndex - ttp2Index - 1);
                    betTimeString = betTimeString.Trim();
                    var sb = new StringBuilder();
                    // Same joining as the single-bet parser, but it starts at piece 10, has no 确认
                    // skip, and does not prefix the odds name.
                    for (int j = 10; j < oddsList.Count; j++)
                    {
                        var value = oddsList[j].Value.Trim();
                        value = StringTools.RemoveSeparatorString(value, new string[] { ">", "<", "&nbsp;", " " });
                        sb.Append(value);
                        if (!string.IsNullOrEmpty(value) && value != "@")
                        {
                            sb.Append("&");
                        }
                    }
                    var tempStr = Regex.Replace(sb.ToString(), "&", "  ");


                    // Every leg copies the row-level oddsName; the league goes into Completition.
                    var statementBetViewModel = new StatementBetViewModel
                    {
                        HomeTeam = homeTeam,
                        AwayTeam = awayTeam,
                        Sport = sport,
                        OddsName = oddsName,
                        OddsString = tempStr,
                        Completition = league,
                        BetTime = betTimeString,
                    };
                    statementBetViewModels.Add(statementBetViewModel);
                }
                // Stake, win/loss and status are read once per row, after all legs have parsed.
                var stakeList = Regex.Matches(totalTd[4].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var stake = stakeList[0].Value.Substring(1, stakeList[0].Value.Length - 2);
                stake = stake.Trim();

                var winLossList = Regex.Matches(totalTd[5].Value, ">.*?<", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var winLoss = winLossList[0].Value.Substring(1, winLossList[0].Value.Length - 2);
                winLoss = winLoss.Trim();

                var statusList = Regex.Matches(totalTd[6].Value, ">.*?</", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                var statusString = statusList[0].Value.Substring(1, statusList[0].Value.Length - 3);
                statusString = statusString.Trim();


                // Team, odds-string and competition fields stay unset at row level; they live on
                // each entry in Bets, which the detail view receives.
                return new StatementViewModel
                {
                    IsParlay = true,
                    BetDateTime = betDateTime,
                    OddsName = oddsName,
                    OrderStatus = statusString,
                    BetName = betName,
                    OrderNo = orderString,
                    Stake = stake,
                    WinLoss = winLoss,
                    Bets = statementBetViewModels
                };
            }
            catch (System.Exception e)
            {
                // Uses the same trace text as CreateStatement, so the log does not show which
                // parser failed.
                Mvx.Trace("CreateStatement: Error" + e.StackTrace);
            }
            return null;
        }
    }
}
