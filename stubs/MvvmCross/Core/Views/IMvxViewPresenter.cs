// Working replacement of MvvmCross 5.1's view presenter interface for building and running GarreRia off-device.
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    /// <summary>
    /// Shows the view of a request (whose ViewModelInstance navigation has built and
    /// initialised) and closes the view of a view model. The platform registers one.
    /// </summary>
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void Close(IMvxViewModel toClose);
    }
}
