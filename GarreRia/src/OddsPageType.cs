/*
 * Enum of odds page types; NotFound is zero and is the default value.
 */
namespace GarreRia
{
	public enum OddsPageType
	{
		NotFound,
		Today,
		Early,
		Parlay,
		Inplay,
		Favorites,
	}
}
