// Working replacement of MvvmCross 5.1's command interfaces for building and running GarreRia off-device.
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void Execute();

        bool CanExecute();
    }

    public interface IMvxCommand<T> : ICommand
    {
        void Execute(T parameter);
    }
}
