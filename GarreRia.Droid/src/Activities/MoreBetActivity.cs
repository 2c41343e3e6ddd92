/*
 * Shows a betting screen for one match: a blurred sport background, an embedded live-video
 * WebView, and two tabbed fragments of odds. OnCreate finds the views, links the pager adapter to
 * the tab strip, configures the WebView and binds SportId and a progress indicator to the view
 * model. OnStart does one-time setup, guarded by ViewModel.IsInitialized: it loads the live URL,
 * starts loading odds and subscribes to view-model events that open the betting, last-orders and
 * parlay dialogs. OnPause cancels pending view-model work and stops its timers, and OnRestart
 * publishes a foreground message.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using HockeyApp.Android;
using MvvmCross.Binding.BindingContext;
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Webkit;
using Android.Support.V7.View.Menu;
using GarreRia.Droid.Dialogs;
using MvvmCross.Platform;
using Android.Support.V4;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform.Core;
using GarreRia.ViewModels;
using Android.Support.V4.Widget;
using MvvmCross.Droid.Views;
using Android.Text;
using Android.Graphics;
using System.Dynamic;
using SeldeDor.Droid;
using SeldeDor.Droid.Views;
using MvvmCross.Plugins.Messenger;
using GarreRia.Messages;
using Javax.Security.Auth;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme.Fullscreen", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoreBetActivity : BaseActivityWithToolbar<MoreBetViewModel>, View.IOnTouchListener
    {
        /// <summary>
        /// The setter redraws the background only when the value actually changes, so re-binding
        /// the same sport does no decoding or blurring.
        /// </summary>
        private SportId _SportId;
        public SportId SportId
        {
            get => _SportId;
            set
            {
                if (_SportId != value)
                {
                    _SportId = value;

                    // For a SportId whose int value is 3, the name is "sport_menu_3". When the
                    // lookup returns zero or less, the generic "sport_menu_default" drawable is
                    // used instead.
                    var bgName = $"sport_menu_{(int)_SportId}";
                    var imgRes = GetResourceId(bgName, "drawable");
                    if (imgRes <= 0)
                        imgRes = GetResourceId("sport_menu_default", "drawable");

                    // If decoding yields null, the current background is left unchanged. Otherwise
                    // the blurred bitmap replaces the decoded one before it is displayed.
                    var img = BitmapFactory.DecodeResource(this.Resources, imgRes);
                    if (img != null)
                    {
                        img = FastBlurUtil.CreateBlurBitmap(img);
                        _SportImageBK.SetImageBitmap(img);
                    }
                }
            }
        }

        /// <summary>
        /// Count returns this value, so it has to equal the two entries in _Items and _ItemTitles
        /// that GetItem and the title methods index.
        /// </summary>
        private static readonly int ITEM_NUM = 2;
        protected override int _ResourceId => Resource.Layout.activity_more_bet;
        private BettingDialog _BettingDialog;
        private ViewPagerAdapter _Adapter;
        private TabLayout _TabLayout;
        private ViewPager _ViewPager;
        private ImageView _SportImageBK;
        private WebView _LiveVideoWebView;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This lookup has to run before set.Apply(), because applying the SportId binding can
            // run the setter, which draws into this view.
            this._SportImageBK = FindViewById<ImageView>(Resource.Id.iv_sport_image_bk);

            this._Adapter = new ViewPagerAdapter(ViewModel, this.SupportFragmentManager);
            this._ViewPager = this.FindViewById(Resource.Id.view_pager) as ViewPager;
            this._TabLayout = this.FindViewById(Resource.Id.sliding_tabs) as TabLayout;
            this._LiveVideoWebView = this.FindViewById(Resource.Id.wv_gamelive) as WebView;

            // The adapter is assigned before SetupWithViewPager so the tabs are created from the
            // adapter's page titles.
            this._ViewPager.Adapter = this._Adapter;
            this._TabLayout.SetupWithViewPager(this._ViewPager);
            // Zero dip converts to zero pixels at any density, so adjacent pages have no gap.
            int margin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 0, Resources.DisplayMetrics);
            this._ViewPager.PageMargin = margin;
            this._ViewPager.CurrentItem = 0;

            // SafeBrowsingEnabled is only set from API level 26 onward. On older versions the
            // setting is not touched.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                this._LiveVideoWebView.Settings.SafeBrowsingEnabled = false;
            }

            var webSetting = this._LiveVideoWebView.Settings;
            webSetting.JavaScriptEnabled = true; //支援javaScript
            // Touches on the video go through OnTouch below.
            _LiveVideoWebView.SetOnTouchListener(this);


            // Once applied, a change to the view model's SportId reaches the SportId setter above.
            // The progress indicator's Visible is bound to both IsLoading and IsBusy of
            // CurrentParlayBetting.
            var set = this.CreateBindingSet<MoreBetActivity, MoreBetViewModel>();
            set.Bind().For(x => x.SportId).To(vm => vm.SportId);
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.CurrentParlayBetting.IsLoading);
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.CurrentParlayBetting.IsBusy);

            set.Apply();

        }

        protected override void OnStart()
        {
            base.OnStart();

            // OnStart runs each time the activity becomes visible. The flag stored on the view
            // model limits the URL load, the odds load and the event subscriptions to a single
            // time, so the handlers are not attached again after returning from another screen.
            if (ViewModel.IsInitialized)
                return;

            if (ViewModel.IsLiveVideo)
            {
                this._LiveVideoWebView.LoadUrl(ViewModel.LiveMatchUrl);
            }

            ViewModel.IsInitialized = true;
            ViewModel.LoadOddsCommand.Execute();

            ViewModel.ShowBettingOddsDialog += () =>
            {
                try
                {
                    // A new betting dialog is not opened while the previous one is still running.
                    // The blurred snapshot of _ContentView serves as the dialog's backdrop.
                    if (_BettingDialog != null && _BettingDialog.IsRunning)
                        return;

                    this._BettingDialog = new BettingDialog
                    {
                        BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                        DataContext = ViewModel.BettingViewModel,
                    };

                    this._BettingDialog.Show(this.SupportFragmentManager.BeginTransaction(), "BettingDialog");
                }
                catch (Java.Lang.Exception jle)
                {
                    Mvx.Trace("ShowBettingOddsDialog:" + jle.StackTrace);
                }
                catch (Exception ex)
                {
                    Mvx.Trace("ShowBettingOddsDialog:" + ex.StackTrace);
                }
            };
            // There is no running check here, so each raise of the event opens another orders
            // dialog.
            ViewModel.ShowLastBetOrdersDialog += () =>
            {
                var orderDialog = new LastBetOrdersDialog
                {
                    BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView),
                    DataContext = ViewModel.LastBetOrdersViewModel,
                };

                orderDialog.Show(this.SupportFragmentManager.BeginTransaction(), "LastBetOrdersDialog");
            };

            ViewModel.ShowParlayBettingDialog += () =>
            {
                // Unlike the other two dialogs, this one receives no blurred backdrop.
                var dialog = new ParlayBettingDialog
                {
                    DataContext = ViewModel.CurrentParlayBetting,
                };

                dialog.Show(this.SupportFragmentManager.BeginTransaction(), "ParlayBettingDialog");
            };
        }


        protected override void OnPause()
        {
            base.OnPause();
            // Null-conditional calls allow pausing before the token source or the timers exist.
            ViewModel.CancellationTokenSource?.Cancel();
            ViewModel.UpdateOddsTimer?.Stop();
            ViewModel.UpdateTimer?.Stop();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            if (messenger != null)
            {
                // Returning from another activity publishes the foreground message so
                // subscribers can refresh.
                messenger.Publish(new LocationMessage(this) { MessageType = MessageEnum.WILL_ENTER_FOREGROUND });
            }
        }

        public override void HandleClickInErrorStatus()
        {
            // When the screen is in its error state, a click retries the odds load.
            ViewModel.LoadOddsCommand.Execute();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Move events are consumed before the WebView sees them, so dragging inside the video
            // does not scroll it. Every other action returns false and reaches the WebView as
            // usual.
            return e.Action == MotionEventActions.Move;
        }

        /// <summary>
        /// Both fragments are built once in the constructor, and GetItem hands back those same
        /// instances.
        /// </summary>
        public class ViewPagerAdapter : FragmentPagerAdapter
        {
            private List<string> _ItemTitles;
            readonly List<MvxFragment> _Items;
            public override int Count => ITEM_NUM;

            public ViewPagerAdapter(MoreBetViewModel viewModel, Android.Support.V4.App.FragmentManager fm) : base(fm)
            {
                _Items = new List<MvxFragment> 
                {
                    new MoreOddsBetFragment() ,
                    new MoreOddsBetFragment() 
                };

                // Index 0 shows the full-market odds and index 1 the first-half odds, matching the
                // order of _ItemTitles.
                _Items[0].ViewModel = viewModel.AllMarketViewModel;
                _Items[1].ViewModel = viewModel.HalfFirstViewModel;
 
                _ItemTitles = new List<string> { "全场", "上半场" }; 
            }

            public string GetTitle(int position)
            {
                // A position outside 0–1 throws ArgumentOutOfRangeException.
                return _ItemTitles[position];
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                // The title is wrapped in a Java string because TabLayout reads the formatted page
                // titles.
                return new Java.Lang.String(_ItemTitles[position]);
            }

            public override Android.Support.V4.App.Fragment GetItem(int position)
            {
                return _Items[position];
            }
        }
    }
}
