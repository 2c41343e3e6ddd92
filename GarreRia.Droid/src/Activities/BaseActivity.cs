/*
 * Serves as the base for the app's MvvmCross activities. OnCreate tints the status bar, creates
 * the shared BindableProgress, inflates the layout given by _ResourceId and caches the view with
 * id content. Subclasses must call base.OnCreate before they bind _BindableProgress or read
 * _ContentView.
 */
namespace GarreRia.Droid.Activities
{
	using System;
    using Android.Content;
    using Android.Util;
    using Android.Views;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Droid.Support.V4;
    using SeldeDor.Droid;

    public class BaseActivity<T> : MvxFragmentActivity<T> where T : class, IMvxViewModel
    {
		protected View _ContentView;

		protected BindableProgress _BindableProgress;

		/// <summary>
		/// Subclasses override this with their layout id; without an override it is 0.
		/// </summary>
		protected virtual int _ResourceId { get; }

		protected override void OnCreate(Android.OS.Bundle bundle)
        {
			base.OnCreate(bundle);

			StatusBarUtil.SetColor(this, Tools.GetColorFromInteger(Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.primary_bg)));

			_BindableProgress = new BindableProgress();

			SetContentView(_ResourceId);
			_ContentView = FindViewById<View>(Resource.Id.content);
		}

		/// <summary>
		/// Touches that reach the activity itself, rather than being consumed by a child view,
		/// close the soft keyboard first.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent e)
		{
			HideSofitInputFromWindow();
			return base.OnTouchEvent(e);
		}

		public void HideSofitInputFromWindow()
		{
			Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
			if (imm != null && CurrentFocus != null)
			{
				imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
			}
		}

		/// <summary>
		/// Looks up a resource id by name and type in this package. Android's lookup returns 0 when
		/// nothing matches, and this method returns -1 when the lookup throws.
		/// </summary>
		protected int GetResourceId(string variableName, string resourceName)
		{
			try
			{
				return Resources.GetIdentifier(variableName, resourceName, PackageName);
			}
			catch (Java.Lang.Exception)
			{
				return -1;
			}
			catch (Exception)
			{
				return -1;
			}
		}
	}
}
