/*
 * Enum of event ids; only the unknown default is defined.
 */
namespace GarreRia
{
	public enum EventId
	{
		EventUnknown
	}
}
