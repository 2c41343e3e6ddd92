/*
 * Shows a bottom sheet listing the view model's cards; picking a row sends that card to
 * ItemSelectedCommand and closes the sheet. This class handles row clicks itself as the list's
 * item click listener. Its Show adds the fragment through its own transaction.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using System;
using GarreRia.Models;
using Android.Widget;
using Android.App;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Dialogs
{
	public class SelectBankCardDialog : BaseDialogFragment<SelectBankCardDialogViewModel>, AdapterView.IOnItemClickListener
	{
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.ActionSheetStyle);

			var view = this.BindingInflate(Resource.Layout.SelectBankCard, null);

			var listView = view.FindViewById<MvxListView>(Resource.Id.listView);
            var close = view.FindViewById<TextView>(Resource.Id.sheet_cancel);

			close.Click += (sender, e) =>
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

			listView.OnItemClickListener = this;

			return _Dialog;
		}

		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
			// Position indexes ViewModel.Items directly, so the list must show Items in the same
			// order; a null entry skips the command, but the sheet still closes.
			var memberCard = ViewModel.Items[position];
			if (memberCard != null)
			{
				ViewModel.ItemSelectedCommand.Execute(memberCard);
			}
			_Dialog.Cancel();
		}
		public override void Show(Android.Support.V4.App.FragmentManager manager, string tag)
		{
			// Any exception from beginning or committing the transaction is traced under the
			// ABSDIALOGFRAG tag instead of reaching the caller, so the dialog may simply not
			// appear.
			try
			{
				var ft = manager.BeginTransaction();
				ft.Add(this, tag);
				ft.Commit();
			}
			catch (Exception ex)
			{
				MvvmCross.Platform.Mvx.Trace("ABSDIALOGFRAG", "Exception", ex);
			}
		}
	}
}
