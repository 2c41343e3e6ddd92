/*
 * Holds the basic fields shared by every event: its ids, the today and live flags, the date and
 * time text, both team names and the list of its odds.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace GarreRia.Models
{
    public class EventModel : BaseModel
    {
        public string Id { get; set; }
        public string LiveMatchId { get; set; }
        public bool IsToday { get; set; }
        public bool IsLive { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string HomeTeam { get; set; }
        public string AwayTeam { get; set; }
        public List<OddsModel> AllOdds { get; set; }
    }
}
