// Working replacement of MvvmCross 5.1's view model loader for building and running GarreRia off-device.
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// Gives a view the view model of a request (for a view started without navigation).
    /// </summary>
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }

    /// <summary>
    /// Returns the request's view model if it has one; otherwise builds it through the IoC
    /// container and starts its Initialize (not awaited: the caller is a view callback).
    /// </summary>
    internal class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request.ViewModelInstance != null)
                return request.ViewModelInstance;
            var viewModel = (IMvxViewModel)MvxIoCContainer.Instance.IocConstruct(request.ViewModelType);
            MvxUnawaitedTask.Observe(viewModel.Initialize());
            return viewModel;
        }
    }
}
