/*
 * Shows today's odds as an expandable list of competitions, with each group holding match odds
 * rows bound from CompetitionViewModels. Item clicks go to ItemSelectedCommand, and the view
 * model's busy flag is mirrored into the activity's IsBusy. The toolbar menu button opens a pop-up
 * menu dialog. The first OnStart subscribes to four view model events, and each one opens a dialog
 * bound to a child view model.
 */
namespace GarreRia.Droid.Activities
{
	using Android.App;
	using Android.Content.PM;
	using Android.OS;
	using Android.Support.V4.App;
	using Android.Views;
	using GarreRia.Droid.Dialogs;
	using GarreRia.ViewModels;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Binding.Droid.Views;
	using MvvmCross.Droid.Support.V4;
	using static Android.Widget.ExpandableListView;

	[Activity(Theme = "@style/MyTheme.Fullscreen", ScreenOrientation = ScreenOrientation.Portrait)]
	public class TodayOddsActivity : BaseActivityWithToolbar<TodayOddsViewModel>
	{
		private MvxExpandableListView _ExpandableListView;
		private CompetitionSectionInCollectionAdapter _ExpandableListAdapter;

		protected override int _ResourceId => Resource.Layout.activity_today_odds;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// The adapter receives the activity's binding context for its rows.
			// ExpandAllGroupAction lets the adapter ask the activity to open every group through
			// ExpandGroups.
			_ExpandableListAdapter = new CompetitionSectionInCollectionAdapter(this, BindingContext)
			{
				ItemTemplateId = Resource.Layout.listitem_match_odds,
				GroupTemplateId = Resource.Layout.listitem_competition_section,
				ExpandAllGroupAction = () => ExpandGroups()
			};

			_ExpandableListView = FindViewById<MvxExpandableListView>(Resource.Id.exlv_today_odds);
			_ExpandableListView.SetAdapter(_ExpandableListAdapter);

			var bindingSet = this.CreateBindingSet<TodayOddsActivity, TodayOddsViewModel>();
			bindingSet.Bind(_ExpandableListAdapter)
                .For(x => x.ItemsSource)
                .To(vm => vm.CompetitionViewModels);
			bindingSet.Bind(_ExpandableListView)
                .For(x => x.ItemClick)
                .To(vm => vm.ItemSelectedCommand);
			bindingSet.Bind()
                .For(x => x.IsBusy)
                .To(vm => vm.IsBusy);
			bindingSet.Apply();

			_MenuToolsPopButton.Click += (sender, e) =>
			{
				// Each click builds a fresh pop-up view model that shares the activity view
				// model's menu items and selection command.
				MenuPopToolbarViewModel menuPopToolbarViewModel = new MenuPopToolbarViewModel();
				menuPopToolbarViewModel.MenuToolItems = ViewModel.MenuToolItems;
				menuPopToolbarViewModel.MenuItemSelectedCommand = ViewModel.MenuItemSelectedCommand;

				MenuPopToolbarDialog dialog = new MenuPopToolbarDialog();
				dialog.DataContext = menuPopToolbarViewModel;
				dialog.Show(SupportFragmentManager.BeginTransaction(), "MenuPopToolbarDialog");
			};
		}

		protected override void OnStart()
		{
			base.OnStart();

			// Once the view model is initialized, later starts return here, so the dialog handlers
			// below are attached only on the first start.
			if (ViewModel.IsInitialized)
				return;

			ViewModel.IsInitialized = true;

			ViewModel.ShowLastBetOrdersDialog += () =>
			{
				LastBetOrdersDialog dialog = new LastBetOrdersDialog();
				// The dialog receives a blurred bitmap captured from the current content view.
				dialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
				dialog.DataContext = this.ViewModel.LastBetOrdersViewModel;
				dialog.Show(SupportFragmentManager.BeginTransaction(), "LastBetOrdersDialog");
			};

			ViewModel.ShowSelectCompletitionDialog += () =>
			{
				SelectCompletitionsDialog dialog = new SelectCompletitionsDialog();
				dialog.DataContext = ViewModel.SelectCompletitionViewModel;
				dialog.Show(SupportFragmentManager.BeginTransaction(), "SelectCompletitionsDialog");
			};

			ViewModel.ShowSelectOddsTypeDialog += () =>
			{
				SelectOddsTypeDialog dialog = new SelectOddsTypeDialog();
				dialog.DataContext = ViewModel.SelectOddsTypeViewModel;
				dialog.Show(SupportFragmentManager.BeginTransaction(), "SelectOddsTypeDialog");
			};

			ViewModel.ShowSelectOddsSortTypeDialog += () =>
			{
				SelectOddsSortTypeDialog dialog = new SelectOddsSortTypeDialog();
				dialog.DataContext = ViewModel.SelectOddsSortTypeViewModel;
				dialog.Show(SupportFragmentManager.BeginTransaction(), "SelectOddsSortTypeDialog");
			};
		}

		public override void HandleClickInErrorStatus()
		{
			// A retry from the error state is dropped while a load is running, so it does not
			// start a second load alongside it.
			if (ViewModel.IsBusy)
				return;

			ViewModel.LoadOddsCommand.Execute();
		}

		private void ExpandGroups()
		{
			// Expands groups 0 through GroupCount - 1; with three competitions, groups 0, 1 and 2
			// open.
			for (int i = 0; i < _ExpandableListAdapter.GroupCount; i++)
			{
				_ExpandableListView.ExpandGroup(i);
			}
		}
	}
}
