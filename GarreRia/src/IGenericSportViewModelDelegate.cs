/*
 * Callback contract that builds an event view model from a sport and an event model.
 */
using GarreRia.Models;
using GarreRia.ViewModels;

namespace GarreRia
{
	public interface IGenericSportViewModelDelegate
	{
		GenericEventViewModel SportViewModel(GenericSportModel sport, GenericEventModel eventModel);
	}
}
