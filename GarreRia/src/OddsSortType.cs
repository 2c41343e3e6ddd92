/*
 * Odds sort orders with explicit values 1 and 2; zero has no name.
 */
namespace GarreRia
{

	public enum OddsSortType
	{
		OddsByCompetition = 1,
		OddsByEventTime = 2,
	}
}
