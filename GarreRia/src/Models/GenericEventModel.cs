/*
 * Builds one event from a compact JSON object, then applies incremental odds updates to it.
 * Initialize reads the event id, a positional info array, the clock fallback under "sb" and three
 * odds collections: main odds built by the OddsModel factory, plus proposition and non-proposition
 * lists. UpdateOdds finds each updated selection by searching the main list first, then the
 * proposition list, then the non-proposition list, and records for each price id whether the price
 * rose. The three By-Id lookup methods give that search order and return the first model whose own
 * OddsById matches.
 */
using Newtonsoft.Json.Linq;
using GarreRia.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarreRia.Models
{
    public class GenericEventModel : EventModel
    {
        public bool IsSpeacil { get; set; }
        public string TypeName { get; set; }
        public SportId SportId { get; set; }
        public int MoreBetCount { get; set; }
        public int SingleLineMoreBetCount { get; set; }
        public bool HasBetting { get; set; }
        public int HomeRedCard { get; set; }
        public int AwayRedCard { get; set; }
        public int HomeScore { get; set; }
        public int AwayScore { get; set; }
        public string PeriodTypeAbbr { get; set; }
        public string PeriodType { get; set; }
        public int HomeYellowCard { get; set; }
        public int AwayYellowCard { get; set; }
		public int HomePenaltyKickAH { get; set; }
		public int AwayPenaltyKickAH { get; set; }
		public int HomePenaltyKickOU { get; set; }
		public int AwayPenaltyKickOU { get; set; }
		public int HomeCorner { get; set; }
		public int AwayCorner { get; set; }
		public int HomeOffside { get; set; }
		public int AwayOffside { get; set; }
		public int HomeRedCardInplayAH { get; set; }
		public int AwayRedCardInplayAH { get; set; }
		public int HomeRedCardInplayOU { get; set; }
		public int AwayRedCardInplayOU { get; set; }
		public int HomeYellowCardInplayAH { get; set; }
		public int AwayYellowCardInplayAH { get; set; }
		public int HomeYellowCardInplayOU { get; set; }
		public int AwayYellowCardInplayOU { get; set; }
		public List<OddsModel> PropositionOdds { get; set; }
		public List<OddsModel> NonPropositionOdds { get; set; }


        /// <summary>
        /// Returns early when data is null or "k" is missing, which is treated as "-1". When "i" is
        /// missing, Id is already set but every other field keeps its default.
        /// </summary>
        public override void Initialize(JObject data)
        {
            if (null == data) { return; }
            var eid = (data["k"]?.ToObject<string>() ?? "-1");
            if (eid == "-1") { return; }
            this.Id = eid;
            var infoArray = data["i"]?.ToObject<JArray>();
            if (null == infoArray) { return; }

			// IsSpeacil is true only when pci.ctid equals 1, and TypeName comes from pci.ctn.
			int speacil = data["pci"]["ctid"].ToObject<int>();
            this.IsSpeacil = speacil == 1;
            this.TypeName = data["pci"]["ctn"]?.ToObject<string>();
            // Each positional field is read only when the array is long enough to pass its guard,
            // so a short array leaves later fields at their defaults. For example, a 6-element
            // array fills the fields up to Time and leaves SingleLineMoreBetCount, HasBetting,
            // cards, scores and period text unset.
            var count = infoArray.Count;
            if (count > 1)
            {
                this.HomeTeam = infoArray[0].ToObject<string>();
            }
            if (count > 2)
            {
                this.AwayTeam = infoArray[1].ToObject<string>();
            }
            if (count > 2)
            {
                this.MoreBetCount = infoArray[2].ToObject<int>();
            }
            if (count > 3)
            {
                this.IsLive = infoArray[3].ToObject<bool>();
            }
            if (count > 4)
            {
                this.Date = infoArray[4].ToObject<string>();
            }
            if (count > 5)
            {
                this.Time = infoArray[5].ToObject<string>();
            }
            if (count > 6)
            {
                this.SingleLineMoreBetCount = infoArray[6].ToObject<int>();
            }
            if (count > 7)
            {
                this.HasBetting = infoArray[7].ToObject<bool>();
            }
            // Red cards and scores arrive as strings. A null or empty string leaves the value at
            // 0; otherwise Int32.Parse converts it and throws on non-numeric text.
            if (count > 8)
            {
                var c = infoArray[8].ToObject<string>();
                if (!string.IsNullOrEmpty(c))
                {
                    this.HomeRedCard = Int32.Parse(c);
                }
            }
            if (count > 9)
            {
                var c = infoArray[9].ToObject<string>();
                if (!string.IsNullOrEmpty(c))
                {
                    this.AwayRedCard = Int32.Parse(c);
                }
            }
            if (count > 10)
            {
                var c = infoArray[10].ToObject<string>();
                if (!string.IsNullOrEmpty(c))
                {
                    this.HomeScore = Int32.Parse(c);
                }
            }
            if (count > 11)
            {
                var c = infoArray[11].ToObject<string>();
                if (!string.IsNullOrEmpty(c))
                {
                    this.AwayScore = Int32.Parse(c);
                }
            }
            if (count > 12)
            {
                this.PeriodTypeAbbr = infoArray[12].ToObject<string>();
            }
            if (count > 13)
            {
                this.PeriodType = infoArray[13].ToObject<string>();
            }
            // The two clock checks run in order. If "0" is replaced by an empty sb.ct, the second
            // check also fires and yields sb.cp followed by a space. If sb.ct is missing, Time
            // becomes null and the second check does not fire.
            if (this.Time == "0")
            {
                this.Time = data["sb"]?["ct"]?.ToObject<string>();
            }
            if (this.Time == "")
            {
                this.Time = data["sb"]?["cp"]?.ToObject<string>() + " " + data["sb"]?["ct"]?.ToObject<string>();
            }
            // OddsWithName turns each entry of "o" into a model, choosing the array or object
            // overload by the value's JSON type. Names the factory does not recognise come back
            // null and are skipped. Key is overwritten with the event Id so each odds model refers
            // back to this event. The first value that is neither an array nor an object ends the
            // loop, and later entries are dropped.
            var odds = data["o"]?.ToObject<JObject>();
			var allOdds = new List<OddsModel>(odds.Count);
            foreach(var entry in odds) {
                if (entry.Value is JArray) {
                    var o = OddsModel.OddsWithName (entry.Key, entry.Value.ToObject<JArray>());
				    if (o != null) {
					    o.Key = this.Id;
					    allOdds.Add(o);
				    }
                } else if (entry.Value is JObject) {
                    var o = OddsModel.OddsWithName (entry.Key, entry.Value.ToObject<JObject>());
				    if (o != null) {
					    o.Key = this.Id;
					    allOdds.Add(o);
				    }
                } else {
                    break;
                }
			}
            this.AllOdds = allOdds;
            // Both extra lists are built the same way: each element becomes a
            // PropositionOddsModel, and the first non-object element ends the loop. A missing key
            // leaves the list null, which the lookup methods treat as having no match.
            var propositionOdds = data["p-o"]?.ToObject<JArray>();
			if (null != propositionOdds)
			{
				var newOdds = new List<OddsModel>(propositionOdds.Count);
				foreach (var odd in propositionOdds)
				{
					if (!(odd is JObject))
					{
						break;
					}
					var po = new PropositionOddsModel();
                    if (po != null)
                    {
	                    po.Initialize(odd.ToObject<JObject>());
	    				newOdds.Add(po);
                    }
				}
				PropositionOdds = newOdds;
			}

			var nonPropositionOdds = data["n-o"]?.ToObject<JArray>();
			if (null != nonPropositionOdds)
			{
				var newOdds = new List<OddsModel>(nonPropositionOdds.Count);
				foreach (var odd in nonPropositionOdds)
				{
					if (!(odd is JObject))
					{
						break;
					}
					var npo = new PropositionOddsModel();
					if (npo != null)
					{
						npo.Initialize(odd.ToObject<JObject>());
						newOdds.Add(npo);
					}
				}
				NonPropositionOdds = newOdds;
			}
        }

        /// <summary>
        /// Each element of data must be a two-item array [head, value]. A single malformed element
        /// makes the method return null, even after earlier elements have already changed stored
        /// odds. Heads matched by HasPrefix("o") carry a new price and heads matched by
        /// HasPrefix("h") carry new parameter text. A repeated price id keeps only its last
        /// comparison.
        /// </summary>
        public Dictionary<string, bool> UpdateOdds(JArray data) {
            var result = new Dictionary<string, bool>();
            for (var i = 0; i < data.Count; i++) {
                var oneOdds = data[i]?.ToObject<JArray>();
                if (null == oneOdds || oneOdds.Count != 2) {
                    return null;
                }
                var head = oneOdds[0]?.ToObject<string>();
                if (head != null) {
                    if (head.HasPrefix("o")) {
                        var identity = head.IdWithPrefix("o");
                        var newOdds = oneOdds[1].ToObject<float>();
                        var oddsToUpdate = this.OddsById(identity);
                        if (null == oddsToUpdate) {
							oddsToUpdate = this.PropositionOddsById(identity);
							if (oddsToUpdate == null) {
							    oddsToUpdate = this.NonPropositionOddsById(identity);
							}
                        }
                        if (oddsToUpdate != null) {
                            // The comparison reads the stored price before SetOdds overwrites it.
                            // For example, a stored 1.85 and a new 1.90 record true, while a new
                            // 1.80 records false.
                            var currentOdds = oddsToUpdate.OddsForId(identity);
                            if (result.ContainsKey(identity)) {
                                result[identity] = currentOdds < newOdds;
                            } else {
                                result.Add(identity, currentOdds < newOdds);
                            }
                            oddsToUpdate.SetOdds(newOdds, identity);
                        }
                    } else if (head.HasPrefix("h")) {
                        var identity = head.IdWithPrefix("h");
                        var newParameter = oneOdds[1].ToObject<string>();
                        var oddsToUpdate = this.OddsById(identity);
                        if (null == oddsToUpdate) {
							oddsToUpdate = this.PropositionOddsById(identity);
							if (oddsToUpdate == null) {
							    oddsToUpdate = this.NonPropositionOddsById(identity);
							}
                        }
                        if (oddsToUpdate != null) {
                            ((IParameterOddsModel)oddsToUpdate).SetParameter(newParameter, identity);
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Asks each main odds model to resolve the id through its own OddsById and returns the
        /// first non-null match. It returns null when the list is null or nothing matches.
        /// </summary>
        public OddsModel OddsById(string id) {
            if (this.AllOdds == null)
                return null;
            foreach(var odds in this.AllOdds) {
                var result = odds.OddsById(id);
                if (null != result) {
                    return result;
                }
            }
            return null;
        }
		/// <summary>
		/// Runs the same first-match search over PropositionOdds. UpdateOdds consults it only when
		/// the main list has no match.
		/// </summary>
		public OddsModel PropositionOddsById(string id)
		{
			if (this.PropositionOdds == null)
				return null;
			foreach (var odds in this.PropositionOdds)
			{
				var result = odds.OddsById(id);
				if (null != result)
				{
					return result;
				}
			}
			return null;
		}
		/// <summary>
		/// Runs the same search over NonPropositionOdds, the last list UpdateOdds tries.
		/// </summary>
		public OddsModel NonPropositionOddsById(string id)
		{
			if (this.NonPropositionOdds == null)
				return null;
			foreach (var odds in this.NonPropositionOdds)
			{
				var result = odds.OddsById(id);
				if (null != result)
				{
					return result;
				}
			}
			return null;
		}
    }
}
