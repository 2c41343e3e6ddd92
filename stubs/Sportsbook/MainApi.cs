// MAIN site of the GarreRia backend replacement: the /api/*.ashx requests (login, cashier, account, messages, promotion), the live-match page and the payment-gateway pages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Sportsbook
{
    public partial class SportsbookServer
    {
        private const int SessionExpired = 40023;
        private const int AccessLimited = 40050;
        private const int BadInput = 10001;
        private const int LoginRefused = 10002;
        private const int NameTaken = 10003;
        private const int BadAmount = 20001;
        private const int ShortOfFunds = 20002;
        private const int Maintenance = 20003;
        private const int BadCode = 30001;
        private const int NotFound = 30002;

        partial void RegisterMain()
        {
            // Start-up and login
            Map("/api/vsesion.ashx", Versions);
            Map("/api/checkallowaccess.ashx", CheckAccess);
            Map("/api/loginSports.ashx", Login);
            Map("/api/loginMainToSport.ashx", LoginFromBet);
            Map("/api/register.ashx", Register);
            MapMember("OpenProduct.ashx", OpenProduct);
            Map("/api/sportradermatches.ashx", r => Response.Json(new JObject { ["LMTMatchSourceJoinData"] = new JObject { ["Matches"] = new JObject { ["Match"] = Seed("livematches") } } }));
            Map("/sportradder.aspx", LiveMatchPage);
            Map("/download", DownloadPage);

            // Cashier
            MapMember("thirdpaybanklist.ashx", (r, m) => Ok(new { banklist = Seed("thirdpaybanks") }));
            MapMember("topspeedpaybanklist.ashx", (r, m) => Ok(new { banklist = Seed("topspeedbanks") }));
            MapMember("outbanklist.ashx", (r, m) => Ok(new { banklist = Seed("outbanks") }));
            MapMember("thirdpaysetting.ashx", ThirdPaySetting);
            MapMember("depositlist.ashx", DepositList);
            MapMember("deposit.ashx", Deposit);
            MapMember("topspeedalipay.ashx", TopSpeedAlipay);
            MapMember("userwallet.ashx", UserWallet);
            MapMember("transfer.ashx", Transfer);
            MapMember("withdrawalsetting.ashx", WithdrawalSetting);
            MapMember("withdrawal.ashx", Withdrawal);
            MapMember("translist.ashx", TransList);
            foreach (var path in Seed("deposit")["methods"].Select(d => (string)d["PaymentUrl"]).Where(u => !string.IsNullOrEmpty(u)).Distinct())
                Map(path, PaymentPage);

            // Bank cards and regions
            MapMember("bankcardlist.ashx", (r, m) => Ok(new { items = m.Cards.Select(CardJson) }));
            MapMember("addbank.ashx", AddBank);
            MapMember("deletebankcard.ashx", DeleteBankCard);
            MapMember("provincelist.ashx", (r, m) => Ok(new { items = Places(Seed("provinces")) }));
            MapMember("citylist.ashx", (r, m) => Ok(new { items = Places(Seed("provinces").FirstOrDefault(p => (string)p["id"] == r["provinceid"])?["cities"]) }));
            MapMember("arealist.ashx", (r, m) => Ok(new { items = Places(Seed("provinces").SelectMany(p => p["cities"]).FirstOrDefault(c => (string)c["id"] == r["cityid"])?["areas"]) }));

            // Account and security
            MapMember("sendphonecode.ashx", SendPhoneCode);
            MapMember("bindphone.ashx", BindPhone);
            MapMember("unbindphone.ashx", UnBindPhone);
            MapMember("sendemailcode.ashx", SendEmailCode);
            MapMember("bindemail.ashx", BindEmail);
            MapMember("edituserinfo.ashx", EditUserInfo);
            MapMember("modifypassword.ashx", ModifyPassword);
            Map("/api/mobilecode.ashx", MobileCode);
            Map("/api/findpassword.ashx", FindPassword);

            // Messages
            MapMember("receivemessagelist.ashx", (r, m) => Ok(new { items = Page(m.Inbox.OrderByDescending(i => i.Time), r).Select(i => new { id = i.Id, subject = i.Subject, status = i.Read ? 1 : 0, content = i.Content, addtime = Stamp(i.Time) }) }));
            MapMember("sendmessagelist.ashx", (r, m) => Ok(new { items = Page(m.Outbox.OrderByDescending(t => t.Time), r).Select(t => new { id = t.Id, subject = t.Subject, status = t.Replies.Any(x => !x.IsMember) ? 1 : 0, content = t.Message, addtime = Stamp(t.Time) }) }));
            MapMember("viewmessage.ashx", ViewMessage);
            MapMember("viewoutboxmessage.ashx", ViewOutboxMessage);
            MapMember("deletemessage.ashx", DeleteMessage);
            MapMember("replymessage.ashx", ReplyMessage);
            MapMember("sendmessage.ashx", SendMessage);

            // Promotion
            MapMember("fifaactivityinfo.ashx", (r, m) => Ok(new { items = new[] { Activity(m) } }));
            MapMember("fifaactivityhistory.ashx", (r, m) => Ok(new { items = Seed("fifa")["history"] }));
            MapMember("fifaactivitygetreward.ashx", GetReward);
            MapMember("fifaactivitycheckstatus.ashx", (r, m) => Ok(new { actionstatus = (string)Activity(m)["actionstatus"], claimed = m.RewardClaimed }));
        }

        /// <summary>Maps a MAIN module that needs the member named by membername and access_token.</summary>
        private void MapMember(string module, Func<Request, Member, Response> handler)
        {
            Map("/api/" + module, r =>
            {
                var member = Store.ByToken(r);
                return member == null ? Fail(SessionExpired, "您的登录已经失效，请重新登录。") : handler(r, member);
            });
        }

        private JToken Seed(string key) => Store.Seed[key];

        private static Response Ok(object fields = null)
        {
            var answer = new JObject { ["errcode"] = 0, ["errmsg"] = "" };
            if (fields != null)
                foreach (var property in JObject.FromObject(fields).Properties())
                    answer[property.Name] = property.Value;
            return Response.Json(answer);
        }

        private static Response Fail(int code, string message) => Response.Json(new JObject { ["errcode"] = code, ["errmsg"] = message });

        private static string Stamp(DateTime time) => time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>A positive amount as the client writes a float (culture of the device, usually a dot).</summary>
        private static bool TryAmount(string text, out decimal amount)
        {
            return (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount)
                    || decimal.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out amount)) && amount > 0;
        }

        /// <summary>A host-relative URL of the seed made absolute on the host the caller used.</summary>
        private static string OnHost(Request request, string url) => url != null && url.StartsWith("/") ? request.Host + url : url;

        /// <summary>Rows of a list from the record offset pageindex, pagesize rows (20 when not given).</summary>
        private static IEnumerable<T> Page<T>(IEnumerable<T> rows, Request request)
        {
            int.TryParse(request["pageindex"], out var offset);
            if (!int.TryParse(request["pagesize"], out var size) || size <= 0)
                size = 20;
            return rows.Skip(Math.Max(offset, 0)).Take(size).ToList();
        }

        #region Start-up and login

        private Response Versions(Request request)
        {
            var clientType = request["clienttype"];
            return Response.Json(new JArray(Seed("versions")
                .Where(v => string.IsNullOrEmpty(clientType) || (string)v["clienttype"] == clientType)
                .Select(v => new JObject
                {
                    ["PackageName"] = v["PackageName"],
                    ["VersionName"] = v["VersionName"],
                    ["VersionCode"] = v["VersionCode"],
                    ["Description"] = v["Description"],
                    ["UpdateURL"] = OnHost(request, (string)v["UpdateURL"]),
                    ["DowloadURL"] = OnHost(request, (string)v["DowloadURL"]),
                    ["CustomerURL"] = OnHost(request, (string)v["CustomerURL"])
                })));
        }

        private Response CheckAccess(Request request)
        {
            var access = Seed("access");
            var rule = access["rules"].FirstOrDefault(x => request.RemoteAddress.StartsWith((string)x["ip"], StringComparison.Ordinal));
            var allowed = rule == null ? (bool)access["allowothers"] : (bool)rule["allow"];
            var area = rule == null ? "" : (string)rule["area"];
            if (!allowed)
                return Response.Json(new JObject { ["errcode"] = AccessLimited, ["errmsg"] = (string)access["message"], ["ip"] = request.RemoteAddress, ["area"] = area });
            return Ok(new { ip = request.RemoteAddress, area });
        }

        /// <summary>Issues a one-time sni for the member and returns the sport login URL that carries it.</summary>
        private string SportLoginUrl(Request request, Member member)
        {
            member.Sni = Store.NewId(16);
            return request.Host + "/zh-cn/sports?sni=" + member.Sni;
        }

        private Response LoginAnswer(Request request, Member member)
        {
            return Ok(new { token = member.Token, membername = member.Name, firstName = member.RealName, mobilePhone = member.Phone, email = member.Email, url = SportLoginUrl(request, member) });
        }

        private Response Login(Request request)
        {
            var name = request["membername"];
            var password = request["password"];
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
                return Fail(BadInput, "用户名和密码不能为空");
            if (!Store.Members.TryGetValue(name, out var member) || member.Password != password)
                return Fail(LoginRefused, "用户名或密码错误");
            member.Token = Store.NewId();
            return LoginAnswer(request, member);
        }

        private Response LoginFromBet(Request request)
        {
            var name = request["membername"];
            var token = request["membertoken"];
            if (name == null || !Store.Members.TryGetValue(name, out var member) || string.IsNullOrEmpty(token) || member.Token != token)
                return Fail(SessionExpired, "您的登录已经失效，请重新登录。");
            return LoginAnswer(request, member);
        }

        private Response Register(Request request)
        {
            var name = request["membername"] ?? "";
            var password = request["password"] ?? "";
            if (!Regex.IsMatch(name, "^[A-Za-z0-9]{5,15}$"))
                return Fail(BadInput, "用户名须为5-15位的数字或字母组合");
            if (!Regex.IsMatch(password, "^.{8,20}$"))
                return Fail(BadInput, "密码须为8-20位");
            if (password != request["cmfpassword"])
                return Fail(BadInput, "两次输入的密码不一致");
            if (Store.Members.ContainsKey(name))
                return Fail(NameTaken, "用户名已存在");
            var member = new Member { Name = name, Password = password, Token = Store.NewId() };
            Store.Members[name] = member;
            return Ok(new { membername = name, access_token = member.Token, plocations = new { sports = SportLoginUrl(request, member) } });
        }

        private Response OpenProduct(Request request, Member member)
        {
            var product = Seed("products").FirstOrDefault(p => (string)p["productid"] == request["productid"]);
            if (product == null)
                return Fail(NotFound, "产品不存在");
            if (!(bool)product["open"])
                return Fail(Maintenance, (string)product["name"] + "维护中");
            return Ok(new { location = SportLoginUrl(request, member) });
        }

        private Response LiveMatchPage(Request request)
        {
            var id = request["matchId"] ?? "";
            var match = Seed("livematches").FirstOrDefault(m => (string)m["statisticsMatchId"] == id);
            var text = match == null
                ? "未找到比赛 " + WebUtility.HtmlEncode(id)
                : "比赛 " + WebUtility.HtmlEncode(id) + "（赛事 " + (string)match["idOfSource"] + "）的实况动画在此显示。覆盖级别：" + (string)match["LMTCoverageLevel"];
            return Response.Html("<html><head><meta charset=\"utf-8\"><title>实况</title></head><body><p>" + text + "</p></body></html>");
        }

        private Response DownloadPage(Request request)
        {
            var rows = string.Concat(Seed("versions").Select(v => "<li>" + WebUtility.HtmlEncode((string)v["PackageName"]) + " " + WebUtility.HtmlEncode((string)v["VersionName"]) + "(" + (string)v["VersionCode"] + ")</li>"));
            return Response.Html("<html><head><meta charset=\"utf-8\"><title>下载</title></head><body><p>最新版本：</p><ul>" + rows + "</ul></body></html>");
        }

        #endregion

        #region Cashier

        /// <summary>The deposit method of a type, as the seed lists it.</summary>
        private JToken DepositMethod(string type) => Seed("deposit")["methods"].FirstOrDefault(d => (string)d["DepositType"] == type);

        private static decimal Limit(JToken method, string key) => decimal.Parse((string)method[key], CultureInfo.InvariantCulture);

        /// <summary>Null when the amount fits the method, else the refusal.</summary>
        private Response CheckDeposit(JToken method, decimal amount)
        {
            if (method == null || (string)method["NotMaintain"] != "1" || (int)Seed("deposit")["isenable"] != 0)
                return Fail(Maintenance, "该存款方式维护中");
            if (amount < Limit(method, "TradeMin"))
                return Fail(BadAmount, "存款金额不能低于" + (string)method["TradeMin"]);
            if (amount > Limit(method, "TradeMax"))
                return Fail(BadAmount, "存款金额不能超过" + (string)method["TradeMax"]);
            return null;
        }

        private Response DepositList(Request request, Member member)
        {
            var deposit = Seed("deposit");
            var methods = deposit["methods"].Select(d =>
            {
                var copy = (JObject)d.DeepClone();
                copy["PaymentUrl"] = OnHost(request, (string)d["PaymentUrl"]);
                return copy;
            });
            return Ok(new { isenable = (int)deposit["isenable"], depositlist = methods });
        }

        private Response ThirdPaySetting(Request request, Member member)
        {
            var thirds = Seed("deposit")["methods"].Where(d => ((string)d["DepositType"]).StartsWith("third")).ToList();
            if (!int.TryParse(request["lineno"], out var line) || line < 1 || line > thirds.Count)
                return Fail(NotFound, "支付线路不存在");
            var method = thirds[line - 1];
            return Ok(new { minthirdpay = Limit(method, "TradeMin"), maxthirdpay = Limit(method, "TradeMax"), PaymentId = (string)method["PaymentId"], thirdpayurl = OnHost(request, (string)method["PaymentUrl"]), thirdpaystatus = int.Parse((string)method["NotMaintain"]) });
        }

        /// <summary>Fast bank transfer: records a pending deposit and names the account to pay into.</summary>
        private Response Deposit(Request request, Member member)
        {
            if (!TryAmount(request["amount"], out var amount))
                return Fail(BadAmount, "请填写正确的金额");
            var bank = Seed("topspeedbanks").FirstOrDefault(b => (string)b["banktype"] == request["banktype"]);
            if (bank == null)
                return Fail(BadInput, "请选择银行");
            var refusal = CheckDeposit(DepositMethod("bank"), amount);
            if (refusal != null)
                return refusal;
            var accounts = Seed("receivingaccounts");
            var account = accounts.FirstOrDefault(a => (int)a["banktype"] == (int)bank["banktype"]) ?? accounts.First();
            var record = Store.AddRecord(member, 1, amount, 1);
            record.DepositMode = int.TryParse(request["mode"], out var mode) ? mode : 2;
            record.BankAccId = (int)account["id"];
            record.BankAccount = (string)account["bankaccount"];
            record.Comment = Store.NewId(6).ToUpperInvariant();
            return Ok(new
            {
                bankname = (string)account["bankname"],
                bankcode = (string)account["bankcode"],
                bankownername = (string)account["bankownername"],
                bankaccount = (string)account["bankaccount"],
                depositamount = amount,
                bankaddress = (string)account["bankaddress"],
                comments = record.Comment
            });
        }

        /// <summary>Large Alipay deposit: records a pending deposit and gives the reference and the QR image.</summary>
        private Response TopSpeedAlipay(Request request, Member member)
        {
            if (!TryAmount(request["amount"], out var amount))
                return Fail(BadAmount, "请填写正确的金额");
            var refusal = CheckDeposit(DepositMethod("bigalipay"), amount);
            if (refusal != null)
                return refusal;
            var alipay = Seed("alipay");
            var record = Store.AddRecord(member, 1, amount, 1);
            record.DepositMode = 5;
            record.BankAccount = (string)alipay["account"];
            record.Comment = Store.NewId(6).ToUpperInvariant();
            return Ok(new { amount = amount.ToString("F2", CultureInfo.InvariantCulture), comments = record.Comment, base64img = (string)alipay["base64img"] });
        }

        /// <summary>The stand-in payment-gateway page: records the deposit as pending; nothing is ever paid.</summary>
        private Response PaymentPage(Request request)
        {
            var method = Seed("deposit")["methods"].FirstOrDefault(d => (string)d["PaymentId"] == request["SiteCode"] && (string)d["PaymentUrl"] == request.Path);
            string text;
            if (method == null)
                text = "支付通道不存在";
            else if (request["MemberName"] == null || !Store.Members.TryGetValue(request["MemberName"], out var member))
                text = "会员不存在";
            else if (!TryAmount(request["Amount"], out var amount))
                text = "金额不正确";
            else if ((string)method["DepositType"] != "third-fix" && CheckDeposit(method, amount) != null)
                text = "金额须在" + (string)method["TradeMin"] + "与" + (string)method["TradeMax"] + "之间";
            else
            {
                var record = Store.AddRecord(member, 1, amount, 1);
                record.DepositMode = 3;
                record.Comment = (string)method["ShowName"] + " " + (request["BankCode"] ?? "");
                record.MemberBankAccount = request["param1"] ?? "";
                text = "订单 " + record.No + " 已提交：" + WebUtility.HtmlEncode((string)method["ShowName"]) + " " + amount.ToString("F2", CultureInfo.InvariantCulture) + " 元，等待支付。";
            }
            return Response.Html("<html><head><meta charset=\"utf-8\"><title>支付</title></head><body><p>" + text + "</p></body></html>");
        }

        /// <summary>The wallet of a code that the seed names, or null.</summary>
        private JToken Wallet(string code) => Seed("wallets").FirstOrDefault(w => string.Equals((string)w["code"], code, StringComparison.OrdinalIgnoreCase));

        private Response UserWallet(Request request, Member member)
        {
            var wallet = Wallet(request["walletcode"]);
            if (wallet == null)
                return Fail(NotFound, "钱包不存在");
            var code = (string)wallet["code"];
            return Ok(new { walletcode = code, balance = member.Wallets[code] });
        }

        private Response Transfer(Request request, Member member)
        {
            var source = Wallet(request["source"]);
            var dest = Wallet(request["dest"]);
            if (source == null || dest == null || !(bool)source["transfer"] || !(bool)dest["transfer"])
                return Fail(Maintenance, "钱包维护中,暂时无法使用");
            if (source == dest)
                return Fail(BadInput, "转出和转入钱包不能相同");
            if (!TryAmount(request["amount"], out var amount))
                return Fail(BadAmount, "请填写正确的金额");
            string from = (string)source["code"], to = (string)dest["code"];
            if (member.Wallets[from] < amount)
                return Fail(ShortOfFunds, "转出钱包余额不足");
            member.Wallets[from] -= amount;
            member.Wallets[to] += amount;
            var record = Store.AddRecord(member, 3, amount, 5);
            record.Source = (string)source["name"];
            record.Dest = (string)dest["name"];
            return Ok();
        }

        private Response WithdrawalSetting(Request request, Member member)
        {
            var setting = Seed("withdrawal");
            if (!(bool)setting["enabled"])
                return Fail(Maintenance, "提款维护中");
            return Ok(new { minamount = (decimal)setting["minamount"], maxamount = (decimal)setting["maxamount"] });
        }

        /// <summary>Moves the amount from main to hold and records a pending withdrawal to one of the member's cards.</summary>
        private Response Withdrawal(Request request, Member member)
        {
            var setting = Seed("withdrawal");
            if (!(bool)setting["enabled"])
                return Fail(Maintenance, "提款维护中");
            var card = member.Cards.FirstOrDefault(c => c.Id.ToString(CultureInfo.InvariantCulture) == request["bankcardid"]);
            if (card == null)
                return Fail(NotFound, "银行卡不存在");
            if (!TryAmount(request["amount"], out var amount))
                return Fail(BadAmount, "请输入正确的金额");
            if (amount < (decimal)setting["minamount"] || amount > (decimal)setting["maxamount"])
                return Fail(BadAmount, "提款金额须在" + (decimal)setting["minamount"] + "与" + (decimal)setting["maxamount"] + "之间");
            if (member.Wallets["main"] < amount)
                return Fail(ShortOfFunds, "钱包余额不足");
            member.Wallets["main"] -= amount;
            member.Wallets["hold"] += amount;
            var record = Store.AddRecord(member, 2, amount, 1);
            record.MemberBank = card.BankName;
            record.MemberBankAccount = card.AccountNo;
            return Ok();
        }

        private Response TransList(Request request, Member member)
        {
            if (!int.TryParse(request["trantype"], out var type))
                return Fail(BadInput, "交易类型不正确");
            if (!DateTime.TryParseExact(request["starttime"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var start)
                || !DateTime.TryParseExact(request["endtime"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
                return Fail(BadInput, "日期格式不正确");
            var rows = member.Records.Where(t => t.Type == type && t.Time.Date >= start && t.Time.Date <= end).OrderByDescending(t => t.Time);
            return Ok(new
            {
                items = Page(rows, request).Select(t => new
                {
                    realname = t.RealName,
                    transferno = t.No,
                    trantype = t.Type.ToString(CultureInfo.InvariantCulture),
                    source = t.Source,
                    dest = t.Dest,
                    depositmode = t.DepositMode,
                    bankaccid = t.BankAccId,
                    bankaccount = t.BankAccount,
                    comment = t.Comment,
                    memberbank = t.MemberBank,
                    memberbankaccount = t.MemberBankAccount,
                    amount = t.Amount,
                    status = t.Status,
                    addtime = Stamp(t.Time),
                    adjustreason = "",
                    adjustdetail = "",
                    remark = t.Remark
                })
            });
        }

        #endregion

        #region Bank cards and regions

        private static object CardJson(BankCard card) => new { banktype = card.BankType, bankname = card.BankName, bankcode = card.BankCode, bankid = card.Id, accountname = card.AccountName, accountno = card.AccountNo, bankaddress = card.BankAddress };

        private static IEnumerable<object> Places(JToken list) => (list ?? new JArray()).Select(p => new { id = (int)p["id"], name = (string)p["name"] });

        private Response AddBank(Request request, Member member)
        {
            if (string.IsNullOrEmpty(member.RealName))
                return Fail(BadInput, "请先设置真实姓名");
            if (string.IsNullOrEmpty(member.Phone))
                return Fail(BadInput, "请先绑定手机");
            if (!Seed("outbanks").Any(b => (string)b["banktype"] == request["banktype"]))
                return Fail(BadInput, "请选择银行");
            var account = request["bankaccount"] ?? "";
            if (!Regex.IsMatch(account, @"^\d{10,19}$"))
                return Fail(BadInput, "请填写正确的银行卡号(10-19位数字)");
            if (string.IsNullOrEmpty(request["province"]) || string.IsNullOrEmpty(request["city"]))
                return Fail(BadInput, "请选择省份和城市");
            if (member.Cards.Any(c => c.AccountNo == account))
                return Fail(BadInput, "该银行卡已添加");
            if (!Store.TakeCode(member.Phone, "3", request["code"]))
                return Fail(BadCode, "验证码错误或已过期");
            var area = request["area"];
            var address = request["province"] + " " + request["city"] + (string.IsNullOrEmpty(area) || area == "0" ? "" : " " + area);
            Store.AddCard(member, int.Parse(request["banktype"], CultureInfo.InvariantCulture), account, address);
            return Ok();
        }

        private Response DeleteBankCard(Request request, Member member)
        {
            var card = member.Cards.FirstOrDefault(c => c.Id.ToString(CultureInfo.InvariantCulture) == request["bankcardid"]);
            if (card == null)
                return Fail(NotFound, "银行卡不存在");
            member.Cards.Remove(card);
            return Ok();
        }

        #endregion

        #region Account and security

        private static bool IsPhone(string text) => text != null && Regex.IsMatch(text, @"^1\d{10}$");

        /// <summary>A code for the phone: purpose "" binds or unbinds, "3" adds a bank card.</summary>
        private Response SendPhoneCode(Request request, Member member)
        {
            var phone = request["phone"];
            var purpose = request["type"] ?? "";
            if (!IsPhone(phone))
                return Fail(BadInput, "手机号码格式不正确");
            if (purpose == "3" && phone != member.Phone)
                return Fail(BadInput, "请使用已绑定的手机号");
            if (purpose == "" && phone != member.Phone && Store.Members.Values.Any(m => m.Phone == phone))
                return Fail(BadInput, "该手机号已被绑定");
            Store.IssueCode(phone, purpose);
            return Ok();
        }

        private Response BindPhone(Request request, Member member)
        {
            var phone = request["phone"];
            if (!string.IsNullOrEmpty(member.Phone))
                return Fail(BadInput, "已绑定手机，请先解绑");
            if (!IsPhone(phone))
                return Fail(BadInput, "手机号码格式不正确");
            if (Store.Members.Values.Any(m => m.Phone == phone))
                return Fail(BadInput, "该手机号已被绑定");
            if (!Store.TakeCode(phone, "", request["code"]))
                return Fail(BadCode, "验证码错误或已过期");
            member.Phone = phone;
            return Ok();
        }

        private Response UnBindPhone(Request request, Member member)
        {
            if (string.IsNullOrEmpty(member.Phone))
                return Fail(BadInput, "尚未绑定手机");
            if (!Store.TakeCode(member.Phone, "", request["code"]))
                return Fail(BadCode, "验证码错误或已过期");
            member.Phone = "";
            return Ok();
        }

        private static bool IsEmail(string text) => text != null && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private Response SendEmailCode(Request request, Member member)
        {
            var email = request["email"];
            if (!IsEmail(email))
                return Fail(BadInput, "邮箱格式不正确");
            if (Store.Members.Values.Any(m => m != member && string.Equals(m.Email, email, StringComparison.OrdinalIgnoreCase)))
                return Fail(BadInput, "该邮箱已被绑定");
            Store.IssueCode(email, "email");
            return Ok();
        }

        private Response BindEmail(Request request, Member member)
        {
            var email = request["email"];
            if (!IsEmail(email))
                return Fail(BadInput, "邮箱格式不正确");
            if (!Store.TakeCode(email, "email", request["code"]))
                return Fail(BadCode, "验证码错误或已过期");
            member.Email = email;
            return Ok();
        }

        private Response EditUserInfo(Request request, Member member)
        {
            var name = (request["realname"] ?? "").Trim();
            if (name.Length == 0)
                return Fail(BadInput, "请填写真实姓名");
            if (!DateTime.TryParseExact(request["birthday"], "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthday) || birthday > DateTime.Today)
                return Fail(BadInput, "生日格式不正确");
            member.RealName = name;
            member.Birthday = birthday.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            foreach (var card in member.Cards)
                card.AccountName = name;
            return Ok();
        }

        /// <summary>Null when the new password and its confirmation are acceptable, else the refusal.</summary>
        private static Response CheckNewPassword(string password, string confirm)
        {
            if (password == null || !Regex.IsMatch(password, "^.{8,20}$"))
                return Fail(BadInput, "新密码须为8-20位");
            if (password != confirm)
                return Fail(BadInput, "两次输入密码不一致");
            return null;
        }

        private Response ModifyPassword(Request request, Member member)
        {
            if (request["oldpassword"] != member.Password)
                return Fail(LoginRefused, "原密码错误");
            var refusal = CheckNewPassword(request["newpassword"], request["cmfpassword"]);
            if (refusal != null)
                return refusal;
            member.Password = request["newpassword"];
            return Ok();
        }

        private Response MobileCode(Request request)
        {
            var phone = request["mobile"];
            if (!IsPhone(phone))
                return Fail(BadInput, "手机号码格式不正确");
            if (!Store.Members.Values.Any(m => m.Phone == phone))
                return Fail(NotFound, "该手机号未绑定任何账号");
            Store.IssueCode(phone, "reset");
            return Ok();
        }

        private Response FindPassword(Request request)
        {
            if (request["type"] != "1")
                return Fail(BadInput, "暂只支持通过手机找回密码");
            var phone = request["mobile"];
            var member = Store.Members.Values.FirstOrDefault(m => !string.IsNullOrEmpty(phone) && m.Phone == phone);
            if (member == null)
                return Fail(NotFound, "该手机号未绑定任何账号");
            var refusal = CheckNewPassword(request["password"], request["cmfpassword"]);
            if (refusal != null)
                return refusal;
            if (!Store.TakeCode(phone, "reset", request["code"]))
                return Fail(BadCode, "验证码错误或已过期");
            member.Password = request["password"];
            return Ok();
        }

        #endregion

        #region Messages

        private Response ViewMessage(Request request, Member member)
        {
            var message = member.Inbox.FirstOrDefault(i => i.Id.ToString(CultureInfo.InvariantCulture) == request["messageid"]);
            if (message == null)
                return Fail(NotFound, "消息不存在");
            message.Read = true;
            return Ok(new { subject = message.Subject, message = message.Content });
        }

        private OutboxThread FindThread(Member member, string id) => member.Outbox.FirstOrDefault(t => t.Id.ToString(CultureInfo.InvariantCulture) == id);

        private Response ViewOutboxMessage(Request request, Member member)
        {
            var thread = FindThread(member, request["messageid"]);
            if (thread == null)
                return Fail(NotFound, "消息不存在");
            return Ok(new
            {
                id = thread.Id,
                subject = thread.Subject,
                message = thread.Message,
                addtime = Stamp(thread.Time),
                iscanreply = thread.CanReply,
                replylist = thread.Replies.Select(x => new { ismember = x.IsMember, message = x.Message, addtime = Stamp(x.Time) })
            });
        }

        private Response DeleteMessage(Request request, Member member)
        {
            var id = request["messageid"];
            var removed = request["type"] == "1" ? member.Inbox.RemoveAll(i => i.Id.ToString(CultureInfo.InvariantCulture) == id)
                : request["type"] == "2" ? member.Outbox.RemoveAll(t => t.Id.ToString(CultureInfo.InvariantCulture) == id)
                : 0;
            return removed == 0 ? Fail(NotFound, "消息不存在") : Ok();
        }

        private Response ReplyMessage(Request request, Member member)
        {
            var thread = FindThread(member, request["id"]);
            if (thread == null)
                return Fail(NotFound, "消息不存在");
            if (!thread.CanReply)
                return Fail(BadInput, "该消息不能回复");
            if (string.IsNullOrWhiteSpace(request["message"]))
                return Fail(BadInput, "请输入回复内容");
            thread.Replies.Add(new Reply { IsMember = true, Message = request["message"], Time = DateTime.Now });
            return Ok();
        }

        private Response SendMessage(Request request, Member member)
        {
            if (string.IsNullOrWhiteSpace(request["title"]))
                return Fail(BadInput, "请填写站内信的标题");
            if (string.IsNullOrWhiteSpace(request["content"]))
                return Fail(BadInput, "请填写站内信的内容");
            member.Outbox.Add(new OutboxThread { Id = Store.NextNumber(), Subject = request["title"], Message = request["content"], Time = DateTime.Now });
            return Ok();
        }

        #endregion

        #region Promotion

        /// <summary>The current activity as the member sees it: "can claim" turns to "finished" once claimed.</summary>
        private JObject Activity(Member member)
        {
            var activity = (JObject)Seed("fifa")["activity"].DeepClone();
            if (member.RewardClaimed && (string)activity["actionstatus"] == "4")
                activity["actionstatus"] = "5";
            return activity;
        }

        private Response GetReward(Request request, Member member)
        {
            var activity = Seed("fifa")["activity"];
            if (member.RewardClaimed)
                return Ok(new { status = 2, message = "您已领取过奖励" });
            if ((string)activity["actionstatus"] != "4")
                return Ok(new { status = 1, message = "活动尚未开奖，暂不能领取" });
            var amount = decimal.Parse((string)activity["avgpc"], CultureInfo.InvariantCulture);
            member.RewardClaimed = true;
            member.Wallets["main"] += amount;
            var record = Store.AddRecord(member, 4, amount, 5);
            record.Comment = (string)activity["lsname"] + " " + (string)activity["zname"] + "vs" + (string)activity["kname"];
            return Ok(new { status = 0, message = "恭喜您获得奖金" + amount.ToString("F2", CultureInfo.InvariantCulture) + "元，已存入中心钱包" });
        }

        #endregion
    }
}
