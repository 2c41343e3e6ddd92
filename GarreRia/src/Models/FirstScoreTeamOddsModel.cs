/*
 * Reuses Odds1x2Model, overriding only BetType to report the first-score-team bet.
 */
namespace GarreRia.Models
{
	public class FirstScoreTeamOddsModel : Odds1x2Model
	{
		public override OddsBetType BetType {
			get {
				return OddsBetType.OddsBetFirstScoreTeam;
			}
		}
	}
}
