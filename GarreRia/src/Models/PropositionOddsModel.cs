using System;
using GarreRia.Extensions;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// Proposition market from an object: "k" key, "n" rule name (shown as the title) and "v" a
    /// flat list of [selection name, id, price] triples, one unit per selection.
    /// </summary>
    public class PropositionOddsModel : GroupOddsModel
    {
        public override OddsBetType BetType
        {
            get
            {
                return OddsBetType.OddsBetProposition;
            }
        }

        public override int UnitLength
        {
            get
            {
                return 3;
            }
        }

        public override OddsModel UnitWithArray(JArray array)
        {
            var odds = new OddsModel();
            odds.Name = array[0].ToObject<string>();
            odds.OddsId = array[1].ToObject<string>().OddsIdValue();
            float x;
            if (float.TryParse(array[2].ToObject<string>(), out x))
            {
                odds.Odds = x;
            }
            return odds;
        }

        public override void Initialize(JObject data)
        {
            if (data == null)
            {
                return;
            }
            Key = data["k"]?.ToObject<string>();
            RuleName = data["n"]?.ToObject<string>() ?? String.Empty;
            var odds = data["v"]?.ToObject<JArray>();
            if (odds != null)
            {
                Initialize(odds);
            }
        }
    }
}
