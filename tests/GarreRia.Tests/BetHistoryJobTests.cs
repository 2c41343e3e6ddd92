using System;
using System.Collections.Generic;
using System.Linq;
using GarreRia.Droid.Activities;
using GarreRia.Example;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using Sportsbook;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>
    /// Bet history (unsettled bets, settled bets by date range, the legs of a parlay bet), from the
    /// personal menu through BetOrdersViewModel's two tabs, against the server's statement pages.
    /// </summary>
    public class BetHistoryJobTests
    {
        private const string StatementPath = "/zh-cn/my-account/statement/betting-history/sports/";

        [Fact]
        public void UnsettledBets_ListEachPlacedBet_SingleAndParlay()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                var single = PlaceSingle(app, 50);
                var parlay = PlaceParlay(app, 20);
                var orders = OpenBetOrders(app, unsettled: true);

                Assert.True(app.Resolve<IDataService>().IsUnCompletedOrder);
                Load(orders.UnCompletedViewModel.LoadDataCommand);

                var view = orders.UnCompletedViewModel;
                Assert.True(view.IsInNormalStatus);
                Assert.Equal(new[] { parlay.No, single.No }.Select(x => x.ToString()), view.Items.Select(x => x.OrderNo));
                var singleRow = view.Items[1];
                var e = single.Legs[0].Selection.Market.Event;
                Assert.False(singleRow.IsParlay);
                Assert.Equal((e.Home, e.Away, "50.00", "单注"), (singleRow.HomeTeam, singleRow.AwayTeam, singleRow.Stake, singleRow.BetName));
                Assert.Equal($"[{e.Sport.Name}]{e.Competition.Name}", singleRow.Competition);
                var parlayRow = view.Items[0];
                Assert.True(parlayRow.IsParlay);
                Assert.Equal("2串1", parlayRow.BetName);
                Assert.Equal(parlay.Legs.Select(x => x.Selection.Market.Event.Home), parlayRow.Bets.Select(x => x.HomeTeam));
            }
        }

        // The settled rows are matched one <tr> at a time, so every bet of the range shows,
        // each with its own kind: a parlay elsewhere on the page does not turn a single into a parlay. The pager starts
        // both tabs; the server settles the bets that a listing of unsettled bets has shown.
        [Fact]
        public void SettledBets_ShowEveryBetOfTheRange_WithItsResult()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                var newest = new[] { PlaceSingle(app, 30), PlaceParlay(app, 10), PlaceSingle(app, 40, 1) }.AsEnumerable().Reverse().ToList();
                var orders = OpenBetOrders(app, unsettled: false);
                Assert.False(app.Resolve<IDataService>().IsUnCompletedOrder);
                Load(orders.UnCompletedViewModel.LoadDataCommand);

                var view = orders.CompletedViewModel;
                Load(view.LoadDataCommand);

                Assert.True(view.IsInNormalStatus);
                Assert.Equal(newest.Select(x => x.No.ToString()), view.Items.Select(x => x.OrderNo));
                Assert.Equal(new[] { false, true, false }, view.Items.Select(x => x.IsParlay));
                foreach (var (row, wager) in view.Items.Zip(newest))
                {
                    Assert.True(wager.Settled);
                    Assert.Equal((wager.Payout - wager.Total).ToString("F2"), row.WinLoss);
                    Assert.Equal(wager.Result, row.OrderStatus);
                }
                Load(orders.UnCompletedViewModel.LoadDataCommand);
                Assert.True(orders.UnCompletedViewModel.IsInEmptyStatus);
            }
        }

        // Hour24 and Hour48 reach back less than five days, a week reaches further; a range with no
        // bets is Empty with the message the screen shows.
        [Fact]
        public void DateRange_OnlyBetsPlacedInItShow_NoneIsEmpty()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                var wager = PlaceSingle(app, 30);
                var orders = OpenBetOrders(app, unsettled: false);
                Load(orders.UnCompletedViewModel.LoadDataCommand);
                lock (app.Server.Store.Gate)
                    wager.Placed = wager.Placed.AddDays(-5);
                var view = orders.CompletedViewModel;

                foreach (var range in new[] { BetOrderRecordsViewModel.SelectDateEnum.Hour24, BetOrderRecordsViewModel.SelectDateEnum.Hour48 })
                {
                    view.DateType = range;
                    Load(view.LoadDataCommand);
                    Assert.True(view.IsInEmptyStatus, range.ToString());
                    Assert.Equal("阁下还未进行过投注，快去试试手气吧～", view.EmptyStatusText);
                }

                view.DateType = BetOrderRecordsViewModel.SelectDateEnum.OneWeek;
                Load(view.LoadDataCommand);
                Assert.True(view.IsInNormalStatus);
                Assert.Equal(wager.No.ToString(), Assert.Single(view.Items).OrderNo);

                // Last month is the previous calendar month: its 15th is in it, this month's 2nd is not.
                var firstOfMonth = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day);
                view.DateType = BetOrderRecordsViewModel.SelectDateEnum.LastMonth;
                foreach (var placed in new[] { firstOfMonth.AddDays(1), firstOfMonth.AddMonths(-1).AddDays(14) })
                {
                    lock (app.Server.Store.Gate)
                        wager.Placed = placed;
                    Load(view.LoadDataCommand);
                    Assert.Equal(placed < firstOfMonth, view.IsInNormalStatus);
                }
            }
        }

        // Both tabs: an unsettled parlay and, once settled, the same parlay open its legs; a single opens nothing.
        [Fact]
        public void ParlayRow_OpensItsLegs_SingleRowOpensNothing()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                PlaceSingle(app, 50);
                var parlay = PlaceParlay(app, 20);
                var orders = OpenBetOrders(app, unsettled: true);
                Load(orders.UnCompletedViewModel.LoadDataCommand);
                AssertOpensLegs(app, orders.UnCompletedViewModel.ItemSelectedCommand, orders.UnCompletedViewModel.Items, parlay);

                Load(orders.CompletedViewModel.LoadDataCommand);
                AssertOpensLegs(app, orders.CompletedViewModel.ItemSelectedCommand, orders.CompletedViewModel.Items, parlay);
            }
        }

        // The query page's first src carries q; the whole token goes back, wherever q stands in that URL.
        // This page puts it last, as the server does not.
        [Fact]
        public void QueryToken_LastInTheUrl_GoesBackWhole()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                const string token = "Tk9+x/Z";
                foreach (var page in new[] { "unsettled-bets", "settled-bets" })
                    app.Server.Map(StatementPath + page, r => Response.Html(r.Method == "GET"
                        ? "<iframe src=\"" + StatementPath + page + "?opcode=IXDAZA&theme=ixdaza&q=" + Uri.EscapeDataString(token) + "\"></iframe>"
                        : r["q"] != token ? "<p>请先登录。</p>"
                        : "<input name=\"__VIEWSTATE\" value=\"v\" /><input name=\"__EVENTVALIDATION\" value=\"e\" /><p>找不到相关记录</p>"));
                var orders = OpenBetOrders(app, unsettled: true);

                Load(orders.UnCompletedViewModel.LoadDataCommand);
                Assert.Equal(token, app.Resolve<IDataService>().QueryToken);
                Assert.True(orders.UnCompletedViewModel.IsInEmptyStatus);
                Load(orders.CompletedViewModel.LoadDataCommand);
                Assert.True(orders.CompletedViewModel.IsInEmptyStatus);
            }
        }

        // The statement token is the member's own: after a logout the next member fetches theirs, and sees their
        // own (here no) bets rather than the login message.
        [Fact]
        public void NextMember_GetsTheirOwnToken_AndTheirOwnBets()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                PlaceSingle(app, 50);
                Load(OpenBetOrders(app, unsettled: true).UnCompletedViewModel.LoadDataCommand);
                var first = app.Resolve<IDataService>().QueryToken;
                Load(app.Shown<PersonalViewModel>().LoginOutCommand);
                app.LogIn("demo02", "demo67890");
                TestApp.WaitFor(() => app.Screens.Snapshot().OfType<HomeViewModel>().Count() == 2, "Home of demo02");

                var view = OpenBetOrders(app, unsettled: true).UnCompletedViewModel;
                Load(view.LoadDataCommand);

                Assert.NotEqual(first, app.Resolve<IDataService>().QueryToken);
                Assert.True(view.IsInEmptyStatus);
            }
        }

        // A statement request that fails shows the Error state (tap to retry) and the network message, not Empty.
        [Fact]
        public void FailedStatementRequest_ShowsError_AndTheNetworkMessage()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                var orders = OpenBetOrders(app, unsettled: true);
                Load(orders.UnCompletedViewModel.LoadDataCommand);
                Assert.True(orders.UnCompletedViewModel.IsInEmptyStatus);
                app.Server.Dispose();

                Load(orders.UnCompletedViewModel.LoadDataCommand);
                Load(orders.CompletedViewModel.LoadDataCommand);

                Assert.True(orders.UnCompletedViewModel.IsInErrorStatus);
                Assert.True(orders.CompletedViewModel.IsInErrorStatus);
                Assert.Equal("网络状况不佳，点击背景重试～", orders.CompletedViewModel.ErrorStatusText);
                TestApp.WaitFor(() => app.Output.Contains("网络通道不畅，换个网络试试。"), "the network message");
            }
        }

        // A statement page that asks to log in (the sport session is gone) shows the login message; the settled tab, which
        // reads the form state first, shows maintenance.
        [Fact]
        public void LostSportSession_ShowsTheLoginMessage()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                var orders = OpenBetOrders(app, unsettled: true);
                lock (app.Server.Store.Gate)
                    app.Server.Store.Sessions.Clear();

                Load(orders.UnCompletedViewModel.LoadDataCommand);
                Load(orders.CompletedViewModel.LoadDataCommand);

                Assert.True(orders.UnCompletedViewModel.IsInMaintainStatus);
                Assert.Equal("您的登录异常，请重新登录试试～", orders.UnCompletedViewModel.MaintainStatusText);
                Assert.True(orders.CompletedViewModel.IsInMaintainStatus);
            }
        }

        /// <summary>Taps the single row (second, nothing opens), then the parlay row (first): its legs show.</summary>
        private static void AssertOpensLegs(TestApp app, IMvxCommand select, List<StatementViewModel> rows, Wager parlay)
        {
            var shown = app.Screens.Snapshot().Length;
            select.Execute(rows[1]);
            Assert.Equal(shown, app.Screens.Snapshot().Length);

            select.Execute(rows[0]);
            TestApp.WaitFor(() => app.Screens.Snapshot().Length > shown && app.Shown<ParlayStatementDetailViewModel>().Items != null, "the parlay legs");
            var detail = app.Shown<ParlayStatementDetailViewModel>();
            Assert.Equal(typeof(ParlayStatementDetailActivity), ScreenPresenter.ViewFor(detail.GetType()));
            Assert.Equal(parlay.Legs.Select(x => (x.Selection.Market.Event.Home, x.Selection.Market.Event.Away, x.Selection.Market.Event.Competition.Name)),
                detail.Items.Select(x => (x.HomeTeam, x.AwayTeam, x.Completition)));
            Assert.All(detail.Items.Zip(parlay.Legs), p => Assert.Contains("@" + p.Second.Quote.ToString("F2"), p.First.OddsString));
        }

        /// <summary>Personal menu, then 未结算的注单 or 已结算的注单, as a person taps them.</summary>
        private static BetOrdersViewModel OpenBetOrders(TestApp app, bool unsettled)
        {
            app.Shown<HomeViewModel>().GoPersonalCommand.Execute();
            var personal = app.Shown<PersonalViewModel>();
            Load(unsettled ? personal.GoUnCompletedOrderCommand : personal.GoCompletedOrderCommand);
            var orders = app.Shown<BetOrdersViewModel>();
            Assert.Equal(typeof(BetOrdersActivity), ScreenPresenter.ViewFor(orders.GetType()));
            return orders;
        }

        private static void Load(IMvxCommand command)
        {
            ((MvxAsyncCommand)command).ExecuteAsync().Wait();
        }

        private static Wager PlaceSingle(TestApp app, float stake, int skip = 0)
        {
            return Place(app, true, stake, Selections(app, e => !e.Live).Skip(skip).First());
        }

        private static Wager PlaceParlay(TestApp app, float stake)
        {
            return Place(app, false, stake, Selections(app, e => !e.Live && e.Parlay).GroupBy(x => x.Market.Event).Select(x => x.First()).Take(2).ToArray());
        }

        /// <summary>The 1x2 selections of the server's events that pass the filter.</summary>
        private static IEnumerable<Selection> Selections(TestApp app, Func<SportEvent, bool> filter)
        {
            return app.Server.Store.Selections.Values.Where(x => x.Market.Key == "1x2" && filter(x.Market.Event));
        }

        /// <summary>Prices the slip (addbs) and places it at the slip's prices (placebet), through the core's requests.</summary>
        private static Wager Place(TestApp app, bool single, float stake, params Selection[] selections)
        {
            var service = app.Resolve<INetworkResetService>();
            var picks = selections.Select(x => new BetOddsModel { OddsId = x.Id, EventId = x.Market.Event.Id, Odds = "0", OddsParameter = x.Line }).ToList();
            var slip = service.Execute(new AddBetMethod { Bets = picks, Single = single }).Result;
            foreach (var (pick, leg) in picks.Zip((JArray)slip["ss"]))
                pick.Odds = (string)leg["o"];
            var placed = service.Execute(new PlaceBetMethod { Bets = picks, Chips = new List<float> { stake }, Single = single }).Result;
            return app.Server.Store.Members["demo01"].Wagers.Single(x => x.No == (long)placed["bs"][0]["wn"]);
        }
    }
}
