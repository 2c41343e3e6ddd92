/*
 * Drives the member screens (messages, announcements, about, betting app and prize pool) end to
 * end through a running TestApp: each test logs in, moves between screens by executing view-model
 * commands, and checks both the view models and the store the in-process server keeps. The helpers
 * chain. OpenPersonal reaches the personal screen, OpenMessages goes on to the message list, and
 * OpenThread loads the outbox and opens its first row. Data is seeded into the store under its
 * Gate lock before a screen loads it. Platform effects such as screens shown, HUD toasts and
 * started activities are checked as lines in app.Output, and WaitFor polls whenever work goes on
 * after a command returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GarreRia.Droid.Fragments;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using Sportsbook;
using Xunit;

namespace GarreRia.Tests
{
    public class MessageJobTests
    {
        /// <summary>
        /// Execute on this command is not awaited, so the screen may not be shown yet when it
        /// returns; WaitFor polls until Shown finds the personal view model, and the label names
        /// what was awaited if it never appears.
        /// </summary>
        private static PersonalViewModel OpenPersonal(TestApp app)
        {
            var home = app.LogIn();
            home.GoPersonalCommand.Execute();
            TestApp.WaitFor(() => app.Shown<PersonalViewModel>() != null, "Personal");
            return app.Shown<PersonalViewModel>();
        }

        /// <summary>The personal menu's "站内信", as a person opens it.</summary>
        private static async Task<MessageViewModel> OpenMessages(TestApp app)
        {
            // Casting to MvxAsyncCommand makes ExecuteAsync awaitable; the message screen is then
            // read straight away, without polling as OpenPersonal does.
            await ((MvxAsyncCommand)OpenPersonal(app).GoMessageListCommand).ExecuteAsync();
            return app.Shown<MessageViewModel>();
        }

        /// <summary>
        /// Reads the member record in the server's store directly, so tests can seed it and check
        /// what the app's calls changed there; it is the account whose name the betting-app URL
        /// carries.
        /// </summary>
        private static Member Demo01(TestApp app) => app.Server.Store.Members["demo01"];

        /// <summary>A thread demo01 started, with a reply of the site, as the server keeps it.</summary>
        private static OutboxThread AddThread(TestApp app, bool canReply = true)
        {
            // The thread is built and added while Gate is held; NextNumber supplies its Id, and
            // the times (two hours back for the question, one for the site's reply) put the
            // original before the reply; canReply false gives a thread the server refuses replies
            // to.
            lock (app.Server.Store.Gate)
            {
                var thread = new OutboxThread { Id = app.Server.Store.NextNumber(), Subject = "[提款]到账", Message = "提款何时到账？", Time = DateTime.Now.AddHours(-2), CanReply = canReply };
                thread.Replies.Add(new Reply { IsMember = false, Message = "已处理，请查收。", Time = DateTime.Now.AddHours(-1) });
                Demo01(app).Outbox.Add(thread);
                return thread;
            }
        }

        /// <summary>
        /// Both Run overloads cast to the async command type so the test can await the whole
        /// execution; a command of another type would throw InvalidCastException here.
        /// </summary>
        private static Task Run(IMvxCommand command) => ((MvxAsyncCommand)command).ExecuteAsync();

        private static Task Run(IMvxCommand<MessageModel> command, MessageModel model) => ((MvxAsyncCommand<MessageModel>)command).ExecuteAsync(model);

        /// <summary>
        /// The outbox must be loaded before its Items can be passed to ViewItemCommand; Items[0] is
        /// the seeded thread because every caller adds exactly one.
        /// </summary>
        private static async Task<MessageOutboxDetailViewModel> OpenThread(TestApp app, MessageViewModel messages)
        {
            await Run(messages.MessageOutBox.InitializeDataCommand);
            await Run(messages.MessageOutBox.ViewItemCommand, messages.MessageOutBox.Items[0]);
            return app.Shown<MessageOutboxDetailViewModel>();
        }

        /// <summary>
        /// Counting the dialog callback checks that loading the activity info asked for the pool's
        /// card exactly once before the card's detail command runs; the detail is then awaited
        /// until its Description has loaded, since the screen appears before its data.
        /// </summary>
        private static async Task<FIFAActivityDetailViewModel> OpenPool(TestApp app)
        {
            var home = app.LogIn();
            var shown = 0;
            home.ShowFIFAActivityInfoDialog = () => shown++;
            await Run(home.GetFIFAActivityInfoCommand);
            Assert.Equal(1, shown);
            home.FIFAActivityViewModel.GoActivityDetailCommand.Execute();
            TestApp.WaitFor(() => app.Shown<FIFAActivityDetailViewModel>()?.Description != null, "the pool's detail");
            return app.Shown<FIFAActivityDetailViewModel>();
        }

        [Fact]
        public async Task ReadingAnInboxMessageOpensItsDetailAndMarksItRead()
        {
            using (var app = TestApp.Start())
            {
                // The seeded inbox holds two messages in this order, both with Status 0; viewing
                // the first must raise one dialog with its text, set its Status to 1 and mark it
                // Read in the store.
                var inbox = (await OpenMessages(app)).MessageInBox;
                var dialogs = 0;
                inbox.ShowDialog += () => dialogs++;
                await Run(inbox.InitializeDataCommand);

                Assert.True(inbox.IsInNormalStatus);
                Assert.Equal(new[] { "存款优惠", "欢迎加入" }, inbox.Items.Select(m => m.Title));
                Assert.All(inbox.Items, m => Assert.Equal(0, m.Status));

                await Run(inbox.ViewItemCommand, inbox.Items[0]);

                Assert.Equal(1, dialogs);
                Assert.Equal("存款优惠", inbox.DialogViewModel.Title);
                Assert.StartsWith("本周首次存款满1000元", inbox.DialogViewModel.Content);
                Assert.Equal(1, inbox.Items[0].Status);
                Assert.True(Demo01(app).Inbox.Single(m => m.Subject == "存款优惠").Read);
                // Each "screen:" line pairs the view model with the Android activity that hosted
                // it.
                Assert.Contains("screen: MessageViewModel in MessageActivity", app.Output);
            }
        }

        [Fact]
        public async Task ASentThreadOpensWithTheOriginalMessageFirst()
        {
            using (var app = TestApp.Start())
            {
                AddThread(app);
                var detail = await OpenThread(app, await OpenMessages(app));

                Assert.Contains("screen: MessageOutboxDetailViewModel in MessageOutBoxDetialActivity", app.Output);
                Assert.Equal("[提款]到账", detail.Title);
                // The original message comes first with IsMember true, then the site's reply with
                // IsMember false, matching how AddThread built the thread.
                Assert.Equal(new[] { "提款何时到账？", "已处理，请查收。" }, detail.Items.Select(m => m.Message));
                Assert.Equal(new[] { true, false }, detail.Items.Select(m => m.IsMember));
                Assert.True(detail.IsCanReply);
            }
        }

        [Fact]
        public async Task AReplyIsAddedToTheThreadAndTheInputCleared()
        {
            using (var app = TestApp.Start())
            {
                var thread = AddThread(app);
                var detail = await OpenThread(app, await OpenMessages(app));
                // SendMessage hands over the row just added, which the view would scroll to;
                // capturing it lets the test check it is the same object as the last row.
                MessageOutBoxModel scrolledTo = null;
                detail.SendMessage += reply => scrolledTo = reply;

                detail.InputContent = "已收到，谢谢。";
                await Run((IMvxCommand)detail.ReplyMessageCommand);

                // Three rows: the original message, the seeded reply and the new reply; the input
                // box is emptied, and the store's thread gains a member reply.
                Assert.Equal(3, detail.Items.Count);
                Assert.Same(detail.Items[2], scrolledTo);
                Assert.Equal("已收到，谢谢。", scrolledTo.Message);
                Assert.Equal("", detail.InputContent);
                var last = thread.Replies.Last();
                Assert.True(last.IsMember);
                Assert.Equal("已收到，谢谢。", last.Message);
            }
        }

        [Fact]
        public async Task ANewMessageIsSentWithItsTypeAndTheEmptyOutboxLoadsIt()
        {
            using (var app = TestApp.Start())
            {
                var messages = await OpenMessages(app);
                // No thread was seeded, so the outbox starts in its empty state.
                await Run(messages.MessageOutBox.InitializeDataCommand);
                Assert.True(messages.MessageOutBox.IsInEmptyStatus);

                var write = messages.MessageWrite;
                // The subject stored on the server is the chosen type's tag in brackets followed
                // by the title, as the assertion on the sent thread shows.
                write.SelectedTypeItem = write.TypeItems[3];
                write.Title = "客服态度";
                write.Content = "昨晚的在线客服回复很慢。";
                await Run(write.CommitCommand);

                Assert.Contains("[Android] HUD success: 发送成功！", app.Output);
                Assert.Equal("", write.Title);
                Assert.Equal("", write.Content);
                var sent = Assert.Single(Demo01(app).Outbox);
                Assert.Equal("[投诉]客服态度", sent.Subject);
                Assert.Equal("昨晚的在线客服回复很慢。", sent.Message);
                // The outbox reloads on its own after a successful send, with no command run by
                // the test, so its row count is polled.
                TestApp.WaitFor(() => messages.MessageOutBox.Items?.Count == 1, "the outbox to reload");
                Assert.Equal("[投诉]客服态度", messages.MessageOutBox.Items[0].Title);
            }
        }

        [Fact]
        public async Task DeletingARowRemovesItFromTheInboxAndTheOutbox()
        {
            using (var app = TestApp.Start())
            {
                AddThread(app);
                var messages = await OpenMessages(app);
                var inbox = messages.MessageInBox;
                var outbox = messages.MessageOutBox;
                await Run(inbox.InitializeDataCommand);
                await Run(outbox.InitializeDataCommand);

                // The Android delete command runs its work without being awaited; the wait also
                // requires DeleteItemCommand to be executable again, and the remaining row must be
                // re-indexed to 0.
                inbox.Items[0].AndroidDeleteItemCommand.Execute(null);
                TestApp.WaitFor(() => inbox.Items.Count == 1 && inbox.DeleteItemCommand.CanExecute(null), "the inbox row to go");
                Assert.Equal("欢迎加入", inbox.Items[0].Title);
                Assert.Equal(0, inbox.Items[0].Index);
                Assert.Equal(new[] { "欢迎加入" }, Demo01(app).Inbox.Select(m => m.Subject));

                // Deleting the only outbox row must leave both the list and the member's stored
                // outbox empty.
                outbox.Items[0].AndroidDeleteItemCommand.Execute(null);
                TestApp.WaitFor(() => outbox.Items.Count == 0, "the outbox row to go");
                Assert.Empty(Demo01(app).Outbox);
            }
        }

        [Fact]
        public async Task AnnouncementsListTheDateAndTextOfEachRow()
        {
            using (var app = TestApp.Start())
            {
                await Run(OpenPersonal(app).AnnounceListCommand);
                var announces = app.Shown<AnnounceListViewModel>();
                await Run(announces.LoadDataCommand);

                Assert.Contains("screen: AnnounceListViewModel in AnnounceListActivity", app.Output);
                Assert.True(announces.IsInNormalStatus);
                // Expected values come from the seeded announcement JSON: the date is Store.Now8
                // minus the row's "ago" days, formatted yyyy-MM-dd, so an "ago" of 3 gives the
                // date three days before Now8, prefixed "日期:".
                var seed = app.Server.Store.Sports["announcements"];
                Assert.Equal(seed.Count(), announces.Items.Count);
                var date = Store.Now8.AddDays(-(int)seed[0]["ago"]).ToString("yyyy-MM-dd");
                Assert.Equal("日期:" + date, announces.Items[0].Time);
                Assert.Equal("公告:" + (string)seed[0]["text"], announces.Items[0].Content);
            }
        }

        [Fact]
        public async Task NoAnnouncementsShowTheEmptyState()
        {
            using (var app = TestApp.Start())
            {
                // Replacing the announcements with an empty JArray before the screen loads makes
                // the server return no rows.
                app.Server.Store.Sports["announcements"] = new JArray();
                await Run(OpenPersonal(app).AnnounceListCommand);
                var announces = app.Shown<AnnounceListViewModel>();
                await Run(announces.LoadDataCommand);

                Assert.True(announces.IsInEmptyStatus);
                Assert.Empty(announces.Items);
            }
        }

        [Fact]
        public async Task AboutShowsTheVersionNameAndCode()
        {
            using (var app = TestApp.Start())
            {
                await Run(OpenPersonal(app).AboutCommand);

                Assert.Contains("screen: AboutViewModel in AboutActivity", app.Output);
                // The version text joins the version name, 1.0, with the code, 1, in parentheses.
                Assert.Equal("版本号:1.0(1)", app.Shown<AboutViewModel>().Version);
            }
        }

        [Fact]
        public void TheBettingAppOpensWithTheSessionAndTheDownloadOpensItsAddress()
        {
            using (var app = TestApp.Start())
            {
                var personal = OpenPersonal(app);
                var data = app.Resolve<IDataService>();

                // The command parameter becomes the URL's action, and the session token and member
                // name are added so the betting app opens logged in.
                personal.GoIxdazaBetCommand.Execute("deposit");
                Assert.Contains($"beplaybet://?action=deposit&token={data.Token}&membername=demo01", app.Output);

                // What the view model offers when the app cannot be opened: the download prompt.
                var download = new DownloadBetAppViewModel(app.Resolve<IDeviceService>(), data.VersionData.DowloadURL);
                // Confirming the download prompt starts an Android VIEW intent on the download URL
                // taken from the version data.
                download.ConfirmCommand.Execute();
                Assert.Contains("[Android] StartActivity: android.intent.action.VIEW " + data.VersionData.DowloadURL, app.Output);
            }
        }

        [Fact]
        public async Task ThePoolOpensItsCardAndItsDetail()
        {
            using (var app = TestApp.Start())
            {
                var detail = await OpenPool(app);

                var card = app.Shown<HomeViewModel>().FIFAActivityViewModel;
                Assert.Equal("巴西", card.HomeTeam);
                // The card formats the pool's closing time with the "活动截止时间:" prefix.
                Assert.Equal("活动截止时间:2018-07-08 20:00", card.EndTime);
                Assert.Contains("screen: FIFAActivityDetailViewModel in FIFAActivityDetailActivity", app.Output);
                // Exactly one of the pool's states should be set; for the seeded pool it is the
                // claim-reward state inside the running view.
                Assert.True(detail.IsInRunningView);
                Assert.True(detail.IsInGetRewardState);
                Assert.False(detail.IsInPrepareState || detail.IsInWaitingState || detail.IsInFinishedState);
                Assert.Equal("906.24", detail.BonusPool);
                Assert.Contains("参与人数≥500，每球奖池增加5000.", detail.Description);
            }
        }

        [Fact]
        public async Task ThePoolRewardIsClaimedOnceAndTheStatusThenShowsFinished()
        {
            using (var app = TestApp.Start())
            {
                var detail = await OpenPool(app);
                var dialogs = 0;
                detail.ShowActivityGetRewardDialog += () => dialogs++;
                var main = Demo01(app).Wallets["main"];

                // The first claim shows one dialog and adds 18.88 to the main wallet; with main at
                // 100, for example, it becomes 118.88.
                await Run(detail.GetRewardCommand);
                TestApp.WaitFor(() => dialogs == 1, "the reward dialog");
                Assert.Equal("恭喜您获得奖金18.88元，已存入中心钱包", detail.DialogViewModel.Message);
                Assert.Equal(main + 18.88m, Demo01(app).Wallets["main"]);

                // A second claim is refused with a toast, so the dialog count stays 1 and the
                // wallet keeps the single credit.
                await Run(detail.GetRewardCommand);
                TestApp.WaitFor(() => app.Output.Contains("[Android] HUD toast: 您已领取过奖励"), "the second claim refused");
                Assert.Equal(1, dialogs);
                Assert.Equal(main + 18.88m, Demo01(app).Wallets["main"]);

                // After the claim, rechecking the status moves the detail from the claim-reward
                // state to the finished state.
                await Run(detail.CheckStatusCommand);
                Assert.True(detail.IsInFinishedState);
                Assert.False(detail.IsInGetRewardState);
            }
        }

        [Fact]
        public async Task ThePoolListsItsPastActivities()
        {
            using (var app = TestApp.Start())
            {
                var detail = await OpenPool(app);
                detail.GoFIFAActivityRecordCommand.Execute();
                TestApp.WaitFor(() => app.Shown<FIFAActivityRecordViewModel>() != null, "the past activities");
                var records = app.Shown<FIFAActivityRecordViewModel>();
                await Run(records.LoadDataCommand);

                Assert.Contains("screen: FIFAActivityRecordViewModel in FIFAActivityRecordActivity", app.Output);
                // The seeded past activities come back in this order, with the first row's home
                // score and average amount as the server formats them.
                Assert.Equal(new[] { "法国", "英格兰" }, records.Items.Select(r => r.HomeName));
                Assert.Equal(4, records.Items[0].HomeScore);
                Assert.Equal("20.00", records.Items[0].AvgAmount);
            }
        }

        [Fact]
        public async Task TheInboxListPagesByOffsetAndPullingDownStartsOver()
        {
            using (var app = TestApp.Start())
            {
                // 23 messages are added to the 2 seeded ones, giving 25; their times, 10 to 32
                // days back, make them older than the seeded pair, and the last added, 通知22, comes
                // last in the list the test expects.
                lock (app.Server.Store.Gate)
                    for (var i = 0; i < 23; i++)
                        Demo01(app).Inbox.Add(new InboxMessage { Id = app.Server.Store.NextNumber(), Subject = "通知" + i, Content = "内容", Time = DateTime.Now.AddDays(-10 - i) });
                var inbox = (await OpenMessages(app)).MessageInBox;
                // The fragment is built only so its refresh callbacks can drive the inbox the way
                // pulling on the list would.
                var list = new MessageInboxFragment { ViewModel = inbox };
                await Run(inbox.InitializeDataCommand);
                // The first page holds 20 rows, and more can be loaded because the server has 25.
                Assert.Equal(20, inbox.Items.Count);
                Assert.True(inbox.IsCanLoadingMore);

                list.FooterRefreshing();
                // Loading more uses the current count as the offset, so page 2 adds exactly the 5
                // remaining rows; 25 distinct Ids show that no row was fetched twice, and the row
                // count of 25 ends further loading.
                TestApp.WaitFor(() => inbox.Items.Count == 25 && !inbox.IsLoadMore && inbox.LoadMoreDataCommand.CanExecute(), "page 2");
                Assert.Equal(25, inbox.Items.Select(m => m.Id).Distinct().Count());
                Assert.Equal("通知22", inbox.Items[24].Title);
                Assert.Equal(24, inbox.Items[24].Index);
                Assert.False(inbox.IsCanLoadingMore);

                list.HeaderRereshing();
                // Pulling down drops the loaded rows and fetches the first page again, so the
                // count returns to 20 with the newest seeded message first.
                TestApp.WaitFor(() => inbox.Items.Count == 20 && !inbox.IsBusy && inbox.LoadDataCommand.CanExecute(), "the refresh");
                Assert.Equal("存款优惠", inbox.Items[0].Title);
                Assert.True(inbox.IsCanLoadingMore);
            }
        }

        [Fact]
        public async Task EmptyFieldsOfASendOrAReplyAreRefusedWithTheirMessage()
        {
            using (var app = TestApp.Start())
            {
                var thread = AddThread(app);
                var messages = await OpenMessages(app);
                var write = messages.MessageWrite;

                // Each required field is checked in turn: a null type, then an empty title, then
                // null content; each is refused with its own toast, and the store keeps only the
                // seeded thread.
                write.SelectedTypeItem = null;
                write.Title = "标题";
                write.Content = "内容";
                await Run(write.CommitCommand);
                Assert.Contains("[Android] HUD toast: 请选择站内信类型!", app.Output);

                write.SelectedTypeItem = write.TypeItems[0];
                write.Title = "";
                await Run(write.CommitCommand);
                Assert.Contains("[Android] HUD toast: 请填写站内信的标题!", app.Output);

                write.Title = "标题";
                write.Content = null;
                await Run(write.CommitCommand);
                Assert.Contains("[Android] HUD toast: 请填写站内信的内容!", app.Output);
                Assert.Equal(new[] { thread }, Demo01(app).Outbox);

                var detail = await OpenThread(app, messages);
                // An empty reply is refused with its toast before anything is added, so the detail
                // keeps two rows and the stored thread one reply.
                detail.InputContent = "";
                await Run((IMvxCommand)detail.ReplyMessageCommand);
                Assert.Contains("[Android] HUD toast: 请输入回复内容!", app.Output);
                Assert.Equal(2, detail.Items.Count);
                Assert.Single(thread.Replies);
            }
        }

        [Fact]
        public async Task AReplyToAClosedThreadShowsTheRefusalAndKeepsTheText()
        {
            using (var app = TestApp.Start())
            {
                // A thread created with canReply false opens with replying disabled, but the reply
                // command still reaches the server, which refuses it.
                var thread = AddThread(app, canReply: false);
                var detail = await OpenThread(app, await OpenMessages(app));
                Assert.False(detail.IsCanReply);

                detail.InputContent = "还有问题";
                await Run((IMvxCommand)detail.ReplyMessageCommand);

                // The refusal arrives as a toast after the command returns, so the output is
                // polled; the typed text stays in the input and no reply is stored.
                TestApp.WaitFor(() => app.Output.Contains("[Android] HUD toast: 该消息不能回复"), "the refusal");
                Assert.Equal(2, detail.Items.Count);
                Assert.Equal("还有问题", detail.InputContent);
                Assert.Single(thread.Replies);
            }
        }

        [Fact]
        public async Task AnExpiredSessionShowsTheInboxInError()
        {
            using (var app = TestApp.Start())
            {
                var inbox = (await OpenMessages(app)).MessageInBox;
                // Changing the stored token after the screen has opened makes the next load fail
                // as an expired session: the inbox goes to its error state, Items stays null, and
                // a toast asks the member to log in again.
                Demo01(app).Token = "expired";

                await Run(inbox.InitializeDataCommand);

                Assert.True(inbox.IsInErrorStatus);
                Assert.Null(inbox.Items);
                TestApp.WaitFor(() => app.Output.Contains("[Android] HUD toast: 您的登录已经失效～，请重新登录。"), "the session message");
            }
        }
    }
}
