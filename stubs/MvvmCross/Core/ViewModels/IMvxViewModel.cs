// Working replacement of MvvmCross 5.1's view model interfaces for building and running GarreRia off-device.
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// A view model: navigation runs Initialize before the view is shown; the view reports
    /// when it appears.
    /// </summary>
    public interface IMvxViewModel
    {
        Task Initialize();

        void ViewAppeared();
    }

    /// <summary>
    /// A view model navigated to with a parameter, handed over by Initialize(parameter).
    /// </summary>
    public interface IMvxViewModel<TParameter> : IMvxViewModel where TParameter : class
    {
        Task Initialize(TParameter parameter);
    }

    /// <summary>
    /// Saved or presentation state; nothing is carried in it here.
    /// </summary>
    public interface IMvxBundle
    {
    }
}
