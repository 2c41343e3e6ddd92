/*
 * Holds string constants whose values equal their names. Because they are const, their values are
 * compiled into every assembly that uses them.
 */
namespace GarreRia
{
	public static class SportPreference
	{
		public const string StatementNotify = "StatementNotify";
		public const string ScoreNotify = "ScoreNotify";
		public const string LockPattern = "LockPattern";
		public const string FilterFifteenMinuteGoals = "FilterFifteenMinuteGoals";
		public const string FilterSpecicals = "FilterSpecicals";
		public const string FilterBasketballScore = "FilterBasketballScore";
		public const string LastOddsSortType = "LastOddsSortType";
		public const string LastOddsType = "LastOddsType";
		public const string UploadLogEnable = "UploadLogEnable";
	}
}
