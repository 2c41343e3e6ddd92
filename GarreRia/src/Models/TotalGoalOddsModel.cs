/*
 * Group odds that report the total-goal bet type.
 */
namespace GarreRia.Models
{
    public class TotalGoalOddsModel : GroupOddsModel
    {
        public override OddsBetType BetType
		{
			get
			{
                return OddsBetType.OddsBetTotalGoal;
			}
		}
    }
}
