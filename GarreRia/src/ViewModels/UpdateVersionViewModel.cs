/*
 * Declares a view model that adds nothing to BaseViewModel beyond an empty parameterless
 * constructor.
 */
using GarreRia.Methods;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace GarreRia.ViewModels
{
    public class UpdateVersionViewModel : BaseViewModel
    {
        public UpdateVersionViewModel()
        {
            
        }
    }
}
