/*
 * Order states: Completed is 0 and UnCompleted is 1.
 */
namespace GarreRia.ViewModels
{
	public enum OrderStateEnum
	{
		Completed = 0,
		UnCompleted = 1
	};
}
