/*
 * Shows a screen with a horizontal sport navigation bar above an expandable list of competitions,
 * both fed by the view model through MvvmCross bindings. OnCreate finds the views, builds the list
 * adapter and binds data and clicks; the adapter gets ExpandGroups as a callback so it can open
 * every group. Taps while in the error status reload the odds unless a load is already running.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.Views;
using Android.Runtime;
using static Android.Widget.ExpandableListView;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CollectionOddsActivity : BaseActivityWithStatus<CollectionOddsViewModel>
    {
		protected override int _ResourceId => Resource.Layout.CollectionOddsPage;

		MvxRecyclerView _RecyclerView;
		MvxExpandableListView _ExpandableListView;
        CompetitionSectionInCollectionAdapter _ExpandableListAdapter;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Horizontal and not reversed, so the sport items scroll sideways in their natural
			// order.
			var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
			_RecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerViewSport);
			_RecyclerView.ItemTemplateId = Resource.Layout.CollectionOddsNaviBarItemView;
			_RecyclerView.SetLayoutManager(layoutManager);

			// The activity's binding context is passed in so the group and child views inflated by
			// the adapter bind through it.
			_ExpandableListAdapter = new CompetitionSectionInCollectionAdapter(this, (IMvxAndroidBindingContext)BindingContext)
			{
				ItemTemplateId = Resource.Layout.OddsPageCompetitionChildSectionItemView,
				GroupTemplateId = Resource.Layout.OddsCompetitionButtonView,
				ExpandAllGroupAction = ExpandGroups,
			};
			_ExpandableListView = FindViewById<MvxExpandableListView>(Resource.Id.expandableListViewOdds);
			_ExpandableListView.SetAdapter(_ExpandableListAdapter);

			var set = this.CreateBindingSet<CollectionOddsActivity, CollectionOddsViewModel>();

            set.Bind(_RecyclerView)
               .For(x => x.ItemsSource)
               .To(vm => vm.MenuItems);

			set.Bind(_RecyclerView)
			   .For(x => x.ItemClick)
			   .To(vm => vm.SportMenuItemSelectedCommand);

			set.Bind(_ExpandableListAdapter)
			   .For(x => x.ItemsSource)
			   .To(vm => vm.CompetitionViewModels);

			set.Bind(_ExpandableListView)
			   .For(v => v.ItemClick)
			   .To(vm => vm.ItemSelectedCommand);

			// Bindings described on the set only take effect once Apply runs, so it stays after
			// every Bind call.
			set.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();

			// OnStart runs on each return to the screen, but the flag is only ever set once.
			if (ViewModel.IsInitialized) {
                return;
            }

            ViewModel.IsInitialized = true;
        }

        public override void HandleClickInErrorStatus() {
            // Ignoring the tap while busy keeps a second load from overlapping the one in
            // progress.
            if (ViewModel.IsBusy) {
                return;
            }

            ViewModel.LoadOddsCommand.Execute();
		}

		void ExpandGroups()
        {
            // Expands positions 0 to GroupCount minus one, reading the count from the adapter's
            // current data.
            for (var position = 0; position < _ExpandableListAdapter.GroupCount; position++) { 
                _ExpandableListView.ExpandGroup(position);
            }
        }
    }
}
