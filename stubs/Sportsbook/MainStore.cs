// MAIN-site state of the GarreRia backend replacement: member details, bank cards, transaction records, codes and messages, seeded from seed.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Sportsbook
{
    public partial class Member
    {
        public string RealName { get; set; } = "";
        public string Birthday { get; set; } = "";
        public string Phone { get; set; } = "";
        public string Email { get; set; } = "";
        public List<BankCard> Cards { get; } = new List<BankCard>();
        public List<TransRecord> Records { get; } = new List<TransRecord>();
        public List<InboxMessage> Inbox { get; } = new List<InboxMessage>();
        public List<OutboxThread> Outbox { get; } = new List<OutboxThread>();
        /// <summary>True once the member has claimed the promotion reward.</summary>
        public bool RewardClaimed { get; set; }
    }

    /// <summary>A member's withdrawal card.</summary>
    public class BankCard
    {
        public int Id { get; set; }
        public int BankType { get; set; }
        public string BankName { get; set; }
        public string BankCode { get; set; }
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public string BankAddress { get; set; }
    }

    /// <summary>A transaction: type 1 deposit, 2 withdrawal, 3 transfer, 4 bonus.</summary>
    public class TransRecord
    {
        public string No { get; set; }
        public int Type { get; set; }
        public decimal Amount { get; set; }
        /// <summary>1 pending; 5 done.</summary>
        public int Status { get; set; }
        public DateTime Time { get; set; }
        public string RealName { get; set; } = "";
        public string Source { get; set; } = "";
        public string Dest { get; set; } = "";
        public int DepositMode { get; set; }
        public int BankAccId { get; set; }
        public string BankAccount { get; set; } = "";
        public string Comment { get; set; } = "";
        public string MemberBank { get; set; } = "";
        public string MemberBankAccount { get; set; } = "";
        public string Remark { get; set; } = "";
    }

    /// <summary>A message from the site to a member.</summary>
    public class InboxMessage
    {
        public int Id { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public DateTime Time { get; set; }
        public bool Read { get; set; }
    }

    /// <summary>A thread the member started, with the replies of both sides.</summary>
    public class OutboxThread
    {
        public int Id { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public DateTime Time { get; set; }
        public bool CanReply { get; set; } = true;
        public List<Reply> Replies { get; } = new List<Reply>();
    }

    public class Reply
    {
        public bool IsMember { get; set; }
        public string Message { get; set; }
        public DateTime Time { get; set; }
    }

    /// <summary>A verification code sent to a phone or e-mail address for one purpose.</summary>
    public class VerifyCode
    {
        public string Target { get; set; }
        public string Purpose { get; set; }
        public string Value { get; set; }
        public DateTime Expires { get; set; }
    }

    public partial class Store
    {
        /// <summary>Codes issued and not yet used; a code is also written to standard output.</summary>
        public List<VerifyCode> Codes { get; } = new List<VerifyCode>();
        private int _LastNumber = 1000;

        partial void LoadMain()
        {
            foreach (JObject item in Seed["members"] ?? new JArray())
            {
                var member = new Member
                {
                    Name = (string)item["name"],
                    Password = (string)item["password"],
                    RealName = (string)item["realname"] ?? "",
                    Birthday = (string)item["birthday"] ?? "",
                    Phone = (string)item["phone"] ?? "",
                    Email = (string)item["email"] ?? ""
                };
                foreach (var wallet in (JObject)item["wallets"] ?? new JObject())
                    member.Wallets[wallet.Key] = (decimal)wallet.Value;
                foreach (JObject card in item["cards"] ?? new JArray())
                    AddCard(member, (int)card["banktype"], (string)card["accountno"], (string)card["bankaddress"]);
                foreach (JObject message in item["inbox"] ?? new JArray())
                    member.Inbox.Add(new InboxMessage
                    {
                        Id = NextNumber(),
                        Subject = (string)message["subject"],
                        Content = (string)message["content"],
                        Time = DateTime.Now.AddDays(-(double)message["daysago"])
                    });
                Members[member.Name] = member;
            }
        }

        /// <summary>A number unique in this store, for card, message and record ids.</summary>
        public int NextNumber() => ++_LastNumber;

        /// <summary>Gives a member a card of a withdrawal bank, held in the member's real name.</summary>
        public BankCard AddCard(Member member, int bankType, string accountNo, string address)
        {
            var bank = Seed["outbanks"].First(b => (int)b["banktype"] == bankType);
            var card = new BankCard
            {
                Id = NextNumber(),
                BankType = bankType,
                BankName = (string)bank["bankname"],
                BankCode = (string)bank["bankcode"],
                AccountName = member.RealName,
                AccountNo = accountNo,
                BankAddress = address
            };
            member.Cards.Add(card);
            return card;
        }

        /// <summary>Adds a transaction record to a member and returns it.</summary>
        public TransRecord AddRecord(Member member, int type, decimal amount, int status)
        {
            var record = new TransRecord
            {
                No = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + NextNumber(),
                Type = type,
                Amount = amount,
                Status = status,
                Time = DateTime.Now,
                RealName = member.RealName
            };
            member.Records.Add(record);
            return record;
        }

        /// <summary>Issues a six-digit code for a target and purpose, replacing an older one, and writes it to standard output.</summary>
        public string IssueCode(string target, string purpose)
        {
            var value = _Random.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            Codes.RemoveAll(c => c.Target == target && c.Purpose == purpose);
            Codes.Add(new VerifyCode { Target = target, Purpose = purpose, Value = value, Expires = DateTime.Now.AddMinutes(10) });
            Console.WriteLine("code for " + target + ": " + value);
            return value;
        }

        /// <summary>Uses up a code: true when it was issued for this target and purpose and has not expired.</summary>
        public bool TakeCode(string target, string purpose, string value)
        {
            var code = Codes.FirstOrDefault(c => c.Target == target && c.Purpose == purpose && c.Value == value && c.Expires > DateTime.Now);
            if (code == null)
                return false;
            Codes.Remove(code);
            return true;
        }
    }
}
