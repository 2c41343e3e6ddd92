// HTML pages of the SPORT site of the GarreRia backend replacement: announcements, the statement query pages and the settled and unsettled statements.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Sportsbook
{
    public partial class SportsbookServer
    {
        private const string StatementPath = "/zh-cn/my-account/statement/betting-history/sports/";
        private const string LoginPage = "<html><head><title>体育</title></head><body><p>请先登录。</p></body></html>";

        private Response Announcements(Request request)
        {
            var html = new StringBuilder("<html><head><title>赛事公告</title></head><body>\n<table>\n");
            var number = 0;
            foreach (var item in Store.Sports["announcements"])
            {
                var date = Store.Now8.AddDays(-(int)item["ago"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                html.Append("<tr><td>").Append(++number).Append("</td><td>").Append(date).Append("</td><td>").Append((string)item["text"]).Append("</td></tr>\n");
            }
            return Response.Html(html.Append("</table>\n</body></html>").ToString());
        }

        /// <summary>The statement query page: its first src carries the query token q, not as the last parameter.</summary>
        private Response StatementQuery(Request request, string page)
        {
            var member = Store.BySession(request);
            if (member == null)
                return Response.Html(LoginPage);
            if (member.QueryToken == null)
                member.QueryToken = Store.NewId(32);
            return Response.Html("<html><head><title>投注记录</title></head><body>\n<iframe id=\"stmt\" src=\"" + StatementPath + page + "?q=" + member.QueryToken + "&opcode=IXDAZA&theme=ixdaza\"></iframe>\n</body></html>");
        }

        /// <summary>
        /// The statement data pages: settled wagers placed in the form's date range, newest first, with the form state
        /// fields sent back; or every unsettled wager, one row start tag to a line.
        /// </summary>
        private Response Statements(Request request, bool settled)
        {
            var member = Store.BySession(request);
            // The token opens the statements of the member it was handed to only.
            if (member == null || !request.Query.TryGetValue("q", out var q) || q != member.QueryToken)
                return Response.Html(LoginPage);
            var html = new StringBuilder("<html><head><title>").Append(settled ? "已结算注单" : "未结算注单").Append("</title></head><body>\n<form method=\"post\">\n");
            var wagers = member.Wagers.AsEnumerable().Reverse();
            if (settled)
            {
                Store.SettleShown(member);
                request.Form.TryGetValue("__VIEWSTATE", out var viewState);
                request.Form.TryGetValue("__EVENTVALIDATION", out var validation);
                html.Append("<input type=\"hidden\" name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"").Append(string.IsNullOrEmpty(viewState) ? Store.NewId(40) : viewState).Append("\" />\n");
                html.Append("<input type=\"hidden\" name=\"__EVENTVALIDATION\" id=\"__EVENTVALIDATION\" value=\"").Append(string.IsNullOrEmpty(validation) ? Store.NewId(40) : validation).Append("\" />\n");
                var from = FormDate(request, "ctl00$Content$inputFromDatePicker");
                var to = FormDate(request, "ctl00$Content$inputToDatePicker");
                // A day of slack on each side, for clients in other time zones.
                var first = (from < to ? from : to).AddDays(-1);
                var last = (from < to ? to : from).AddDays(1);
                wagers = wagers.Where(w => w.Settled && w.Placed.Date >= first && w.Placed.Date <= last);
            }
            else
            {
                wagers = wagers.Where(w => !w.Settled);
                Store.MarkShown(member);
            }
            var list = wagers.ToList();
            if (list.Count == 0)
                html.Append("<p>找不到相关记录</p>\n");
            else
            {
                html.Append("<table>\n<tr>\n<th>#</th><th>注单</th><th>类型</th><th>选项</th><th>投注额</th><th>输赢</th><th>状态</th>\n</tr>\n");
                for (var i = 0; i < list.Count; i++)
                    html.Append("<tr class=\"bet-row\">\n").Append(StatementRow(list[i], i + 1, settled)).Append("\n</tr>\n");
                html.Append("</table>\n");
            }
            return Response.Html(html.Append("</form>\n</body></html>").ToString());
        }

        /// <summary>A dd/MM/yyyy form date, whatever the separator; today when it is missing.</summary>
        private static DateTime FormDate(Request request, string field)
        {
            request.Form.TryGetValue(field, out var text);
            var parts = Regex.Split(text ?? "", @"\D+").Where(x => x != "").Select(int.Parse).ToArray();
            try
            {
                return new DateTime(parts[2], parts[1], parts[0]);
            }
            catch (Exception)
            {
                return Store.Now8.Date;
            }
        }

        /// <summary>The cells of a statement row, at the positions that the client reads.</summary>
        private static string StatementRow(Wager wager, int number, bool settled)
        {
            var row = new StringBuilder();
            row.Append("<td>").Append(number).Append("</td>");
            row.Append("<td class=\"bet-type\">投注时间<br/>").Append(wager.Placed.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)).Append("<br/>注单号<br/>").Append(wager.No).Append("</td>");
            var first = wager.Legs[0].Selection.Market;
            row.Append("<td>").Append(wager.Single ? first.Name : "混合过关").Append("<br/>").Append(wager.Kind).Append("</td>");
            row.Append("<td class=\"event\">");
            foreach (var leg in wager.Legs)
            {
                var selection = leg.Selection;
                var e = selection.Market.Event;
                var teams = "<span class=\"participant\">" + e.Home + "<span class=\"vs\">v</span>" + e.Away + "</span>";
                var pick = "<br/>" + selection.Line + "<br/>@<br/>" + leg.Quote.ToString("F2", CultureInfo.InvariantCulture);
                if (wager.Single)
                    row.Append("<span class=\"sport\" ttp2=\"").Append(e.Sport.Name).Append("<br/>").Append(e.Competition.Name)
                        .Append("<br/>开赛时间：").Append(leg.Kickoff.ToString("MM/dd HH:mm", CultureInfo.InvariantCulture)).Append("<br/>").Append(teams)
                        .Append(string.Concat(Enumerable.Repeat("<br/>", settled ? 11 : 3))).Append(selection.Name).Append(pick);
                else
                    row.Append(settled ? "<div class=\"tt\">" : "<div class=\" tt\">").Append(e.Competition.Name).Append("<span class=\"sport\" ttp2=\"").Append(e.Sport.Name)
                        .Append("<br/>开赛时间：").Append(leg.Kickoff.ToString("MM/dd HH:mm", CultureInfo.InvariantCulture)).Append("><br/>").Append(teams)
                        .Append("<br/><br/><br/><br/>").Append(selection.Name).Append("[").Append(selection.Market.Name).Append("]").Append(pick).Append("</div>");
            }
            row.Append("</td>");
            row.Append("<td>").Append(wager.Total.ToString("F2", CultureInfo.InvariantCulture)).Append("</td>");
            row.Append("<td>").Append(settled ? (wager.Payout - wager.Total).ToString("F2", CultureInfo.InvariantCulture) : "0.00").Append("</td>");
            row.Append("<td>").Append(settled ? wager.Result : wager.Status == 0 ? "确认中" : "待定").Append("</td>");
            return row.ToString();
        }
    }
}
