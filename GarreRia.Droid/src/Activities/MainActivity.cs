/*
 * Hosts the home screen as four swipeable pages bound to the Today, Early, Inplay and Parlay child
 * view models of HomeViewModel. OnCreate replaces each tab's view with a custom layout that holds
 * a title and a count, binds the four counts to the view model, and highlights the selected tab.
 * It also registers the view model's FIFA dialog callback. The other lifecycle overrides publish a
 * foreground message on restart, register crash reporting on resume, and send the task to the
 * background on back press when no fragment is stacked.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using GarreRia.Droid.Fragments;
using GarreRia.ViewModels;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using MvvmCross.Plugins.Messenger;
using GarreRia.Messages;
using MvvmCross.Platform;
using GarreRia.Services;

namespace GarreRia.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme", Icon = "@drawable/icon")]
    public class MainActivity : BaseActivityWithToolbar<HomeViewModel>
    {
        /// <summary>
        /// Must match the adapter's list lengths and the tab count. SelectedTab loops to ITEM_NUM
        /// over arrays sized by TabCount, and the bindings index slots 0 to 3 directly, so a
        /// mismatch throws IndexOutOfRangeException.
        /// </summary>
        private static readonly int ITEM_NUM = 4;
        private ViewPagerAdapter _Adapter;
        private TabLayout _TabLayout;
        private ViewPager _ViewPager;
        private TextView[] _TitleTextViews;
        private TextView[] _TotalCountTextViews;

        protected override int _ResourceId => Resource.Layout.Main;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _Adapter = new ViewPagerAdapter(ViewModel, this.SupportFragmentManager);
            _ViewPager = this.FindViewById(Resource.Id.pager) as ViewPager;
            _TabLayout = this.FindViewById(Resource.Id.tabs) as TabLayout;
            _ViewPager.Adapter = _Adapter;

            _TabLayout.SetupWithViewPager(_ViewPager);

            _TitleTextViews = new TextView[_TabLayout.TabCount];
            _TotalCountTextViews = new TextView[_TabLayout.TabCount];
            for (var i = 0; i < _TabLayout.TabCount; i++)
            {
                var tab = _TabLayout.GetTabAt(i);
                // Inflated with no parent; SetCustomView below makes the tab the view's owner.
                var view = this.LayoutInflater.Inflate(Resource.Layout.CustomTab, null, false);

                _TitleTextViews[i] = view.FindViewById<TextView>(Resource.Id.textview_title);
                _TitleTextViews[i].Text = _Adapter.GetTitle(i);
                _TotalCountTextViews[i] = view.FindViewById<TextView>(Resource.Id.textview_count);

                tab.SetCustomView(view);
            }

            // Colours the initial selection by hand, because the TabSelected handler is attached
            // afterwards and never sees that first selection.
            SelectedTab(_TabLayout.SelectedTabPosition);
            _TabLayout.TabSelected += (sender, e) => { SelectedTab(_TabLayout.SelectedTabPosition); };

            // With four pages, a limit of 3 on each side of the current page keeps every page
            // alive, so switching tabs never recreates a fragment.
            _ViewPager.OffscreenPageLimit = 3;


            var float_btn = FindViewById<View>(Resource.Id.floatButw_Button);
            float_btn.Click += (sender, e) =>
            {
                Mvx.Resolve<IDeviceService>().OpenUrl("https://lc.chat/now/YOUR_LIVECHAT_LICENSE_ID");
            };

            var set = this.CreateBindingSet<MainActivity, HomeViewModel>();

            // Slot indices follow adapter order: 0 Today, 1 Early, 2 Inplay, 3 Parlay.
            set.Bind(_TotalCountTextViews[0])
               .To(vm => vm.TodayCount);

            set.Bind(_TotalCountTextViews[1])
               .To(vm => vm.EarlyCount);

            set.Bind(_TotalCountTextViews[2])
               .To(vm => vm.InPlayCount);

            set.Bind(_TotalCountTextViews[3])
               .To(vm => vm.ParlayCount);

            set.Apply();

            // Assigned rather than added, so a re-created activity leaves one handler on the view
            // model; the dialog shows the card the view model has just built.
            ViewModel.ShowFIFAActivityInfoDialog = () =>
            {
                var dialog = new Dialogs.FIFAActivityInfoDialog { DataContext = ViewModel.FIFAActivityViewModel };
                dialog.Show(SupportFragmentManager.BeginTransaction(), nameof(Dialogs.FIFAActivityInfoDialog));
            };
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// OnRestart runs only when a stopped activity comes back, not on first launch, so this
        /// message marks a return to the foreground.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();

            var messenger = Mvx.Resolve<IMvxMessenger>();
            if (messenger != null)
            {
                messenger.Publish(new LocationMessage(this)
                {
                    MessageType = MessageEnum.WILL_ENTER_FOREGROUND
                });
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            HockeyApp.Android.CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID");
        }

        public override void OnBackPressed()
        {
            // With an empty fragment back stack the task is moved to the background instead of
            // finishing, so the home screen stays alive. Otherwise the default handling pops the
            // top fragment.
            if (this.SupportFragmentManager.BackStackEntryCount == 0)
            {
                this.MoveTaskToBack(true);
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Highlights title and count of the tab at position in cyan (0, 255, 255) and paints all
        /// other tabs white. Example: position 2 turns the third tab cyan; position -1 leaves every
        /// tab white.
        /// </summary>
        private void SelectedTab(int position)
        {
            var foregroundColor = Android.Graphics.Color.White;
            var selectedColor = Android.Graphics.Color.Rgb(0, 255, 255);

            for (var i = 0; i < ITEM_NUM; i++)
            {
                _TitleTextViews[i].SetTextColor(i == position ? selectedColor : foregroundColor);
                _TotalCountTextViews[i].SetTextColor(i == position ? selectedColor : foregroundColor);
            }
        }

        public override void HandleClickInErrorStatus()
        {
            // Ignores taps while a load is running, so repeated taps do not start overlapping
            // sport menu loads.
            if (ViewModel.IsBusy) return;
            ViewModel.LoadSportMenuCommand.Execute();
        }

        public class ViewPagerAdapter : FragmentPagerAdapter
        {
            private readonly HomeViewModel _ViewModel;
            private readonly List<string> _ItemTitles;
            private readonly List<MvxFragment> _Items;


            public override int Count => ITEM_NUM;

            public ViewPagerAdapter(HomeViewModel viewModel, Android.Support.V4.App.FragmentManager fm) : base(fm)
            {
                _ViewModel = viewModel;

                // The two HomeMenuFragment instances differ only in the view model assigned below.
                // GetItem returns these same objects for the adapter's whole lifetime.
                _Items = new List<MvxFragment>
                {
                    new HomeMenuFragment(),
                    new HomeMenuFragment(),
                    new InplayOddsFragment(),
                    new ParlayOddsFragment(),
                };

                _Items[0].ViewModel = _ViewModel.TodayMenuViewModel;
                _Items[1].ViewModel = _ViewModel.EarlyMenuViewModel;
                _Items[2].ViewModel = _ViewModel.InplayOddsViewModel;
                _Items[3].ViewModel = _ViewModel.ParlayOddsViewModel;

                _ItemTitles = new List<string>
                {
                    "今日",
                    "早盘",
                    "滚球",
                    "串关",
                };
            }

            public override Android.Support.V4.App.Fragment GetItem(int position)
            {
                return _Items[position];
            }

            /// <summary>
            /// Gives the custom tab views the plain string; GetPageTitleFormatted wraps the same
            /// text for the pager.
            /// </summary>
            public string GetTitle(int position)
            {
                return _ItemTitles[position];
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(_ItemTitles[position]);
            }
        }
    }
}
