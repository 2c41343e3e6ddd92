/*
 * Models the in-play odds page: a list of sports built from "i-ot" and a map of recently updated
 * odds ids. UpdateSportsOdds runs the base page update, swaps the changed sports into the list by
 * Id and keeps the up/down flags. StateForOddsId later reads those flags to report each price's
 * movement.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using GarreRia.Services;
using GarreRia.Extensions;

namespace GarreRia.Models
{
    public class InplayOddsModel : PageOddsModel
    {
        public override OddsPageType PageType { get { return OddsPageType.Inplay; } }
		public override int SportCount { get { return Sports.Count; } }
		public List<GenericSportModel> Sports { get; set; }
		public Dictionary<string, bool> UpdatedIds { get; set; }

        /// <summary>
        /// TotalPages is set only when "tp" is present. Sports is replaced only when "i-ot" is
        /// present, so a payload without it keeps the previous list, or null on first load. Each
        /// league element is cast to JObject, so a non-object element throws.
        /// </summary>
        public override void Initialize(JObject data) {
            if (data == null) {
                return;
            }
			if (null != data["tp"]) {
				this.TotalPages = data["tp"].ToObject<int>();
			}
			var leagues = data["i-ot"]?.ToObject<JArray>();
            if (null != leagues) {
				var sports = new List<GenericSportModel>();
                foreach(var league in leagues) {
                    var sportModel = new GenericSportModel();
                    if (null != sportModel) {
	                    sportModel.Initialize((JObject)league);
	                    sports.Add(sportModel);
                    }
                }
                this.Sports = sports;
            }
        }
        /// <summary>
        /// Returns null when data is null, when the base UpdateOdds returns null, or when its
        /// result carries the error key, which is traced. Otherwise the returned dictionary holds
        /// only the fully flag and the list of changed sports.
        /// </summary>
        public Dictionary<string, object> UpdateSportsOdds(JObject data) {
            if (null == data) {
                return null;
            }
            var updated = this.UpdateOdds(data, true);
            if (null == updated) {
                return null;
            }
            if (updated.ContainsKey(PageOddsUpdateErrorKey)) {
                MvvmCross.Platform.Mvx.Trace(updated[PageOddsUpdateErrorKey].ToString());
                return null;
            }
            var changedSports = updated[PageOddsUpdateSportsKey] as List<GenericSportModel>;

			// Works on a copy so that Sports is replaced in a single assignment. Changed sports
			// with no match in the current list are not added. For example, current [A, B, C] and
			// changed [B'] give [A, B', C].
			var allSports = new List<GenericSportModel>(this.Sports);
			for (var i = 0; i < this.Sports.Count; i++)
			{
				var sportInAll = this.Sports[i];
				foreach (var sportUpdated in changedSports)
				{
					if (sportInAll.Id == sportUpdated.Id)
					{
						allSports[i] = sportUpdated;
						break;
					}
				}
			}
			this.Sports = allSports;

			this.UpdatedIds = updated[PageOddsUpdateIdsKey] as Dictionary<string, bool>;
            var result = new Dictionary<string, object>();
            result.Add(PageOddsUpdateFullyKey, updated[PageOddsUpdateFullyKey]);
            result.Add(PageOddsUpdateSportsKey, changedSports);
            return result;
        }
        /// <summary>
        /// A linear scan that returns the first sport whose Id matches, or null.
        /// </summary>
        public override GenericSportModel FindSportForId(SportId sportId, bool isInplay) {
            foreach (var sport in this.Sports) {
                if (sport.Id == sportId) {
                    return sport;
                }
            }
            return null;
        }
        /// <summary>
        /// si must be a valid index into Sports; an index outside it throws.
        /// </summary>
        public override GenericSportModel SportAtIndex(int si) {
            return this.Sports[si];
        }
        /// <summary>
        /// Id "0" and ids missing from UpdatedIds report no change. A stored true means the price
        /// rose; false is reported as down.
        /// </summary>
        public override OddsFloatState StateForOddsId(string id) {
            if (id != "0" && this.UpdatedIds != null && this.UpdatedIds.ContainsKey(id)) {
                if (!this.UpdatedIds[id]) {
                    return OddsFloatState.OddsStateDown;
                }
				return OddsFloatState.OddsStateUp;
            }
			return OddsFloatState.OddsStateNone;
        }
    }
}
