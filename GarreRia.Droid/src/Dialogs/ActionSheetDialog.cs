/*
 * Shows a bottom-anchored, full-width action sheet with a title, two choice rows and a cancel row,
 * built from text properties the caller sets before the dialog is created. Tapping a choice
 * reports 1 or 2 through HandleSheetClick and then closes the sheet. Cancel or a touch outside
 * only closes it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Droid.Dialogs
{
	public class ActionSheetDialog : BaseDialogFragment<MvxViewModel>
	{
		public string Title { get; set; }
		public string SheetText1 { get; set; }
		public string SheetText2 { get; set; }
		public string CancelText { get; set; }

		/// <summary>
		/// Receives 1 for the first row and 2 for the second; if it is left null, taps just close
		/// the sheet.
		/// </summary>
		public Action<int> HandleSheetClick { get; set; }

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.ActionSheetStyle);

			var view = this.BindingInflate(Resource.Layout.ActionSheet, null);

			var title = view.FindViewById<TextView>(Resource.Id.title);
			var sheetText1 = view.FindViewById<TextView>(Resource.Id.sheet_text_1);
			var sheetText2 = view.FindViewById<TextView>(Resource.Id.sheet_text_2);
			var sheetCancel = view.FindViewById<TextView>(Resource.Id.sheet_cancel);

			// The texts are copied once here, so changing the properties after the dialog is
			// created does not update the view.
			title.Text = Title;
			sheetText1.Text = SheetText1;
			sheetText2.Text = SheetText2;
			sheetCancel.Text = CancelText;


			sheetText1.Click += (sender, e) =>
			{
				HandleSheetClick?.Invoke(1);
				_Dialog.Cancel();
			};
			sheetText2.Click += (sender, e) =>
			{
				HandleSheetClick?.Invoke(2);
				_Dialog.Cancel();
			};
			sheetCancel.Click += (sender, e) =>
			{
				_Dialog.Cancel();
			};

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(true);

			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Gravity = GravityFlags.Bottom;
			param.Width = ViewGroup.LayoutParams.MatchParent;
			win.Attributes = param;

			return _Dialog;
		}

	}
}
