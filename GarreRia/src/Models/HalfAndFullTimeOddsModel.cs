/*
 * Group odds that report the half-time and full-time bet type.
 */
namespace GarreRia.Models
{
    public class HalfAndFullTimeOddsModel : GroupOddsModel
    {
        public override OddsBetType BetType
		{
			get
			{
                return OddsBetType.OddsBetHalfAndFullTime;
			}
		}
    }
}
