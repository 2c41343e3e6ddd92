/*
 * Holds a two-sided market and answers id-based queries on it. OddsById reports whether an id
 * belongs here, OddsForId reads that id's price, and SetOdds writes one. All three match by plain
 * string equality, checking HomeOddsId first and then AwayOddsId.
 */
using System;
using GarreRia.Extensions;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// Two-sided market. Reads a four-element array: home id and price, then away id and price.
    /// Any other length leaves every field unset; a price that does not parse keeps the old value.
    /// </summary>
    public class VersusOddsModel : OddsModel
    {
        public string HomeOddsId { get; set; }
        public float HomeOdds { get; set; }
        public string AwayOddsId { get; set; }
        public float AwayOdds { get; set; }

        public override void Initialize(JArray data)
        {
            if (4 != data.Count)
            {
                return;
            }
            HomeOddsId = data[0].ToObject<string>().OddsIdValue();
            HomeOdds = ParseOdds(data[1], HomeOdds);
            AwayOddsId = data[2].ToObject<string>().OddsIdValue();
            AwayOdds = ParseOdds(data[3], AwayOdds);
        }

        /// <summary>
        /// Shared with Odds1x2Model. Returns the parsed price, or the current value when the token
        /// is null, empty or not parsable. For example, "1.85" gives 1.85f while "abc" keeps the
        /// old price. TryParse uses the current culture's number format.
        /// </summary>
        protected static float ParseOdds(JToken token, float current)
        {
            var odds = token?.ToObject<string>();
            float x;
            if (!String.IsNullOrEmpty(odds) && float.TryParse(odds, out x))
            {
                return x;
            }
            return current;
        }

        public override OddsModel OddsById(string id)
        {
            if (id == HomeOddsId || id == AwayOddsId)
            {
                return this;
            }
            // Returns null for an id not held here, so GroupOddsModel goes on to the next unit.
            return null;
        }

        public override float OddsForId(string id)
        {
            if (id == HomeOddsId)
            {
                return HomeOdds;
            }
            if (id == AwayOddsId)
            {
                return AwayOdds;
            }
            // Single.MaxValue means the id was not found; GroupOddsModel returns the same
            // sentinel.
            return Single.MaxValue;
        }

        public override bool SetOdds(float odds, string id)
        {
            if (id == HomeOddsId)
            {
                HomeOdds = odds;
                return true;
            }
            if (id == AwayOddsId)
            {
                AwayOdds = odds;
                return true;
            }
            // Returns false, with no field changed, to tell the caller the id belongs elsewhere.
            return false;
        }
    }
}
