// In-memory state of the GarreRia backend replacement: members, sessions and wallets, seeded from seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Sportsbook
{
    /// <summary>A member of the site, with the credentials that identify it and its wallets.</summary>
    public partial class Member
    {
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>The MAIN access token, sent back as access_token with membername.</summary>
        public string Token { get; set; }
        /// <summary>The one-time value that the sport login turns into the SPORT session cookie.</summary>
        public string Sni { get; set; }
        /// <summary>Balances by wallet code: main, hold, sportsbook.</summary>
        public Dictionary<string, decimal> Wallets { get; } = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase) { ["main"] = 0, ["hold"] = 0, ["sportsbook"] = 0 };
    }

    /// <summary>Everything the server knows; handlers run one at a time under Gate.</summary>
    public partial class Store
    {
        public readonly object Gate = new object();
        public Dictionary<string, Member> Members { get; } = new Dictionary<string, Member>(StringComparer.OrdinalIgnoreCase);
        /// <summary>SPORT session cookie value → member.</summary>
        public Dictionary<string, Member> Sessions { get; } = new Dictionary<string, Member>();
        public JObject Seed { get; private set; }
        public JObject Sports { get; private set; }
        private readonly Random _Random = new Random();

        /// <summary>Loads seed.json and sports.json from a folder.</summary>
        public static Store Load(string folder)
        {
            var store = new Store
            {
                Seed = JObject.Parse(File.ReadAllText(Path.Combine(folder, "seed.json"))),
                Sports = JObject.Parse(File.ReadAllText(Path.Combine(folder, "sports.json")))
            };
            store.LoadMain();
            store.LoadSport();
            return store;
        }

        partial void LoadMain();
        partial void LoadSport();

        /// <summary>A fresh value of letters and digits only.</summary>
        public string NewId(int length = 24)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            return new string(Enumerable.Range(0, length).Select(_ => chars[_Random.Next(chars.Length)]).ToArray());
        }

        /// <summary>The member that a MAIN request names with membername and access_token, or null.</summary>
        public Member ByToken(Request request)
        {
            var name = request["membername"];
            return name != null && Members.TryGetValue(name, out var member) && member.Token != null && member.Token == request["access_token"] ? member : null;
        }

        /// <summary>The member of the SPORT session cookie of a request, or null.</summary>
        public Member BySession(Request request)
        {
            return request.Cookies.TryGetValue(SessionCookie, out var id) && Sessions.TryGetValue(id, out var member) ? member : null;
        }

        public const string SessionCookie = "SPORTSESSION";
    }
}
