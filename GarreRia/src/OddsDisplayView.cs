/*
 * Enum of odds display layouts, numbered 0, 1 and 2.
 */
namespace GarreRia
{
	public enum OddsDisplayView
	{
		OddsDefaultView,
		OddsSingleLineView,
		OddsStandardView,
	};

}
