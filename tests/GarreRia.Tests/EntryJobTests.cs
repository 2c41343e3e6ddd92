/*
 * Drives the app's entry flows end to end against the server that TestApp starts for each test:
 * guide, version check, access refusal, password, gesture, fingerprint, Face ID and deep-link
 * logins, registration, password reset, the H5 sportsbook, customer service, logout, session loss,
 * and how NetworkResetService treats bad bodies and hosts that don't answer. Each test acts
 * through view-model commands as a person would. It then checks the screens shown, the app's
 * printed Output, IDataService and the server's Store. The main host is the HostSetting.Variable
 * environment variable, which the app reads per request. Helpers that repoint it restore it in a
 * finally block, so later requests of the same test reach the test server again. Saved and Save
 * read and write the persisted UserInformation file through IFileService, and Next waits for a
 * newly shown screen of a given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GarreRia.Droid.Activities;
using GarreRia.Example;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>
    /// Entry and session from the program's start, and the rules of NetworkResetService that every job rests on.
    /// </summary>
    public class EntryJobTests
    {
        /// <summary>
        /// The guide opens from the login screen as GuideViewModel on GuideActivity, and its close
        /// command closes it again.
        /// </summary>
        [Fact]
        public void Guide_ShownFromLogin_StartClosesIt()
        {
            using (var app = TestApp.Start())
            {
                app.Shown<LoginViewModelEx>().ShowGuideCommand.Execute();

                var guide = app.Shown<GuideViewModel>();
                Assert.Equal(typeof(GuideActivity), ScreenPresenter.ViewFor(typeof(GuideViewModel)));
                guide.CloseCommand.Execute();
                // The close leaves no screen to inspect, so the "closed:" line in the output is
                // the only trace that it happened.
                Assert.Contains("closed: GuideViewModel", app.Output);
            }
        }

        /// <summary>
        /// Runs the version check three times on one app, editing the server's version entry in
        /// between. Raising VersionCode gives an optional update, and cancelling it or accepting it
        /// both let the check go on. A different VersionName makes the update forced. Accepting any
        /// update opens the download page.
        /// </summary>
        [Fact]
        public void NewerVersion_Prompts_CancelOrAnOptionalUpdateGoesOn_ForcedWhenTheNameDiffers_UpdateOpensTheDownload()
        {
            using (var app = TestApp.Start())
            {
                var login = app.Shown<LoginViewModelEx>();
                var prompts = new List<Tuple<bool, string, Action<bool>>>();
                // Records each prompt instead of showing a dialog: the forced flag, the version
                // text and the answer callback; the message text is dropped.
                login.ShowVersionUpdateDialog = (forced, version, text, answer) => prompts.Add(Tuple.Create(forced, version, answer));
                // Every version check reads this entry, so edits made to it below show in the next
                // check.
                var android = (JObject)app.Server.Store.Seed["versions"].First(v => (string)v["clienttype"] == "6");
                // Runs the version check and returns the prompt it shows.
                Tuple<bool, string, Action<bool>> Prompted(string what)
                {
                    // The count is taken before the command runs, so the wait tells this prompt
                    // apart from earlier ones, and prompts[shown] is exactly the one this run
                    // added.
                    var shown = prompts.Count;
                    login.VersionUpdateCommand.Execute();
                    TestApp.WaitFor(() => prompts.Count == shown + 1, what);
                    return prompts[shown];
                }

                // Only the code changes here, so the prompt shows the unchanged name with the new
                // code, 1.0(2), and is not forced.
                android["VersionCode"] = "2";
                var optional = Prompted("the update prompt");
                Assert.False(optional.Item1);
                Assert.Equal("1.0(2)", optional.Item2);
                // Answering false cancels the update. The check still finishes by loading the
                // saved login, and no download is opened.
                optional.Item3(false);
                TestApp.WaitFor(() => TestApp.VersionCheckEnded(login), "the saved login loaded");
                Assert.DoesNotContain("/download", app.Output);

                // This is the line the app prints when it starts the VIEW intent for the download
                // page, built from the test server's base URL.
                var download = "StartActivity: android.intent.action.VIEW " + Server() + "/download";
                // Accepting the same optional update opens the download, and the version check
                // still ends afterwards.
                Prompted("the update prompt again").Item3(true);
                Assert.Contains(download, app.Output);
                TestApp.WaitFor(() => TestApp.VersionCheckEnded(login), "the saved login loaded after the download opened");

                // With the name now 1.1 and the code still 2, the prompt reads 1.1(2) and is
                // forced.
                android["VersionName"] = "1.1";
                var forced = Prompted("the forced update prompt");
                Assert.True(forced.Item1);
                Assert.Equal("1.1(2)", forced.Item2);
                forced.Item3(true);
                // Exactly two downloads: one from the accepted optional update and one from the
                // forced update. The test doesn't wait for the check to end after a forced update.
                Assert.Equal(2, Regex.Matches(app.Output, Regex.Escape(download)).Count);
            }
        }

        // Errcode 40050 of checkallowaccess shows the limited-access dialog instead of going on; its button opens the online service.
        [Fact]
        public void AccessRefused_ShowsTheLimitedAccessDialog_NotTheVersionCheck()
        {
            using (var app = TestApp.Start())
            {
                // An empty rule list with allowothers false makes checkallowaccess refuse this
                // client.
                var access = app.Server.Store.Seed["access"];
                access["rules"] = new JArray();
                access["allowothers"] = false;
                var login = app.Shown<LoginViewModelEx>();
                var limited = false;
                login.ShowLimitAccessDialog = () => limited = true;
                // Throws if the version check runs past the refusal, which fails the test.
                login.ShowVersionUpdateDialog = (forced, version, text, answer) => throw new InvalidOperationException("no version check past a refusal");

                login.VersionUpdateCommand.Execute();
                TestApp.WaitFor(() => limited, "the limited-access dialog");
                TestApp.WaitFor(() => app.Output.Contains("您所在的地区限制访问"), "the server's message");
                // VersionData stays null, because no version reply was read after the refusal.
                Assert.Null(app.Resolve<IDataService>().VersionData);

                // The dialog's button opens the online service through a VIEW intent, which shows
                // in the output.
                login.DialogLimitAccessModel.LinkServiceCommand.Execute();
                Assert.Contains("StartActivity: android.intent.action.VIEW https://lc.chat/now/", app.Output);
            }
        }

        // The whole start: version check (finds the main URL), login, the sport login (sni → session cookie), Home and its menu read with that cookie.
        [Fact]
        public void LogInWithPassword_OpensTheSportSession_ReachesHomeWithItsMenu()
        {
            using (var app = TestApp.Start())
            {
                // CheckVersion runs the version check, and the main URL it sets ends in /api/.
                var login = app.CheckVersion();
                Assert.EndsWith("/api/", app.Resolve<INetworkResetService>().MainUrl);
                login.UserName = "demo01";
                login.Password = "demo12345";
                // Next waits until one more HomeViewModel is shown, so a Home from an earlier step
                // can't satisfy it.
                var home = Next<HomeViewModel>(app, () => login.LoginCommand.Execute());

                Assert.Equal(typeof(MainActivity), ScreenPresenter.ViewFor(typeof(HomeViewModel)));
                var data = app.Resolve<IDataService>();
                var member = app.Server.Store.Members["demo01"];
                // The app keeps the server member's Token, the same value that ByToken matches
                // against access_token together with membername.
                Assert.Equal(member.Token, data.Token);
                Assert.Equal("张三", data.RealName);
                Assert.Equal("13800000000", data.Phone);
                // The sport login turned the member's sni into a SPORT session, so the member is
                // now one of the Store's session values.
                Assert.Contains(member, app.Server.Store.Sessions.Values);
                // The menu counts arrive after Home shows and are read with the session cookie, so
                // the test waits for any count above zero.
                TestApp.WaitFor(() => home.TodayCount + home.EarlyCount + home.ParlayCount > 0, "the menu counts");
                Assert.Equal("demo01", Saved(app).UserName);
                // This test leaves IsSavePassword unset, and the password field is emptied after
                // the login.
                Assert.Equal(string.Empty, login.Password);
            }
        }

        // A harmless mistake: an empty field is caught before any request; a wrong password is refused by the server (errcode, errmsg shown, null result).
        [Fact]
        public void EmptyFieldsAndAWrongPassword_AreRefusedWithTheirMessages()
        {
            using (var app = TestApp.Start())
            {
                var login = app.CheckVersion();
                login.UserName = "";
                login.Password = "demo12345";
                // An empty user name is caught by the client with its own message, before any
                // request is sent.
                login.LoginCommand.Execute();
                Assert.Contains("亲，用户名不能为空哦。", app.Output);
                login.UserName = "demo01";
                login.Password = null;
                // A null password is caught the same way, after the name check has passed.
                login.LoginCommand.Execute();
                Assert.Contains("亲，密码不能为空哦。", app.Output);

                login.Password = "wrong-one";
                login.LoginCommand.Execute();
                // A wrong password does reach the server. It refuses with its errmsg, no token is
                // stored and Home never shows.
                TestApp.WaitFor(() => app.Output.Contains("用户名或密码错误"), "the server's refusal");
                Assert.True(string.IsNullOrEmpty(app.Resolve<IDataService>().Token));
                Assert.Null(app.Shown<HomeViewModel>());

                // Makes the same refusal directly. ExecuteMain returns null and leaves the
                // server's errmsg on the method's ErrorMessage.
                var refused = new LoginMethod { UserName = "demo01", Password = "wrong-one" };
                Assert.Null(app.Resolve<INetworkResetService>().ExecuteMain(refused).Result);
                Assert.Equal("用户名或密码错误", refused.ErrorMessage);
                // The output holds two toasts, one from the login command and one from this direct
                // request, so ExecuteMain toasts the errmsg itself.
                TestApp.WaitFor(() => Regex.Matches(app.Output, "toast: 用户名或密码错误").Count == 2, "the message of the refused request");
            }
        }

        // The proxy line: the sport login goes to the proxy found by the ping; remember-password keeps the password and both choices are saved.
        [Fact]
        public void ProxyAndRememberPassword_AreUsedAndSaved()
        {
            using (var app = TestApp.Start())
            {
                var login = app.CheckVersion();
                // The proxy ping runs asynchronously and fills SportProxyUrl when it ends, so the
                // test waits before enabling the proxy.
                login.GetBestSportProxyUrlCommand.Execute();
                TestApp.WaitFor(() => login.SportProxyUrl != null, "the proxy ping");
                login.IsSportProxyEnable = true;
                login.IsSavePassword = true;
                login.UserName = "demo01";
                login.Password = "demo12345";
                Next<HomeViewModel>(app, () => login.LoginCommand.Execute());

                // The chosen proxy is one of the three hosts the pattern allows, all on port 8080.
                Assert.Matches(@"^http://203\.0\.113\.1[012]:8080$", login.SportProxyUrl);
                // With IsSportProxyEnable set, the proxy becomes the SportUrl that the sport login
                // uses.
                Assert.Equal(login.SportProxyUrl, app.Resolve<INetworkResetService>().SportUrl);
                Assert.Equal("demo12345", login.Password);
                var saved = Saved(app);
                Assert.True(saved.IsSportProxyEnable);
                Assert.True(saved.IsSavePassword);
                Assert.Equal("demo12345", saved.Password);
            }
        }

        /// <summary>
        /// A saved login with a GesturePassword makes the login screen show the gesture pad. A
        /// wrong pattern is refused with a message, and the right one logs in with the saved name
        /// and password.
        /// </summary>
        [Fact]
        public void SavedGesture_ShowsThePad_AWrongPatternIsRefused_TheRightOneLogsIn()
        {
            using (var app = TestApp.Start())
            {
                // The file is written before the version check, because the saved login is read
                // while that check runs.
                Save(app, new UserInformation { UserName = "demo01", Password = "demo12345", GesturePassword = "14789", IsLiveVideoEnable = true });
                var login = app.Shown<LoginViewModelEx>();
                var pad = false;
                login.ShowGestureUnLockView = () => pad = true;
                app.CheckVersion();
                TestApp.WaitFor(() => pad, "the gesture pad");

                // The pattern 1478 is the saved 14789 without its last point, and it is still
                // refused, so only the whole string matches.
                login.LoginWithGestureCommand.Execute("1478");
                Assert.Contains("手势密码输入不正确。", app.Output);
                Next<HomeViewModel>(app, () => login.LoginWithGestureCommand.Execute("14789"));
                Assert.Equal(app.Server.Store.Members["demo01"].Token, app.Resolve<IDataService>().Token);
            }
        }

        // A password login and a logout keep the gesture lock, the favourites and the fingerprint switch that were saved.
        [Fact]
        public void SavedLogin_KeepsGestureFavouritesAndFingerprint_ThroughLogoutAndAPasswordLogin()
        {
            using (var app = TestApp.Start())
            {
                // The lock, the fingerprint switch and a favourite are set on the logged-in
                // UserInfo. The assertions below show all three are in the saved file after a
                // logout and a new password login.
                app.LogIn();
                var data = app.Resolve<IDataService>();
                data.UserInfo.GesturePassword = "14789";
                data.UserInfo.IsFingerPrintEnable = true;
                data.AddIntoCollection("1001").Wait();

                LogOut(app);
                // The version check fills in the saved user name, so only the password needs
                // typing.
                var login = app.CheckVersion();
                login.Password = "demo12345";
                Next<HomeViewModel>(app, () => login.LoginCommand.Execute());

                var saved = Saved(app);
                Assert.Equal("14789", saved.GesturePassword);
                Assert.Equal(new[] { "1001" }, saved.CollectionList);
                Assert.True(saved.IsFingerPrintEnable);
            }
        }

        // The fingerprint on the view-model level: the stand-in has no sensor, so the fingerprint does nothing; Face ID's answer logs in with the saved login.
        [Fact]
        public void Fingerprint_NoSensorFallsBack_FaceIdLogsInWithTheSavedLogin()
        {
            using (var app = TestApp.Start())
            {
                Save(app, new UserInformation { UserName = "demo01", Password = "demo12345", IsFingerPrintEnable = true });
                // Registers the library's fingerprint and builds the plain LoginViewModel through
                // the container, not the LoginViewModelEx the app shows.
                Mvx.RegisterSingleton<IFingerprint>(CrossFingerprint.Current);
                var login = Mvx.IocConstruct<LoginViewModel>();
                app.CheckVersion();
                login.LoadDataCommand.Execute();
                TestApp.WaitFor(() => app.Resolve<IDataService>().UserInfo != null, "the saved login");

                ((MvxAsyncCommand)login.VerificationFingerPrintCommand).ExecuteAsync().Wait();
                // Here the fingerprint command logs nothing in, and the token stays empty.
                Assert.True(string.IsNullOrEmpty(app.Resolve<IDataService>().Token));

                // The Face ID prompt is answered yes at once. The view model then logs in with the
                // saved login and leads to MainViewModel.
                login.VerificationFaceIdAction = answer => answer(true);
                Next<MainViewModel>(app, () => login.VerificationFaceIdCommand.Execute());
                Assert.Equal(app.Server.Store.Members["demo01"].Token, app.Resolve<IDataService>().Token);
            }
        }

        // The betting app hands over (garreria:?token=…&membername=…, as LoginActivity reads it) a token it got from the main site.
        [Fact]
        public void DeepLink_LogsInWithTheHandedToken_AndKeepsAUserInfoWithoutSavingIt()
        {
            using (var app = TestApp.Start())
            {
                // Gets a valid token straight from the server, the way the other app would before
                // handing it over.
                var token = app.Resolve<INetworkResetService>().ExecuteMain(new LoginMethod { UserName = "demo01", Password = "demo12345" }).Result.Token;

                // Publishing the URL-scheme message is the step a deep link triggers. The app logs
                // in with that token and name.
                Next<HomeViewModel>(app, () => app.Resolve<IMessengerService>().PublishUrlSchemeMessage(token, "demo01"));

                var data = app.Resolve<IDataService>();
                Assert.Equal(token, data.Token);
                Assert.Equal("demo01", data.UserName);
                Assert.Equal("demo01", data.UserInfo.UserName);
                // UserInfo is filled in memory, but no UserInformation file is written, so Saved
                // returns null.
                Assert.Null(Saved(app));
            }
        }

        /// <summary>
        /// Registration creates the member on the server with the typed password. It then logs in
        /// and opens the sport session, reaching Home.
        /// </summary>
        [Fact]
        public void Register_CreatesTheMember_AndLogsIntoTheSportsbook()
        {
            using (var app = TestApp.Start())
            {
                var login = app.CheckVersion();
                var panel = false;
                // After a successful registration the screen switches back to the login panel, and
                // this flag records that.
                login.ShowLoginView = () => panel = true;
                login.UserNameInRegister = "newuser1";
                login.PasswordInRegister = "abcd1234";
                login.ConfirmPasswordInRegister = "abcd1234";
                Next<HomeViewModel>(app, () => login.RegisterCommand.Execute());

                Assert.True(panel);
                Assert.Contains("恭喜您，账号注册成功！", app.Output);
                var member = app.Server.Store.Members["newuser1"];
                // The server stored the new member with exactly the password that was typed.
                Assert.Equal("abcd1234", member.Password);
                Assert.Equal(member.Token, app.Resolve<IDataService>().Token);
                Assert.Contains(member, app.Server.Store.Sessions.Values);
            }
        }

        // The client's checks in their order, then the server's refusal of a taken name.
        [Fact]
        public void Register_ChecksEachField_AndATakenNameIsRefused()
        {
            using (var app = TestApp.Start())
            {
                var login = app.CheckVersion();
                // Each row holds a user name, password, confirmation and the expected toast. The
                // rows go through the checks in the order the client applies them: empty name,
                // empty password, empty confirmation, a name with a character other than letters
                // or digits, a password shorter than 8, and confirmation mismatch.
                var cases = new[]
                {
                    new[] { "", "abcd1234", "abcd1234", "亲，要填写用户名哦！(5-15位的数字或字母组合)" },
                    new[] { "newuser1", "", "abcd1234", "亲，要填写密码哦！(8-20位的数字或字母组合)" },
                    new[] { "newuser1", "abcd1234", "", "亲，要确认密码哦！(8-20位的数字或字母组合)" },
                    new[] { "new_user", "abcd1234", "abcd1234", "亲，用户名错误，5-15位的数字或字母组合" },
                    new[] { "newuser1", "abc123", "abc123", "亲，密码错误，8-20位的数字或字母组合" },
                    new[] { "newuser1", "abcd1234", "abcd12345", "亲，密码不一致哦。请重新输入～" },
                };
                foreach (var c in cases)
                {
                    login.UserNameInRegister = c[0];
                    login.PasswordInRegister = c[1];
                    login.ConfirmPasswordInRegister = c[2];
                    login.RegisterCommand.Execute();
                    Assert.Contains("toast: " + c[3], app.Output);
                }
                // None of the refused attempts created the member, so every refusal happened
                // before the server could register it.
                Assert.False(app.Server.Store.Members.ContainsKey("newuser1"));

                // A taken name passes every client check. The server refuses it, and the app shows
                // its failure message along with the server's errmsg.
                login.UserNameInRegister = "demo02";
                login.PasswordInRegister = login.ConfirmPasswordInRegister = "abcd1234";
                login.RegisterCommand.Execute();
                TestApp.WaitFor(() => app.Output.Contains("注册失败，网络状况不佳～") && app.Output.Contains("用户名已存在"), "the refusal");
                // demo02 keeps its seeded password, so the refused registration left the existing
                // member as it was.
                Assert.Equal("demo67890", app.Server.Store.Members["demo02"].Password);
            }
        }

        /// <summary>
        /// Reset by phone: get-code starts a countdown and the server prints the code it texts. A
        /// matching code leads to the new-password step, whose commit closes both steps and changes
        /// the member's password.
        /// </summary>
        [Fact]
        public void ResetPasswordByPhone_WithTheTextedCode()
        {
            using (var app = TestApp.Start())
            {
                var login = app.CheckVersion();
                login.ForgotPasswordCommand.Execute();
                var byPhone = app.Shown<FindPasswordByPhoneViewModel>();
                Assert.Equal(typeof(FindPasswordByPhoneActivity), ScreenPresenter.ViewFor(typeof(FindPasswordByPhoneViewModel)));
                byPhone.Phone = "13800000000";
                // A well-formed phone number enables get-code.
                Assert.True(byPhone.IsGetCodeEnable);
                byPhone.GetCodeCommand.Execute();
                TestApp.WaitFor(() => byPhone.GetCodeButtonText != "获取", "the countdown");
                // The button shows the seconds left followed by s, and the pattern accepts 50 to
                // 69 seconds.
                Assert.Matches("^[56][0-9]s$", byPhone.GetCodeButtonText);
                // Code reads the last code the server printed for this phone.
                byPhone.Code = Code(app);
                Assert.True(byPhone.IsCommitEnable);

                var reset = Next<FindPasswordViewModel>(app, () => byPhone.GoNextCommand.Execute());
                Assert.Equal(typeof(FindPasswordActivity), ScreenPresenter.ViewFor(typeof(FindPasswordViewModel)));
                reset.NewPassword = "newpass123";
                reset.ConfirmPassword = "newpass123";
                reset.CommitCommand.Execute();
                // Both steps close on commit. The test waits for the first step to close, then
                // checks the message and the second close.
                TestApp.WaitFor(() => app.Output.Contains("closed: FindPasswordByPhoneViewModel"), "both steps closed");
                Assert.Contains("密码重置成功。", app.Output);
                Assert.Contains("closed: FindPasswordViewModel", app.Output);
                Assert.Equal("newpass123", app.Server.Store.Members["demo01"].Password);
            }
        }

        // Get-code waits for a well-formed phone; a wrong code is refused and the step stays open.
        [Fact]
        public void MalformedPhoneAndWrongCode_AreRefused()
        {
            using (var app = TestApp.Start())
            {
                app.CheckVersion().ForgotPasswordCommand.Execute();
                var byPhone = app.Shown<FindPasswordByPhoneViewModel>();
                // This ten-digit number starting with 2 keeps get-code disabled; the eleven-digit
                // number below enables it.
                byPhone.Phone = "2380000000";
                Assert.False(byPhone.IsGetCodeEnable);
                byPhone.Phone = "13800000000";
                byPhone.GetCodeCommand.Execute();
                TestApp.WaitFor(() => byPhone.GetCodeButtonText != "获取", "the countdown");
                // Picks a six-digit code that surely differs from the texted one: 000000, or
                // 111111 if the texted code is 000000.
                byPhone.Code = Code(app) == "000000" ? "111111" : "000000";
                Assert.True(byPhone.IsCommitEnable);

                // The phone step doesn't check the code. The wrong code is refused only when the
                // new password is committed.
                var reset = Next<FindPasswordViewModel>(app, () => byPhone.GoNextCommand.Execute());
                reset.NewPassword = reset.ConfirmPassword = "newpass123";
                reset.CommitCommand.Execute();
                TestApp.WaitFor(() => app.Output.Contains("验证码错误或已过期"), "the refusal");
                // The new-password step stays open, and the member still has the seeded password.
                Assert.DoesNotContain("closed: FindPasswordViewModel", app.Output);
                Assert.Equal("demo12345", app.Server.Store.Members["demo01"].Password);
            }
        }

        // H5: the sportsbook opens in the browser at a sport login URL that the server issued for this member.
        [Fact]
        public void H5Sportsbook_OpensTheMembersSportLoginInTheBrowser()
        {
            using (var app = TestApp.Start())
            {
                app.LogIn();
                app.Shown<LoginViewModelEx>().LoginH5SportCommand.Execute();
                TestApp.WaitFor(() => app.Output.Contains("/zh-cn/sports?sni="), "the browser");

                // Takes the sni from the printed VIEW intent. It must be the member's own Sni, the
                // one-time value that the sport login turns into a session.
                var sni = Regex.Match(app.Output, @"VIEW \S+/zh-cn/sports\?sni=(\w+)").Groups[1].Value;
                Assert.Equal(app.Server.Store.Members["demo01"].Sni, sni);
            }
        }

        // Customer service from the login screen, from Home (its own screen) and the floating URL of the version reply.
        [Fact]
        public void CustomerService_FromLoginAndHome_OpensTheServiceUrlOfTheVersionReply()
        {
            using (var app = TestApp.Start())
            {
                // A relative CustomerURL is resolved against the server's base URL, which is what
                // the expected line is built from.
                app.Server.Store.Seed["versions"].First(v => (string)v["clienttype"] == "6")["CustomerURL"] = "/kefu";
                var login = app.CheckVersion();
                var url = "StartActivity: android.intent.action.VIEW " + Server() + "/kefu";
                login.GoCustomerServiceCommand.Execute();
                Assert.Contains(url, app.Output);

                var home = app.LogIn();
                home.GoCustomerServiceCommand.Execute();
                var service = app.Shown<CustomerServiceViewModel>();
                Assert.Equal(typeof(CustomerServiceActivity), ScreenPresenter.ViewFor(typeof(CustomerServiceViewModel)));
                service.GoCustomerServiceCommand.Execute();
                // Two launches, one from the login screen and one from Home's customer service
                // screen, both with the same URL.
                Assert.Equal(2, Regex.Matches(app.Output, Regex.Escape(url)).Count);
            }
        }

        // Logout: back to login, the session and the statement token dropped, Home's menu timer stopped, the saved login shown again.
        [Fact]
        public void LogOut_ReturnsToLogin_DropsTheSession_KeepsTheSavedLogin()
        {
            using (var app = TestApp.Start())
            {
                var first = app.Shown<LoginViewModelEx>();
                // Remember-password is set before logging in, so the saved login keeps the
                // password that the login screen shows after logout.
                first.IsSavePassword = true;
                var home = app.LogIn();
                // Waits for Home's menu timer to start, so its cancellation can be checked after
                // the logout.
                TestApp.WaitFor(() => home.CancellationTokenSource != null, "the menu timer");
                var data = app.Resolve<IDataService>();
                // A statement token set by hand, so the test can see the logout clear it.
                data.QueryToken = "statement-token";

                var login = LogOut(app);
                // The logout leaves Token as an empty string and QueryToken as null.
                Assert.Equal(string.Empty, data.Token);
                Assert.Null(data.QueryToken);
                Assert.True(home.CancellationTokenSource.IsCancellationRequested);

                app.CheckVersion();
                // The new login screen is filled from the saved file only after a version check,
                // so the test waits for the saved password to appear.
                TestApp.WaitFor(() => login.Password == "demo12345", "the saved login");
                Assert.Equal("demo01", login.UserName);
                Assert.True(login.IsSavePassword);
            }
        }

        // Errcode 40023 (another login took the session): the lost-session message, the session dropped and back to login.
        [Fact]
        public void SessionTimeout_ReturnsToLogin()
        {
            using (var app = TestApp.Start())
            {
                var home = app.LogIn();
                var reset = app.Resolve<INetworkResetService>();
                // A second login through the main API makes the server answer the app's next
                // request with the lost-session errcode.
                reset.ExecuteMain(new LoginMethod { UserName = "demo01", Password = "demo12345" }).Wait();

                var before = app.Screens.Snapshot().Length;
                // That request returns null, and the app opens a fresh login screen. Skip(before)
                // looks only at screens shown after the request.
                Assert.Null(reset.Execute(new GetUserWalletMethod()).Result);
                TestApp.WaitFor(() => app.Screens.Snapshot().Skip(before).OfType<LoginViewModelEx>().Any(), "the login screen");
                Assert.Contains("您的登录已经失效～，请重新登录。", app.Output);
                Assert.Equal(string.Empty, app.Resolve<IDataService>().Token);
                Assert.True(home.CancellationTokenSource.IsCancellationRequested);
            }
        }

        // An empty or unreadable body is a failed read (with its message); the body "null" is no data and no error.
        [Fact]
        public void EmptyOrUnreadableBody_FailsWithAMessage_NullBody_IsNoDataSilently()
        {
            using (var app = TestApp.Start())
            {
                var reset = app.Resolve<INetworkResetService>();
                // MainUrl is set to a fixed address, yet each request below still reaches the
                // listener that Answered puts in the host setting.
                reset.MainUrl = "http://www.sportsbook.example/api/";

                var empty = new CheckAccessMethod();
                // An empty body can't be deserialized: the result is null, ErrorType is
                // JsonConvertError and the lost-login message shows.
                Assert.Null(Answered(reset, empty, ""));
                Assert.Equal(ErrorEnum.JsonConvertError, empty.ErrorType);
                TestApp.WaitFor(() => app.Output.Contains("您的登录可能已经失效～, 请重新登录试试。"), "the message");

                var unreadable = new CheckAccessMethod();
                Assert.Null(Answered(reset, unreadable, "<html><body>Service Unavailable</body></html>"));
                Assert.Equal(ErrorEnum.JsonConvertError, unreadable.ErrorType);
                // The message is awaited at least twice, once for each failed read.
                TestApp.WaitFor(() => Regex.Matches(app.Output, "您的登录可能已经失效～, 请重新登录试试。").Count >= 2, "the message again");

                var none = new CheckAccessMethod();
                // The JSON literal null reads as a null result without error, so ErrorType stays
                // Success and no message is expected.
                Assert.Null(Answered(reset, none, "null"));
                Assert.Equal(ErrorEnum.Success, none.ErrorType);
            }
        }

        // No main host answers at the start (offline): the version check still ends with the saved login loaded, and once
        // the network is back a login goes through the default main host.
        [Fact]
        public void NoHostAnswers_TheLoginIsNotLeftBusy_AndGoesThroughOnceOnline()
        {
            using (var app = TestApp.Start())
            {
                var login = app.Shown<LoginViewModelEx>();
                var server = Server();
                // Points the host setting at a free port where nothing listens, so every main
                // request fails.
                Environment.SetEnvironmentVariable(HostSetting.Variable, $"http://127.0.0.1:{TestApp.FreePort()}");
                try
                {
                    login.VersionUpdateCommand.Execute();
                    // The check must still end with the saved login loaded, not stay busy. The
                    // finally block then restores the real server.
                    TestApp.WaitFor(() => TestApp.VersionCheckEnded(login), "the saved login loaded");
                }
                finally
                {
                    Environment.SetEnvironmentVariable(HostSetting.Variable, server);
                }

                login.UserName = "demo01";
                login.Password = "demo12345";
                login.LoginCommand.Execute();
                // Once the setting is restored, a login reaches the server and Home shows.
                TestApp.WaitFor(() => app.Shown<HomeViewModel>() != null, "Home");
            }
        }

        /// <summary>Runs an action and returns the next screen of type T that it leads to.</summary>
        private static T Next<T>(TestApp app, Action action) where T : class, IMvxViewModel
        {
            // Counts the screens of type T before acting, so a T that is already shown doesn't end
            // the wait.
            var before = app.Screens.Snapshot().OfType<T>().Count();
            action();
            TestApp.WaitFor(() => app.Screens.Snapshot().OfType<T>().Count() > before, typeof(T).Name);
            return app.Shown<T>();
        }

        /// <summary>Logs out from the personal centre, as its button does; returns the login screen shown.</summary>
        private static LoginViewModelEx LogOut(TestApp app)
        {
            // Logout sits in the personal centre, which is reached from Home.
            app.Shown<HomeViewModel>().GoPersonalCommand.Execute();
            return Next<LoginViewModelEx>(app, () => app.Shown<PersonalViewModel>().LoginOutCommand.Execute());
        }

        private static UserInformation Saved(TestApp app)
        {
            var files = app.Resolve<IFileService>();
            // Returns null when no saved login file exists, which the deep-link test relies on.
            return files.ExistsAsync("UserInformation").Result ? JsonConvert.DeserializeObject<UserInformation>(files.ReadTextAsync("UserInformation").Result) : null;
        }

        private static void Save(TestApp app, UserInformation info)
        {
            // Replaces any saved login, so the next version check loads this one.
            app.Resolve<IFileService>().WriteTextAsync("UserInformation", JsonConvert.SerializeObject(info)).Wait();
        }

        /// <summary>The last code the server texted (printed) for the demo phone.</summary>
        private static string Code(TestApp app)
        {
            // The last match wins, so a repeated code request gives the newest code. The result is
            // null if no code has been printed.
            var match = Regex.Matches(app.Output, @"code for 13800000000: (\d+)").Cast<Match>().LastOrDefault();
            return match?.Groups[1].Value;
        }

        /// <summary>
        /// The host setting holds the test server's base URL, and expected URLs are built from it.
        /// </summary>
        private static string Server() => Environment.GetEnvironmentVariable(HostSetting.Variable);

        /// <summary>Sends a request through the app's NetworkResetService to a listener on this machine that answers the body given.</summary>
        private static T Answered<T>(INetworkResetService reset, NetMethodBase<T> method, string body)
        {
            // A listener on a free local port stands in as the main host for one request. Answered
            // sends the request, answers it with the given body and returns what ExecuteMain made
            // of it.
            var port = TestApp.FreePort();
            var server = Server();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                Environment.SetEnvironmentVariable(HostSetting.Variable, $"http://127.0.0.1:{port}");
                try
                {
                    // The request starts before GetContext, because GetContext blocks until a
                    // request arrives.
                    var sent = reset.ExecuteMain(method);
                    var context = listener.GetContext();
                    // Requests of earlier tests' apps that are still under way come here too while the setting points here.
                    while (!context.Request.Url.AbsolutePath.EndsWith(method.Module))
                    {
                        // Answers those requests with 404, so they end instead of waiting on a
                        // listener that never replies.
                        context.Response.StatusCode = 404;
                        context.Response.Close();
                        context = listener.GetContext();
                    }
                    // The body is written as UTF-8 with the default status of 200, so only its
                    // content can make the read fail.
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    // Result waits until the app has read and deserialized the body.
                    return sent.Result;
                }
                finally
                {
                    // Restores the test server even when the request throws, so the rest of the
                    // test reaches it again.
                    Environment.SetEnvironmentVariable(HostSetting.Variable, server);
                }
            }
        }
    }
}
