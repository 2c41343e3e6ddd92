/*
 * Page switch actions for refreshing, going to the next page, or going back.
 */
namespace GarreRia.ViewModels
{
	public enum PageSwitchAction
	{
		ToReresh, 
		ToNext,
		ToPrevious
	};
}
