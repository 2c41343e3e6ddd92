/*
 * Reuses the first-scorer player odds and reports the last-scorer player bet type.
 */
namespace GarreRia.Models
{
    public class LastScorePlayerOddsModel : FirstScorePlayerOddsModel
    {
        public override OddsBetType BetType
		{
			get
			{
                return OddsBetType.OddsBetLastScorePlayer;
			}
		}
    }
}
