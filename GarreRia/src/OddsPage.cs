/*
 * Page enum whose only member is the default value -1.
 */
namespace GarreRia
{
	public enum OddsPage
	{
		OddsDefaultPage = -1,
	}
}
