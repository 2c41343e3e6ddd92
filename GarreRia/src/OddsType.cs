/*
 * Odds formats, with OddsUnknown as the zero default.
 */
namespace GarreRia
{
	public enum OddsType
	{
		OddsUnknown,
		OddsEuro,
		OddsHK,
		OddsMalay,
		OddsIndo,
	}
}
