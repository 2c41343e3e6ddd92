/*
 * Declares a session entry type with no members; SessionGroup collects these.
 */
namespace GarreRia.Models
{
	public class SessionModel
	{

	}
}
