// Working replacement of MvvmCross 5.1's navigation service interface for building and running GarreRia off-device.
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Navigation
{
    public interface IMvxNavigationService
    {
        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;

        Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter>
            where TParameter : class;

        Task<bool> Close(IMvxViewModel viewModel);
    }

    /// <summary>
    /// Navigation history cache; not kept here.
    /// </summary>
    public interface IMvxNavigationCache
    {
    }
}
