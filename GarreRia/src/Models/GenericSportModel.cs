using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GarreRia.Models
{
    /// <summary>
    /// A sport from server JSON: "sid" sport id, "n" name, "v" version and "cs" competitions.
    /// Every parsed event gets this sport's id.
    /// </summary>
    public class GenericSportModel : SportModel
    {
        public int Version { get; set; }

        public override void Initialize(JObject data)
        {
            if (data == null)
            {
                return;
            }
            Id = (SportId)(data["sid"]?.ToObject<int>() ?? 0);
            Name = data["n"]?.ToObject<string>();
            Version = data["v"]?.ToObject<int>() ?? 0;
            var competitions = new List<CompetitionModel>();
            var cs = data["cs"]?.ToObject<JArray>();
            if (cs != null)
            {
                foreach (var item in cs)
                {
                    if (item is JObject)
                    {
                        var competition = new CompetitionModel();
                        competition.Initialize(item.ToObject<JObject>());
                        foreach (var eventModel in competition.AllEvents)
                        {
                            eventModel.SportId = Id;
                        }
                        competitions.Add(competition);
                    }
                }
            }
            AllCompetitions = competitions;
        }

        /// <summary>
        /// Applies one update entry: its "d" items go to every event of the sport and "v" becomes
        /// the new version. Returns id → true if the price rose, or null on a malformed item.
        /// </summary>
        public Dictionary<string, bool> UpdateOdds(JObject data)
        {
            if (data == null)
            {
                return null;
            }
            var result = new Dictionary<string, bool>();
            var changes = data["d"]?.ToObject<JArray>();
            if (changes != null && AllCompetitions != null)
            {
                foreach (var competition in AllCompetitions)
                {
                    foreach (var eventModel in competition.AllEvents)
                    {
                        var ids = eventModel.UpdateOdds(changes);
                        if (ids == null)
                        {
                            return null;
                        }
                        foreach (var pair in ids)
                        {
                            result[pair.Key] = pair.Value;
                        }
                    }
                }
            }
            Version = data["v"]?.ToObject<int>() ?? Version;
            return result;
        }
    }
}
