/*
 * Drives the odds view models end to end against a test server, with xUnit checks against the data
 * that server's store holds. Every test starts its own TestApp, logs in through Home, then opens
 * pages through the same menu and row commands the screens use. Loads run in the background, so
 * each step that reloads a page saves the current competition list first and then waits in Loaded
 * for a different list to arrive. Tests that change the store do it under its Gate lock. Tests
 * that change stored device preferences put the old value back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GarreRia.Helpers;
using GarreRia.Messages;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Sportsbook;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>Odds browsing: the home tabs, the odds pages, a match's markets, the toolbar choices, favourites and recent bets.</summary>
    public class OddsJobTests
    {
        /// <summary>
        /// Sport ids as the store's Sport.Id and the menu items' SportId carry them; the helpers
        /// compare them as ints.
        /// </summary>
        private const int Football = 1, Basketball = 2;

        /// <summary>Logs in and waits for the sport menu of Home, until its load has ended (the parlay tab and the counts come last).</summary>
        private static HomeViewModel Home(TestApp app)
        {
            // The app's files go to the documents folder of the fresh home; without it they would land in the working folder.
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents"));
            // LogIn returns the Home view model, but its menus fill in later, so nothing here can
            // be read yet.
            var home = app.LogIn();
            // Waiting on CanExecute as well as on both lists means the counts read by the tests
            // are already set when this returns.
            TestApp.WaitFor(() => home.TodayMenuViewModel.Items != null && home.EarlyMenuViewModel.Items != null && home.LoadSportMenuCommand.CanExecute(), "the sport menu");
            return home;
        }

        /// <summary>Taps a sport in a Home list (today or early), as the list's item click does, and waits for the page.</summary>
        private static T OpenSport<T>(TestApp app, HomeMenuViewModel menu, int sportId) where T : PageOddsViewModel
        {
            // First throws if the sport is not in this menu's items, for example when no match of
            // it is listed on that tab.
            menu.ItemSelectedCommand.Execute(menu.Items.First(i => (int)i.SportId == sportId));
            // Shown<T> stays null until navigation has produced a page of that type.
            TestApp.WaitFor(() => app.Shown<T>() != null, typeof(T).Name);
            // Passing null as the previous list means any non-null competition list counts as the
            // first load.
            return Loaded(app.Shown<T>(), null);
        }

        /// <summary>
        /// Waits until a page has (re)loaded: a list other than the one it showed before, no request running, and its load command
        /// ended (it can execute again; until then it would drop the next load).
        /// </summary>
        private static T Loaded<T>(T page, object before) where T : PageOddsViewModel
        {
            // before is typed object, so the != check compares references. A reload that handed
            // back the same list instance would never satisfy the wait, and an equal but new list
            // would.
            TestApp.WaitFor(() => page.CompetitionViewModels != null && page.CompetitionViewModels != before && !page.IsBusy && page.LoadOddsCommand.CanExecute(), "the odds of " + typeof(T).Name);
            return page;
        }

        private static List<GenericEventViewModel> Rows(PageOddsViewModel page)
        {
            // Rows come out competition by competition, in the order the page shows them, so tests
            // can compare ids in display order.
            return page.CompetitionViewModels.SelectMany(c => c.EventViewModels).ToList();
        }

        private static List<SportEvent> Events(TestApp app, int sportId, Func<SportEvent, bool> listed)
        {
            // Reads the server's own store, so each expectation comes from the same events the
            // server answers with.
            return app.Server.Store.Events.Where(e => e.Sport.Id == sportId && listed(e)).ToList();
        }

        /// <summary>The first page of a sport's parlay matches, by competition (the parlay page sends no sort order).</summary>
        private static List<string> ParlayPage(TestApp app, int sportId)
        {
            var store = app.Server.Store;
            // OrderBy is stable. Matches of the same competition and day therefore keep their
            // store order. With a page size of 4 and six parlay matches, only the first four by
            // competition position are expected.
            return Events(app, sportId, e => !e.Live && e.Parlay).OrderBy(e => store.Competitions.IndexOf(e.Competition)).ThenBy(e => e.Day)
                .Take((int)store.Sports["pageSize"]).Select(e => e.Id).ToList();
        }

        private static async Task Run(IMvxCommand command)
        {
            // The cast throws for any command that is not an MvxAsyncCommand. Awaiting
            // ExecuteAsync lets the asserts run after the load has ended, which Execute alone does
            // not.
            await ((MvxAsyncCommand)command).ExecuteAsync();
        }

        private static MenuToolItemModel MenuItem(BaseViewModelWithToolbar page, string name)
        {
            // Single throws when no toolbar item has the name, or when more than one has it.
            return page.MenuToolItems.Single(i => i.Name == name);
        }

        [Fact]
        public void HomeShowsTheSportMenuWithTheCountOfEachTab()
        {
            using (var app = TestApp.Start())
            {
                var home = Home(app);
                // All three tabs leave live matches out. Today is day 0, early is any later day,
                // and parlay only needs the Parlay flag, so a parlay match can also be counted
                // under today or early.
                Func<SportEvent, bool> today = e => !e.Live && e.Day == 0, early = e => !e.Live && e.Day >= 1, parlay = e => !e.Live && e.Parlay;
                var events = app.Server.Store.Events;
                Assert.Equal(events.Count(today), home.TodayCount);
                Assert.Equal(events.Count(early), home.EarlyCount);
                Assert.Equal(events.Count(parlay), home.ParlayCount);
                Assert.Equal(events.Count(e => e.Live), home.InPlayCount);
                // Checks that the today menu lists exactly these two sport names, in this order.
                Assert.Equal(new[] { "足球", "篮球" }, home.TodayMenuViewModel.Items.Select(i => i.SportName));
                // The early menu's per-sport count is checked for basketball only, against the
                // store's early basketball matches.
                Assert.Equal(Events(app, Basketball, early).Count, home.EarlyMenuViewModel.Items.Single(i => (int)i.SportId == Basketball).AmSportCount);
                // The Home menu and the data service expose the same first today item, so both
                // read one loaded menu.
                Assert.Equal(home.TodayMenuViewModel.Items[0].SportName, app.Resolve<IDataService>().TodayMenuItems[0].SportName);
            }
        }

        [Fact]
        public void ASportWithNoMatchesOpensNoPage()
        {
            using (var app = TestApp.Start())
            {
                // The change is made before Home logs in, so the menu's counts are loaded after
                // the removal.
                lock (app.Server.Store.Gate)
                    app.Server.Store.Events.RemoveAll(e => e.Sport.Id == Basketball && !e.Live && e.Day == 0);
                var home = Home(app);
                var basketball = home.TodayMenuViewModel.Items.Single(i => (int)i.SportId == Basketball);
                // With every non-live basketball match of today removed, the menu still lists
                // basketball but with a count of 0.
                Assert.Equal(0, basketball.AmSportCount);
                // The tap runs with a count of 0. The test then asserts right away, with no wait,
                // that no today page is shown.
                home.TodayMenuViewModel.ItemSelectedCommand.Execute(basketball);
                Assert.Null(app.Shown<TodayOddsViewModel>());
            }
        }

        [Fact]
        public void TodaysOddsListTheSportsMatchesOfTodayByCompetition()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                var expected = Events(app, Football, e => !e.Live && e.Day == 0);
                Assert.Equal("足球·今日", today.Title);
                // Distinct keeps each name's first occurrence, so this checks the page's
                // competition order against the store's order of today's matches.
                Assert.Equal(expected.Select(e => e.Competition.Name).Distinct(), today.CompetitionViewModels.Select(c => c.CompetitionModel.Name));
                // Both sides are sorted here, so the test checks only that the page shows the same
                // set of matches, not their order.
                Assert.Equal(expected.Select(e => e.Id).OrderBy(x => x), Rows(today).Select(r => r.EventModel.Id).OrderBy(x => x));
                var row = (GenericFootBallEventViewModel)Rows(today).First(r => r.EventModel.Id == expected[0].Id);
                // The row's home handicap shows the line of the first selection of the match's
                // "ah" market.
                Assert.Equal(expected[0].Markets.First(m => m.Key == "ah").Selections[0].Line, row.HandicapOddsModel.HomeParameter);
                Assert.True(today.IsInNormalStatus);
            }
        }

        [Fact]
        public void AMatchOpensWithEveryMarketInItsTab()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                // Match 5003 is taken from the store and opened from the today football page, so
                // it opens outside parlay mode.
                var match = app.Server.Store.Events.First(e => e.Id == "5003");
                today.ItemSelectedCommand.Execute(Rows(today).First(r => r.EventModel.Id == match.Id));
                var more = app.Shown<MoreBetViewModel>();
                Assert.Equal(match.Home, more.HomeTeamName);
                Assert.False(app.Resolve<IDataService>().MoreBetIsInParlay);

                var shown = false;
                // The handler is attached before any price is tapped, so the dialog event cannot
                // be missed.
                more.ShowBettingOddsDialog += () => shown = true;
                // The screen starts a load of its own. Until that load ends, the Execute below
                // could be dropped, so the test waits for CanExecute first.
                TestApp.WaitFor(() => !more.IsBusy && more.LoadOddsCommand.CanExecute(), "a first load");
                more.LoadOddsCommand.Execute();
                // The markets are split by the FirstHalf flag: full-time markets go to the all tab
                // and first-half markets go to the half tab. Both tabs must be filled.
                TestApp.WaitFor(() => more.AllMarketViewModel.ViewModels != null && more.HalfFirstViewModel.ViewModels != null && more.LoadOddsCommand.CanExecute(), "the markets");
                var all = more.AllMarketViewModel.ViewModels;
                Assert.Equal(match.AllMarkets.Count(m => !m.FirstHalf), all.Count);
                Assert.Equal(match.AllMarkets.Count(m => m.FirstHalf), more.HalfFirstViewModel.ViewModels.Count);
                // Each of these view model kinds must occur at least once among the full-time
                // markets. Other kinds may also be present.
                foreach (var kind in new[] { typeof(Odds1x2ViewModel), typeof(HandicapOddsViewModel), typeof(OverUnderOddsViewModel), typeof(OddEvenOddsViewModel), typeof(CorrectScoreOddsViewModel), typeof(TotalGoalOddsViewModel), typeof(HalfAndFullTimeOddsViewModel), typeof(ScoreTeamOddsViewModel), typeof(PropositionOddsViewModel) })
                    Assert.Contains(all, vm => vm.GetType() == kind);

                // A price of the 1x2 row (tag 0: home) opens the bet dialog on that selection.
                all.OfType<Odds1x2ViewModel>().Single().ClickOddsCommand.Execute(0);
                Assert.True(shown);
                // The bet's first parameter carries the id of the home selection of the "1x2"
                // market, the one whose price was tapped.
                Assert.Equal(match.Markets.First(m => m.Key == "1x2").Selections[0].Id, more.BettingViewModel.BettingModel.Parameters[0].OddsId);
            }
        }

        [Fact]
        public void EarlyOddsReloadForTheChosenDate()
        {
            using (var app = TestApp.Start())
            {
                var early = OpenSport<EarlyOddsViewModel>(app, Home(app).EarlyMenuViewModel, Football);
                // Take(4).Count() is the smaller of 4 and the number of early football matches.
                // With 7 such matches, the first page must hold 4 rows.
                Assert.Equal(Events(app, Football, e => !e.Live && e.Day >= 1).Take(4).Count(), Rows(early).Count);

                var dates = false;
                early.ShowSelectDateDialog += () => dates = true;
                // The date item's indicator raises ShowSelectDateDialog; the flag below records
                // that it did.
                MenuItem(early, "选择日期").ExecuteIndicator.Execute();
                Assert.True(dates);
                // The last date offered is the latest one, and it is the date chosen below.
                var day = early.SelectEarlyDateViewModel.Items.Last();
                // Chosen from the second page, the date's matches still show from their first page.
                var before = early.CompetitionViewModels;
                // Moving to the second page first shows that choosing a date starts again from the
                // date's first page.
                early.LoadNextPage();
                Loaded(early, before);
                before = early.CompetitionViewModels;
                early.SelectEarlyDateViewModel.ItemSelectedCommand.Execute(day);
                Loaded(early, before);
                // Here the order matters: the rows must list that day's matches in the store's
                // order.
                Assert.Equal(Events(app, Football, e => !e.Live && e.Day == day.Id).Select(e => e.Id), Rows(early).Select(r => r.EventModel.Id));
            }
        }

        [Fact]
        public void EarlyOddsPageForwardAndBack()
        {
            using (var app = TestApp.Start())
            {
                var early = OpenSport<EarlyOddsViewModel>(app, Home(app).EarlyMenuViewModel, Football);
                var all = Events(app, Football, e => !e.Live && e.Day >= 1);
                var size = (int)app.Server.Store.Sports["pageSize"];
                // The store must hold more early matches than one page, or the paging checks below
                // would prove nothing.
                Assert.True(all.Count > size);
                Assert.True(early.HasNextPage);
                Assert.False(early.HasPreviousPage);
                var first = Rows(early).Select(r => r.EventModel.Id).ToList();

                var before = early.CompetitionViewModels;
                early.LoadNextPage();
                Loaded(early, before);
                // The second page holds the remainder and has no next page, so the early matches
                // fill two pages at most. For example, 6 matches with a page size of 4 leave 2
                // rows.
                Assert.Equal(all.Count - size, Rows(early).Count);
                Assert.False(early.HasNextPage);
                // The two pages must share no match.
                Assert.Empty(first.Intersect(Rows(early).Select(r => r.EventModel.Id)));
                Assert.True(early.HasPreviousPage);

                before = early.CompetitionViewModels;
                early.LoadPreviousPage();
                Loaded(early, before);
                // Going back gives the first page again, with the same ids in the same order.
                Assert.Equal(first, Rows(early).Select(r => r.EventModel.Id));

                // A league chosen from the second page shows its matches from their first page.
                before = early.CompetitionViewModels;
                early.LoadNextPage();
                Loaded(early, before);
                // Takes the league with the fewest early matches. GroupBy keeps first-occurrence
                // order and OrderBy is stable, so a tie goes to the league that comes first in the
                // store.
                var league = all.GroupBy(e => e.Competition.Id).OrderBy(g => g.Count()).First();
                before = early.CompetitionViewModels;
                // The filter takes a list of competition ids; a one-element list limits the page
                // to that league.
                early.HandleSelectCompletition(new List<int> { (int)league.Key });
                Loaded(early, before);
                // The filtered page lists the league's matches in store order, starting from its
                // first page although the filter was chosen on page two.
                Assert.Equal(league.Select(e => e.Id), Rows(early).Select(r => r.EventModel.Id));
            }
        }

        [Fact]
        public void InplayTabLoadsOnceTheMenuArrivesAndAPriceOpensTheBetDialog()
        {
            using (var app = TestApp.Start())
            {
                // The in-play tab is a part of Home and loads without being opened, so Loaded is
                // called on it directly.
                var inplay = Loaded(Home(app).InplayOddsViewModel, null);
                // Every live match of every sport is listed; the order is not checked.
                Assert.Equal(app.Server.Store.Events.Where(e => e.Live).Select(e => e.Id).OrderBy(x => x), Rows(inplay).Select(r => r.EventModel.Id).OrderBy(x => x));
                // Match 5001 is a live football match whose store data gives the score "1-0".
                var row = (InplayFootBallEventViewModel)Rows(inplay).First(r => r.EventModel.Id == "5001");
                Assert.Equal("1-0", row.Score);

                var shown = false;
                inplay.ShowBettingOddsDialog += () => shown = true;
                // The command's parameter is the button as an int tag; Home1x2 selects the home
                // price of the row's 1x2 market.
                row.ClickOddsCommand.Execute((int)AllMarketOddsButton.Home1x2);
                Assert.True(shown);
                // The bet carries the row's own Home1x2OddsId, so the row and the dialog refer to
                // the same selection.
                Assert.Equal(row.Home1x2OddsId, inplay.BettingViewModel.BettingModel.Parameters[0].OddsId);

                // Opening the match from an in-play row puts its market screen in in-play mode.
                row.ClickMoreBetOddsCommand.Execute();
                var more = app.Shown<MoreBetViewModel>();
                Assert.True(more.IsInPlay);
            }
        }

        [Fact]
        public void ParlayTabLoadsTheFirstSportAndOpensAMatchInParlayMode()
        {
            using (var app = TestApp.Start())
            {
                var parlay = Loaded(Home(app).ParlayOddsViewModel, null);
                // Before any choice is made, the first sport of the parlay menu is the selected
                // one.
                Assert.True(parlay.MenuItems[0].IsSelected);
                // The parlay page has to match ParlayPage exactly: competition order, then day,
                // cut to one page.
                Assert.Equal(ParlayPage(app, Football), Rows(parlay).Select(r => r.EventModel.Id));

                // A league filter chosen for football is dropped when the sport changes.
                var before = parlay.CompetitionViewModels;
                // Filters football down to its first shown competition before the sport is
                // switched.
                parlay.HandleSelectCompletition(new List<int> { (int)parlay.CompetitionViewModels[0].CompetitionModel.Id });
                Loaded(parlay, before);
                before = parlay.CompetitionViewModels;
                // The basketball result is compared with the unfiltered ParlayPage below. A
                // football league filter that stayed in place would give a different list.
                parlay.SportMenuItemSelectedCommand.Execute(parlay.MenuItems.Single(i => (int)i.SportId == Basketball));
                Loaded(parlay, before);
                Assert.False(parlay.MenuItems[0].IsSelected);
                Assert.Equal(ParlayPage(app, Basketball), Rows(parlay).Select(r => r.EventModel.Id));

                // A basketball row opens OtherMoreOddsViewModel rather than MoreBetViewModel, and
                // opening it from this tab sets parlay mode both on the screen and in the data
                // service.
                parlay.ItemSelectedCommand.Execute(Rows(parlay)[0]);
                var other = app.Shown<OtherMoreOddsViewModel>();
                Assert.True(other.IsInParlay);
                Assert.True(app.Resolve<IDataService>().MoreBetIsInParlay);
            }
        }

        [Fact]
        public async Task AnotherSportsMatchLoadsItsMarketsJumpsToOneAndOpensTheBetDialog()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Basketball);
                // Match 6002 is a today basketball match, so it opens on OtherMoreOddsViewModel.
                var match = app.Server.Store.Events.First(e => e.Id == "6002");
                today.ItemSelectedCommand.Execute(Rows(today).First(r => r.EventModel.Id == match.Id));
                var other = app.Shown<OtherMoreOddsViewModel>();
                int? jumpedTo = null;
                var shown = false;
                // MoveToSelectedCellAction receives the index that the list should scroll to; the
                // test records it instead of scrolling.
                other.MoveToSelectedCellAction = i => jumpedTo = i;
                other.ShowBettingOddsDialog += () => shown = true;

                // The awaited run is followed by a wait, because the markets and CanExecute may
                // still change after ExecuteAsync returns.
                await Run(other.LoadOddsCommand);
                TestApp.WaitFor(() => other.ViewModels != null && other.LoadOddsCommand.CanExecute(), "the markets");
                // One view model per market, in the store's market order, each titled with its
                // market's name.
                Assert.Equal(match.AllMarkets.Select(m => m.Name), other.ViewModels.Select(v => v.Title));

                var overUnder = other.ViewModels.OfType<OverUnderOddsViewModel>().Single();
                other.OddsItemSelectedCommand.Execute(overUnder);
                // Selecting a market jumps to that market's own index in the list.
                Assert.Equal(other.ViewModels.IndexOf(overUnder), jumpedTo);
                Assert.True(overUnder.IsSelected);
                // Only one market can be selected at a time, so the previous selection is cleared.
                Assert.Single(other.ViewModels, v => v.IsSelected);

                // Tag 1 on the money-line row picks its second selection, which the assert below
                // checks against the "ml" market.
                other.ViewModels.OfType<MoneyLineOddsViewModel>().Single().ClickOddsCommand.Execute(1);
                Assert.True(shown);
                Assert.Equal(match.Markets.First(m => m.Key == "ml").Selections[1].Id, other.BettingViewModel.BettingModel.Parameters[0].OddsId);
            }
        }

        [Fact]
        public async Task ALiveMatchShowsItsAnimationPage()
        {
            using (var app = TestApp.Start())
            {
                var inplay = Loaded(Home(app).InplayOddsViewModel, null);
                Rows(inplay).First(r => r.EventModel.Id == "5001").ClickMoreBetOddsCommand.Execute();
                var more = app.Shown<MoreBetViewModel>();
                // Live match 5001 opens with live video on, and its URL carries the match id
                // below.
                Assert.True(more.IsLiveVideo);
                // Only the end of the URL is checked; HostSetting.Apply is used below to turn it
                // into the address that is fetched.
                Assert.EndsWith("/sportradder.aspx?matchId=90001", more.LiveMatchUrl);
                using (var http = new HttpClient())
                    Assert.Contains("比赛 90001", await http.GetStringAsync(HostSetting.Apply(more.LiveMatchUrl)));
            }
        }

        [Fact]
        public async Task TheLeagueFilterLimitsTheListAndNoneOrAllTickedMeansNoFilter()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                // The league count of the unfiltered page, compared below with the dialog's
                // entries and with the page after the filter is cleared.
                var all = today.CompetitionViewModels.Count;
                MenuItem(today, "选择联赛").ExecuteIndicator.Execute();
                var leagues = today.SelectCompletitionViewModel;
                // The dialog's data is loaded with an awaited run, so its sections are filled
                // before they are read.
                await Run(leagues.LoadDataCommand);
                Assert.Equal("足球•菜单", leagues.SportMenuTitle);
                var items = leagues.SectionItems.SelectMany(s => s.Items).ToList();
                // The dialog offers one entry per competition shown on the unfiltered page.
                Assert.Equal(all, items.Count);
                var chosen = items.First(i => i.Name == "英格兰超级联赛");
                // Tapping an entry marks it selected; the filter is not applied until the dialog
                // is left.
                leagues.ItemSelectedCommand.Execute(chosen);
                Assert.True(chosen.IsSelected);

                var before = today.CompetitionViewModels;
                // Leaving the dialog applies the choice and reloads the page, which the wait below
                // catches.
                leagues.ExitCommand.Execute();
                Loaded(today, before);
                Assert.Equal(new[] { chosen.Name }, today.CompetitionViewModels.Select(c => c.CompetitionModel.Name));

                // Opened again, the dialog shows the filter; ticking every league clears it.
                MenuItem(today, "选择联赛").ExecuteIndicator.Execute();
                leagues = today.SelectCompletitionViewModel;
                await Run(leagues.LoadDataCommand);
                // Reopened, the dialog must mark only the league chosen before.
                Assert.Equal(new[] { chosen.Id }, leagues.SectionItems.SelectMany(s => s.Items).Where(i => i.IsSelected).Select(i => i.Id));
                // With every league ticked, leaving the dialog removes the filter, and the full
                // competition count comes back.
                leagues.SelectAllCommand.Execute();
                before = today.CompetitionViewModels;
                leagues.ExitCommand.Execute();
                Loaded(today, before);
                Assert.Equal(all, today.CompetitionViewModels.Count);
            }
        }

        [Fact]
        public void TheOddsFormatIsSavedOnTheServerAndThePricesReload()
        {
            using (var app = TestApp.Start())
            {
                var device = app.Resolve<IDeviceService>();
                // The stored format is read first so the finally block can put it back for the
                // tests that follow.
                var saved = device.GetDefaultsInteger(SportPreference.LastOddsType);
                try
                {
                    // Hong Kong format is stored before the page opens, so the first load already
                    // uses it.
                    device.SetDefaultsInteger(SportPreference.LastOddsType, (int)OddsType.OddsHK);
                    var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                    var match = app.Server.Store.Events.First(e => e.Id == "5003");
                    var price = match.Markets.First(m => m.Key == "ah").Selections[0].Price;
                    Func<string> shown = () => ((GenericFootBallEventViewModel)Rows(today).First(r => r.EventModel.Id == match.Id)).HomeHandicapOdds;
                    // In Hong Kong format the page shows the decimal price minus one. A decimal
                    // price of 1.95 shows as "0.95".
                    Assert.Equal((price - 1).ToString("F2"), shown());
                    Assert.Equal("香港盘", MenuItem(today, "选择盘口").Description);

                    var picker = today.SelectOddsTypeViewModel;
                    Assert.True(picker.IsHongKong);
                    var before = today.CompetitionViewModels;
                    // Choosing the decimal format reloads the page, so the test waits for a new
                    // list before reading prices.
                    picker.SelectEuroCommand.Execute();
                    Loaded(today, before);
                    Assert.Equal(price.ToString("F2"), shown());
                    Assert.Equal("欧洲盘", MenuItem(today, "选择盘口").Description);
                    Assert.Equal((int)OddsType.OddsEuro, device.GetDefaultsInteger(SportPreference.LastOddsType));
                    // The choice is kept in two places: in the device preferences and on the
                    // member's record held by the server.
                    Assert.Equal((int)OddsType.OddsEuro, app.Server.Store.Members["demo01"].OddsType);
                    Assert.True(today.SelectOddsTypeViewModel.IsEuro);
                }
                finally
                {
                    device.SetDefaultsInteger(SportPreference.LastOddsType, saved);
                }
            }
        }

        [Fact]
        public void TheSortOrderIsSavedAndTheListReordersByKickOff()
        {
            using (var app = TestApp.Start())
            {
                var device = app.Resolve<IDeviceService>();
                var saved = device.GetDefaultsInteger(SportPreference.LastOddsSortType);
                try
                {
                    // A fresh install has no stored choice: the list comes by kick-off, as its label says.
                    device.SetDefaultsInteger(SportPreference.LastOddsSortType, 0);
                    var early = OpenSport<EarlyOddsViewModel>(app, Home(app).EarlyMenuViewModel, Football);
                    var size = (int)app.Server.Store.Sports["pageSize"];
                    var expected = Events(app, Football, e => !e.Live && e.Day >= 1);
                    // Competition order follows each competition's position in the store's list,
                    // then the day, cut to one page.
                    var byCompetition = expected.OrderBy(e => app.Server.Store.Competitions.IndexOf(e.Competition)).ThenBy(e => e.Day).Take(size).Select(e => e.Id).ToList();
                    // Time order sorts by day, then by the time strings compared ordinally, cut to
                    // one page.
                    var byTime = expected.OrderBy(e => e.Day).ThenBy(e => e.Time, StringComparer.Ordinal).Take(size).Select(e => e.Id).ToList();
                    // The two orders must differ on the first page, or the reorder checks below
                    // would prove nothing.
                    Assert.NotEqual(byCompetition, byTime);
                    Assert.Equal(byTime, Rows(early).Select(r => r.EventModel.Id));
                    Assert.Equal("时间排序", MenuItem(early, "排序规则").Description);

                    var before = early.CompetitionViewModels;
                    // Each sort choice reloads the list, so every switch is followed by Loaded
                    // before the rows are read.
                    early.SelectOddsSortTypeViewModel.SelectByCompetitionCommand.Execute();
                    Loaded(early, before);
                    Assert.Equal(byCompetition, Rows(early).Select(r => r.EventModel.Id));
                    Assert.Equal("赛事排序", MenuItem(early, "排序规则").Description);

                    before = early.CompetitionViewModels;
                    early.SelectOddsSortTypeViewModel.SelectByTimeCommand.Execute();
                    Loaded(early, before);
                    Assert.Equal(byTime, Rows(early).Select(r => r.EventModel.Id));
                    Assert.Equal("时间排序", MenuItem(early, "排序规则").Description);
                    // After switching back to time order, the stored preference holds the
                    // event-time value, no longer 0.
                    Assert.Equal((int)OddsSortType.OddsByEventTime, device.GetDefaultsInteger(SportPreference.LastOddsSortType));
                }
                finally
                {
                    device.SetDefaultsInteger(SportPreference.LastOddsSortType, saved);
                }
            }
        }

        [Fact]
        public void AFollowedMatchIsSavedAndListedUnderFollowedMatches()
        {
            using (var app = TestApp.Start())
            {
                var home = Home(app);
                var today = OpenSport<TodayOddsViewModel>(app, home.TodayMenuViewModel, Football);
                var row = Rows(today).First();
                // The test follows the first row, which must not be followed yet.
                Assert.False(row.IsCollect);
                row.ClickItemCollectCommand.Execute();
                var id = row.EventModel.Id;
                var data = app.Resolve<IDataService>();
                // The follow is saved in the background, so the test waits for the data service to
                // report it.
                TestApp.WaitFor(() => data.IsExistInCollection(id), "the match followed");
                // ReadTextAsync is blocked on with Result inside the wait, until the saved user
                // file contains the match id.
                TestApp.WaitFor(() => app.Resolve<IFileService>().ReadTextAsync("UserInformation").Result.Contains(id), "the favourites saved");

                home.GoCollectionOddsCommand.Execute();
                // The followed-matches page is reached from Home and loads the matches followed so
                // far.
                var followed = Loaded(app.Shown<CollectionOddsViewModel>(), null);
                Assert.Equal("我的关注", followed.Title);
                var listed = Assert.Single(Rows(followed));
                Assert.Equal(id, listed.EventModel.Id);
                Assert.True(listed.IsCollect);

                var before = followed.CompetitionViewModels;
                // Unfollowing from this page reloads it, so the last row disappears and the page
                // shows its empty status.
                listed.ClickItemCollectCommand.Execute();
                Loaded(followed, before);
                Assert.Empty(followed.CompetitionViewModels);
                Assert.True(followed.IsInEmptyStatus);
                Assert.False(data.IsExistInCollection(id));
            }
        }

        [Fact]
        public void TheToolbarMenuListsItsChoicesAndThePushSwitches()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                // The toolbar holds these five entries in this order.
                Assert.Equal(new[] { "选择联赛", "选择盘口", "排序规则", "结算推送", "比分推送" }, today.MenuToolItems.Select(i => i.Name));
                var opened = new List<string>();
                today.ShowSelectCompletitionDialog += () => opened.Add("leagues");
                today.ShowSelectOddsTypeDialog += () => opened.Add("format");
                today.ShowSelectOddsSortTypeDialog += () => opened.Add("sort");
                // Each entry goes through the same command a tap uses.
                foreach (var item in today.MenuToolItems)
                    today.MenuItemSelectedCommand.Execute(item);
                // The push switches open nothing (they have no action in the code).
                Assert.Equal(new[] { "leagues", "format", "sort" }, opened);
            }
        }

        [Fact]
        public async Task RecentBetsListTheSettledBets()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                var store = app.Server.Store;
                var selection = store.Events.First(e => e.Id == "5003").Markets.First(m => m.Key == "1x2").Selections[0];
                // A bet on the home selection of match 5003 is added straight to the member's
                // wagers, outside any request to the server.
                var wager = new Wager { No = store.NewOrderNo(), Kind = "单注", Size = 1, Combinations = 1, Stake = 100, Placed = Store.Now8, Status = 1 };
                wager.Legs.Add(new WagerLeg { Selection = selection, Price = selection.Price, Quote = selection.Price, Score = "", Kickoff = Store.Kickoff(selection.Market.Event) });
                // The store is changed under its Gate, as in the other tests that edit it.
                lock (store.Gate)
                    store.Members["demo01"].Wagers.Add(wager);

                var shown = false;
                today.ShowLastBetOrdersDialog += () => shown = true;
                // The command raises ShowLastBetOrdersDialog, and the view model for the dialog is
                // read from the page just after.
                today.ShowLastBetOrdersCommand.Execute();
                Assert.True(shown);
                var bets = today.LastBetOrdersViewModel;
                // The first listing shows the bet unsettled (so the site settles it); the recent bets list the settled ones.
                await Run(bets.LoadLastBetsCommand);
                Assert.True(bets.IsInEmptyStatus);
                await Run(bets.LoadLastBetsCommand);
                // The second listing holds just this bet, under its order number.
                var bet = Assert.Single(bets.BetOrderItems);
                Assert.Equal(wager.No.ToString(), bet.OrderNo);
                Assert.True(bets.IsInNormalStatus);
            }
        }

        [Fact]
        public async Task ALostSportSessionShowsItsMessageAndTheRefreshLoadsAgain()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                var store = app.Server.Store;
                Dictionary<string, Member> sessions;
                lock (store.Gate)
                {
                    // Copying the sessions before clearing them lets the test log the member back
                    // in without going through the login again.
                    sessions = new Dictionary<string, Member>(store.Sessions);
                    store.Sessions.Clear();
                }
                // A load made with no session on the server ends in the maintain status, not in
                // loading.
                await Run(today.LoadOddsCommand);
                Assert.True(today.IsInMaintainStatus);
                Assert.False(today.IsInLoadingStatus);
                Assert.Equal("您的登录异常，请重新登录试试～", today.MaintainStatusText);
                // The failed load must leave the page not busy, or the reload below could not
                // start.
                Assert.False(today.IsBusy);

                lock (store.Gate)
                    foreach (var session in sessions)
                        store.Sessions[session.Key] = session.Value;
                var before = today.CompetitionViewModels;
                today.LoadOddsCommand.Execute();
                Loaded(today, before);
                Assert.True(today.IsInNormalStatus);
            }
        }

        [Fact]
        public async Task AnUnreachableSiteShowsTheErrorStateAndTheNetworkMessage()
        {
            using (var app = TestApp.Start())
            {
                var today = OpenSport<TodayOddsViewModel>(app, Home(app).TodayMenuViewModel, Football);
                // Disposing the server leaves the site unreachable for the load that follows.
                app.Server.Dispose();
                await Run(today.LoadOddsCommand);
                Assert.True(today.IsInErrorStatus);
                Assert.Equal("网络状况不佳，点击背景重试～", today.ErrorStatusText);
                // The network message is written to the app's output and can arrive after the load
                // has returned, so it is waited for.
                TestApp.WaitFor(() => app.Output.Contains("网络通道不畅，换个网络试试。"), "the network message");
                Assert.False(today.IsBusy);
            }
        }

        [Fact]
        public void BackInFrontAMatchScreenLoadsItsOddsAgain()
        {
            using (var app = TestApp.Start())
            {
                var inplay = Loaded(Home(app).InplayOddsViewModel, null);
                // Match 5002 is opened from an in-play row, so its market screen is in in-play
                // mode.
                Rows(inplay).First(r => r.EventModel.Id == "5002").ClickMoreBetOddsCommand.Execute();
                var more = app.Shown<MoreBetViewModel>();
                more.LoadOddsCommand.Execute();
                TestApp.WaitFor(() => more.AllMarketViewModel.ViewModels != null && !more.IsBusy && more.LoadOddsCommand.CanExecute(), "the markets");
                // The current market list is saved so the wait below can tell when a reload has
                // replaced it.
                var before = more.AllMarketViewModel.ViewModels;
                // What MoreBetActivity does on OnPause, then on OnRestart.
                more.UpdateOddsTimer.Stop();
                // Publishing the foreground message is what reloads the markets; the stopped timer
                // ensures the reload does not come from the timer.
                app.Resolve<IMvxMessenger>().Publish(new LocationMessage(this) { MessageType = MessageEnum.WILL_ENTER_FOREGROUND });
                // The wait ends once a new market list has replaced the saved one and the reload
                // has ended.
                TestApp.WaitFor(() => more.AllMarketViewModel.ViewModels != before && !more.IsBusy && more.LoadOddsCommand.CanExecute(), "the markets again");
                Assert.True(more.IsInNormalStatus);
            }
        }
    }
}
