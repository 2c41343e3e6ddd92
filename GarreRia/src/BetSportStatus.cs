/*
 * Enums for sport betting status. BetSportStatus members are single bits so they can be combined;
 * BetStatus holds numeric result codes.
 */
namespace GarreRia
{
	public enum BetSportStatus
	{
		BetSportDefault,
		BetSportScoreChanged = 1 << 0,
		BetSportParameterChanged = 1 << 1,
		BetSportOddsInscreased = 1 << 2,
		BetSportOddsDescreased = 1 << 3,
		/// <summary>
		/// Both odds bits together, so its value is 4 | 8 = 12.
		/// </summary>
		BetSportOddsChanged = BetSportOddsInscreased | BetSportOddsDescreased,
		BetSportOpened = 1 << 4,
		BetSportPaused = 1 << 5,
		BetSportClosed = 1 << 6,
	}

	public enum BetStatus
	{
		BetGeneralError,
		BetUnavailble = 400,
		BetUnavailble2,
		BetUnavailble3,
		BetUnavailble4,
		BetUnavailble5,
		BetSuccess = 8888,
		BetConfirming = 8889,
		BetConfirming2 = 8890
	}

}
