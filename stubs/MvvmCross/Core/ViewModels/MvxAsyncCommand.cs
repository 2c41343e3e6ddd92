// Working replacement of MvvmCross 5.1's asynchronous commands for building and running GarreRia off-device.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// Runs an asynchronous action. Unless concurrent executions are allowed, CanExecute is
    /// false while a run is in progress and Execute is then ignored. Execute does not wait;
    /// ExecuteAsync returns the run (completed at once when the command cannot execute).
    /// </summary>
    public class MvxAsyncCommand : IMvxCommand
    {
        private readonly Func<Task> _Execute;
        private readonly Func<bool> _CanExecute;
        private readonly bool _AllowConcurrentExecutions;
        private int _Running;

        /// <summary>
        /// Unlike the MvvmCross command, this stub takes only a plain Func&lt;Task&gt;: there is no
        /// cancellation token, no Cancel method and no public IsRunning, so a run cannot be
        /// cancelled.
        /// </summary>
        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            _Execute = execute;
            _CanExecute = canExecute;
            _AllowConcurrentExecutions = allowConcurrentExecutions;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute()
        {
            return (_AllowConcurrentExecutions || _Running == 0) && (_CanExecute == null || _CanExecute());
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public void Execute()
        {
            MvxUnawaitedTask.Observe(ExecuteAsync());
        }

        public void Execute(object parameter)
        {
            Execute();
        }

        public async Task ExecuteAsync()
        {
            if (!CanExecute())
                return;
            Interlocked.Increment(ref _Running);
            RaiseCanExecuteChanged();
            try
            {
                await _Execute();
            }
            finally
            {
                Interlocked.Decrement(ref _Running);
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            MvxMainThread.Run(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }

    /// <summary>
    /// Runs an asynchronous action with a parameter; see MvxAsyncCommand.
    /// </summary>
    public class MvxAsyncCommand<T> : IMvxCommand<T>
    {
        private readonly Func<T, Task> _Execute;
        private readonly Func<T, bool> _CanExecute;
        private readonly bool _AllowConcurrentExecutions;
        private int _Running;

        /// <summary>
        /// As in the non-generic stub, there is no cancellation-aware constructor or Cancel, unlike
        /// the MvvmCross command.
        /// </summary>
        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            _Execute = execute;
            _CanExecute = canExecute;
            _AllowConcurrentExecutions = allowConcurrentExecutions;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return (_AllowConcurrentExecutions || _Running == 0) && (_CanExecute == null || _CanExecute(parameter));
        }

        public bool CanExecute(object parameter)
        {
            return CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        public void Execute(T parameter)
        {
            MvxUnawaitedTask.Observe(ExecuteAsync(parameter));
        }

        public void Execute(object parameter)
        {
            Execute(parameter == null ? default(T) : (T)parameter);
        }

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
                return;
            Interlocked.Increment(ref _Running);
            RaiseCanExecuteChanged();
            try
            {
                await _Execute(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref _Running);
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            MvxMainThread.Run(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
