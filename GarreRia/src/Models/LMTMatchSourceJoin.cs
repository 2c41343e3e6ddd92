/*
 * Mirrors the nested JSON answer LMTMatchSourceJoin → LMTMatchSourceJoinData → Matches → Match
 * list, with one SportraderMatch per entry. SportraderMatch keeps every field, including the
 * team-swap and coverage values, as a string bound by JsonProperty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class SportraderMatch
    {
        [JsonProperty("idOfSource")]
        public string IdOfSource { get; set; }
        [JsonProperty("statisticsMatchId")]
        public string StatisticsMatchId { get; set; }

        [JsonProperty("LMTCoverageLevel")]
        public string LMTCoverageLevel { get; set; }

        [JsonProperty("swappedTeams")]
        public string SwappedTeams { get; set; }

        [JsonProperty("lineups")]
        public string LineUps { get; set; }

        [JsonProperty("inLivescore")]
        public string InLiveScore { get; set; }
    }

    public class SportraderMatches
    {
        /// <summary>
        /// Each element of the JSON "Match" array becomes one SportraderMatch; the list stays null
        /// when that key is absent.
        /// </summary>
        public List<SportraderMatch> Match { get; set; }
    }

    public class LMTMatchSourceJoinData
    {
        public SportraderMatches Matches { get; set; }
    }

    /// <summary>
    /// Answer of GetSportraderMatchesMethod; LMTMatchSourceJoinData binds by property name.
    /// </summary>
    public class LMTMatchSourceJoin
    {
        public LMTMatchSourceJoinData LMTMatchSourceJoinData { get; set; }
    }
}
