/*
 * Runs the in-play odds screen. It shows an expandable list of competitions and their odds, a
 * refresh button that spins while the view model is busy, and popup dialogs that the view model
 * requests through events. OnCreateView builds and binds the adapter and the busy flag, then wires
 * the menu button. OnStart subscribes the dialog events, guarded by the view model's IsInitialized
 * flag so they are added once per view model. ExpandGroups is handed to the adapter so it can open
 * every group.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using GarreRia.Droid.Dialogs;
using Android.Runtime;
using Android.Util;
using Android.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Binding.Droid.Views;
using Android.Support.V4.App;

namespace GarreRia.Droid.Fragments
{
	public class InplayOddsFragment : BaseFragmentWithToolBar<InplayOddsViewModel>
	{
        protected override int _FragmentId => Resource.Layout.InplayOdds;

      
        Dialogs.BettingDialog _BettingDialog;
        MvxExpandableListView _ExpandableListView;
        BSExpandableListAdapter _ExpandableListAdapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _ExpandableListAdapter = new BSExpandableListAdapter(Activity, (IMvxAndroidBindingContext)BindingContext);
            // The adapter gets separate layouts for odds rows, other-odds rows and competition
            // group headers.
            _ExpandableListAdapter.ItemTemplateId = Resource.Layout.InplayOdds_Item;
            _ExpandableListAdapter.OtherItemTemplateId = Resource.Layout.InplayOddsOtherOdds;
            _ExpandableListAdapter.GroupTemplateId = Resource.Layout.InplayOdds_GameItem;
            // Passing ExpandGroups lets the adapter expand groups without holding a reference to
            // the list view.
            _ExpandableListAdapter.ExpandAllGroupAction = ExpandGroups;

            _ExpandableListView = view.FindViewById<MvxExpandableListView>(Resource.Id.ExpandableListView);
            _ExpandableListView.SetAdapter(_ExpandableListAdapter);

            var bindingSet = this.CreateBindingSet<InplayOddsFragment, InplayOddsViewModel>();
            // CompetitionViewModels fills the groups. IsBusy flows into the base toolbar setter,
            // which starts or stops the refresh spin.
            bindingSet.Bind(_ExpandableListAdapter).For(x => x.ItemsSource).To(vm => vm.CompetitionViewModels);
            bindingSet.Bind(this).For(x => x.IsBusy).To(vm => vm.IsBusy);
            bindingSet.Apply();

            // _MenuToolsPopButton comes from the base class and must exist in this layout, or this
            // line throws.
            this._MenuToolsPopButton.Click += (sender, e) => {
                // Nothing opens when the list is null or empty. Otherwise the popup gets a new
                // view model that shares the item list and the selection command, so a choice in
                // the popup runs this screen's own command.
                if(ViewModel.MenuToolItems != null && ViewModel.MenuToolItems.Count > 0) { 
                    
                    var viewModel = new MenuPopToolbarViewModel();
                    viewModel.MenuToolItems = ViewModel.MenuToolItems;
                    viewModel.MenuItemSelectedCommand = ViewModel.MenuItemSelectedCommand;
                    var popDialog = new MenuPopToolbarDialog();
                    popDialog.DataContext = viewModel;
                    popDialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "MenuPopToolbarDialog");
                    
                }
            };

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Because the flag lives on the view model, the handlers below are added only once for
            // that view model, even though OnStart runs on each start.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;

            ViewModel.ShowBettingOddsDialog += () => {
                try {
                    // While a betting dialog is still running, new requests are dropped instead of
                    // stacking a second dialog.
                    if(_BettingDialog != null && _BettingDialog.IsRunning) {
                        return;
                    }
                    _BettingDialog = new Dialogs.BettingDialog();
                    // The dialog is blurred over the current content. Errors while creating or
                    // showing it are traced rather than thrown.
                    _BettingDialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
                    _BettingDialog.DataContext = ViewModel.BettingViewModel;
                    _BettingDialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "BettingDialog");
                  
                }catch(Exception ex) {
                    Mvx.Trace("ShowBettingOddsDialog:" + ex.StackTrace);
                }
            };

            // Unlike the betting dialog, this one has no running check and no exception guard, so
            // each request shows a new dialog.
            ViewModel.ShowLastBetOrdersDialog += () => {
                var lastBetOrdersDialogFragment = new Dialogs.LastBetOrdersDialog();
                lastBetOrdersDialogFragment.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
                lastBetOrdersDialogFragment.DataContext = ViewModel.LastBetOrdersViewModel;
                lastBetOrdersDialogFragment.Show(Activity.SupportFragmentManager.BeginTransaction(), "LastBetOrdersDialog");
            };

            ViewModel.ShowSelectCompletitionDialog += () => {
                try
                {
                    var dialog = new SelectCompletitionsDialog();
                    // This dialog gets no blur bitmap, unlike the other popups here.
                    dialog.DataContext = ViewModel.SelectCompletitionViewModel;
                    dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectCompletitionsDialog");

                }catch(Exception ex) {
                    Mvx.Trace("ShowSelectCompletitionDialog:" + ex.StackTrace);
                }
              
            };

            ViewModel.ShowSelectOddsTypeDialog += () => {
                var dialog = new SelectOddsTypeDialog();
                dialog.DataContext = ViewModel.SelectOddsTypeViewModel;
                dialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectOddsTypeDialog");
            };

            ViewModel.ShowSelectOddsSortTypeDialog += () =>
            {
                var dialog = new SelectOddsSortTypeDialog();
                dialog.DataContext = ViewModel.SelectOddsSortTypeViewModel;
                dialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectOddsSortTypeDialog");
            };
        }

        public override void HandleClickInErrorStatus()
        {
            // This replaces the base hook instead of extending it. Retries are skipped while busy,
            // and LoadOddsCommand runs without a CanExecute check.
            if (ViewModel.IsBusy)
                return;
            ViewModel.LoadOddsCommand.Execute();
        }

        void ExpandGroups()
        {
            // GroupCount is read on each pass, and with zero groups nothing is expanded.
            for (int i = 0; i < _ExpandableListAdapter.GroupCount; i++)
            {
                _ExpandableListView.ExpandGroup(i);
            }
        }
    }
}
