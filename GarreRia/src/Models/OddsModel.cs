/*
 * Base odds model plus a factory that turns a named JSON entry into the matching odds subclass.
 * The object overload of OddsWithName reads the sid, key and rule name, then hands its "v" array
 * to the array overload. The array overload picks the subclass from the name and calls its
 * Initialize. The base model holds one selection with an id and a price. Its virtual lookup and
 * update methods let GenericEventModel find and change a price by id.
 */
using Newtonsoft.Json.Linq;
using GarreRia.Extensions;
using System;

namespace GarreRia.Models
{
    public class OddsModel : BaseModel
    {
        /// <summary>
        /// Sentinel that ParameterForId returns when no selection matches the id.
        /// </summary>
        public const string ParameterOddsNotFound = "NotFound";
        public virtual OddsBetType BetType { get; }
        public string Name { get; set; }
        public int Sid { get; set; }
        public string Key { get; set; }
        public string Id { get; set; }
        public string RuleName { get; set; }
        public float Odds { get; set; }
        public string OddsId { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// Returns null for an empty name or an empty object. A missing "s" gives Sid -1, a missing
        /// "k" gives Key "-1" and a missing "n" gives an empty RuleName. These fields and Name are
        /// set only when the array overload produced a model.
        /// </summary>
        public static OddsModel OddsWithName(string name, JObject data) {
            if (String.IsNullOrEmpty(name) || data.Count <= 0) {
                return null;
            }
            var sid = data["s"]?.ToObject<int>() ?? -1;
            var key = data["k"] == null ? "-1" : data["k"].ToObject<string>();
            var rule = data["n"]?.ToObject<string>() ?? String.Empty;
            // A missing "v" passes null to the array overload, which then returns null.
            var odds = data["v"]?.ToObject<JArray>();
            var oddsModel = OddsWithName (name, odds);
            if (null != oddsModel) {
                oddsModel.Sid = sid;
                oddsModel.Key = key;
                oddsModel.RuleName = rule;
				oddsModel.Name = name;
            }
            return oddsModel;
        }
        /// <summary>
        /// Returns null for an empty name, a null or empty array, or a name that no branch
        /// recognises. The first seven kinds are chosen with HasPrefix, and the last seven need an
        /// exact name. Both "scolast" and "scoant" produce LastScorePlayerOddsModel.
        /// </summary>
        public static OddsModel OddsWithName(string name, JArray data) {
            if (String.IsNullOrEmpty(name) || null == data || data.Count <= 0) {
                return null;
            }
            OddsModel result = null;
            if (name.HasPrefix("1x2")) {
                result = new Odds1x2Model();
            } else if (name.HasPrefix("ah")) {
                result = new HandicapOddsModel();
            }else if (name.HasPrefix("cs")) {
                result = new CorrectScoreOddsModel();
            } else if (name.HasPrefix("hf")) {
                result = new HalfAndFullTimeOddsModel();
            } else if (name.HasPrefix("ml")) {
                result = new MoneyLineOddsModel();
            } else if (name.HasPrefix("oe")) {
                result = new OddEvenOddsModel();
            } else if (name.HasPrefix("ou")) {
                result = new OverUnderOddsModel();
            } else if (name == "sb") {
                result = new SetBettingOddsModel();
            } else if (name == "sco1st") {
                result = new FirstScorePlayerOddsModel();
            } else if (name == "scolast") {
                result = new LastScorePlayerOddsModel();
            } else if (name == "scoant") {
                result = new LastScorePlayerOddsModel();
            } else if (name == "tg") {
                result = new TotalGoalOddsModel();
            } else if (name == "tts1st") {
                result = new FirstScoreTeamOddsModel();
            } else if (name == "ttslast") {
                result = new LastScoreTeamOddsModel();
            }
            if (null != result) {
                result.Initialize(data);
            }
            return result;
        }
		/// <summary>
		/// Expects exactly [id, price]; any other length returns without changing the model. The
		/// price keeps its previous value, 0 for a new model, when the text is empty or not a valid
		/// float.
		/// </summary>
		public override void Initialize (JArray data)
		{
            const int countMax = 2;
            if (countMax != data.Count) {
                return;
            }
			this.OddsId = data[0].ToObject<string>().OddsIdValue();
			var odds = data[1]?.ToObject<string>();
			float x;
			if (!String.IsNullOrEmpty (odds) && float.TryParse(odds, out x)) {
				this.Odds = x;
			}
		}

        /// <summary>
        /// The base version matches only its own OddsId. It is virtual, so subclasses can resolve
        /// more selections.
        /// </summary>
        public virtual OddsModel OddsById(string id) {
            if (id == this.OddsId) {
                return this;
            }
            return null;
        }
        /// <summary>
        /// Single.MaxValue marks an id that does not match, so a caller comparing currentOdds &lt;
        /// newOdds gets false.
        /// </summary>
        public virtual float OddsForId(string id) {
            if (id == this.OddsId) {
                return this.Odds;
            }
            return Single.MaxValue;
        }
        /// <summary>
        /// Returns whether the id matched; on a mismatch the stored price is left unchanged.
        /// </summary>
        public virtual bool SetOdds(float odds, string id) {
            if (id == this.OddsId) {
                this.Odds = odds;
                return true;
            }
            return false;
        }
    }
}
