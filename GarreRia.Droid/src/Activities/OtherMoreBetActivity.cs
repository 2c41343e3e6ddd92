/*
 * Shows more odds for one sport. There is a main list, plus an overlay section listing the same
 * view models for jumping to an item. OnCreate finds the views, wires the overlay's open and close
 * buttons, and binds SportId, both lists and the progress indicator. OnStart runs the first load
 * and subscribes to the dialog events once per view model, OnPause cancels work and stops the
 * update timer, and OnRestart publishes a foreground message. The view model raises events that
 * open the betting, last-orders and parlay dialogs, and each dialog gets its data context from the
 * view model.
 */
using System;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;

using GarreRia.Messages;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using GarreRia.ViewModels;
using SeldeDor.Droid;
using GarreRia.Droid.Dialogs;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OtherMoreBetActivity : BaseActivityWithToolbar<OtherMoreOddsViewModel>
    {
        SportId _SportId;
        BettingDialog _BettingDialog;
        Android.Views.View _BtnOpenMoreBetSecion;
        Android.Views.View _BtnCloseMoreBetSecion;
        Android.Views.View _MoreBetSecionView;
        MvxListView _MoreOddsListView;
        MvxListView _MoreBetSectionListView;
        Android.Widget.ImageView _SportImageBK;
        /// <summary>
        /// Set through the binding to vm.SportId. On a change it loads drawable "sport_menu_{n}",
        /// where n is the enum cast to int; for example, 7 gives "sport_menu_7". If no such
        /// resource exists (id &lt;= 0), it falls back to sport_menu_default, then blurs the image
        /// and shows it as the background.
        /// </summary>
        public SportId SportId
        {
            get => _SportId;
            set
            {
                // Skipping equal values means repeated binding updates for the same sport don't
                // decode and blur the image again.
                if (_SportId != value)
                {
                    _SportId = value;
                    var id = string.Format("sport_menu_{0}", (int)_SportId);
                    int resId = GetResourceId(id, "drawable");
                    if (resId <= 0)
                    {
                        resId = GetResourceId("sport_menu_default", "drawable");
                    }
                    var bitmap = BitmapFactory.DecodeResource(Resources, resId);
                    // DecodeResource returns null when it cannot decode the resource; the
                    // background is then left as it was.
                    if (bitmap != null)
                    {
                        bitmap = FastBlurUtil.CreateBlurBitmap(bitmap);
                        _SportImageBK.SetImageBitmap(bitmap);
                    }
                }
            }
        }

        protected override int _ResourceId => Resource.Layout.activity_othermore;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _SportImageBK = FindViewById<ImageView>(Resource.Id.other_more_sport_image);
            _BtnOpenMoreBetSecion = FindViewById(Resource.Id.btn_opensection);
            _BtnCloseMoreBetSecion = FindViewById(Resource.Id.btn_closesection);
            _MoreBetSecionView = FindViewById(Resource.Id.more_bet_section);
            _MoreOddsListView = FindViewById<MvxListView>(Resource.Id.other_more_listView);
            _MoreBetSectionListView = FindViewById<MvxListView>(Resource.Id.moreBetSesectionListView);
            _MoreBetSectionListView.ItemTemplateId = Resource.Layout.listitem_moreodds;

            // The section starts hidden; the open and close buttons toggle it, and picking an item
            // in it hides it too.
            _MoreBetSecionView.Visibility = Android.Views.ViewStates.Invisible;

            _BtnOpenMoreBetSecion.Click += (sender, e) =>
            {
                _MoreBetSecionView.Visibility = Android.Views.ViewStates.Visible;
            };

            _BtnCloseMoreBetSecion.Click += (sender, e) =>
            {
                _MoreBetSecionView.Visibility = Android.Views.ViewStates.Invisible;
            };

            // The overlay is hidden before the chosen item is passed to OddsItemSelectedCommand.
            _MoreBetSectionListView.ItemClick = new MvvmCross.Core.ViewModels.MvxCommand<MoreOddsViewModel>(obj =>
            {
                _MoreBetSecionView.Visibility = Android.Views.ViewStates.Invisible;
                ViewModel.OddsItemSelectedCommand.Execute(obj);
            });
            // Lets the view model scroll the main list to a position without holding a reference
            // to the Android view.
            ViewModel.MoveToSelectedCellAction = position => _MoreOddsListView.SetSelection(position);

            // Replaces the list's adapter; it needs the activity's binding context cast to the
            // Android binding context type.
            _MoreOddsListView.Adapter = new MoreOddsBetListAdapter(this, (IMvxAndroidBindingContext)BindingContext);

            var set = this.CreateBindingSet<OtherMoreBetActivity, OtherMoreOddsViewModel>();
            set.Bind().For(x => x.SportId).To(vm => vm.SportId);

            // Both lists bind to the same vm.ViewModels, so the overlay lists the same items as
            // the main list.
            set.Bind(_MoreOddsListView)
                .For(x => x.ItemsSource).To(vm => vm.ViewModels);

            set.Bind(_MoreBetSectionListView)
                .For(x => x.ItemsSource).To(vm => vm.ViewModels);

            set.Bind(_BindableProgress).For(x => x.Visible)
                .To(vm => vm.CurrentParlayBetting.IsLoading);

            set.Bind(_BindableProgress).For(x => x.Visible)
                .To(vm => vm.CurrentParlayBetting.IsBusy);

            set.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The first odds load and the dialog handlers happen once per ViewModel, as on the
            // football match screen.
            if (ViewModel.IsInitialized)
                return;

            // The flag is set before loading, so a later OnStart, such as after returning from
            // another screen, neither reloads nor adds the event handlers a second time.
            ViewModel.IsInitialized = true;
            ViewModel.LoadOddsCommand.Execute();

            ViewModel.ShowBettingOddsDialog += ShowBettingOddsDialog;
            ViewModel.ShowLastBetOrdersDialog += ShowLastBetOrdersDialog;
            ViewModel.ShowParlayBettingDialog += ShowParlayBettingDialog;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Either may be null, and ?. then skips it; otherwise pending work is cancelled and
            // periodic updates stop while the screen is paused.
            ViewModel.CancellationTokenSource?.Cancel();
            ViewModel.UpdateOddsTimer?.Stop();
        }

        protected override void OnRestart()
        {
            // Android calls OnRestart only when the activity returns from the stopped state, not
            // on first launch, so the message marks a return to the foreground.
            base.OnRestart();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger?.Publish(new LocationMessage(this) { MessageType = MessageEnum.WILL_ENTER_FOREGROUND });
        }

        public override void HandleClickInErrorStatus()
        {
            // Tapping the error status retries the odds load.
            ViewModel.LoadOddsCommand.Execute();
        }

        void ShowBettingOddsDialog()
        {
            try
            {
                // While a betting dialog is still running, further events are ignored, so betting
                // dialogs do not stack.
                if (_BettingDialog != null && _BettingDialog.IsRunning)
                {
                    return;
                }
                _BettingDialog = new BettingDialog();
                // The dialog's background is a blurred copy of the current content view.
                _BettingDialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
                _BettingDialog.DataContext = ViewModel.BettingViewModel;
                _BettingDialog.Show(SupportFragmentManager.BeginTransaction(), "BettingDialog");
            }
            catch (Exception ex)
            {
                // Failures are only traced with their stack trace, and no dialog appears.
                Mvx.Trace("ShowBettingOddsDialog:" + ex.StackTrace);
            }
        }

        void ShowLastBetOrdersDialog()
        {
            // There is no running check here, so each event opens a new dialog.
            var dialog = new LastBetOrdersDialog();
            dialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
            dialog.DataContext = ViewModel.LastBetOrdersViewModel;
            dialog.Show(this.SupportFragmentManager.BeginTransaction(), "LastBetOrdersDialog");
        }

        void ShowParlayBettingDialog()
        {
            var dialog = new ParlayBettingDialog();
            // This is the same CurrentParlayBetting whose IsLoading and IsBusy drive the progress
            // indicator; no blurred background is set for this dialog.
            dialog.DataContext = ViewModel.CurrentParlayBetting;
            dialog.Show(this.SupportFragmentManager.BeginTransaction(), "ParlayBettingDialog");
        }
    }
}
