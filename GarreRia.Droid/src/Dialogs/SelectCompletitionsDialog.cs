/*
 * Shows a full-screen expandable list of competitions grouped into sections; outside touches are
 * ignored, so the close button is the way out. A custom section adapter renders groups and items
 * from the view model's SectionItems, and item clicks go to ItemSelectedCommand. The adapter can
 * call back into ExpandGroups to open every section.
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
	public class SelectCompletitionsDialog : BaseDialogFragment<SelectCompletitionViewModel>
	{
		/// <summary>
		/// Both are kept as fields because ExpandGroups may run later, when the adapter invokes it,
		/// and needs them.
		/// </summary>
		private SelectCompetitionSectionListAdapter _ExpandableListAdapter;
		private MvxExpandableListView _ExpandableListView;
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EnsureBindingContextSet(savedInstanceState);
			_Dialog = new Dialog(Activity, Resource.Style.FullHeightDialog);

			var view = this.BindingInflate(Resource.Layout.SelectCompetition, null);

			var close = view.FindViewById<View>(Resource.Id.buttonClose);
			close.Click += (sender, e) =>
			{
				_Dialog.Cancel();
			};

			_ExpandableListAdapter = new SelectCompetitionSectionListAdapter(Activity, BindingContext);
			_ExpandableListAdapter.ItemTemplateId = Resource.Layout.CellSelectCompetition;
			_ExpandableListAdapter.GroupTemplateId = Resource.Layout.CellSelectCompetitionSection;
			_ExpandableListAdapter.ExpandAllGroupAction = ExpandGroups;

			_ExpandableListView = view.FindViewById<MvxExpandableListView>(Resource.Id.expandableListView);
			_ExpandableListView.SetAdapter(_ExpandableListAdapter);

			var set = this.CreateBindingSet<SelectCompletitionsDialog, SelectCompletitionViewModel>();
			set.Bind(_ExpandableListAdapter).For(x => x.ItemsSource).To(vm => vm.SectionItems);
			set.Bind(_ExpandableListView).For(x => x.ItemClick).To(vm => vm.ItemSelectedCommand);
			set.Apply();

			// Loading after set.Apply means the SectionItems produced by the load reach the
			// adapter through the binding.
			ViewModel.LoadDataCommand.Execute();

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			_Dialog.SetCanceledOnTouchOutside(false);

			var win = _Dialog.Window;
			var param = win.Attributes;
			param.Gravity = GravityFlags.Fill;
			win.Attributes = param;

			return _Dialog;
		}

		private void ExpandGroups()
		{
			// Expands groups 0 to GroupCount - 1: with three sections it expands 0, 1 and 2, and
			// with none it does nothing.
			for (int i = 0; i < _ExpandableListAdapter.GroupCount; i++)
			{
				_ExpandableListView.ExpandGroup(i);
			}
		}
	}
}
