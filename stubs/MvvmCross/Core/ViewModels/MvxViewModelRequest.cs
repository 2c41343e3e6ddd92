// Working replacement of MvvmCross 5.1's view model request for building and running GarreRia off-device.
using System;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// What a presenter is asked to show: the view model type and, when navigation built it,
    /// the view model itself.
    /// </summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; set; }

        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest()
            : base(typeof(TViewModel))
        {
        }
    }
}
