/*
 * Builds a dialog that covers the whole screen from a layout bound to its view model; a tap
 * outside the content closes it.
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

namespace GarreRia.Droid.Dialogs
{
	/// <summary>
	/// Transparent full-screen dialog that closes on an outside tap.
	/// </summary>
	public class DownloadBetAppDialog : BaseDialogFragment<DownloadBetAppViewModel>
	{
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// Must run before BindingInflate so the inflated layout's bindings attach to the view
			// model.
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.TransparentFullHeightDialog);

			var view = this.BindingInflate(Resource.Layout.dialog_download_bet_app, null);

			// Android requires window features to be requested before SetContentView.
			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(true);

			var win = _Dialog.Window;
			var param = win.Attributes;
			// Matching both dimensions with Fill gravity stretches the window over the screen.
			param.Width = ViewGroup.LayoutParams.MatchParent;
			param.Height = ViewGroup.LayoutParams.MatchParent;
			param.Gravity = GravityFlags.Fill;
			win.Attributes = param;

			return _Dialog;
		}
	}
}
