namespace GarreRia
{
	public enum OddsUiBetType {
		/// <summary>
		/// Minus one keeps NotFound apart from OddsAllMarket, which is zero.
		/// </summary>
		NotFound = -1,
		OddsAllMarket, // all market,Today event list set as All Market default
		Odds1x2,
		OddsTotalGoalAndOddEven,
		OddsHalfTimeAndFullTime,
		OddsCorrectScore,
		OddsFirstGoalAndLastGoal,
		OddsOutright,
		OddsSetBetting,
		/// <summary>
		/// The half time members come last so earlier values keep their numbers.
		/// </summary>
		OddsTotalGoalAndOddEvenHalfTime, // for soccer half time
        OddsCorrectScoreHalfTime // for soccer half time
	};
}
