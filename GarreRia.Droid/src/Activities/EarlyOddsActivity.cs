/*
 * Shows a portrait, full-screen expandable list of competitions and their events, bound through
 * MvvmCross to EarlyOddsViewModel. OnCreate builds the adapter and list, binds items, item clicks
 * and the busy and load-more flags, and sends pull-down and footer refresh gestures to loading the
 * previous or next page. OnStart, once per view model, hands the view model callbacks that rewrite
 * the refresh labels after page switches, and subscribes handlers that open dialogs. The refresh
 * guards read the same IsBusy and IsLoadMore flags that drive the list's refresh indicators.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using GarreRia.Droid.Controls;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using System;
using System.Linq;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme.Fullscreen",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class EarlyOddsActivity : BaseActivityWithToolbar<EarlyOddsViewModel>
    {
        private XExpandableListView _ExpandableListView;
        private CompetitionSectionAdapter _ExpandableListAdapter;

        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.Early_odds_Activity;
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The adapter gets this activity's binding context so its group and item templates
            // bind in it, and ExpandAllGroupAction lets the adapter call back into ExpandGroups.
            _ExpandableListAdapter = new CompetitionSectionAdapter(
                this,
                (IMvxAndroidBindingContext)this.BindingContext)
            {
                ItemTemplateId = Resource.Layout.EventItem,
                GroupTemplateId = Resource.Layout.EventSectionItem,
                ExpandAllGroupAction = ExpandGroups,
            };
            _ExpandableListView = FindViewById<XExpandableListView>(Resource.Id.expandableListView);
            _ExpandableListView.SetAdapter(_ExpandableListAdapter);
 
            var set = this.CreateBindingSet<EarlyOddsActivity, EarlyOddsViewModel>();
            set.Bind(_ExpandableListAdapter).For(x => x.ItemsSource).To(vm => vm.CompetitionViewModels);
            set.Bind(_ExpandableListView).For(x => x.ItemClick).To(vm => vm.ItemSelectedCommand);
            // The header spinner follows IsBusy and the footer spinner follows IsLoadMore, so the
            // view model's load state drives both indicators.
            set.Bind(_ExpandableListView).For(x => x.IsHeaderRefreshing).To(vm => vm.IsBusy);
            set.Bind(_ExpandableListView).For(x => x.IsFooterRefreshing).To(vm => vm.IsLoadMore);

            set.Bind(this).For(x => x.IsBusy).To(vm => vm.IsBusy);
            // None of the Bind calls above take effect until Apply runs.
            set.Apply();

            // Pulling the header loads the previous page, and triggering the footer loads the next
            // one.
            _ExpandableListView.HeaderRefreshingAction += new Action(HeaderRereshing);
            _ExpandableListView.FooterRefreshingAction += new Action(FooterRefreshing);

            // Each click builds a new popup view model that shares the activity view model's menu
            // items and selection command.
            _MenuToolsPopButton.Click += (sender, e) =>
            {
                var menuPopToolbarViewModel = new MenuPopToolbarViewModel
                {
                    MenuToolItems = ViewModel.MenuToolItems,
                    MenuItemSelectedCommand = ViewModel.MenuItemSelectedCommand
                };

                var menuPopToolbarDialog = new Dialogs.MenuPopToolbarDialog()
                {
                    DataContext = menuPopToolbarViewModel
                };

                menuPopToolbarDialog.Show(this.SupportFragmentManager.BeginTransaction(), "MenuPopToolbarDialog");
            };
        }
   
        protected override void OnStart()
        {
            base.OnStart();

            // OnStart runs every time the activity becomes visible. Without this flag the +=
            // subscriptions below would be added again, and one request would open the same dialog
            // several times.
            if (ViewModel.IsInitialized)
            {
                return;
            }
            ViewModel.IsInitialized = true;

            // These are plain assignments, so they replace any earlier callback instead of adding
            // to it.
            ViewModel.DidSwitchToRefreshPage = DidSwitchToRefreshPage;
            ViewModel.DidSwitchToNextPage = DidSwitchToNextPage;
            ViewModel.DidSwitchToPreviousPage = DidSwitchToPreviousPage;

            ViewModel.ShowLastBetOrdersDialog += () =>
            {
                var lastBetOrdersDialog = new Dialogs.LastBetOrdersDialog()
                {
                    BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                    DataContext = this.ViewModel.LastBetOrdersViewModel
                };
                lastBetOrdersDialog.Show(this.SupportFragmentManager.BeginTransaction(), "LastBetOrdersDialog");
            };
            ViewModel.ShowSelectCompletitionDialog += () =>
            {
                var eventSelectionDialog = new Dialogs.SelectCompletitionsDialog();
                eventSelectionDialog.DataContext = ViewModel.SelectCompletitionViewModel;
                eventSelectionDialog.Show(this.SupportFragmentManager.BeginTransaction(), "SelectCompletitionsDialog");
            };
            ViewModel.ShowSelectDateDialog += () =>
            {
                var SelectTimeDialog = new Dialogs.SelectEarlyDateDialog()
                {
                    DataContext = this.ViewModel.SelectEarlyDateViewModel,
                };
                SelectTimeDialog.Show(this.SupportFragmentManager.BeginTransaction(), "SelectEarlyDateDialog");
            };
            ViewModel.ShowSelectOddsTypeDialog += () =>
            {
                var selectOddsTypeDialog = new Dialogs.SelectOddsTypeDialog()
                {
                    BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                    DataContext = this.ViewModel.SelectOddsTypeViewModel
                };
                selectOddsTypeDialog.Show(this.SupportFragmentManager.BeginTransaction(), "SelectOddsTypeDialog");
            };
            ViewModel.ShowSelectOddsSortTypeDialog += () =>
            {
                var selectOddsSortTypeDialog = new Dialogs.SelectOddsSortTypeDialog()
                {
                    BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                    DataContext = this.ViewModel.SelectOddsSortTypeViewModel
                };
                selectOddsSortTypeDialog.Show(this.SupportFragmentManager.BeginTransaction(), "SelectOddsSortTypeDialog");
            };
        }

        private void UpdateRefreshControl()
        {
            // Header refreshing is switched on only while a previous page exists. Otherwise the
            // label block is skipped.
            _ExpandableListView.IsEnableHeaderRefreshing = ViewModel.HasPreviousPage;
            if (_ExpandableListView.IsEnableHeaderRefreshing)
            {
                // The header labels use CurrentPage as it stands, while the footer adds 2. With
                // CurrentPage 3 the header names page 3 and the footer page 5.
                var previousPage = ViewModel.CurrentPage;
                _ExpandableListView.RefreshHeaderPullToRefresh = $"下拉可以进入第{previousPage}页";
                _ExpandableListView.RefreshHeaderReleaseToRefresh = $"松开即可进入第{previousPage}页";
                _ExpandableListView.RefreshHeaderRefreshing = $"正在加载第{previousPage}页";
                _ExpandableListView.HideHeaderView();
            }

            _ExpandableListView.IsEnableFooterRefreshing = ViewModel.HasNextPage;
            if (_ExpandableListView.IsEnableFooterRefreshing)
            {
                // Math.Max clamps a negative CurrentPage to 0. For example, CurrentPage -1 gives
                // nextPage 2.
                var nextPage = Math.Max(ViewModel.CurrentPage, 0) + 2;
                _ExpandableListView.RefreshFooterClickToRefresh = $"点击可以进入第{nextPage}页";
                _ExpandableListView.RefreshFooterRefreshing = $"正在加载第{nextPage}页";
                _ExpandableListView.HideFooterView();
            }
        }
        public void DidSwitchToRefreshPage()
        {
            UpdateRefreshControl();
        }

        /// <summary>
        /// The labels are refreshed only when the switch reports finish as true. A false call
        /// leaves the refresh control unchanged.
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

        #region Pull Refresh
        public void HeaderRereshing()
        {
            // This ignores the gesture while any load is running, so a second page request cannot
            // overlap the first.
            if (ViewModel.IsBusy || ViewModel.IsLoadMore)
            {
                return;
            }
            ViewModel.LoadPreviousPage();
        }

        public void FooterRefreshing()
        {
            // This uses the same guard as HeaderRereshing. Either flag blocks a next-page load.
            if (ViewModel.IsBusy || ViewModel.IsLoadMore)
            {
                return;
            }
            ViewModel.LoadNextPage();
        }
        #endregion

        public override void HandleClickInErrorStatus()
        {
            // A retry tap from the error state is dropped while a load is already in progress.
            if (ViewModel.IsBusy)
            {
                return;
            }
            ViewModel.LoadOddsCommand.Execute();
        }
        private void ExpandGroups()
        {
            // This expands every group index from 0 to GroupCount - 1. With zero groups nothing
            // happens.
            for (var i = 0; i < _ExpandableListAdapter.GroupCount; i++)
            {
                _ExpandableListView.ExpandGroup(i);
            }
        }
    }
}
