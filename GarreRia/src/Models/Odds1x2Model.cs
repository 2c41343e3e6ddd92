/*
 * Adds a draw selection to the two-sided market. Initialize reads the middle id/price pair into
 * the draw fields, and each lookup checks DrawOddsId before deferring to VersusOddsModel for home
 * and away.
 */
using System;
using GarreRia.Extensions;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// Home/draw/away market. Reads a six-element array of id/price pairs in the order home, draw,
    /// away; any other length leaves every field unset.
    /// </summary>
    public class Odds1x2Model : VersusOddsModel
    {
        public string DrawOddsId { get; set; }
        public float DrawOdds { get; set; }

        public override OddsBetType BetType
        {
            get
            {
                return OddsBetType.OddsBet1x2;
            }
        }

        public override void Initialize(JArray data)
        {
            // This override does not call the base, so its own length check of 6 applies. For
            // example, a 4-element array leaves all six fields at their previous values.
            if (6 != data.Count)
            {
                return;
            }
            HomeOddsId = data[0].ToObject<string>().OddsIdValue();
            // If the token is empty or does not parse as a float, ParseOdds returns the current
            // price, so an empty string leaves HomeOdds unchanged.
            HomeOdds = ParseOdds(data[1], HomeOdds);
            DrawOddsId = data[2].ToObject<string>().OddsIdValue();
            DrawOdds = ParseOdds(data[3], DrawOdds);
            AwayOddsId = data[4].ToObject<string>().OddsIdValue();
            AwayOdds = ParseOdds(data[5], AwayOdds);
        }

        public override OddsModel OddsById(string id)
        {
            if (id == DrawOddsId)
            {
                return this;
            }
            return base.OddsById(id);
        }

        public override float OddsForId(string id)
        {
            if (id == DrawOddsId)
            {
                return DrawOdds;
            }
            return base.OddsForId(id);
        }

        public override bool SetOdds(float odds, string id)
        {
            // Returns true only when the id matches one of the three selections, so GroupOddsModel
            // can stop at the first unit that owns it.
            if (id == DrawOddsId)
            {
                DrawOdds = odds;
                return true;
            }
            return base.SetOdds(odds, id);
        }
    }
}
