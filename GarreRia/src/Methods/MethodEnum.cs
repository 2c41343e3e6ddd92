/*
 * Enum of three method categories: main, sport and sport history.
 */
namespace GarreRia.Methods
{
	public enum MethodEnum
	{
		MAIN,
		SPORT,
		SPORTHISTORY
	}
}
