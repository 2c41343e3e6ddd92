/*
 * Grouped parameter versus odds that report the over/under bet type.
 */
namespace GarreRia.Models
{
    public class OverUnderOddsModel : GroupParameterVersusOddsModel
    {
        public override OddsBetType BetType{
			get{
				return OddsBetType.OddsBetOverUnder;
			}
		}
    }
}
