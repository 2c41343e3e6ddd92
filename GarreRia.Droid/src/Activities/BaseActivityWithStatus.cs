/*
 * Two activity base layers. The first finds an optional error-status view and sends its clicks to
 * an overridable hook. The second builds on it: it finds a refresh button and a tools-menu button,
 * and exposes an IsBusy flag whose changes start or stop an animation on the refresh button. Each
 * OnCreate calls its base first, so its view lookups run after the parent layer's setup.
 */
using Android.App;
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Droid.Activities
{
    public class BaseActivityWithStatus<T> : BaseActivity<T> where T : class, IMvxViewModel
    {
        /// <summary>
        /// Null when the layout has no status_error view; the click handler is then never attached.
        /// </summary>
        protected View _ErrorStatus;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _ErrorStatus = FindViewById(Resource.Id.status_error);
            if (_ErrorStatus != null)
            {
                _ErrorStatus.Click += (sender, e) =>
                {
                    HandleClickInErrorStatus();
                };
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses override it, for example to retry a load.
        /// </summary>
        public virtual void HandleClickInErrorStatus()
        {
        }
    }

    public class BaseActivityWithToolbar<T> : BaseActivityWithStatus<T> where T : class, IMvxViewModel
    {
        bool _IsBusy = false;
        public bool IsBusy
        {
            get
            {
                return _IsBusy;
            }
            set
            {
                // Only a real change reaches the animation, so setting true twice does not restart
                // it.
                if (_IsBusy != value)
                {
                    _IsBusy = value;
                    DisplayUpdateAnimation(_IsBusy);
                }
            }
        }

        protected View _RefreshButton, _MenuToolsPopButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _RefreshButton = FindViewById(Resource.Id.refresh_button);
            _MenuToolsPopButton = FindViewById(Resource.Id.btn_pop_toolsmenu);
        }

        public void DisplayUpdateAnimation(bool isAnimation)
        {
            // Layouts without a refresh_button ignore busy changes.
            if (_RefreshButton == null)
            {
                return;
            }

            if (isAnimation)
            {
                var animation = Android.Views.Animations.AnimationUtils.LoadAnimation(this, Resource.Animation.refresh_image_animation);
                _RefreshButton.Animation = animation;
                _RefreshButton.StartAnimation(animation);
            }
            else
            {
                _RefreshButton.ClearAnimation();
            }
        }
    }
}
