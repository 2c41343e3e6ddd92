// Working replacement of MvvmCross 5.1's navigation service for building and running GarreRia off-device.
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Core.Navigation
{
    /// <summary>
    /// Builds the view model through the IoC container, awaits Initialize(parameter) and
    /// Initialize(), then hands the request with the view model to the registered
    /// IMvxViewPresenter on the main thread.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        /// <summary>
        /// Neither a cache nor the loader is needed: view models are built by the container.
        /// </summary>
        public MvxNavigationService(IMvxNavigationCache navigationCache, IMvxViewModelLoader viewModelLoader)
        {
        }

        public async Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            var viewModel = (TViewModel)MvxIoCContainer.Instance.IocConstruct(typeof(TViewModel));
            await viewModel.Initialize();
            Show(typeof(TViewModel), viewModel);
        }

        public async Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter>
            where TParameter : class
        {
            var viewModel = (TViewModel)MvxIoCContainer.Instance.IocConstruct(typeof(TViewModel));
            await viewModel.Initialize(param);
            await viewModel.Initialize();
            Show(typeof(TViewModel), viewModel);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            var presenter = Mvx.Resolve<IMvxViewPresenter>();
            MvxMainThread.Run(() => presenter.Close(viewModel));
            return Task.FromResult(true);
        }

        private static void Show(Type viewModelType, IMvxViewModel viewModel)
        {
            var presenter = Mvx.Resolve<IMvxViewPresenter>();
            var request = new MvxViewModelRequest(viewModelType) { ViewModelInstance = viewModel };
            MvxMainThread.Run(() => presenter.Show(request));
        }
    }
}
