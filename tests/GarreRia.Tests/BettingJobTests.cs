/*
 * Drives the betting view models against the server behind app.Server and checks two things: what
 * the slips show, and what the store recorded for member demo01. Single-bet tests open a match
 * with OpenTodayMatch and tap its 1x2 home price through TapHome1x2. They then price the slip and
 * load the balance with OpenBet, and place through Place, which mirrors the slide gesture. Parlay
 * tests share the process-wide slip, which NewSlip empties first, and add picks by opening matches
 * of the parlay tab. Tests stop the timers the pages and slips started before the app is disposed,
 * as the Android lifecycle callbacks would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using Sportsbook;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>
    /// Betting: a price tapped on a match page or the in-play tab opens the single bet (BettingViewModel, shown by
    /// BettingDialog), or adds a pick to the parlay slip (ParlayBettingViewModel, shown by ParlayBettingDialog).
    /// </summary>
    public class BettingJobTests
    {
        /// <summary>
        /// Toast text expected once for every refused stake; it has no regex metacharacters, so the
        /// count below matches it literally.
        /// </summary>
        private const string WrongAmount = "请输入正确的金额，亲。";


        [Fact]
        public async Task ASingleBetFromAMatchPriceIsPlacedAndDebited()
        {
            using (var app = TestApp.Start())
            {
                var match = OpenTodayMatch(app);
                // Counts ShowBettingOddsDialog raises, proving one tap asks for exactly one
                // dialog.
                var dialogs = 0;
                match.ShowBettingOddsDialog += () => dialogs++;
                TapHome1x2(match);
                Assert.Equal(1, dialogs);
                var bet = await OpenBet(match.BettingViewModel);
                var selection = SelectionOf(app, bet);

                // The sportsbook wallet is seeded with 1000, as the 950 after a 50 stake shows.
                Assert.Equal("1000.00", bet.Balance);
                // The limits come from the sport of the selection's event; the casts compare the
                // view model's float limits with the store's decimals.
                Assert.Equal(selection.Market.Event.Sport.MinBet, (decimal)bet.MinBetValue);
                Assert.Equal(selection.Market.Event.Sport.MaxBet, (decimal)bet.MaxBetValue);
                // No stake has been typed yet, so the slip is not valid.
                Assert.False(bet.IsValidated);
                bet.InputAmountChip = "50";
                Assert.True(bet.IsValidated);
                // 1x2 prices are decimal, so a stake wins stake × (price − 1).
                Assert.Equal(bet.FormatMoney(50 * ((float)selection.Price - 1)), bet.MightWin);

                // Placing 50 debits the sportsbook wallet: 1000 − 50 = 950.
                await Place(bet, "50");

                var wager = Assert.Single(Demo01(app).Wagers);
                Assert.True(bet.IsBetted);
                Assert.Equal(BetStatus.BetSuccess, bet.Status);
                Assert.Equal("投注成功。", bet.StatusMessage);
                // OrderNo is the number the server gave the wager, which is what later status
                // polling and the result page use.
                Assert.Equal(wager.No, bet.OrderNo);
                Assert.Equal(50f, bet.Stake);
                Assert.Equal(selection, wager.Legs.Single().Selection);
                Assert.Equal(950m, Demo01(app).Wallets["sportsbook"]);

                // Once it has an order number the slip places nothing more.
                await Place(bet, "50");
                // The second Place still runs the command, but the store keeps one wager.
                Assert.Single(Demo01(app).Wagers);
                // Stops the slip and page timers so nothing keeps polling after the test.
                Close(bet);
                Leave(match);
            }
        }

        [Fact]
        public async Task AnInPlayBetIsPolledUntilTheWagerIsConfirmed()
        {
            using (var app = TestApp.Start())
            {
                // LogIn returns the home view model, whose in-play tab is loaded directly rather
                // than through a menu.
                var inplay = app.LogIn().InplayOddsViewModel;
                inplay.LoadOddsCommand.Execute();
                // CanExecute being true again means the load has ended, not just started, so the
                // competitions are complete.
                TestApp.WaitFor(() => inplay.CompetitionViewModels?.Count > 0 && inplay.LoadOddsCommand.CanExecute(), "the in-play odds");
                // The int value of AllMarketOddsButton.HomeHandicap selects which price of the
                // event's row is tapped.
                inplay.CompetitionViewModels.SelectMany(c => c.EventViewModels).OfType<InplayFootBallEventViewModel>().First()
                    .ClickOddsCommand.Execute((int)AllMarketOddsButton.HomeHandicap);
                var bet = await OpenBet(inplay.BettingViewModel);

                await Place(bet, "100");

                var wager = Assert.Single(Demo01(app).Wagers);
                Assert.True(bet.IsBetted);
                Assert.Equal(BetStatus.BetConfirming, bet.Status);
                Assert.Equal("注单正在确认中。", bet.StatusMessage);
                Assert.Equal(wager.No, bet.OrderNo);
                // The store keeps the wager at status 0 while it is being confirmed and moves it
                // to 1 once confirmed.
                Assert.Equal(0, wager.Status);

                // What BettingDialog does once the result page shows a bet still being confirmed.
                bet.WagerStatusCommand.Execute();
                // WaitFor polls until the slip's own status request reports success.
                TestApp.WaitFor(() => bet.Status == BetStatus.BetSuccess, "the confirmation");
                Assert.Equal(1, wager.Status);
                Close(bet);
                // The in-play tab has no Leave; ViewDisappeared stops its work instead.
                inplay.ViewDisappeared();
            }
        }

        [Fact]
        public async Task AnEmptyStakeOrOneOutsideTheLimitsIsNotPlaced()
        {
            using (var app = TestApp.Start())
            {
                var match = OpenTodayMatch(app);
                var bet = await OpenBet(TapHome1x2(match));

                // Empty, 9.99 and 5000.01 are each refused, while 10 at the end validates.
                foreach (var stake in new[] { "", "9.99", "5000.01" })
                {
                    bet.InputAmountChip = stake;
                    Assert.False(bet.IsValidated);
                    // Place runs PlaceBetCommand even though IsValidated is false, so the command
                    // itself must refuse and toast.
                    await Place(bet, stake);
                }

                // One toast per stake: three stakes, three toasts.
                Assert.Equal(3, Regex.Matches(app.Output, "toast: " + WrongAmount).Count);
                Assert.Empty(Demo01(app).Wagers);
                Assert.Equal(1000m, Demo01(app).Wallets["sportsbook"]);
                // 10 validates, so the refusals above came from the stakes and not from a broken
                // slip.
                bet.InputAmountChip = "10";
                Assert.True(bet.IsValidated);
                Close(bet);
                Leave(match);
            }
        }

        [Fact]
        public async Task APriceThatMovedIsRefusedAndTheNextSlidePlacesAtTheNewPrice()
        {
            using (var app = TestApp.Start())
            {
                var match = OpenTodayMatch(app);
                var bet = await OpenBet(TapHome1x2(match));
                var selection = SelectionOf(app, bet);
                // Raising the stored price after the slip was priced leaves the slip holding a
                // stale price, e.g. 1.85 priced, 1.95 stored.
                selection.Price += 0.10m;

                // The server refuses the stale price; no wager is made and the wallet stays at
                // 1000.
                await Place(bet, "50");

                Assert.False(bet.IsBetted);
                Assert.Contains("赔率已更改", bet.StatusMessage);
                Assert.True(bet.OddsInscreased);
                Assert.Empty(Demo01(app).Wagers);
                Assert.Equal(1000m, Demo01(app).Wallets["sportsbook"]);

                // The refusal left the slip with the new price, so the same stake now goes
                // through.
                await Place(bet, "50");

                Assert.True(bet.IsBetted);
                Assert.Equal(selection.Price, Demo01(app).Wagers.Single().Legs.Single().Price);
                Close(bet);
                Leave(match);
            }
        }

        [Fact]
        public async Task AStakeAboveTheSportsbookBalanceIsRefused()
        {
            using (var app = TestApp.Start())
            {
                var match = OpenTodayMatch(app);
                var bet = await OpenBet(TapHome1x2(match));

                // 1000.01 is one cent above the sportsbook balance of 1000.
                await Place(bet, "1000.01");

                Assert.False(bet.IsBetted);
                Assert.Equal("余额不足", bet.StatusMessage);
                Assert.Empty(Demo01(app).Wagers);
                Close(bet);
                Leave(match);
            }
        }


        [Fact]
        public void EachPickOpensTheParlaySlipWhichPricesAddsReplacesAndRemovesPicks()
        {
            using (var app = TestApp.Start())
            {
                var home = app.LogIn();
                // Must run before any pick is added, because the slip outlives each test.
                var slip = NewSlip();
                var opened = 0;

                var first = OpenParlayMatch(app, home, 0);
                // The event is raised for each parlay pick, so the count must grow by one per tap.
                first.ShowParlayBettingDialog += () => opened++;
                TapHome1x2(first);
                Assert.Equal(1, opened);
                // WaitForSlip is needed because adding a pick is asynchronous; asserting at once
                // would see the old list.
                WaitForSlip(slip, s => s.Count == 1, "the first pick");
                // One pick makes no parlay yet: no bet kinds, and nothing to complain about.
                Assert.Empty(slip.Details);
                Assert.DoesNotContain("请删除无效选项", app.Output);

                // OpenParlayMatch counts match pages already shown, so the second page is found
                // even though the first is still open.
                var second = OpenParlayMatch(app, home, 1);
                second.ShowParlayBettingDialog += () => opened++;
                TapHome1x2(second);
                Assert.Equal(2, opened);
                WaitForSlip(slip, s => s.Count == 2, "the second pick");
                var kind = Assert.Single(slip.Details);
                // The kind is named the same way in Details and in KindName.
                Assert.Equal("2串1", kind.Name);
                Assert.Equal("2串1", slip.KindName);

                // A second price of the same match takes the place of its first.
                var away = second.AllMarketViewModel.ViewModels.OfType<Odds1x2ViewModel>().First();
                // Index 2 is the away price of the same 1x2 row, as the wait on AwayOddsId
                // confirms.
                away.ClickOddsCommand.Execute(2);
                WaitForSlip(slip, s => s.Any(x => x.OddsId == away.AwayOddsId), "the replaced pick");
                // Still two picks: the away price replaced the home price rather than adding a
                // third.
                Assert.Equal(2, slip.Sports.Count);

                slip.Sports.First(s => s.OddsId == away.AwayOddsId).DeleteCommand.Execute();
                // Deleting leaves one pick, and with it no bet kind, as after the first tap.
                WaitForSlip(slip, s => s.Count == 1, "the removed pick");
                Assert.Empty(slip.Details);
                Leave(first);
                Leave(second);
            }
        }


        [Fact]
        public async Task AParlayBetIsPlacedDebitedAndTheSlipCleared()
        {
            using (var app = TestApp.Start())
            {
                var slip = SlipOfTwo(app);
                // The store's prices, keyed by each pick's OddsId, are the ones the expected
                // return is computed from.
                var prices = slip.Sports.Select(s => app.Server.Store.Selections[s.OddsId].Price).ToList();

                slip.InputKindAmount = "20";
                // TotalStake carries the currency sign and two decimals.
                Assert.Equal("￥20.00", slip.TotalStake);
                // A 2串1 returns the product of the decimal prices per unit.
                Assert.Equal(string.Format("￥{0:F}", 20 * ((float)Math.Round(prices[0] * prices[1], 2) - 1)), slip.TotalMightWin);
                // Awaiting the cast command ensures the request has started before the wait below.
                await ((MvxAsyncCommand)slip.PlaceBetCommand).ExecuteAsync();
                TestApp.WaitFor(() => slip.IsBetted, "the parlay bet");

                var wager = Assert.Single(Demo01(app).Wagers);
                Assert.Equal("2串1", wager.Kind);
                Assert.Equal(2, wager.Legs.Count);
                // 1000 − 20 = 980 for a single 2串1 unit of 20.
                Assert.Equal(980m, Demo01(app).Wallets["sportsbook"]);
                Assert.Equal("投注成功。", slip.StatusMessage);
                // Two StatementBetViewModel entries, matching the two legs, and one
                // StatementViewModel for the wager itself.
                Assert.Equal(2, slip.BettingResults.OfType<StatementBetViewModel>().Count());
                var result = Assert.Single(slip.BettingResults.OfType<StatementViewModel>());
                Assert.Equal(wager.No.ToString(), result.OrderNo);
                Assert.Equal("20", result.Stake);
                // Placing clears the slip, so the next parlay starts empty.
                Assert.Empty(slip.Sports);
                Assert.Empty(slip.Details);
            }
        }

        [Fact]
        public async Task AParlayWithoutAStakeOrBelowTheKindMinimumIsNotPlaced()
        {
            using (var app = TestApp.Start())
            {
                var slip = SlipOfTwo(app);

                // No stake was entered, so the slip offers nothing to place and toasts instead of
                // calling the server.
                await ((MvxAsyncCommand)slip.PlaceBetCommand).ExecuteAsync();
                Assert.Contains("toast: 没有可用的投注选项。", app.Output);

                // The client checks no limits on a parlay; the server refuses and the slip shows its message per kind.
                slip.InputKindAmount = "5";
                await ((MvxAsyncCommand)slip.PlaceBetCommand).ExecuteAsync();
                // The refusal arrives after the command returns, so the toast is waited for; it
                // names the kind, its unit count and the limits.
                TestApp.WaitFor(() => app.Output.Contains("toast: 2串1x1 投注额须在10-2000之间"), "the refusal");
                Assert.False(slip.IsBetted);
                Assert.Empty(Demo01(app).Wagers);
                Assert.Equal(1000m, Demo01(app).Wallets["sportsbook"]);
            }
        }

        /// <summary>Logs in, opens today's football and the first match on it, and loads its markets as MoreBetActivity does.</summary>
        private static MoreBetViewModel OpenTodayMatch(TestApp app)
        {
            // Logging in again inside a test reuses the same started app.
            var home = app.LogIn();
            TestApp.WaitFor(() => home.TodayMenuViewModel.Items?.Count > 0, "the sports menu");
            // Picks the first sport of today's menu that has any matches, so the odds list below
            // is not empty.
            home.TodayMenuViewModel.ItemSelectedCommand.Execute(home.TodayMenuViewModel.Items.First(i => i.AmSportCount > 0));
            // Shown is null until the today screen is presented, hence the null-conditional
            // checks.
            TestApp.WaitFor(() => app.Shown<TodayOddsViewModel>()?.CompetitionViewModels?.Count > 0, "today's odds");
            var today = app.Shown<TodayOddsViewModel>();
            today.ItemSelectedCommand.Execute(today.CompetitionViewModels.SelectMany(c => c.EventViewModels).First());
            // This is the first match page of the test, so exactly one must be shown.
            return LoadMatch(app, 1);
        }

        /// <summary>Opens a match of the parlay tab (the n-th on its first page), which puts its prices in parlay mode.</summary>
        private static MoreBetViewModel OpenParlayMatch(TestApp app, HomeViewModel home, int n)
        {
            var parlay = home.ParlayOddsViewModel;
            TestApp.WaitFor(() => parlay.CompetitionViewModels?.Count > 0, "the parlay odds");
            // Counting pages already shown lets a test open several matches and wait for the
            // newest.
            var before = app.Screens.Shown.OfType<MoreBetViewModel>().Count();
            parlay.ItemSelectedCommand.Execute(parlay.CompetitionViewModels.SelectMany(c => c.EventViewModels).ElementAt(n));
            return LoadMatch(app, before + 1);
        }

        /// <summary>Waits for the match page and loads its markets, until the load (which starts the page's timers) has ended.</summary>
        private static MoreBetViewModel LoadMatch(TestApp app, int count)
        {
            TestApp.WaitFor(() => app.Screens.Shown.OfType<MoreBetViewModel>().Count() == count, "the match page");
            var match = app.Shown<MoreBetViewModel>();
            match.LoadOddsCommand.Execute();
            // CanExecute turning true again marks the end of the load that starts the page's
            // timers; Leave must run after that to stop them.
            TestApp.WaitFor(() => match.AllMarketViewModel.ViewModels?.Count > 0 && match.LoadOddsCommand.CanExecute(), "the markets");
            return match;
        }

        /// <summary>Taps the home price of the match's 1x2 market; returns the single bet it builds (null in parlay mode).</summary>
        private static BettingViewModel TapHome1x2(MoreBetViewModel match)
        {
            // Index 0 is the home price of the first 1x2 market.
            match.AllMarketViewModel.ViewModels.OfType<Odds1x2ViewModel>().First().ClickOddsCommand.Execute(0);
            return match.BettingViewModel;
        }

        /// <summary>What BettingDialog does on creation: prices the slip and loads the balance.</summary>
        private static async Task<BettingViewModel> OpenBet(BettingViewModel bet)
        {
            // The slip is priced before the balance is loaded, in that order, as the dialog does.
            await ((MvxAsyncCommand)bet.LoadBetCommand).ExecuteAsync();
            await ((MvxAsyncCommand)bet.LoadBalanceCommand).ExecuteAsync();
            return bet;
        }

        /// <summary>Types the stake and slides the strip to the end, which runs PlaceBetCommand.</summary>
        private static async Task Place(BettingViewModel bet, string stake)
        {
            // Setting the stake first matters: the command reads InputAmountChip when it runs.
            bet.InputAmountChip = stake;
            await ((MvxAsyncCommand)bet.PlaceBetCommand).ExecuteAsync();
        }

        /// <summary>What BettingDialog.OnDestroy does.</summary>
        private static void Close(BettingViewModel bet)
        {
            // Null-conditional because a slip that never reached those states has no timer to
            // stop.
            bet.UpdateScheduleTimer?.Stop();
            bet.WagerStatusAsyncTimer?.Stop();
        }

        /// <summary>What MoreBetActivity.OnPause does.</summary>
        private static void Leave(MoreBetViewModel match)
        {
            match.UpdateOddsTimer?.Stop();
            match.UpdateTimer?.Stop();
        }

        /// <summary>The parlay slip lives for the whole process; each test starts from an empty one.</summary>
        private static ParlayBettingViewModel NewSlip()
        {
            // Empties the shared slip; CurrentParlayBetting then returns that same emptied
            // instance.
            ParlayBettingViewModel.ResetCurrentParlayBetting();
            return ParlayBettingViewModel.CurrentParlayBetting();
        }

        /// <summary>Waits until the slip's picks are as expected and its last request has finished.</summary>
        private static void WaitForSlip(ParlayBettingViewModel slip, Func<List<ParlayBettingSportModel>, bool> condition, string what)
        {
            // Sports is checked for null before the condition runs, and AddBetCommand becomes
            // executable again only when the slip's request has ended.
            TestApp.WaitFor(() => slip.Sports != null && condition(slip.Sports) && slip.AddBetCommand.CanExecute(null), what);
        }

        /// <summary>
        /// Builds a slip holding the home prices of the first two parlay matches, stopping each
        /// page's timers once its pick has landed.
        /// </summary>
        private static ParlayBettingViewModel SlipOfTwo(TestApp app)
        {
            var home = app.LogIn();
            var slip = NewSlip();
            for (var n = 0; n < 2; n++)
            {
                var match = OpenParlayMatch(app, home, n);
                TapHome1x2(match);
                // The lambda captures n, which is safe because WaitForSlip finishes within the
                // same iteration, expecting one pick then two.
                WaitForSlip(slip, s => s.Count == n + 1, "the pick");
                Leave(match);
            }
            return slip;
        }

        private static Selection SelectionOf(TestApp app, BettingViewModel bet)
        {
            // The slip's first parameter carries the OddsId that keys the store's selection for
            // the tapped price.
            return app.Server.Store.Selections[bet.BettingModel.Parameters[0].OddsId];
        }

        private static Member Demo01(TestApp app)
        {
            // The member whose wallets and wagers the assertions read.
            return app.Server.Store.Members["demo01"];
        }
    }
}
