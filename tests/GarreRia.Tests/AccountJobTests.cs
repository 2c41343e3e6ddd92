/*
 * Drives the account and security screens end to end. Each test starts a TestApp, logs a stub
 * member in, and walks the personal screens by executing the commands a view would bind. It then
 * checks the view models, the app's output, the stub server's member store and the saved settings
 * file. The private helpers at the bottom chain into navigation (OpenPersonal, then OpenAccount,
 * then OpenCards, then OpenNewCard) and polling waits, because commands finish asynchronously and
 * screens appear only after navigation. Texted and mailed codes are read back from the output,
 * where the stub server prints them, and the store is read under its Gate lock.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;
using Newtonsoft.Json;
using Sportsbook;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>
    /// Account and security jobs: bank cards, phone, e-mail, real name and birthday, password, gesture lock and the
    /// personal-centre switches, driven from the program's start against stubs/Sportsbook.
    /// </summary>
    public class AccountJobTests
    {
        /// <summary>
        /// The default login, demo01, is expected to hold exactly one card: Assert.Single fails on
        /// zero or several, and IsEmpty must be false once the load has ended.
        /// </summary>
        [Fact]
        public void TheCardListShowsTheMembersCards()
        {
            using (var app = TestApp.Start())
            {
                // OpenCards returns only after the load has finished, so BankCardItems is already
                // filled here and needs no further wait.
                var list = OpenCards(app);

                var card = Assert.Single(list.BankCardItems);
                Assert.Equal("6222020200112233445", card.AccountNumber);
                Assert.Equal("张三", card.AccountName);
                Assert.Equal("中国工商银行", card.BankName);
                Assert.False(list.IsEmpty);
            }
        }

        /// <summary>
        /// The pickers cascade: a province loads its cities and a city loads its areas, so each
        /// later pick must wait for the previous load before its list can be read.
        /// </summary>
        [Fact]
        public async Task AddingACardWithPickedPlacesAndTheTextedCodeShowsItInTheList()
        {
            using (var app = TestApp.Start())
            {
                var list = OpenCards(app);
                var form = OpenNewCard(app, list);

                form.SelectedBankItem = form.BankItems.Single(b => b.Value == "招商银行");
                form.SelectedProvinceItem = form.ProvinceItems.Single(p => p.Value == "北京市");
                // A non-null list alone is not enough; GetCitysCommand being executable again is
                // taken as the end of that load.
                TestApp.WaitFor(() => form.CityItems != null && form.GetCitysCommand.CanExecute(null), "the cities");
                // Assert.Single also checks that this province offers exactly one city.
                form.SelectedCityItem = Assert.Single(form.CityItems);
                TestApp.WaitFor(() => form.AreaItems != null && form.GetAreasCommand.CanExecute(null), "the areas");
                form.SelectedAreaItem = form.AreaItems.Single(a => a.Value == "海淀区");
                form.BankCardNumber = "6225880012345678";
                // A filled card number is enough to allow a code request here; the code goes to
                // the member's bound phone, not to a number typed on this form.
                Assert.True(form.IsGetCodeEnable);
                form.GetCodeCommand.Execute();
                // The code is never typed by hand: it is read from the line the server prints for
                // demo01's phone, 13800000000.
                form.Code = CodeSentTo(app, "13800000000");
                // After a request the button text becomes a countdown ending in "s", and
                // IsGetCodeEnable turns false until the countdown ends.
                TestApp.WaitFor(() => form.GetCodeButtonText.EndsWith("s"), "the resend countdown");
                Assert.False(form.IsGetCodeEnable);
                await Run(form.CommitCommand);

                Assert.Contains("添加成功！", app.Output);
                // The list refreshes itself after the commit; 2 is the card demo01 already held
                // plus the new one.
                TestApp.WaitFor(() => list.BankCardItems.Count == 2, "the new card in the list");
                var card = list.BankCardItems.Single(c => c.AccountNumber == "6225880012345678");
                Assert.Equal("招商银行", card.BankName);
                Assert.Equal("张三", card.AccountName);
                // BankAddress joins the province, city and area names with single spaces.
                Assert.Equal("北京市 北京市 海淀区", card.BankAddress);
                WaitClosed(app, "NewBankCardViewModel");
            }
        }

        /// <summary>
        /// Commit checks the fields on the client in a fixed order and stops at the first gap,
        /// showing one toast per missing value: number, bank, province, city, code.
        /// </summary>
        [Fact]
        public async Task ANewCardNeedsEveryPickAndTheCodeInTurnAndAValidNumberAndCode()
        {
            using (var app = TestApp.Start())
            {
                var form = OpenNewCard(app, OpenCards(app));

                await ExpectToast(app, form.CommitCommand, "亲，银行账号要填写哦!");
                // "12345" only has to be non-empty to pass the client's check; its form is refused
                // later by the server.
                form.BankCardNumber = "12345";
                await ExpectToast(app, form.CommitCommand, "亲，银行名称要选择哦!");
                form.SelectedBankItem = form.BankItems.First();
                await ExpectToast(app, form.CommitCommand, "亲，省份要选择哦!");
                form.SelectedProvinceItem = form.ProvinceItems.First();
                TestApp.WaitFor(() => form.CityItems != null && form.GetCitysCommand.CanExecute(null), "the cities");
                await ExpectToast(app, form.CommitCommand, "亲，城市要选择哦!");
                form.SelectedCityItem = form.CityItems.First();
                TestApp.WaitFor(() => form.AreaItems != null && form.GetAreasCommand.CanExecute(null), "the areas");
                // No area has been picked, yet the client asks next for the code, so the area is
                // not a required pick.
                await ExpectToast(app, form.CommitCommand, "亲，验证码要填写哦!");

                // No area picked: sent as "0". The server checks the number's form, then the code.
                form.Code = "000000";
                await ExpectToast(app, form.CommitCommand, "请填写正确的银行卡号(10-19位数字)");
                form.BankCardNumber = "6225880012345678";
                await ExpectToast(app, form.CommitCommand, "验证码错误或已过期");
                // None of the refused commits stored a card; demo01 still holds only its original
                // one.
                Assert.Single(Member(app, "demo01").Cards);
            }
        }

        /// <summary>
        /// demo02 starts with no cards, no real name and no phone, so the form shows its
        /// prerequisites one at a time.
        /// </summary>
        [Fact]
        public async Task ANewCardAsksForTheRealNameFirstThenThePhone()
        {
            using (var app = TestApp.Start())
            {
                var list = OpenCards(app, "demo02", "demo67890");
                Assert.Empty(list.BankCardItems);
                Assert.True(list.IsEmpty);

                var form = OpenNewCard(app, list);
                // While the real name is missing only that prompt shows; the phone prompt waits
                // behind it.
                Assert.True(form.IsNeedBindRealName);
                Assert.False(form.IsNeedBindPhone);

                form.GoBindRealNameCommand.Execute();
                var edit = WaitShown<EditUserInfoViewModel>(app);
                edit.RealName = "李四";
                await Run(edit.CommitCommand);

                // The open form picks up the name saved on the edit screen without being reopened.
                Assert.Equal("李四", form.OwnerName);
                Assert.False(form.IsNeedBindRealName);
                // With the name set, the next missing prerequisite, the phone, is asked for.
                Assert.True(form.IsNeedBindPhone);
                form.GoBindPhoneCommand.Execute();
                Assert.NotNull(WaitShown<BindPhoneViewModel>(app));
            }
        }

        [Fact]
        public void DeletingACardTakesTheConfirmOfTheAlert()
        {
            using (var app = TestApp.Start())
            {
                var list = OpenCards(app);

                // The delete command only fills and shows the alert; the store still holds the
                // card until the alert is confirmed.
                list.BankCardItems.Single().AndroidDeleteItemCommand.Execute(null);
                Assert.Equal("确定删除这张银行卡吗?", list.DialogViewModel.Content);
                Assert.Single(Member(app, "demo01").Cards);

                // dialog_alert's confirm button binds the dialog view model's ConfirmCommand.
                list.DialogViewModel.ConfirmCommand.Execute(null);
                // The removal is asynchronous, so the test polls until the list reports empty
                // before checking the store.
                TestApp.WaitFor(() => list.IsEmpty, "the empty list");
                Assert.Empty(list.BankCardItems);
                Assert.Empty(Member(app, "demo01").Cards);
            }
        }

        /// <summary>
        /// demo02 has no phone, so the account menu's phone item opens the bind screen directly
        /// rather than the change screen.
        /// </summary>
        [Fact]
        public async Task BindingAPhoneWithTheTextedCodeSetsIt()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app, "demo02", "demo67890");
                Tap(expand, "绑定手机");
                var bind = WaitShown<BindPhoneViewModel>(app);

                bind.Phone = "13912345678";
                Assert.True(bind.IsGetCodeEnable);
                bind.GetCodeCommand.Execute();
                bind.Code = CodeSentTo(app, "13912345678");
                TestApp.WaitFor(() => bind.IsCommitEnable, "the commit button");
                await Run(bind.CommitCommand);

                // A successful bind updates both the app's cached member data and the server's
                // store.
                Assert.Equal("13912345678", app.Resolve<IDataService>().Phone);
                Assert.Equal("13912345678", Member(app, "demo02").Phone);
                WaitClosed(app, "BindPhoneViewModel");
            }
        }

        /// <summary>
        /// IsGetCodeEnable follows the phone's form: "2391234567" (ten digits, first digit 2) and
        /// "1391234" (seven digits) are refused, while the eleven-digit "13800000000" is accepted.
        /// </summary>
        [Fact]
        public async Task APhoneNeedsTheMobileFormAndACodeAndMustBeFree()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app, "demo02", "demo67890");
                Tap(expand, "绑定手机");
                var bind = WaitShown<BindPhoneViewModel>(app);

                bind.Phone = "2391234567";
                Assert.False(bind.IsGetCodeEnable);
                bind.Phone = "1391234";
                Assert.False(bind.IsGetCodeEnable);
                bind.Phone = "13800000000";
                bind.Code = "123456";
                Assert.True(bind.IsGetCodeEnable);
                // A typed code alone does not enable commit; it stays disabled here.
                Assert.False(bind.IsCommitEnable);

                // demo01 holds that number.
                await ExpectToast(app, bind.GetCodeCommand, "该手机号已被绑定");
                // After the server refuses the taken number, commit is still disabled.
                Assert.False(bind.IsCommitEnable);
            }
        }

        /// <summary>
        /// demo01 already has a phone, so the same menu item opens the change screen; changing
        /// means unbinding by a code sent to the old number, then binding a new one.
        /// </summary>
        [Fact]
        public async Task ChangingThePhoneUnbindsTheOldOneByCodeThenBindsTheNew()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app);
                Tap(expand, "绑定手机");
                var change = WaitShown<ChangePhoneViewModel>(app);
                Assert.Equal("13800000000", change.Phone);

                change.CommitCommand.Execute();
                var unbind = WaitShown<UnBindPhoneViewModel>(app);
                unbind.GetCodeCommand.Execute();
                // The unbind code goes to the number being removed, 13800000000.
                unbind.Code = CodeSentTo(app, "13800000000");
                TestApp.WaitFor(() => unbind.IsCommitEnable, "the unbind button");
                unbind.CommitCommand.Execute();

                var bind = WaitShown<BindPhoneViewModel>(app);
                Assert.Contains("解绑成功！", app.Output);
                // Unbinding leaves an empty string in the store, and the change screen's Phone is
                // cleared to null or empty.
                Assert.Equal("", Member(app, "demo01").Phone);
                Assert.True(string.IsNullOrEmpty(change.Phone));

                bind.Phone = "13700000001";
                bind.GetCodeCommand.Execute();
                bind.Code = CodeSentTo(app, "13700000001");
                TestApp.WaitFor(() => bind.IsCommitEnable, "the commit button");
                await Run(bind.CommitCommand);
                Assert.Equal("13700000001", Member(app, "demo01").Phone);
                // The change screen, still open underneath, shows the newly bound number after the
                // bind screen commits.
                Assert.Equal("13700000001", change.Phone);
            }
        }

        /// <summary>
        /// A code is requested first so that the unbind screen is in its normal state, then a code
        /// the server cannot match is typed in its place.
        /// </summary>
        [Fact]
        public async Task AWrongUnbindCodeKeepsThePhone()
        {
            using (var app = TestApp.Start())
            {
                Tap(OpenAccount(app), "绑定手机");
                WaitShown<ChangePhoneViewModel>(app).CommitCommand.Execute();
                var unbind = WaitShown<UnBindPhoneViewModel>(app);
                unbind.GetCodeCommand.Execute();
                CodeSentTo(app, "13800000000");
                unbind.Code = "999999x";
                // Even "999999x", which has a non-digit, enables the unbind button, so the only
                // refusal comes from the server.
                TestApp.WaitFor(() => unbind.IsCommitEnable, "the unbind button");

                await ExpectToast(app, unbind.CommitCommand, "验证码错误或已过期");
                // After the refusal the phone is kept both in the server's store and in the app's
                // cached data.
                Assert.Equal("13800000000", Member(app, "demo01").Phone);
                Assert.Equal("13800000000", app.Resolve<IDataService>().Phone);
            }
        }

        /// <summary>
        /// Same flow as the phone bind, but the code is "mailed" to the address and is read from
        /// the output the same way.
        /// </summary>
        [Fact]
        public async Task BindingAnEmailWithTheMailedCodeSetsIt()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app, "demo02", "demo67890");
                Tap(expand, "绑定邮箱");
                var bind = WaitShown<BindEmailViewModel>(app);

                bind.Email = "lisi@mail.com";
                Assert.True(bind.IsGetCodeEnable);
                bind.GetCodeCommand.Execute();
                bind.Code = CodeSentTo(app, "lisi@mail.com");
                TestApp.WaitFor(() => bind.IsCommitEnable, "the commit button");
                await Run(bind.CommitCommand);

                Assert.Contains("绑定成功！", app.Output);
                Assert.Equal("lisi@mail.com", app.Resolve<IDataService>().Email);
                Assert.Equal("lisi@mail.com", Member(app, "demo02").Email);
                WaitClosed(app, "BindEmailViewModel");
            }
        }

        [Fact]
        public void AnEmailNeedsTheMailFormBeforeACodeIsSentOrCommitted()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app, "demo02", "demo67890");
                Tap(expand, "绑定邮箱");
                var bind = WaitShown<BindEmailViewModel>(app);

                // Each value is refused before any code request: one has no "@", and the other two
                // differ from the accepted address only after the "@".
                foreach (var bad in new[] { "lisi", "lisi@mail.cn", "lisi@m.com" })
                {
                    bind.Email = bad;
                    Assert.False(bind.IsGetCodeEnable, bad);
                }
                bind.Email = "lisi@mail.com";
                bind.GetCodeCommand.Execute();
                bind.Code = CodeSentTo(app, "lisi@mail.com");
                TestApp.WaitFor(() => bind.IsCommitEnable, "the commit button");
                // Editing the address after the code arrived disables commit again, so the address
                // form is checked at commit time too, not only before the request.
                bind.Email = "lisi@mail.cn";
                Assert.False(bind.IsCommitEnable);
            }
        }

        /// <summary>
        /// Unlike the phone, changing the email needs no unbind step: the change screen's commit
        /// leads straight to the bind screen.
        /// </summary>
        [Fact]
        public async Task ChangingTheEmailBindsANewOne()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app);
                Tap(expand, "绑定邮箱");
                var change = WaitShown<ChangeEmailViewModel>(app);
                Assert.Equal("demo01@example.com", change.Email);

                change.CommitCommand.Execute();
                var bind = WaitShown<BindEmailViewModel>(app);
                bind.Email = "zhang@newmail.com";
                bind.GetCodeCommand.Execute();
                bind.Code = CodeSentTo(app, "zhang@newmail.com");
                TestApp.WaitFor(() => bind.IsCommitEnable, "the commit button");
                await Run(bind.CommitCommand);

                Assert.Equal("zhang@newmail.com", change.Email);
                Assert.Equal("zhang@newmail.com", Member(app, "demo01").Email);
            }
        }

        [Fact]
        public async Task SettingTheRealNameAndBirthdayStoresThemOnce()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app, "demo02", "demo67890");
                // IsSetUserInfo is false for demo02, which has neither name nor birthday yet.
                Assert.False(expand.IsSetUserInfo);
                expand.EditUserInfoCommand.Execute();
                var edit = WaitShown<EditUserInfoViewModel>(app);

                // The birthday field shows the date through DataTimeToText; the date picker starts from that text.
                var converter = app.Resolve<IMvxValueConverterRegistry>().Find("DataTimeToText");
                // The converter is found by name in MvvmCross's registry, as a binding would find
                // it, and the default Birthday must show as today's date.
                var text = (string)converter.Convert(edit.Birthday, typeof(string), null, CultureInfo.CurrentCulture);
                Assert.Equal(DateTime.Today, DateTime.Parse(text));
                // With no name typed, commit stays disabled even though a birthday is already set.
                Assert.False(edit.IsCommitEnable);
                edit.RealName = "李四";
                edit.Birthday = new DateTime(1995, 5, 6);
                await Run(edit.CommitCommand);

                Assert.Contains("设置成功！", app.Output);
                Assert.Equal("李四", Member(app, "demo02").RealName);
                // The store keeps the birthday as a year/month/day string, so DateTime(1995, 5, 6)
                // is stored as "1995/05/06".
                Assert.Equal("1995/05/06", Member(app, "demo02").Birthday);
                Assert.Equal("李四", expand.RealName);
                Assert.True(expand.IsSetUserInfo);

                // Once the info is set, the account button no longer opens a second edit screen;
                // only the one opened earlier remains in the screen stack.
                await Run(expand.EditUserInfoCommand);
                Assert.Single(app.Screens.Snapshot().OfType<EditUserInfoViewModel>());
            }
        }

        [Fact]
        public async Task ChangingThePasswordUpdatesTheServerAndTheSavedLogin()
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app);
                Tap(expand, "修改密码");
                var modify = WaitShown<ModifyPasswordViewModel>(app);

                modify.OldPassword = "demo12345";
                modify.NewPassword = "fresh12345";
                // Commit stays disabled until the confirmation field is filled in as well.
                Assert.False(modify.IsCommitEnable);
                modify.ConfirmPassword = "fresh12345";
                Assert.True(modify.IsCommitEnable);
                await Run(modify.CommitCommand);

                Assert.Contains("修改密码成功!", app.Output);
                Assert.Equal("fresh12345", Member(app, "demo01").Password);
                // The saved login file is updated too, so a later automatic login uses the new
                // password.
                Assert.Equal("fresh12345", Saved(app).Password);
                WaitClosed(app, "ModifyPasswordViewModel");
            }
        }

        /// <summary>
        /// Each row gives a single reason for refusal: a confirmation that differs, a wrong old
        /// password, or a new password shorter than eight characters.
        /// </summary>
        [Theory]
        [InlineData("demo12345", "fresh12345", "fresh54321", "两次输入密码不一致!")]
        [InlineData("wrong1234", "fresh12345", "fresh12345", "原密码错误")]
        [InlineData("demo12345", "short", "short", "新密码须为8-20位")]
        public async Task APasswordChangeIsRefusedWithItsReason(string old, string fresh, string confirm, string message)
        {
            using (var app = TestApp.Start())
            {
                var expand = OpenAccount(app);
                Tap(expand, "修改密码");
                var modify = WaitShown<ModifyPasswordViewModel>(app);
                modify.OldPassword = old;
                modify.NewPassword = fresh;
                modify.ConfirmPassword = confirm;

                await ExpectToast(app, modify.CommitCommand, message);
                // The server keeps the old password, and the screen stays open so the member can
                // correct the input.
                Assert.Equal("demo12345", Member(app, "demo01").Password);
                Assert.DoesNotContain("closed: ModifyPasswordViewModel", app.Output);
            }
        }

        /// <summary>
        /// The live-video switch is turned on before the gesture is set, to show that saving the
        /// gesture keeps the other saved settings.
        /// </summary>
        [Fact]
        public async Task AGestureDrawnTwiceIsSavedWithTheOtherSettings()
        {
            using (var app = TestApp.Start())
            {
                var personal = OpenPersonal(app);
                personal.IsLiveVideoEnable = true;
                await Run(personal.GestureUnLockCommand);
                var gesture = WaitShown<GestureSetViewModel>(app);
                Assert.Equal("请设置手势密码", gesture.VerificationText);
                var pattern = NewPattern();

                // "123" is only three dots; the warning is shown and the prompt stays on the first
                // step.
                gesture.Verification.Execute("123");
                TestApp.WaitFor(() => app.Output.Contains("手势密码不能小于4个"), "the short-pattern message");
                Assert.Equal("请设置手势密码", gesture.VerificationText);
                gesture.Verification.Execute(pattern);
                Assert.Equal("请再次输入手势密码", gesture.VerificationText);
                // A second pattern that differs by one extra dot is refused, and the screen asks
                // again rather than starting over.
                gesture.Verification.Execute(pattern + "0");
                Assert.Equal("手势密码输入不正确", gesture.VerificationText);
                // A matching second pattern saves the gesture and closes the screen.
                gesture.Verification.Execute(pattern);

                WaitClosed(app, "GestureSetViewModel");
                UserInformation saved = null;
                // The file is written asynchronously, so it is re-read until it holds this
                // pattern; the lambda keeps the last read in saved for the checks below.
                TestApp.WaitFor(() => (saved = Saved(app))?.GesturePassword == pattern, "the saved gesture");
                Assert.Equal("demo01", saved.UserName);
                Assert.Equal("demo12345", saved.Password);
                Assert.True(saved.IsLiveVideoEnable);
            }
        }

        [Fact]
        public async Task AfterALoginFromALinkAGestureAndAPasswordCanStillBeSet()
        {
            using (var app = TestApp.Start())
            {
                // The member is logged in through the URL-scheme hand-over instead of the login
                // form; the gesture and password screens must still work afterwards.
                LogInByLink(app);
                app.Shown<HomeViewModel>().GoPersonalCommand.Execute();
                var personal = WaitShown<PersonalViewModel>(app);

                await Run(personal.GestureUnLockCommand);
                var gesture = WaitShown<GestureSetViewModel>(app);
                var pattern = NewPattern();
                gesture.Verification.Execute(pattern);
                gesture.Verification.Execute(pattern);
                // The saved file must still name demo01, even though no password was typed at this
                // login.
                TestApp.WaitFor(() => Saved(app)?.GesturePassword == pattern, "the saved gesture");
                Assert.Equal("demo01", Saved(app).UserName);

                await Run(personal.EditUserInfoCommand);
                Tap(WaitShown<PersonalExpandViewModel>(app), "修改密码");
                var modify = WaitShown<ModifyPasswordViewModel>(app);
                modify.OldPassword = "demo12345";
                modify.NewPassword = modify.ConfirmPassword = "fresh12345";
                await Run(modify.CommitCommand);
                Assert.Equal("fresh12345", Member(app, "demo01").Password);
                WaitClosed(app, "ModifyPasswordViewModel");
            }
        }

        [Fact]
        public void TheLiveAnimationCheckboxIsSavedAndNoBiometricSwitchShowsOnAndroid()
        {
            using (var app = TestApp.Start())
            {
                var personal = OpenPersonal(app);
                // On Android the menu lists the live-animation switch but neither biometric
                // switch.
                var names = personal.MenuItems.Select(i => i.Name).ToList();
                Assert.Contains("赛事动画直播", names);
                Assert.DoesNotContain("指纹解锁", names);
                Assert.DoesNotContain("Face Id解锁", names);

                // PersonalActivity binds the checkbox's Checked to IsLiveVideoEnable.
                var was = personal.IsLiveVideoEnable;
                // The switch is flipped both ways, so the test does not depend on its starting
                // value; each change is written to the file on its own.
                personal.IsLiveVideoEnable = !was;
                TestApp.WaitFor(() => Saved(app)?.IsLiveVideoEnable == !was, "the saved switch");
                personal.IsLiveVideoEnable = was;
                TestApp.WaitFor(() => Saved(app)?.IsLiveVideoEnable == was, "the saved switch");
                // Rewriting the file for the switch keeps the saved password.
                Assert.Equal("demo12345", Saved(app).Password);
            }
        }

        private static PersonalViewModel OpenPersonal(TestApp app, string userName = "demo01", string password = "demo12345")
        {
            // LogIn returns the home screen, whose command opens the personal screen the way a tap
            // would.
            app.LogIn(userName, password).GoPersonalCommand.Execute();
            return WaitShown<PersonalViewModel>(app);
        }

        /// <summary>The account screen, opened as a person does: Personal, then its account button.</summary>
        private static PersonalExpandViewModel OpenAccount(TestApp app, string userName = "demo01", string password = "demo12345")
        {
            // Despite its name, EditUserInfoCommand on the personal screen opens the account menu
            // screen, PersonalExpandViewModel.
            OpenPersonal(app, userName, password).EditUserInfoCommand.Execute();
            return WaitShown<PersonalExpandViewModel>(app);
        }

        /// <summary>The card list, opened from the account menu and loaded as BankCardListActivity.OnStart does, until the load has ended.</summary>
        private static BankCardListViewModel OpenCards(TestApp app, string userName = "demo01", string password = "demo12345")
        {
            Tap(OpenAccount(app, userName, password), "银行卡");
            var list = WaitShown<BankCardListViewModel>(app);
            // The view would start the load itself; the test starts it by hand and counts it as
            // done once the items exist and the command can run again.
            list.LoadDataCommand.Execute();
            TestApp.WaitFor(() => list.BankCardItems != null && list.LoadDataCommand.CanExecute(), "the cards");
            return list;
        }

        /// <summary>The new-card form, opened by the list's side-menu button and loaded as NewBankCardActivity.OnStart does.</summary>
        private static NewBankCardViewModel OpenNewCard(TestApp app, BankCardListViewModel list)
        {
            list.NewBankCardCommand.Execute();
            var form = WaitShown<NewBankCardViewModel>(app);
            // Both lists are requested together and the wait needs both, since their loads may end
            // in either order.
            form.GetBankListCommand.Execute();
            form.GetProvincesCommand.Execute();
            TestApp.WaitFor(() => form.BankItems != null && form.ProvinceItems != null, "the bank and province lists");
            return form;
        }

        private static void LogInByLink(TestApp app)
        {
            // The betting app hands over the member's live MAIN token.
            var member = Member(app, "demo01");
            // A new token is set on the member inside the store's lock, so the server accepts it
            // as the member's current one.
            lock (app.Server.Store.Gate)
                member.Token = app.Server.Store.NewId();
            // The token and user name travel through the messenger as a URL-scheme message would;
            // the login screen's version-update step then continues on to Home.
            app.Resolve<IMessengerService>().PublishUrlSchemeMessage(member.Token, "demo01");
            app.Shown<LoginViewModelEx>().VersionUpdateCommand.Execute();
            WaitShown<HomeViewModel>(app);
        }

        /// <summary>A pattern of six of the pad's dots (0–8), as the pad reports it.</summary>
        private static string NewPattern()
        {
            var random = new Random();
            // Random.Next(9) gives 0 to 8, and digits may repeat, for example "305530".
            return string.Concat(Enumerable.Range(0, 6).Select(_ => random.Next(9)));
        }

        private static void Tap(PersonalExpandViewModel expand, string name)
        {
            // Single fails the test if the menu has no item with that name, or has more than one.
            expand.MenuItems.Single(i => i.Name == name).ExecuteIndicator.Execute();
        }

        private static T WaitShown<T>(TestApp app) where T : class, IMvxViewModel
        {
            // Shown is read again after the wait, since the wait only tells that a screen of type
            // T exists.
            TestApp.WaitFor(() => app.Shown<T>() != null, typeof(T).Name);
            return app.Shown<T>();
        }

        private static void WaitClosed(TestApp app, string viewModel)
        {
            // Relies on the "closed: " line the app prints when that view model's screen closes.
            TestApp.WaitFor(() => app.Output.Contains("closed: " + viewModel), viewModel + " to close");
        }

        /// <summary>
        /// Execute returns before an async command ends; casting to MvxAsyncCommand and awaiting
        /// ExecuteAsync makes the test wait for it, and any other command type fails the cast.
        /// </summary>
        private static Task Run(IMvxCommand command) => ((MvxAsyncCommand)command).ExecuteAsync();

        private static async Task ExpectToast(TestApp app, IMvxCommand command, string message)
        {
            // Occurrences are counted first, so a toast already shown earlier with the same text
            // cannot satisfy the wait; Regex.Escape is needed because messages hold "!" and "(".
            var before = Regex.Matches(app.Output, Regex.Escape(message)).Count;
            await Run(command);
            TestApp.WaitFor(() => Regex.Matches(app.Output, Regex.Escape(message)).Count > before, "the message " + message);
        }

        /// <summary>The last code that the server "texted" or "mailed" to the target (it prints them).</summary>
        private static string CodeSentTo(TestApp app, string target)
        {
            // The target is escaped because addresses contain "."; the group captures the digits
            // of the code.
            var pattern = "code for " + Regex.Escape(target) + @": (\d+)";
            TestApp.WaitFor(() => Regex.IsMatch(app.Output, pattern), "a code for " + target);
            // The last match is used because a repeated request prints a further code for the same
            // target.
            return Regex.Matches(app.Output, pattern).Last().Groups[1].Value;
        }

        private static Member Member(TestApp app, string name)
        {
            // Members is read inside the lock, the same one the tests use when they change a
            // member.
            lock (app.Server.Store.Gate)
                return app.Server.Store.Members[name];
        }

        /// <summary>The settings as saved in the app's file.</summary>
        private static UserInformation Saved(TestApp app)
        {
            var files = app.Resolve<IFileService>();
            // Returns null when no settings have been saved yet, so callers compare with ?. and
            // keep polling.
            if (!files.ExistsAsync("UserInformation").GetAwaiter().GetResult())
                return null;
            try
            {
                return JsonConvert.DeserializeObject<UserInformation>(files.ReadTextAsync("UserInformation").GetAwaiter().GetResult());
            }
            catch (JsonException)
            {
                return null; // read while being written
            }
        }
    }
}
