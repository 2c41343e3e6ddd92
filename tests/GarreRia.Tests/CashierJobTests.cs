/*
 * Exercises the cashier screens against the server behind app.Server: balances, each deposit
 * method, copying deposit details, withdrawal, transfer and transaction records. Each test reaches
 * its screen from the personal screen through a command. It then repeats the loads the Android
 * activity or fragment would run on start, and acts through the view model's commands. Several
 * tests edit Store.Seed before opening a screen to put a wallet, the deposit page or withdrawal
 * into a closed or maintenance state. Results the app only shows as toasts, HUD messages or
 * browser launches are read back from app.Output, so OpenedUrl parses that log. The member's
 * records and wallets in the store confirm what reached the server.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GarreRia.Droid.Activities;
using GarreRia.Droid.Fragments;
using GarreRia.Droid.Services;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using Newtonsoft.Json.Linq;
using Sportsbook;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>
    /// The cashier jobs: balances, deposit by every method, copying deposit details,
    /// withdrawal, transfer and transaction records.
    /// </summary>
    public class CashierJobTests
    {
        /// <summary>
        /// Log prefix written when the app starts a VIEW intent; the trailing space belongs to it,
        /// so what follows is the address alone.
        /// </summary>
        private const string GatewayOpened = "[Android] StartActivity: android.intent.action.VIEW ";

        #region Steps

        /// <summary>
        /// demo01 is the default member; other credentials let a test use an account with nothing
        /// bound.
        /// </summary>
        private static PersonalViewModel OpenPersonal(TestApp app, string userName = "demo01", string password = "demo12345")
        {
            var home = app.LogIn(userName, password);
            home.GoPersonalCommand.Execute();
            // The personal screen appears asynchronously after the command.
            TestApp.WaitFor(() => app.Shown<PersonalViewModel>() != null, "the personal screen");
            return app.Shown<PersonalViewModel>();
        }

        private static async Task<DepositViewModel> OpenDeposit(TestApp app)
        {
            var personal = OpenPersonal(app);
            // Awaiting the command is enough here; the deposit screen is then shown.
            await ((MvxAsyncCommand)personal.DepositCommand).ExecuteAsync();
            return app.Shown<DepositViewModel>();
        }

        /// <summary>The tab of a deposit method, loaded as its fragment does on its first start.</summary>
        private static async Task<T> OpenTab<T>(TestApp app, DepositEnum type) where T : BasePayViewModel
        {
            var deposit = await OpenDeposit(app);
            // The cast to T throws if the listed method of that type is bound to another view
            // model; First throws if no method of that type is listed.
            var tab = (T)deposit.PayItemList.First(p => p.PayData.Type == type);
            // Loading on first start is what fills bank lists and limits, so commits must come
            // after it.
            await ((MvxAsyncCommand)tab.LoadDataCommand).ExecuteAsync();
            return tab;
        }

        private static async Task Run(IMvxCommand command)
        {
            // Commit commands are not all async; awaiting the async ones keeps their output in
            // app.Output before the assertions run.
            if (command is MvxAsyncCommand asyncCommand)
                await asyncCommand.ExecuteAsync();
            else
                command.Execute();
        }

        /// <summary>The last address the app opened in the browser.</summary>
        private static string OpenedUrl(TestApp app)
        {
            // Splitting on '\n' and trimming '\r' handles either line ending; LastOrDefault picks
            // the latest launch, or null when none happened.
            var line = app.Output.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith(GatewayOpened));
            // Null propagates, so tests can assert that no gateway was opened at all.
            return line?.Substring(GatewayOpened.Length);
        }

        private static Member Demo01(TestApp app) => app.Server.Store.Members["demo01"];

        private static async Task<WithdrawalViewModel> OpenWithdrawal(TestApp app, string userName = "demo01", string password = "demo12345")
        {
            var personal = OpenPersonal(app, userName, password);
            // Command name used as it stands.
            await ((MvxAsyncCommand)personal.WithDrawelCommand).ExecuteAsync();
            var withdrawal = app.Shown<WithdrawalViewModel>();
            // What WithdrawalActivity.OnStart does.
            withdrawal.RefreshBalanceCommand.Execute();
            await ((MvxAsyncCommand)withdrawal.LoadDataCommand).ExecuteAsync();
            // Without this wait, the reload a commit starts could be dropped while the first loads
            // are still running.
            TestApp.WaitFor(() => BalancesLoaded(withdrawal), "the balances");
            return withdrawal;
        }

        private static async Task<TransferViewModel> OpenTransfer(TestApp app)
        {
            var personal = OpenPersonal(app);
            await ((MvxAsyncCommand)personal.TransferCommand).ExecuteAsync();
            var transfer = app.Shown<TransferViewModel>();
            // What TransferActivity.OnStart does.
            transfer.RefreshBalanceCommand.Execute();
            // Same wait as for withdrawal, for the same reason.
            TestApp.WaitFor(() => BalancesLoaded(transfer), "the balances");
            return transfer;
        }

        /// <summary>
        /// Whether the three balance loads that RefreshBalanceCommand starts have ended: each command can execute again (until then
        /// it would drop the reload that a commit starts).
        /// </summary>
        private static bool BalancesLoaded(BalanceViewModel page)
        {
            return page.LoadMainBalanceCommand.CanExecute() && page.LoadHoldBalanceCommand.CanExecute() && page.LoadSportBalanceCommand.CanExecute();
        }

        private static async Task<TransRecordSearchViewModel> OpenRecordSearch(TestApp app)
        {
            var personal = OpenPersonal(app);
            await ((MvxAsyncCommand)personal.TransRecordSearchCommand).ExecuteAsync();
            return app.Shown<TransRecordSearchViewModel>();
        }

        /// <summary>Picks the type and period as the two spinners do and searches.</summary>
        private static async Task<TransRecordViewModel> Search(TestApp app, TransRecordSearchViewModel search, string type, string period)
        {
            // Items are matched by their Value, the text the spinners list.
            search.SelectedTypeItem = search.TypeItems.First(t => t.Value == type);
            search.SelectedTimeItem = search.TimeItems.First(t => t.Value == period);
            await ((MvxAsyncCommand)search.SearchCommand).ExecuteAsync();
            var records = app.Shown<TransRecordViewModel>();
            // The search has ended once the page is not busy, has items or an error, and can
            // initialize again.
            TestApp.WaitFor(() => !records.IsBusy && (records.Items != null || records.IsInErrorStatus) && records.InitializeDataCommand.CanExecute(), "the records");
            return records;
        }

        #endregion

        #region wallet balances

        [Fact]
        public async Task PersonalScreenShowsTheWalletBalances()
        {
            using (var app = TestApp.Start())
            {
                var personal = OpenPersonal(app);
                // The personal screen does not load its balances by itself here, so both loads run
                // explicitly.
                await ((MvxAsyncCommand)personal.LoadMainBalanceCommand).ExecuteAsync();
                await ((MvxAsyncCommand)personal.LoadSportBalanceCommand).ExecuteAsync();

                Assert.Equal("demo01", personal.UserName);
                // Seeded balances: 5000 in main and 1000 in sportsbook, shown without decimals on
                // this screen.
                Assert.Equal("5000", personal.MainBalance);
                Assert.Equal("1000", personal.SportBalance);
            }
        }

        // A wallet the site does not serve shows "维护中", and a transfer from or to it is refused.
        [Fact]
        public async Task UnavailableWallet_ShowsMaintenance_AndTransfersWithItAreRefused()
        {
            using (var app = TestApp.Start())
            {
                ((JArray)app.Server.Store.Seed["wallets"]).First(w => (string)w["code"] == "sportsbook").Remove();
                var transfer = await OpenTransfer(app);
                // The personal screen opened on the way to transfer is still shown, so its balance
                // can be loaded too.
                var personal = app.Shown<PersonalViewModel>();
                await ((MvxAsyncCommand)personal.LoadSportBalanceCommand).ExecuteAsync();

                Assert.Equal("维护中", personal.SportBalance);
                Assert.Equal("维护中", transfer.SportBalance);
                transfer.Amount = "10";
                // With the default wallets the refusal names the destination; choosing sportsbook
                // as source below makes it name the source.
                await Run(transfer.CommitCommand);
                Assert.Contains("转入产品钱包维护中,暂时无法使用!", app.Output);
                transfer.SelectedTransferOutItem = transfer.TransferOutItems.First(t => t.Id == "sportsbook");
                await Run(transfer.CommitCommand);
                Assert.Contains("转出产品钱包维护中,暂时无法使用!", app.Output);
                // Neither commit reached the server, so main keeps its 5000.
                Assert.Equal(5000m, Demo01(app).Wallets["main"]);
            }
        }

        #endregion

        #region deposit methods

        // Each method the site lists gets the tab of its kind, bound to its own pay view model.
        [Fact]
        public async Task DepositOpensOneTabPerListedMethod()
        {
            using (var app = TestApp.Start())
            {
                var deposit = await OpenDeposit(app);
                // The adapter is built directly, with null as its second argument, so that its
                // pages can be read without an activity.
                var adapter = new DepositActivity.ViewPagerAdapter(deposit, null);

                // The method names in the seed, in order, are what the tabs must list.
                var listed = app.Server.Store.Seed["deposit"]["methods"].Select(m => (string)m["ShowName"]).ToList();
                Assert.True(deposit.IsInNormalStatus);
                Assert.Equal(listed, deposit.PayItemList.Select(p => p.Title));
                // One fragment type per seeded method by position; two methods share
                // OtherPayFragment.
                var expected = new[]
                {
                    typeof(TopSpeedPayFragment), typeof(ThirdPayFragment), typeof(OtherPayFragment),
                    typeof(FixAmountPayFragment), typeof(OtherPayFragment), typeof(OtherPayWithCardFragment)
                };
                for (var i = 0; i < listed.Count; i++)
                {
                    var page = (MvxFragment)adapter.GetItem(i);
                    Assert.IsType(expected[i], page);
                    // Each fragment is bound to the very view model instance of its tab, not a
                    // copy.
                    Assert.Same(deposit.PayItemList[i], page.DataContext);
                    Assert.Equal(listed[i], adapter.GetPageTitleFormatted(i).ToString());
                }
            }
        }

        [Fact]
        public async Task DepositsClosed_ShowsMaintenanceWithNoTabs_AndAMethodInMaintenanceShowsItsOwn()
        {
            using (var app = TestApp.Start())
            {
                // Setting isenable to 1 closes deposits: maintenance status and no tabs at all.
                app.Server.Store.Seed["deposit"]["isenable"] = 1;
                var closed = await OpenDeposit(app);
                Assert.True(closed.IsInMaintainStatus);
                Assert.Empty(closed.PayItemList);

                app.Server.Store.Seed["deposit"]["isenable"] = 0;
                // Puts only the third method into maintenance; NotMaintain is a string in the
                // seed.
                app.Server.Store.Seed["deposit"]["methods"][2]["NotMaintain"] = "0";
                // The personal screen is still shown, so the deposit page is reopened from it with
                // the new seed.
                await ((MvxAsyncCommand)app.Shown<PersonalViewModel>().DepositCommand).ExecuteAsync();
                var tab = app.Shown<DepositViewModel>().PayItemList[2];
                // Maintenance of one method is found only when its tab loads its data.
                await ((MvxAsyncCommand)tab.LoadDataCommand).ExecuteAsync();
                Assert.True(tab.IsInMaintainStatus);
            }
        }

        #endregion

        #region fast bank transfer, copying its details

        [Fact]
        public async Task FastBankTransfer_RecordsAPendingDepositAndShowsWhereToPay()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<TopSpeedPayViewModel>(app, DepositEnum.BANK);
                // The first bank is chosen before any selection is made.
                Assert.Equal("中国工商银行", tab.BankName);
                tab.OpenBankCommand.Execute();
                // Selecting the second bank changes the account details shown after commit.
                tab.SelectBank.ItemSelectedCommand.Execute(tab.SelectBank.Items[1]);
                tab.SelectAmountCommand.Execute("500");
                await Run(tab.CommitCommand);

                var detail = app.Shown<TopSpeedPayDetailViewModel>();
                var record = Demo01(app).Records.Single();
                Assert.Equal("中国建设银行", detail.BankName);
                Assert.Equal("CCB", detail.BankCode);
                Assert.Equal("王五", detail.UserName);
                Assert.Equal("6217001001000000002", detail.BankAccount);
                Assert.Equal("500", detail.Amount);
                Assert.Equal("广州天河支行", detail.Address);
                Assert.Equal(record.Comment, detail.Remark);
                // The store recorded a deposit of type 1 for 500 at status 1, with deposit mode 2
                // for this method.
                Assert.Equal((1, 500m, 1, 2), (record.Type, record.Amount, record.Status, record.DepositMode));
            }
        }

        [Fact]
        public async Task FastBankTransfer_EmptyLowAndHighAmounts_AreRefusedWithTheirMessages()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<TopSpeedPayViewModel>(app, DepositEnum.BANK);
                // Empty, 99 and 50001; the messages name 100 and 50000 as the limits.
                foreach (var amount in new[] { "", "99", "50001" })
                {
                    tab.Amount = amount;
                    await Run(tab.CommitCommand);
                }

                Assert.Contains("请填写正确的金额!", app.Output);
                Assert.Contains("输入金额不能低于100!", app.Output);
                Assert.Contains("输入金额不能超过50000!", app.Output);
                Assert.Empty(Demo01(app).Records);
                // No refused amount opened the detail screen.
                Assert.Null(app.Shown<TopSpeedPayDetailViewModel>());
            }
        }

        [Fact]
        public async Task CopyDepositDetails_PutsEachOnTheClipboard()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<TopSpeedPayViewModel>(app, DepositEnum.BANK);
                tab.Amount = "800";
                await Run(tab.CommitCommand);
                var detail = app.Shown<TopSpeedPayDetailViewModel>();

                // Each entry is the command, the text expected on the clipboard and the HUD
                // message; no bank was chosen here, so the default bank's account holder and card
                // number are expected.
                var copies = new[]
                {
                    (detail.CopyUserNameCommand, "李四", "复制姓名成功!"),
                    (detail.CopyBankAccountCommand, "6212261001000000001", "复制卡号成功!"),
                    (detail.CopyAmountCommand, "800", "复制金额成功!"),
                    (detail.CopyRemarkCommand, Demo01(app).Records.Single().Comment, "复制附言成功!")
                };
                foreach (var (command, text, message) in copies)
                {
                    command.Execute();
                    // The clipboard holds only the last copy, so each check runs right after its
                    // command.
                    Assert.Equal(text, ClipboardService.AndroidClipboardManager.Text);
                    Assert.Contains("[Android] HUD success: " + message, app.Output);
                }
            }
        }

        #endregion

        #region gateway pay

        // The browser opens the gateway, whose stand-in records the deposit; nothing is ever paid.
        [Fact]
        public async Task ThirdPartyPay_OpensTheGateway_WhichRecordsAnUnpaidDeposit()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<OtherPayViewModel>(app, DepositEnum.THIRD);
                tab.Amount = "300";
                await Run(tab.CommitCommand);

                var url = OpenedUrl(app);
                // EndsWith because the host depends on where the server runs; param1 is empty for
                // this method.
                Assert.EndsWith("/pay/gateway.aspx?SiteCode=GW02&payType=0&MemberName=demo01&Amount=300&BankCode=ICBC&Client=6&param1=", url);
                // Fetches the opened address; the record is read only after this request.
                using (var http = new HttpClient())
                    Assert.Contains("等待支付", await http.GetStringAsync(url));
                var record = Demo01(app).Records.Single();
                Assert.Equal((1, 300m, 1), (record.Type, record.Amount, record.Status));
            }
        }

        [Fact]
        public async Task GatewayPay_EmptyLowAndHighAmounts_AreRefusedWithTheirMessages()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<OtherPayViewModel>(app, DepositEnum.THIRD);
                // Empty, 9 and 5001; the messages name 10 and 5000 as this method's limits.
                foreach (var amount in new[] { "", "9", "5001" })
                {
                    tab.Amount = amount;
                    await Run(tab.CommitCommand);
                }

                Assert.Contains("请填写正确的金额!", app.Output);
                Assert.Contains("输入金额不能低于10!", app.Output);
                Assert.Contains("输入金额不能超过5000!", app.Output);
                // No refused amount launched the browser.
                Assert.Null(OpenedUrl(app));
            }
        }

        [Fact]
        public async Task ThirdPayWithBank_SendsTheChosenBankToTheGateway()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<ThirdPayViewModel>(app, DepositEnum.THIRDBANK);
                tab.OpenBankCommand.Execute();
                // Chooses the bank whose code is CMB, which must then appear in the address as
                // BankCode.
                tab.SelectBank.ItemSelectedCommand.Execute(tab.SelectBank.Items.First(b => b.BankCode == "CMB"));
                tab.Amount = "60";
                await Run(tab.CommitCommand);

                Assert.Equal("招商银行", tab.BankName);
                // Contains rather than EndsWith, because this address continues after Client=6.
                Assert.Contains("?SiteCode=GW01&payType=0&MemberName=demo01&Amount=60&BankCode=CMB&Client=6&", OpenedUrl(app));
            }
        }

        // Fixed-amount pay only checks that the amount is a number; the gateway is told this is Android (6).
        [Fact]
        public async Task FixedAmountPay_OpensTheGatewayAsAndroid_WithNoLimitCheck()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<FixAmountPayViewModel>(app, DepositEnum.THIRDFIX);
                // A non-numeric amount is the only thing this method refuses.
                tab.Amount = "abc";
                await Run(tab.CommitCommand);
                Assert.Contains("请填写正确的金额!", app.Output);
                Assert.Null(OpenedUrl(app));

                // 5000 is accepted with no limit check, and the address ends at Client=6 with no
                // param1.
                tab.SelectAmountCommand.Execute("5000");
                await Run(tab.CommitCommand);
                Assert.EndsWith("?SiteCode=GW03&payType=0&MemberName=demo01&Amount=5000&BankCode=ICBC&Client=6", OpenedUrl(app));
            }
        }

        [Fact]
        public async Task CardNumberPay_RefusesAMissingOrMalformedCard_ThenSendsTheCard()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<OtherPayWithCardViewModel>(app, DepositEnum.BANKWITHNUMBER);
                tab.Amount = "100";
                await Run(tab.CommitCommand);
                // A card number too short to pass; with none at all before, the card error is
                // toasted twice.
                tab.BankCardNumber = "62220202";
                await Run(tab.CommitCommand);
                // Splitting on the message and subtracting one counts how often it appears.
                Assert.Equal(2, app.Output.Split("请填写正确的银行卡号!").Length - 1);
                Assert.Null(OpenedUrl(app));

                tab.BankCardNumber = "6222020200112233445";
                await Run(tab.CommitCommand);
                // The card number is sent as param1 to a different gateway page.
                Assert.EndsWith("/pay/quick.aspx?SiteCode=GW04&payType=0&MemberName=demo01&Amount=100&BankCode=ICBC&Client=6&param1=6222020200112233445", OpenedUrl(app));
            }
        }

        #endregion

        #region large-amount Alipay

        [Fact]
        public async Task LargeAlipay_RecordsTheDepositAndShowsTheQrScreen()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<OtherPayViewModel>(app, DepositEnum.BIGALIPAY);
                tab.Amount = "1234";
                await Run(tab.CommitCommand);

                var success = app.Shown<OtherPaySuccessViewModel>();
                var record = Demo01(app).Records.Single();
                // The success screen shows the amount with two decimals.
                Assert.Equal("1234.00", success.DepositAmount);
                Assert.Equal(record.Comment, success.PostScript);
                // The QR image is the base64 text seeded for it, passed through unchanged.
                Assert.Equal((string)app.Server.Store.Seed["alipay"]["base64img"], success.ImageBase64Data);
                // Same record type and status as the other deposits, with deposit mode 5.
                Assert.Equal((1, 1234m, 1, 5), (record.Type, record.Amount, record.Status, record.DepositMode));
                success.CopyPostScriptCommand.Execute();
                Assert.Equal(record.Comment, ClipboardService.AndroidClipboardManager.Text);
                Assert.Contains("复制大额支付宝附言成功!", app.Output);
            }
        }

        // Its own checks: a number, within the limits, and not a round hundred.
        [Fact]
        public async Task LargeAlipay_RefusesEmptyOutOfRangeAndRoundAmounts()
        {
            using (var app = TestApp.Start())
            {
                var tab = await OpenTab<OtherPayViewModel>(app, DepositEnum.BIGALIPAY);
                // Empty, 999, 100001 and 2000; 2000 is within the limits but ends in 00, which is
                // refused.
                foreach (var amount in new[] { "", "999", "100001", "2000" })
                {
                    tab.Amount = amount;
                    await Run(tab.CommitCommand);
                }

                Assert.Contains("请填写正确的金额!", app.Output);
                Assert.Contains("输入金额不能低于1000!", app.Output);
                Assert.Contains("输入金额不能超过100000!", app.Output);
                Assert.Contains("存款金额个位和十位不能同时为0!", app.Output);
                Assert.Empty(Demo01(app).Records);
                Assert.Null(app.Shown<OtherPaySuccessViewModel>());
            }
        }

        #endregion

        #region withdraw

        [Fact]
        public async Task Withdraw_HoldsTheAmountAndOpensTheWithdrawalRecords()
        {
            using (var app = TestApp.Start())
            {
                var withdrawal = await OpenWithdrawal(app);
                Assert.True(withdrawal.IsNormalState);
                // Bank name and card number are shown joined with no separator.
                Assert.Equal("中国工商银行6222020200112233445", withdrawal.BankName);
                withdrawal.Amount = "300";
                Assert.True(withdrawal.IsCommitEnable);
                await Run(withdrawal.CommitCommand);

                Assert.Contains("[Android] HUD success: 您的提款已经提交审核!", app.Output);
                // 5000 − 300 = 4700 stays in main while 300 moves to hold.
                Assert.Equal((4700m, 300m), (Demo01(app).Wallets["main"], Demo01(app).Wallets["hold"]));
                // The commit starts a reload of the balances, which BalancesLoaded made sure would
                // not be dropped.
                TestApp.WaitFor(() => withdrawal.MainBalance == "4700.00" && withdrawal.HoldBalance == "300.00", "the balances reloaded");
                // After the commit the withdrawal records open by themselves.
                TestApp.WaitFor(() => app.Shown<TransRecordViewModel>()?.Items != null, "the withdrawal records");
                var records = app.Shown<TransRecordViewModel>();
                Assert.Equal("提款记录", records.Title);
                Assert.Equal((300.0, "待处理"), (records.Items.Single().Amount, records.Items.Single().TransStatus));
            }
        }

        // Commit is enabled only within the site's limits; beyond the balance, or with the balance
        // unreadable, the withdrawal is refused before any request.
        [Fact]
        public async Task Withdraw_AmountChecks()
        {
            using (var app = TestApp.Start())
            {
                var wallets = (JArray)app.Server.Store.Seed["wallets"];
                // Keeps the removed main wallet so it can be added back later in the test.
                var main = wallets.First(w => (string)w["code"] == "main");
                main.Remove();
                var withdrawal = await OpenWithdrawal(app);

                // 99, 50001 and a non-number each keep the commit disabled.
                withdrawal.Amount = "99";
                Assert.False(withdrawal.IsCommitEnable);
                withdrawal.Amount = "50001";
                Assert.False(withdrawal.IsCommitEnable);
                withdrawal.Amount = "abc";
                Assert.False(withdrawal.IsCommitEnable);
                // Committing anyway with a non-number toasts the amount error.
                await Run(withdrawal.CommitCommand);
                Assert.Contains("请输入正确的金额!", app.Output);

                Assert.Equal("维护中", withdrawal.MainBalance);
                withdrawal.Amount = "100";
                // With the main balance unreadable, even 100 is refused as insufficient: the first
                // of the two counted messages.
                await Run(withdrawal.CommitCommand);
                wallets.Add(main);
                // Re-adding main and reloading makes the balance 5000 again; 6000 exceeds it,
                // giving the second message.
                await ((MvxAsyncCommand)withdrawal.LoadMainBalanceCommand).ExecuteAsync();
                withdrawal.Amount = "6000";
                await Run(withdrawal.CommitCommand);
                Assert.Equal(2, app.Output.Split("钱包余额不足!").Length - 1);
                // Neither attempt reached the server.
                Assert.Empty(Demo01(app).Records);
            }
        }

        [Fact]
        public async Task Withdraw_AsksForTheRealNameFirst_WhenTheMemberHasNothingBound()
        {
            using (var app = TestApp.Start())
            {
                // demo02 has nothing bound, so the real name is asked for before phone or bank
                // card.
                var withdrawal = await OpenWithdrawal(app, "demo02", "demo67890");

                Assert.True(withdrawal.IsNeedBindRealName);
                Assert.False(withdrawal.IsNeedBindPhone || withdrawal.IsNeedBindBankCard || withdrawal.IsNormalState);
                withdrawal.GoBindRealNameCommand.Execute();
                Assert.NotNull(app.Shown<EditUserInfoViewModel>());
            }
        }

        [Fact]
        public async Task Withdraw_ClosedBySite_ShowsNeitherFormNorPrompt()
        {
            using (var app = TestApp.Start())
            {
                // With withdrawal disabled, every one of the four state flags stays false.
                app.Server.Store.Seed["withdrawal"]["enabled"] = false;
                var withdrawal = await OpenWithdrawal(app);

                Assert.False(withdrawal.IsNormalState || withdrawal.IsNeedBindRealName || withdrawal.IsNeedBindPhone || withdrawal.IsNeedBindBankCard);
            }
        }

        #endregion

        #region transfer

        [Fact]
        public async Task Transfer_MovesMoneyBetweenWallets()
        {
            using (var app = TestApp.Start())
            {
                var transfer = await OpenTransfer(app);
                transfer.SelectedTransferOutItem = transfer.TransferOutItems.First(t => t.Id == "sportsbook");
                // Choosing sportsbook as source leaves main as the destination.
                Assert.Equal("main", transfer.SelectedTransferInItem.Id);
                transfer.Amount = "250.5";
                Assert.True(transfer.IsCommitEnable);
                await Run(transfer.CommitCommand);

                Assert.Contains("[Android] HUD success: 转账成功！", app.Output);
                // 5000 + 250.5 = 5250.5 in main and 1000 − 250.5 = 749.5 in sportsbook.
                Assert.Equal((5250.5m, 749.5m), (Demo01(app).Wallets["main"], Demo01(app).Wallets["sportsbook"]));
                // Reloaded balances are shown with two decimals.
                TestApp.WaitFor(() => transfer.MainBalance == "5250.50" && transfer.SportBalance == "749.50", "the balances reloaded");
                var record = Demo01(app).Records.Single();
                // Transfer records have type 3 and name both wallets.
                Assert.Equal((3, 250.5m, "体育钱包", "中心钱包"), (record.Type, record.Amount, record.Source, record.Dest));
            }
        }

        [Fact]
        public async Task Transfer_RefusesAMalformedAmountAndOneAboveTheSourceBalance()
        {
            using (var app = TestApp.Start())
            {
                var transfer = await OpenTransfer(app);
                transfer.Amount = "abc";
                Assert.False(transfer.IsCommitEnable);
                await Run(transfer.CommitCommand);
                // 5000.01 is one cent above main, the default source.
                transfer.Amount = "5000.01";
                await Run(transfer.CommitCommand);

                Assert.Contains("请填写正确的金额!", app.Output);
                Assert.Contains("转出钱包余额不足!", app.Output);
                Assert.Equal(5000m, Demo01(app).Wallets["main"]);
            }
        }

        #endregion

        #region transaction records

        [Fact]
        public async Task TransactionRecords_BySearch()
        {
            using (var app = TestApp.Start())
            {
                // A record of type 4 for 88 is found by the 红利 search and shown with status 成功.
                app.Server.Store.AddRecord(Demo01(app), 4, 88m, 5);
                var records = await Search(app, await OpenRecordSearch(app), "红利", "今天");

                Assert.Equal("红利记录", records.Title);
                Assert.True(records.IsInNormalStatus);
                Assert.Equal((88.0, "成功"), (records.Items.Single().Amount, records.Items.Single().TransStatus));
            }
        }

        [Fact]
        public async Task TransactionRecords_NoneShowsTheEmptyText()
        {
            using (var app = TestApp.Start())
            {
                var records = await Search(app, await OpenRecordSearch(app), "存款", "一个月");

                Assert.True(records.IsInEmptyStatus);
                Assert.Equal("阁下没有任何存款记录。", records.EmptyStatusText);
            }
        }

        // Twenty to a page, more on demand; the period counts today and the days before it.
        [Fact]
        public async Task TransactionRecords_PageByTwenty_WithinThePeriod()
        {
            using (var app = TestApp.Start())
            {
                // Twenty-one transfer records dated today, for 1 to 21.
                for (var i = 0; i < 21; i++)
                    app.Server.Store.AddRecord(Demo01(app), 3, 1m + i, 5);
                // One more record five days back, outside three days but inside seven.
                app.Server.Store.AddRecord(Demo01(app), 3, 99m, 5).Time = DateTime.Now.AddDays(-5);

                var search = await OpenRecordSearch(app);
                var threeDays = await Search(app, search, "转账", "三天");
                // The first page holds twenty, and more is offered.
                Assert.Equal(20, threeDays.Items.Count);
                Assert.True(threeDays.IsCanLoadingMore);
                await ((MvxAsyncCommand)threeDays.LoadMoreDataCommand).ExecuteAsync();
                // Loading more brings the twenty-first and nothing further.
                Assert.Equal(21, threeDays.Items.Count);
                Assert.False(threeDays.IsCanLoadingMore);
                Assert.DoesNotContain(threeDays.Items, r => r.Amount == 99.0);

                var week = await Search(app, search, "转账", "七天");
                await ((MvxAsyncCommand)week.LoadMoreDataCommand).ExecuteAsync();
                // Seven days takes in the older record: 21 + 1 = 22 after loading the second page.
                Assert.Equal(22, week.Items.Count);
            }
        }

        #endregion
    }
}
