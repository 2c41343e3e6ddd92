/*
 * Contract that returns the float state of the odds with a given id.
 */
namespace GarreRia.Models
{
	public interface IOddsUpdater
	{
		OddsFloatState StateForOddsId(string id);
	}
}
