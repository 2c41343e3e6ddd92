/*
 * Holds the parlay odds page, which carries at most one sport: Initialize loads the page count, a
 * date list and that sport from JSON, and UpdateSportOdds replaces the sport and the set of
 * changed odds ids from an update. The PageOddsModel overrides report the Early page type and
 * return that one Sport whatever index or id is asked for, and StateForOddsId reads UpdatedIds to
 * tell whether an odd moved up or down.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace GarreRia.Models
{
    public class ParlayOddsModel : PageOddsModel
    {
        public GenericSportModel Sport { get; set; }
        public Dictionary<string, bool> UpdatedIds { get; set; }
        public List<EarlyDateItemModel> Dates { get; set; }
        public override OddsPageType PageType {
            get {
                return OddsPageType.Early;
            }
        }
        public override int SportCount {
            get { return 1; }
        }

        public override void Initialize(JObject data)
        {
            if (data == null) return;

            if (data["tp"] != null) {
                // TotalPages keeps its previous value when "tp" is missing.
                this.TotalPages = data["tp"].ToObject<int>();
            }

            // 加载时间轴数据
            List<EarlyDateItemModel> dates = new List<EarlyDateItemModel>();
            // Dates is replaced only when tf.dt.dts is a JSON array, and each entry needs "d" and
            // "n", so {"d": 3, "n": "Sat"} gives Id 3 and DateName "Sat".
            JToken token = data["tf"]?["dt"]?["dts"];
            if (token is JArray)
            {
                foreach (JToken item in token)
                {
                    dates.Add(new EarlyDateItemModel { Id = item["d"].ToObject<int>(), DateName = item["n"].ToObject<string>() });
                }
                this.Dates = dates;
            }

            //加载赛事数据
            JObject sportToken = data["n-ot"]?.ToObject<JObject>();
            // A missing "n-ot" object leaves the previous Sport in place.
            if (sportToken != null)
            {
                var sport = new GenericSportModel();
                sport?.Initialize(sportToken);
                this.Sport = sport;
            }
        }


        public Dictionary<string, object> UpdateSportOdds(JObject data)
        {
            if (data == null) return null;
            // The base class's UpdateOdds does the parsing; when it reports no error key, its
            // result must hold the sports, ids and fully keys read below.
            Dictionary<object, object> result = UpdateOdds(data, false);
            if (result == null) return null;
            if (result.ContainsKey(PageOddsUpdateErrorKey))
            {
                MvvmCross.Platform.Mvx.Trace(result[PageOddsUpdateErrorKey].ToString());
                return null;
            }

            var sports = result[PageOddsUpdateSportsKey] as List<GenericSportModel>;
            if (sports == null || sports.Count <= 0) {
                return null;
            }
            // Only the first sport is used, matching the SportCount of 1.
            var targetSport = sports[0];
            var ids = result[PageOddsUpdateIdsKey] as Dictionary<string, bool>;
            this.Sport = targetSport;
            this.UpdatedIds = ids;

            // Callers get the fully flag passed through and the single sport instead of a list.
            var odds = new Dictionary<string, object>();
            odds.Add(PageOddsUpdateFullyKey, result[PageOddsUpdateFullyKey]);
            odds.Add(PageOddsUpdateSportsKey, targetSport);
            return odds;
        }

        public override GenericSportModel FindSportForId(SportId sportId, bool isInplay)
        {
            return Sport;
        }

        public override GenericSportModel SportAtIndex(int si)
        {
            return Sport;
        }

        public override OddsFloatState StateForOddsId(string id)
        {
            // Id "0" and ids absent from the last update report no movement; with UpdatedIds
            // {"55": true}, "55" gives OddsStateUp, and with {"55": false} it gives OddsStateDown.
            if (id != "0"
                && UpdatedIds != null 
                && UpdatedIds.ContainsKey(id))
            {
                return UpdatedIds[id] ? OddsFloatState.OddsStateUp : OddsFloatState.OddsStateDown;
            }
            return OddsFloatState.OddsStateNone;
        }
    }
}
