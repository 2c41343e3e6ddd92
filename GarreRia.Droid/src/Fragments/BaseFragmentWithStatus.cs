/*
 * After the base fragment builds the view, it looks for an optional error-status view and sends
 * its clicks to an overridable hook, so each subclass decides what a tap on the error area does.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Droid.Fragments
{
    public class BaseFragmentWithStatus<T> : BaseFragment<T> where T : class, IMvxViewModel
	{
		protected View _ErrorStatus;
      
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _ErrorStatus = view.FindViewById<View>(Resource.Id.ErrorStatus);
            // Layouts without this view are allowed, and then no click is wired.
            if(_ErrorStatus != null)
            _ErrorStatus.Click += (sender, e) => {
                HandleClickInErrorStatus();
            };

            return view;
        }

        public virtual void HandleClickInErrorStatus()
        {
           
        }
    }
}
