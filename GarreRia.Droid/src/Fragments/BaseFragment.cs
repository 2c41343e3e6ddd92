/*
 * A generic MvvmCross fragment base that inflates a bound layout chosen by the subclass, creates a
 * shared progress object, and offers a helper to hide the soft keyboard. OnCreate runs before
 * OnCreateView, so the progress object already exists when a subclass binds to it in its own
 * OnCreateView.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.V4.App;
using Android.Views.InputMethods;

namespace GarreRia.Droid.Fragments
{
    public class BaseFragment <T> : MvxFragment <T> where T : class, IMvxViewModel
    {
        protected View _ContentView;
        protected SeldeDor.Droid.BindableProgress _BindableProgress;

        /// <summary>
        /// Subclasses override this with their layout resource; the default is 0.
        /// </summary>
        protected virtual int _FragmentId => default(int);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is discarded; the returned view is the one inflated below.
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflating with a null parent leaves the view unattached, and the result is kept for
            // subclasses.
            _ContentView = this.BindingInflate(_FragmentId, null);
            return _ContentView;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _BindableProgress = new SeldeDor.Droid.BindableProgress();
        }

        /// <summary>
        /// Empty hook that subclasses override to handle toolbar menu items.
        /// </summary>
        protected virtual void HandleMenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
        }

        public void HideSoftInputFromWindow(View view)
        {
            var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
            if (inputMethodManager != null)
            {
                // NotAlways hides the keyboard only if it was not forced open.
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.NotAlways);
            }
        }
    }
}
