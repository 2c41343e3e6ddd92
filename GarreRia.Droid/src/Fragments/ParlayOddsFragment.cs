/*
 * Shows paged parlay odds: a horizontal sport menu plus an expandable list of competitions, both
 * bound to ParlayOddsViewModel. OnCreateView builds the views and bindings and wires
 * pull-to-refresh to the view model's previous/next page loads. OnStart registers page-switch
 * callbacks and dialog-opening events on the view model once, guarded by its IsInitialized flag.
 * After a page switch, UpdateRefreshControl re-enables or disables the header and footer refresh
 * controls and updates their labels.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Support.V7.Widget;
using GarreRia.Droid.Dialogs;
using Android.Support.V4.App;

namespace GarreRia.Droid.Fragments
{
    public partial class ParlayOddsFragment : BaseFragmentWithToolBar <ParlayOddsViewModel>
    {
        /// <summary>
        /// Horizontal menu whose items trigger SportMenuItemSelectedCommand.
        /// </summary>
        MvxRecyclerView _RecyclerView;
        GarreRia.Droid.Controls.XExpandableListView _ExpandableListView;
        /// <summary>
        /// Group/child adapter that can call back into ExpandGroups to open every section.
        /// </summary>
        CompetitionSectionAdapter _ExpandableListAdapter;

        protected override int _FragmentId => Resource.Layout.ParlayOddsFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            _RecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _RecyclerView.ItemTemplateId = Resource.Layout.ParlayOddsMenuItemCell;
            _RecyclerView.SetLayoutManager(layoutManager);

            // The adapter shares the fragment's binding context, so its cell templates bind
            // against the same context.
            _ExpandableListAdapter = new CompetitionSectionAdapter(Activity, (IMvxAndroidBindingContext)BindingContext)
            {
                ItemTemplateId = Resource.Layout.OddsMarketListCell,
                GroupTemplateId = Resource.Layout.OddsCompetitionSectionView,
                ExpandAllGroupAction = ExpandGroups,
            };

            _ExpandableListView = view.FindViewById<GarreRia.Droid.Controls.XExpandableListView>(Resource.Id.expandableListView);
            _ExpandableListView.SetAdapter(_ExpandableListAdapter);

            var set = this.CreateBindingSet<ParlayOddsFragment, ParlayOddsViewModel>();
            set.Bind(_RecyclerView).For(x => x.ItemsSource).To(vm => vm.MenuItems);
            set.Bind(_RecyclerView).For(x => x.ItemClick).To(vm => vm.SportMenuItemSelectedCommand);

            set.Bind(_ExpandableListAdapter).For(x => x.ItemsSource).To(vm => vm.CompetitionViewModels);
            set.Bind(_ExpandableListView).For(x => x.ItemClick).To(vm => vm.ItemSelectedCommand);

            // Binds the fragment's own IsBusy property, which is declared on the base type.
            set.Bind().For(x => x.IsBusy).To(vm => vm.IsBusy);
            set.Bind(_ExpandableListView).For(x => x.IsHeaderRefreshing).To(vm => vm.IsBusy);
            set.Bind(_ExpandableListView).For(x => x.IsFooterRefreshing).To(vm => vm.IsLoadMore);
            // Both this binding and the next target Visible, so whichever of IsLoading or IsBusy
            // changed last decides visibility.
            set.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.CurrentParlayBetting.IsLoading);
            set.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.CurrentParlayBetting.IsBusy);
            set.Apply();

            _ExpandableListView.HeaderRefreshingAction += HeaderRereshing;
            _ExpandableListView.FooterRefreshingAction += FooterRefreshing;

            // Each tap builds a new popup view model that reuses the menu items and command from
            // ViewModel.
            _MenuToolsPopButton.Click += (sender, e) =>
            {
                var viewModel = new MenuPopToolbarViewModel
                {
                    MenuToolItems = ViewModel.MenuToolItems,
                    MenuItemSelectedCommand = ViewModel.MenuItemSelectedCommand,
                };

                var dialog = new MenuPopToolbarDialog
                {
                    DataContext = viewModel,
                };
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(),  "MenuPopToolbarDialog");
            };

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // The handlers below are added with +=, so the flag on the view model keeps a second
            // OnStart from subscribing them again, which would otherwise open each dialog twice.
            if (ViewModel.IsInitialized)
                return;

            ViewModel.IsInitialized = true;

            ViewModel.DidSwitchToRefreshPage = DidSwitchToRefreshPage;
            ViewModel.DidSwitchToNextPage = DidSwitchToNextPage;
            ViewModel.DidSwitchToPreviousPage = DidSwitchToPreviousPage;

            ViewModel.ShowLastBetOrdersDialog += () =>
            {
                var lastBetOrdersDialog = new LastBetOrdersDialog
                {
                    BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                    DataContext = ViewModel.LastBetOrdersViewModel,
                };
                lastBetOrdersDialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "LastBetOrdersDialog");
            };

            ViewModel.ShowSelectCompletitionDialog += () =>
            {
                var selectCompletitionsDialog = new SelectCompletitionsDialog
                {
                    DataContext = ViewModel.SelectCompletitionViewModel,
                };
                selectCompletitionsDialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectCompletitionsDialog");
            };

            ViewModel.ShowSelectDateDialog += () =>
            {
                var dialog = new SelectEarlyDateDialog
                {
                    DataContext = ViewModel.SelectEarlyDateViewModel,
                };
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectEarlyDateDialog");
            };

            ViewModel.ShowSelectOddsTypeDialog += HandleShowSelectOddsTypeDialog;
            ViewModel.ShowSelectOddsSortTypeDialog += HandleShowSelectOddsSortTypeDialog;

            ViewModel.ShowParlayBettingDialog += () =>
            {
                var dialog = new ParlayBettingDialog
                {
                    DataContext = ViewModel.CurrentParlayBetting,
                };
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "ParlayBettingDialog");
            };
        }

        void UpdateRefreshControl()
        {
            // Header pull is allowed only when a previous page exists; its labels use CurrentPage
            // directly.
            _ExpandableListView.IsEnableHeaderRefreshing = ViewModel.HasPreviousPage;
            if (_ExpandableListView.IsEnableHeaderRefreshing)
            {
                var page = ViewModel.CurrentPage;
                _ExpandableListView.RefreshHeaderPullToRefresh = String.Format("下拉可以进入第{0}页", page);
                _ExpandableListView.RefreshHeaderReleaseToRefresh = String.Format("松开即可进入第{0}页", page);
                _ExpandableListView.RefreshHeaderRefreshing = String.Format("正在加载第{0}页", page);
                _ExpandableListView.HideHeaderView();
            }

            _ExpandableListView.IsEnableFooterRefreshing = ViewModel.HasNextPage;
            if (_ExpandableListView.IsEnableFooterRefreshing)
            {
                // Footer labels use CurrentPage + 2, so with CurrentPage 3 the header shows 3 and
                // the footer shows 5; a negative CurrentPage is clamped to 0, giving 2.
                var page = (Math.Max(ViewModel.CurrentPage, 0)) + 2;
                _ExpandableListView.RefreshFooterClickToRefresh = String.Format("点击可以进入第{0}页", page);
                _ExpandableListView.RefreshFooterRefreshing = String.Format("正在加载第{0}页", page);
                _ExpandableListView.HideFooterView();
            }
        }

        public void DidSwitchToRefreshPage()
        {
            UpdateRefreshControl();
        }

        /// <summary>
        /// Labels refresh only once the switch reports it has finished, not when it starts.
        /// </summary>
        public void DidSwitchToNextPage(bool finish)
        {
            if (finish)
            {
                UpdateRefreshControl();
            }
        }

        public void DidSwitchToPreviousPage(bool finish)
        {
            if (finish)
            {
                UpdateRefreshControl();
            }
        }

        public void HeaderRereshing()
        {
            // Pulls are ignored while a refresh or a load-more is running, so only one page load
            // runs at a time; the same guard applies to FooterRefreshing.
            if (ViewModel.IsBusy || ViewModel.IsLoadMore)
                return;

            ViewModel.LoadPreviousPage();
        }

        public void FooterRefreshing()
        {
            if (ViewModel.IsBusy || ViewModel.IsLoadMore)
                return;

            ViewModel.LoadNextPage();
        }

        /// <summary>
        /// Tapping the error state retries the odds load unless a load is already in progress.
        /// </summary>
        public override void HandleClickInErrorStatus()
        {
            if (ViewModel.IsBusy)
                return;

            ViewModel.LoadOddsCommand.Execute();
        }

        void ExpandGroups()
        {
            // Expands groups 0 to GroupCount - 1; with no groups the loop does nothing.
            for (var i = 0; i < _ExpandableListAdapter.GroupCount; i++)
            {
                _ExpandableListView.ExpandGroup(i);
            }
        }
    }
}
