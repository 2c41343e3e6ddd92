/*
 * Group odds that report the set-betting bet type.
 */
namespace GarreRia.Models
{
    public class SetBettingOddsModel : GroupOddsModel
    {
        public override OddsBetType BetType
		{
			get
			{
                return OddsBetType.OddsBetSetBetting;
			}
		}
    }
}
