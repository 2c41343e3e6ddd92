/*
 * Adds a toolbar layer on top of the error-status fragment. It picks the refresh and menu buttons
 * out of the inflated layout and turns a busy flag into a spinning refresh button. Setting IsBusy
 * to true starts the rotate animation and setting it to false clears it. InplayOddsFragment feeds
 * this flag from its view model through a binding.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;

namespace GarreRia.Droid.Fragments
{
    public class BaseFragmentWithToolBar<T> : BaseFragmentWithStatus<T> where T : class, IMvxViewModel
    {
        bool _IsBusy;
        public bool IsBusy
        {
            get => _IsBusy;
            set
            {
                // Only a real change calls DisplayUpdateAnimation, so repeated true values from a
                // binding do not restart the spin.
                if (_IsBusy !=value) { 
                    _IsBusy = value;
                    DisplayUpdateAnimation(_IsBusy);
                }
            }
        }

       
        protected View _RefreshButton;
        protected View _MenuToolsPopButton;
       
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _RefreshButton = view.FindViewById<View>(Resource.Id.RefreshButton);
            _MenuToolsPopButton = view.FindViewById<View>(Resource.Id.MenuToolsPopButton);

            return view;
        }

        public void DisplayUpdateAnimation(bool isAnimation)
        {
            // If IsBusy turns true before OnCreateView runs, the button is still null and nothing
            // spins. The flag already matches after that, so setting true again will not start the
            // animation either.
            if (_RefreshButton == null) return;
            if (isAnimation)
            {
                // Errors while loading or starting the animation are only traced, so a busy change
                // never throws out of the setter.
                try {
                    Animation varying_animation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.RotateAnimation);
                    _RefreshButton.Animation = varying_animation;
                    _RefreshButton.StartAnimation(varying_animation);
                }
                catch (Exception ex)
                {
                    Mvx.Trace("Animation Error:" + ex.StackTrace);
                }
            }
            else
            {
                _RefreshButton.ClearAnimation();
            }
        }
    }
}
