/*
 * Day-count enum whose only member is the sentinel value -10.
 */
namespace GarreRia
{
	public enum OddsDayCount {
		OddsAllDayCount = -10,
	}
}
