/*
 * Covers the whole screen with a view bound to LimitAccessViewModel that the user cannot dismiss.
 * Outside touches, cancellation and the Back key are all turned off, so only code elsewhere can
 * close it.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;
using Android.Widget;
using Android.App;
using MvvmCross.Binding.Droid.Views;
using Android.Content;
using Android.Runtime;

namespace GarreRia.Droid.Dialogs
{
	public class LimitAccessDialog : BaseDialogFragment<LimitAccessViewModel>, IDialogInterfaceOnKeyListener
	{
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.FullHeightDialog);

			var view = this.BindingInflate(Resource.Layout.LimitAccess, null);

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(false);
			_Dialog.SetCancelable(false);
			// Registering this class as the key listener sends Back presses to OnKey below.
			_Dialog.SetOnKeyListener(this);


			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Width = ViewGroup.LayoutParams.MatchParent;
			param.Height = ViewGroup.LayoutParams.MatchParent;
			param.Gravity = GravityFlags.Center;
			win.Attributes = param;

			return _Dialog;
		}

		public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Returning true consumes Back so it never reaches the dialog; every other key returns
			// false and gets normal handling.
			if (keyCode == Keycode.Back)
			{
				return true;
			}

			return false;
		}
	}
}
