/*
 * Sport ids with explicit values. No member has the value 12, so the numbering has a gap. Casting
 * 12 to SportId gives an unnamed value.
 */
namespace GarreRia
{
	public enum SportId
	{
		SportUnknown = 0,

		Football = 1,
		Basketball = 2,
		Tennis = 3,
		Baseball = 4,
		Golf = 5,
		Lottery = 6,
		AmericanFootball = 7,
		Boxing = 8,
		Badminton = 9,
		FinancialBets = 10,
		MissUniverse = 11,
		Volleyball = 13,
		Rugby = 14,
		Specials = 15,
		Handball = 16,
		MotorRacing = 17,
		Cricket = 18,
		BeachSoccer = 19,
		TableTennis = 20,
		Snooker = 21,
		SoftBall = 22,
		ESports = 23,
		Futsal = 24,
		Darts = 25,
		IceHockey = 26,
		BeachVolleyball = 27,
		WinterSports = 28,
		FieldHockey = 29,
		Cycling = 30,
		Gymnastics = 31,
		TrackAndField = 32,
		MoreSports = 33,
		Swimming = 34
	}
}
