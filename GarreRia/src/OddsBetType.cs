namespace GarreRia
{
	/// <summary>
	/// Values follow declaration order from zero, so new members belong at the end if stored values
	/// must keep meaning.
	/// </summary>
	public enum OddsBetType
	{
		OddsBetUnknown,         // Fake, unknown

		OddsBet1x2,             // Soccer, Hockey
		OddsBetMoneyLine,       // Basketball, Baseball, etc
		OddsBetHandicap,
		OddsBetOverUnder,       // or OU
		OddsBetCorrectScore,    // Soccer
		OddsBetSetBetting,      // Tennis
		OddsBetTotalGoal,       // Soccer
		OddsBetOddEven,         // Soccer

		OddsBetHalfAndFullTime,
		OddsBetFirstScoreTeam,
		OddsBetLastScoreTeam,
		OddsBetFirstScorePlayer,
		OddsBetLastScorePlayer,
		OddsBetOutright,
		OddsBetProposition,
	};
}
