/*
 * Shows a full-screen menu that lists the view model's MenuToolItems in a three-column grid.
 * Tapping an item closes the menu and then runs that item's ExecuteIndicator. Tapping anywhere
 * else on the root view, or outside it, closes the menu with no action.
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
	public class MenuPopToolbarDialog : BaseDialogFragment<MenuPopToolbarViewModel>
	{
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.FullHeightDialog);

			var view = this.BindingInflate(Resource.Layout.MenuPopToolbar, null);

			// Making the root clickable lets taps on the empty space around the grid close the
			// menu.
			view.Clickable = true;
			view.Click += (sender, e) =>
			{
				_Dialog.Cancel();
			};

			var gridView = view.FindViewById<MvxGridView>(Resource.Id.gridView);
			gridView.ItemTemplateId = Resource.Layout.CellMenuToolbar;
			gridView.SetNumColumns(3);
			gridView.ItemClick = new MvxCommand<MenuToolItemModel>((obj) =>
			{
				// Closing comes before the command, so the menu is already cancelling when the
				// command runs; a null ExecuteIndicator just closes the menu.
				_Dialog.Cancel();
				obj.ExecuteIndicator?.Execute();
			});

			var set = this.CreateBindingSet<MenuPopToolbarDialog, MenuPopToolbarViewModel>();
			set.Bind(gridView).For(x => x.ItemsSource).To(vm => vm.MenuToolItems);
			set.Apply();

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(true);

			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Gravity = GravityFlags.Fill;
			win.Attributes = param;

			return _Dialog;
		}
	}
}
