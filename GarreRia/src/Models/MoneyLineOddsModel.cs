/*
 * Versus odds that report the money-line bet type.
 */
namespace GarreRia.Models
{
    public class MoneyLineOddsModel : VersusOddsModel
    {
        public override OddsBetType BetType
		{
			get
			{
				return OddsBetType.OddsBetMoneyLine;
			}
		}
    }
}
