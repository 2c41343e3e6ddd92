/*
 * Gives view models a single Status value that a view can bind to through five boolean flags and
 * three replaceable message texts. Assigning Status stores the value and calls SetStatus, which
 * clears every flag and then sets the one matching the stored value. Each flag setter raises its
 * own property-changed notification. The same logic appears twice: once over
 * BaseViewModel<TParameter> for view models that take a parameter, and once over the plain
 * BaseViewModel.
 */
namespace GarreRia.ViewModels
{
    /// <summary>
    /// TParameter is restricted to reference types and passed through to
    /// BaseViewModel&lt;TParameter&gt;.
    /// </summary>
    public class BaseViewModelWithStatus<TParameter> : BaseViewModel<TParameter> where TParameter : class
    {
        public enum StatusEnum
        {
            Normal,
            Loading,
            Empty,
            Error,
            Maintain,
        }

        /// <summary>
        /// Not initialised, so it holds Normal, the enum's first value, until Status is assigned;
        /// the flags below are not derived from it until then.
        /// </summary>
        StatusEnum _Status;

        /// <summary>
        /// Protected so that only the view model itself drives the state, while views read the IsIn
        /// flags. Every assignment, even of the current value, re-runs SetStatus and re-raises all
        /// five notifications.
        /// </summary>
        protected StatusEnum Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                this.SetStatus(_Status);
            }
        }

        private bool _IsInNormalStatus = false;

        public bool IsInNormalStatus
        {
            get { return _IsInNormalStatus; }
            set
            {
                _IsInNormalStatus = value;
                this.RaisePropertyChanged(() => IsInNormalStatus);
            }
        }

        /// <summary>
        /// Starts true while every other flag starts false. A bound view therefore shows the
        /// loading state before the first Status assignment, even though _Status reads Normal.
        /// </summary>
        private bool _IsInLoadingStatus = true;

        public bool IsInLoadingStatus
        {
            get { return _IsInLoadingStatus; }
            set
            {
                _IsInLoadingStatus = value;
                this.RaisePropertyChanged(() => IsInLoadingStatus);
            }
        }

        /// <summary>
        /// Default message for the Empty state; callers or subclasses can replace it through the
        /// setter.
        /// </summary>
        string _EmptyStatusText = "阁下还未进行过投注，快去试试手气吧～";

        public string EmptyStatusText
        {
            get { return _EmptyStatusText; }
            set
            {
                // SetProperty stores the value and raises the change notification, so a bound
                // label updates when the text is swapped.
                SetProperty(ref _EmptyStatusText, value);
            }
        }

        private bool _IsInEmptyStatus = false;

        public bool IsInEmptyStatus
        {
            get { return _IsInEmptyStatus; }
            set
            {
                // Raises a notification on every set, unlike the text properties. As a result the
                // clearing pass in SetStatus notifies for each flag even when it was already
                // false.
                _IsInEmptyStatus = value;
                this.RaisePropertyChanged(() => IsInEmptyStatus);
            }
        }

        string _ErrorStatusText = "网络状况不佳，点击背景重试～";

        public string ErrorStatusText
        {
            get { return _ErrorStatusText; }
            set
            {
                SetProperty(ref _ErrorStatusText, value);
            }
        }

        private bool _IsInErrorStatus = false;

        public bool IsInErrorStatus
        {
            get { return _IsInErrorStatus; }
            set
            {
                _IsInErrorStatus = value;
                this.RaisePropertyChanged(() => IsInErrorStatus);
            }
        }

        string _MaintainStatusText = "此功能维护，攻城狮正在攻坚中～";

        public string MaintainStatusText
        {
            get { return _MaintainStatusText; }
            set
            {
                SetProperty(ref _MaintainStatusText, value);
            }
        }

        private bool _IsInMaintainStatus = false;

        public bool IsInMaintainStatus
        {
            get { return _IsInMaintainStatus; }
            set
            {
                _IsInMaintainStatus = value;
                this.RaisePropertyChanged(() => IsInMaintainStatus);
            }
        }

        /// <summary>
        /// Overridable hook called from the Status setter; an override that calls the base keeps
        /// the rule that at most one flag is true.
        /// </summary>
        protected virtual void SetStatus(StatusEnum status)
        {

            // Clearing all five first ensures that at most one flag is true afterwards. For
            // example, going from Error to Normal turns IsInErrorStatus off here and
            // IsInNormalStatus on below.
            IsInNormalStatus = false;
            IsInLoadingStatus = false;
            IsInErrorStatus = false;
            IsInEmptyStatus = false;
            IsInMaintainStatus = false;
            // Reads the Status property rather than the status argument. The setter stores _Status
            // before calling, so the two agree when invoked from there. An integer cast to
            // StatusEnum outside the five named values matches no case and leaves every flag
            // false.
            switch (Status)
            {
                case StatusEnum.Normal:
                    IsInNormalStatus = true;
                    break;
                case StatusEnum.Empty:
                    IsInEmptyStatus = true;
                    break;
                case StatusEnum.Error:
                    IsInErrorStatus = true;
                    break;
                case StatusEnum.Loading:
                    IsInLoadingStatus = true;
                    break;
                case StatusEnum.Maintain:
                    IsInMaintainStatus = true;
                    break;
            }
        }
    }
    /// <summary>
    /// Same status logic for view models without a parameter. Each copy declares its own nested
    /// StatusEnum, so values of the two enums are distinct types.
    /// </summary>
    public class BaseViewModelWithStatus : BaseViewModel
    {
        public enum StatusEnum
        {
            Normal,
            Loading,
            Empty,
            Error,
            Maintain,
        }

        StatusEnum _Status;

        protected StatusEnum Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                this.SetStatus(_Status);
            }
        }

        private bool _IsInNormalStatus = false;

        public bool IsInNormalStatus
        {
            get { return _IsInNormalStatus; }
            set
            {
                _IsInNormalStatus = value;
                this.RaisePropertyChanged(() => IsInNormalStatus);
            }
        }

        /// <summary>
        /// Same starting state as the generic copy: loading is shown before Status is first
        /// assigned.
        /// </summary>
        private bool _IsInLoadingStatus = true;

        public bool IsInLoadingStatus
        {
            get { return _IsInLoadingStatus; }
            set
            {
                _IsInLoadingStatus = value;
                this.RaisePropertyChanged(() => IsInLoadingStatus);
            }
        }

        string _EmptyStatusText = "阁下还未进行过投注，快去试试手气吧～";

        public string EmptyStatusText
        {
            get { return _EmptyStatusText; }
            set
            {
                SetProperty(ref _EmptyStatusText, value);
            }
        }

        private bool _IsInEmptyStatus = false;

        public bool IsInEmptyStatus
        {
            get { return _IsInEmptyStatus; }
            set
            {
                _IsInEmptyStatus = value;
                this.RaisePropertyChanged(() => IsInEmptyStatus);
            }
        }

        string _ErrorStatusText = "网络状况不佳，点击背景重试～";

        public string ErrorStatusText
        {
            get { return _ErrorStatusText; }
            set
            {
                SetProperty(ref _ErrorStatusText, value);
            }
        }

        private bool _IsInErrorStatus = false;

        public bool IsInErrorStatus
        {
            get { return _IsInErrorStatus; }
            set
            {
                _IsInErrorStatus = value;
                this.RaisePropertyChanged(() => IsInErrorStatus);
            }
        }

        string _MaintainStatusText = "此功能维护，攻城狮正在攻坚中～";

        public string MaintainStatusText
        {
            get { return _MaintainStatusText; }
            set
            {
                SetProperty(ref _MaintainStatusText, value);
            }
        }

        private bool _IsInMaintainStatus = false;

        public bool IsInMaintainStatus
        {
            get { return _IsInMaintainStatus; }
            set
            {
                _IsInMaintainStatus = value;
                this.RaisePropertyChanged(() => IsInMaintainStatus);
            }
        }

        /// <summary>
        /// Mirrors the generic SetStatus: clear all flags, then set the one for the stored Status.
        /// </summary>
        protected virtual void SetStatus(StatusEnum status)
        {

            IsInNormalStatus = false;
            IsInLoadingStatus = false;
            IsInErrorStatus = false;
            IsInEmptyStatus = false;
            IsInMaintainStatus = false;
            switch (Status)
            {
                case StatusEnum.Normal:
                    IsInNormalStatus = true;
                    break;
                case StatusEnum.Empty:
                    IsInEmptyStatus = true;
                    break;
                case StatusEnum.Error:
                    IsInErrorStatus = true;
                    break;
                case StatusEnum.Loading:
                    IsInLoadingStatus = true;
                    break;
                case StatusEnum.Maintain:
                    IsInMaintainStatus = true;
                    break;
            }
        }
    }
}
