/*
 * Holds a sport's identifier, display name, key name and list of competitions.
 */
using System.Collections.Generic;

namespace GarreRia.Models
{
    public class SportModel : BaseModel
    {
        public SportId Id { get; set; }
        public string Name { get; set; }
		public string KeyName { get; set; }
		public List<CompetitionModel> AllCompetitions { get; set; }
    }
}
