/*
 * Enum of competition ids; only the unknown default is defined.
 */
namespace GarreRia
{

	public enum CompetitionId
	{
		CompetitionUnknown
	}
}
