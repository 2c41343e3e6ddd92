/*
 * Odds button ids, numbered from 1 upward, for home, draw and away outcomes.
 */
namespace GarreRia.ViewModels
{
	public enum AllMarketOddsButton
	{
		Home1x2 = 1,
		Draw1x2 = 2,
		Away1x2 = 3,

		HomeHandicap = 4,
		AwayHandicap = 5,

		HomeOverUnder = 6,
		AwayOverUnder = 7,

		HomeOddEven = 8,
		AwayOddEven = 9
	};
}
