/*
 * Versus odds that report the last-scoring-team bet type.
 */
namespace GarreRia.Models
{
    public class LastScoreTeamOddsModel : VersusOddsModel
    {
        public override OddsBetType BetType
		{
			get
			{
                return OddsBetType.OddsBetLastScoreTeam;
			}
		}
    }
}
