/*
 * Versus odds that report the odd/even bet type.
 */
namespace GarreRia.Models
{
    public class OddEvenOddsModel : VersusOddsModel
    {
        public override OddsBetType BetType {
			get
			{
                return OddsBetType.OddsBetOddEven;
			}
		}
    }
}
