/*
 * Loads the user's unsettled bet records by scraping HTML pages and turns each table row into a
 * StatementViewModel for the list. A first request fetches a page whose src attribute carries a
 * query token; the decoded token is cached on the data service, so later loads skip that step. The
 * records page is then fetched with the token, checked for login and no-record markers, and split
 * into rows. Each bet row is parsed by CreateStatement or, for parlays, by CreateParlayStatement.
 * Status moves from Loading to Normal, Empty, Error or Maintain, and tapping a parlay opens its
 * legs in a detail screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text;
using System.Text.RegularExpressions;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using GarreRia.Services;
using GarreRia.Methods;
using GarreRia.Helpers;
using GarreRia.Models;
using MvvmCross.Core.Navigation;

namespace GarreRia.ViewModels
{
    public class UnBetOrderRecordsViewModel : BaseViewModelWithStatus
    {
        #region Fields

        readonly IDataService _DataService;
        readonly IDialogService _DialogService;
        readonly INetworkResetService _ResetService;

        List<StatementViewModel> _Items;
        #endregion

        public IMvxCommand LoadDataCommand { get; set; }
        public IMvxCommand ItemSelectedCommand { get; set; }

        public UnBetOrderRecordsViewModel(IDataService dataService, IDialogService dialogService, INetworkResetService resetService)
        {
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;

            LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
            ItemSelectedCommand = new MvxCommand<StatementViewModel>(ExecuteItemSelectedCommand);
        }

        async Task ExecuteLoadDataCommand()
        {
            // IsBusy is only raised around the records request below, so this guard stops a second
            // load while that request is in flight.
            if (IsBusy)
                return;

            Status = StatusEnum.Loading;
            // A token is fetched only when none is cached; once stored, it is reused for every
            // later load.
            if (string.IsNullOrEmpty(_DataService.QueryToken))
            {
                GetUnStatementQueryMethod queryMethod = new GetUnStatementQueryMethod();
                var result = await _ResetService.Execute(queryMethod);
                // A null or empty reply to the token request ends the load with the error status.
                if (string.IsNullOrEmpty(result))
                {

                    Status = StatusEnum.Error;
                    return;
                }
                var matches = Regex.Matches(result, @"src="".*?"">", RegexOptions.Multiline | RegexOptions.IgnoreCase);


                try
                {
                    // Drops the closing quote and bracket, so a match src="a?q=x"> becomes
                    // src="a?q=x. The q value is then read from it and URL-decoded before it is
                    // cached.
                    string url = matches[0].Value.Substring(0, matches[0].Value.Length - 2);
                    var dict = StringHelper.ParseString(url, true);
                    var tmpToken = dict["q"];
                    _DataService.QueryToken = System.Net.WebUtility.UrlDecode(tmpToken);
                }
                catch (Exception ex)
                {
                    // No src match, a missing q key, or any other parse failure lands here and
                    // shows the maintenance text.
                    MaintainStatusText = "此功能维护，攻城狮正在攻坚中～";
                    Status = StatusEnum.Maintain;

                    Mvx.Trace("LoadStatements: Error" + ex.StackTrace);
                }
            }

            var method = new GetUnStatementsMethod() { Token = _DataService.QueryToken };
            IsBusy = true;
            var html = await _ResetService.Execute(method);
            IsBusy = false;
            if (!string.IsNullOrEmpty(html))
            {
                // A page containing the word for login means the session was not accepted, so the
                // user is asked to log in again instead of seeing an empty list.
                if (html.IndexOf("登录", StringComparison.Ordinal) >= 0)
                {
                    MaintainStatusText = "您的登录异常，请重新登录试试～";
                    Status = StatusEnum.Maintain;
                    return;
                }
                // This marker text means the server found no records, which is shown as the empty
                // state rather than as an error.
                if (html.IndexOf("找不到相关记录", StringComparison.Ordinal) >= 0)
                {
                    Status = StatusEnum.Empty;
                    return;
                }

                try
                {
                    DateTime now = DateTime.Now;
                    List<StatementViewModel> statements = new List<StatementViewModel>();
                    // Each match is one table row, from <tr to the nearest </tr>; the (.|\n) group
                    // lets a row span several lines.
                    var matches = Regex.Matches(html, @"<tr.*(?=>)(.|\n)*?</tr>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    foreach (var match in matches)
                    {
                        string item = ((Match)match).Value;
                        // Only rows carrying the bet-type marker are bets. Every match starts with
                        // <tr, so the marker can never sit at index 0, and > 0 simply tests that
                        // it is present.
                        if (item.IndexOf("bet-type", StringComparison.Ordinal) > 0)
                        {
                            // A row containing 串 is parsed as a parlay. Both parsers return null
                            // on any failure, so a bad row is dropped instead of aborting the
                            // whole list.
                            var statement = item.IndexOf("串", StringComparison.Ordinal) > 0 ? CreateParlayStatement(item) : CreateStatement(item);
                            if (statement != null)
                                statements.Add(statement);
                        }
                    }

                    // Replaces the whole list, so rows from an earlier load never remain.
                    Items = statements;
                    if (Items.Count > 0)
                    {
                        Status = StatusEnum.Normal;
                    }
                    else
                    {
                        Mvx.Trace("ToatalTime:" + (DateTime.Now - now).TotalSeconds);

                        Status = StatusEnum.Empty;
                    }
                }
                catch (Exception ex)
                {
                    MaintainStatusText = "此功能维护，攻城狮正在攻坚中～";
                    Status = StatusEnum.Maintain;
                    Mvx.Trace("LoadStatements: Error" + ex.StackTrace);
                }
            }
            else
            {
                Status = StatusEnum.Error;
            }
        }

        void ExecuteItemSelectedCommand(StatementViewModel statement)
        {
            // Only parlays lead anywhere: their list of legs is passed to the detail screen, while
            // tapping a single bet does nothing.
            if (statement.IsParlay)
            {
                Mvx.Resolve<IMvxNavigationService>().Navigate<ParlayStatementDetailViewModel, List<StatementBetViewModel>>(statement.Bets);
              
            }
        }

        public List<StatementViewModel> Items
        {
            get { return _Items; }
            // The setter always raises the change, even when the same list is assigned again.
            set
            {
                _Items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Parses one single-bet row by cell position: cell 1 holds the bet time and order number,
        /// cell 2 the bet type and name, cell 3 the sport, teams, competition and odds, cell 4 the
        /// stake, and cell 6 the status. Any missing cell or fragment throws, and the throw is
        /// caught and turned into a null result.
        /// </summary>
        public StatementViewModel CreateStatement(string data)
        {
            try
            {
                // Newlines are removed first because the patterns below use . without Singleline,
                // and . would not cross a line break.
                data=data.Replace("\r\n", "");
                data=data.Replace("\n", "");
                var datas = Regex.Matches(data, @"<td.*?>.*?</td>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                // Each >.*?< match is the text between two tags with the brackets kept, and
                // Substring(1, Length - 2) strips them, so >12:30< becomes 12:30. Fragments 1 and
                // 3 are the bet time and the order number.
                var betRecords = Regex.Matches(datas[1].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var betDateTime = betRecords[1].Value.Substring(1, betRecords[1].Value.Length - 2);
                var orderNo = betRecords[3].Value.Substring(1, betRecords[3].Value.Length - 2);

                var oddsInfos = Regex.Matches(datas[2].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var typeName = oddsInfos[0].Value.Substring(1, oddsInfos[0].Value.Length - 2);
                typeName = typeName.Trim();
                var betName = oddsInfos[1].Value.Substring(1, oddsInfos[1].Value.Length - 2);
                betName = betName.Trim();
                var start = datas[3].Value.IndexOf("ttp2=", StringComparison.Ordinal);
                var end = datas[3].Value.IndexOf("<br/>", StringComparison.Ordinal);
                // Skips the five-character ttp2= marker plus one more character and reads up to
                // <br/>. With the marker at index 10 and <br/> at index 30, the sport is the 14
                // characters from index 16 to 29.
                var sport = datas[3].Value.Substring(start + 6, end - start - 6);
                string original = string.Empty;
                // Finds the text around the v separator span. When participant is absent, IndexOf
                // returns -1 and Substring throws, and the catch retries from eventname instead.
                var vs = Regex.Matches(datas[3].Value, @">.*?""vs\"">v</span>.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                try
                {
                    original = vs[0].Value.Substring(vs[0].Value.IndexOf("participant", StringComparison.Ordinal));
                }
                catch (Exception)
                {

                    Mvx.Trace("participant: not found");
                    // If this lookup also fails, or there is no vs match at all, the exception
                    // reaches the outer catch and the row yields null.
                    original = vs[0].Value.Substring(vs[0].Value.IndexOf("eventname", StringComparison.Ordinal));
                }

                var teams = Regex.Matches(original, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                // Fragment 1 is the v between the names, so the home team is fragment 0 and the
                // away team is fragment 2.
                var homeTeam = teams[0].Value.Substring(1, teams[0].Value.Length - 2);
                homeTeam = homeTeam.Trim();
                var awayTeam = teams[2].Value.Substring(1, teams[2].Value.Length - 2);
                awayTeam = awayTeam.Trim();


                var complectionInfo = Regex.Matches(datas[3].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var competition = complectionInfo[1].Value.Substring(1, complectionInfo[1].Value.Length - 2);
                competition = competition.Trim();
                var tmpOddsString = complectionInfo[2].Value.Substring(1, complectionInfo[2].Value.Length - 2);
                tmpOddsString = tmpOddsString.Trim();
                tmpOddsString = tmpOddsString.Substring(0, tmpOddsString.Length - 2);
                StringBuilder sb = new StringBuilder();
                // Odds text starts at the eleventh fragment (index 10). Each cleaned, non-empty
                // fragment other than @ is followed by &, so Over, 2.5, @, 1.95 gives
                // Over&2.5&@1.95&, and each & then becomes two spaces.
                for (int i = 2 + 8; i < complectionInfo.Count; i++)
                {
                    var tmp = complectionInfo[i].Value.Trim();
                    tmp = StringTools.RemoveSeparatorString(tmp, new[] { ">", @"<", "&nbsp;", " " });
                    sb.Append(tmp);
                    // 特殊处理下波胆
                    if (!string.IsNullOrEmpty(tmp) && tmp != "@")
                    {
                        sb.Append("&");
                    }
                }
                var oddsString = Regex.Replace(sb.ToString(), @"&", @"  ");


                var stake = Regex.Matches(datas[4].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var stakevar = stake[0].Value.Substring(1, stake[0].Value.Length - 2);
                stakevar = stakevar.Trim();
                var deal = Regex.Matches(datas[6].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var status = deal[0].Value.Substring(1, deal[0].Value.Length - 2);
                status = status.Trim();

                StatementViewModel statement = new StatementViewModel();
                statement.BetDateTime = betDateTime;
                statement.OddsName = typeName;
                statement.OddsString = oddsString;
                statement.OrderStatus = status;
                statement.HomeTeam = homeTeam;
                statement.AwayTeam = awayTeam;
                statement.BetName = betName;
                statement.OrderNo = orderNo;
                statement.Stake = stakevar;
                // The sport is prefixed in brackets, so a sport of Football and a competition of
                // Cup give [Football]Cup.
                statement.Competition = string.Format("[{0}]{1}", sport, competition);
                statement.Sport = sport;
                return statement;
            }
            catch (Exception ex)
            {
                Mvx.Trace("CreateStatement: Error" + ex.StackTrace);
            }
            return null;
        }



        /// <summary>
        /// Parses a parlay row. Its outer cells are read at the same positions as a single bet, but
        /// cell 3 holds several legs, each turned into a StatementBetViewModel and collected into
        /// Bets.
        /// </summary>
        public StatementViewModel CreateParlayStatement(string data)
        {
            try
            {
                data = data.Replace("\r\n", "");
                data = data.Replace("\n", "");
                var datas = Regex.Matches(data, @"<td.*?>.*?</td>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var betRecords = Regex.Matches(datas[1].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var betDateTime = betRecords[1].Value.Substring(1, betRecords[1].Value.Length - 2);
                var orderNo = betRecords[3].Value.Substring(1, betRecords[3].Value.Length - 2);


                var oddsInfos = Regex.Matches(datas[2].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var typeName = oddsInfos[0].Value.Substring(1, oddsInfos[0].Value.Length - 2);
                typeName = typeName.Trim();
                var betName = oddsInfos[1].Value.Substring(1, oddsInfos[1].Value.Length - 2);
                betName = betName.Trim();
                // Splitting on the leg div leaves the text before the first leg at index 0, which
                // the loop skips; three legs yield four pieces.
                var matchDetails = datas[3].Value.Split(new[] { "<div class=\" tt\"" }, StringSplitOptions.None);
                List<StatementBetViewModel> bets = new List<StatementBetViewModel>();
                // A leg that throws aborts the whole row: the outer catch returns null, and no
                // partial parlay is produced.
                for (int i = 1; i < matchDetails.Length; i++)
                {
                    var detail = matchDetails[i];
                    var start = detail.IndexOf("ttp2=", StringComparison.Ordinal);
                    var end = detail.IndexOf("<br/>", StringComparison.Ordinal);
                    var sport = detail.Substring(start + 6, end - start - 6);
                    string original = string.Empty;
                    var vs = Regex.Matches(detail, @">.*?""vs\"">v</span>.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    try
                    {
                        original = vs[0].Value.Substring(vs[0].Value.IndexOf("participant", StringComparison.Ordinal));
                    }
                    catch (Exception)
                    {

                        Mvx.Trace("participant: not found");
                        original = vs[0].Value.Substring(vs[0].Value.IndexOf("eventname", StringComparison.Ordinal));
                    }

                    var teams = Regex.Matches(original, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    var homeTeam = teams[0].Value.Substring(1, teams[0].Value.Length - 2);
                    homeTeam = homeTeam.Trim();
                    var awayTeam = teams[2].Value.Substring(1, teams[2].Value.Length - 2);
                    awayTeam = awayTeam.Trim();


                    var complectionInfo = Regex.Matches(detail, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    // Inside a leg piece the competition is fragment 0, not fragment 1 as in a
                    // single-bet cell.
                    var competition = complectionInfo[0].Value.Substring(1, complectionInfo[0].Value.Length - 2);
                    competition = competition.Trim();
                    var dateTimeString = complectionInfo[1].Value;
                    // The leg's time is the text after the full-width colon up to the last > in
                    // fragment 1, then trimmed.
                    start = dateTimeString.IndexOf('：');
                    end = dateTimeString.LastIndexOf('>');
                    dateTimeString = dateTimeString.Substring(start + 1, end - start - 1);
                    dateTimeString = dateTimeString.Trim();
                    StringBuilder sb = new StringBuilder();
                    for (int j = 2 + 8; j < complectionInfo.Count; j++)
                    {
                        var tmp = complectionInfo[j].Value.Trim();
                        tmp = StringTools.RemoveSeparatorString(tmp, new[] { ">", @"<", "&nbsp;", " " });
                        sb.Append(tmp);
                        // 特殊处理下波胆
                        if (!string.IsNullOrEmpty(tmp) && tmp != "@")
                        {
                            sb.Append("&");
                        }
                    }
                    var oddsString = Regex.Replace(sb.ToString(), @"&", @"  ");
                    var bet = new StatementBetViewModel
                    {
                        HomeTeam = homeTeam,
                        AwayTeam = awayTeam,
                        Sport = sport,
                        OddsName = typeName,
                        OddsString = oddsString,
                        Completition = competition,
                        BetTime = dateTimeString,
                    };
                    bets.Add(bet);
                }

                var stake = Regex.Matches(datas[4].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var stakevar = stake[0].Value.Substring(1, stake[0].Value.Length - 2);
                stakevar = stakevar.Trim();
                var deal = Regex.Matches(datas[6].Value, @">.*?<", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                var status = deal[0].Value.Substring(1, deal[0].Value.Length - 2);
                status=status.Trim();
                // A parlay carries no teams or odds string at the top level, because those live in
                // each leg; IsParlay is what makes a tap open the detail screen.
                return new StatementViewModel
                {
                    IsParlay=true,
                    BetDateTime = betDateTime,
                    OddsName = typeName,
                    OrderStatus = status,
                    BetName = betName,
                    OrderNo = orderNo,
                    Stake = stakevar,
                    Bets = bets
                };
            }
            catch (Exception ex)
            {
                Mvx.Trace("CreateStatement: Error" + ex.StackTrace);
            }
            return null;
        }
    }
}
