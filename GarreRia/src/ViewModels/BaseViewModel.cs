using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Base of the app's view models: busy and paging flags, the title, closing and the resend
    /// countdown.
    /// </summary>
    public class BaseViewModel : MvxViewModel
    {
        bool _IsBusy;
        string _Title;
        bool _IsLoadMore;
        bool _IsCanLoadingMore;
        IMvxCommand _CloseCommand;

        public bool IsBusy
        {
            get { return _IsBusy; }
            set { SetProperty(ref _IsBusy, value); }
        }

        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }

        /// <summary>
        /// True while a further page is being loaded.
        /// </summary>
        public bool IsLoadMore
        {
            get { return _IsLoadMore; }
            set { SetProperty(ref _IsLoadMore, value); }
        }

        /// <summary>
        /// True while another page may still be asked for.
        /// </summary>
        public bool IsCanLoadingMore
        {
            get { return _IsCanLoadingMore; }
            set { SetProperty(ref _IsCanLoadingMore, value); }
        }

        /// <summary>
        /// Set by the view once it has attached its handlers, so they are attached only once.
        /// </summary>
        public bool IsInitialized { get; set; }

        public IMvxCommand CloseCommand
        {
            get { return _CloseCommand ?? (_CloseCommand = new MvxCommand(ExecuteCloseCommand)); }
        }

        protected void ExecuteCloseCommand()
        {
            Close(this);
        }

        /// <summary>
        /// Ticks once a second with the seconds left (seconds - 1 down to 0) and completes after the
        /// 0 tick.
        /// </summary>
        protected async Task StartCountDownAsync(int seconds, Action<int> onTick)
        {
            while (seconds > 0)
            {
                await Task.Delay(1000);
                seconds--;
                onTick(seconds);
            }
        }
    }

    /// <summary>
    /// Base of the view models that are navigated to with a parameter.
    /// </summary>
    public class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter> where TParameter : class
    {
        public virtual Task Initialize(TParameter parameter)
        {
            return Task.FromResult(true);
        }
    }
}
