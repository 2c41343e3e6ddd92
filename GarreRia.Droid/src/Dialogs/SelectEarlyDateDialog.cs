/*
 * Shows a full-screen list of the view model's Items, each drawn with the CellSelectEarlyDate
 * template. The dialog closes through the close button or a row tap. A tapped row closes the
 * dialog and then passes its EarlyDateItemModel to ItemSelectedCommand.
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

namespace GarreRia.Droid.Dialogs
{
	public class SelectEarlyDateDialog : BaseDialogFragment<SelectEarlyDateViewModel>
	{
		private MvxListView _ListView;
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.FullHeightDialog);

			var view = this.BindingInflate(Resource.Layout.SelectEarlyDate, null);

			_ListView = view.FindViewById<MvxListView>(Resource.Id.listView);
			_ListView.ItemTemplateId = Resource.Layout.CellSelectEarlyDate;

			var close = view.FindViewById<View>(Resource.Id.buttonClose);
			close.Click += (sender, e) =>
			{
				_Dialog.Cancel();
			};

			// Setting ItemClick directly sends taps here rather than through a binding; the null
			// check means a missing ItemSelectedCommand just closes the dialog.
			_ListView.ItemClick = new MvxCommand<EarlyDateItemModel>((obj) =>
			{
				_Dialog.Cancel();
				ViewModel.ItemSelectedCommand?.Execute(obj);
			});

			var set = this.CreateBindingSet<SelectEarlyDateDialog, SelectEarlyDateViewModel>();
			set.Bind(_ListView).For(x => x.ItemsSource).To(vm => vm.Items);
			set.Apply();

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			// Outside touches are ignored here, unlike in the bottom sheets.
			_Dialog.SetCanceledOnTouchOutside(false);

			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Gravity = GravityFlags.Fill;
			win.Attributes = param;

			return _Dialog;
		}
	}
}
