// Working replacement of MvvmCross 5.1's synchronous commands for building and running GarreRia off-device.
using System;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// Runs its action when CanExecute allows it.
    /// </summary>
    public class MvxCommand : IMvxCommand
    {
        private readonly Action _Execute;
        private readonly Func<bool> _CanExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _Execute = execute;
            _CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            return _CanExecute == null || _CanExecute();
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public void Execute()
        {
            if (CanExecute())
                _Execute();
        }

        public void Execute(object parameter)
        {
            Execute();
        }
    }

    /// <summary>
    /// Runs its action with the parameter when CanExecute allows it; a parameter given as
    /// object must be a T (or null).
    /// </summary>
    public class MvxCommand<T> : IMvxCommand, IMvxCommand<T>
    {
        private readonly Action<T> _Execute;
        private readonly Func<T, bool> _CanExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _Execute = execute;
            _CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            return CanExecute(default(T));
        }

        public bool CanExecute(T parameter)
        {
            return _CanExecute == null || _CanExecute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        public void Execute()
        {
            Execute(default(T));
        }

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
                _Execute(parameter);
        }

        public void Execute(object parameter)
        {
            Execute(parameter == null ? default(T) : (T)parameter);
        }
    }
}
