/*
 * Runs a full-screen, non-cancelable dialog whose three lists for sports, details and results are
 * bound to collections on a ParlayBettingViewModel. OnCreateDialog looks up the panels and binds
 * the lists. It also hooks this fragment to the view model's RefreshViewAction and
 * ShowParlayBettingResultsView callbacks and starts the view model's schedule timer. A bottom
 * panel of extra bet kinds slides in and out through TranslateUp and TranslateDown. When the view
 * model calls ShowParlayBettingResultsView, the betting panel flips away and the result panel
 * flips in. The timer is stopped at that point and again in OnDestroy.
 */
using System;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
using Android.Support.Design.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using GarreRia.Droid.Extensions;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.Target;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Animation;
using Android.Views.Animations;

namespace GarreRia.Droid.Dialogs
{
    public class ParlayBettingDialog:BaseDialogFragment<ParlayBettingViewModel>,AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// Panels and buttons are looked up once in OnCreateDialog, then reused by the slide
        /// helpers and the flip animation.
        /// </summary>
        private View _MoreKindBetView;
        private View _MoreKindBetButton;
        private View _MoreKindBetParentView;
        private View _MoreKindBetCloseButton;
        private View _MenuToolsView;

        private View _KindBettingView;
        private View _KindBettingCloseButton;

        private View _KindBettingResultView;
        private View _KindBettingResultCloseButton;

        private MvxListView _ListViewInSports;
        private MvxListView _ListViewInDetails;
        private MvxListView _ListViewInResult;

        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            EnsureBindingContextSet (savedInstanceState);
            _Dialog = new Dialog (Activity, Resource.Style.DialogFragmentNoFloating);
            var view = this.BindingInflate (GarreRia.Droid.Resource.Layout.dialog_parlay_betting, null);
            _MenuToolsView = view.FindViewById<View> (Resource.Id.upper_menu_tools_layout);
            _MoreKindBetView = view.FindViewById<View> (Resource.Id.more_kind_bet_view);
            _MoreKindBetParentView = view.FindViewById<View> (Resource.Id.more_kind_bet_parent_view);
            _MoreKindBetButton = view.FindViewById<View> (Resource.Id.more_kind_bet_button);
            _MoreKindBetCloseButton = view.FindViewById<View> (Resource.Id.close_more_kind_bet_button);

            _KindBettingView = view.FindViewById<View> (Resource.Id.kind_betting_view);
            _KindBettingCloseButton = view.FindViewById<View> (Resource.Id.kind_betting_close_button);

            _KindBettingResultView = view.FindViewById<View> (Resource.Id.kind_betting_result_view);
            _KindBettingResultCloseButton = view.FindViewById<View> (Resource.Id.kind_betting_result_close_button);

            _ListViewInResult = view.FindViewById<MvxListView> (Resource.Id.list_view_in_result);
            // Only the results list gets a custom adapter; the sports and details lists keep
            // MvxListView's own adapter and just set an item template.
            _ListViewInResult.Adapter = new ParlayResultsListAdapter (Activity as Context, BindingContext as IMvxAndroidBindingContext);
            _ListViewInSports = view.FindViewById<MvxListView> (Resource.Id.list_view_in_sport);
            _ListViewInSports.ItemTemplateId = Resource.Layout.item_row_parlay_bet_sport;
            _ListViewInDetails = view.FindViewById<MvxListView> (Resource.Id.list_view_in_detail);
            _ListViewInDetails.ItemTemplateId = Resource.Layout.item_row_parlay_bet_detail;

            // The extra-bet panel and its backdrop stay hidden until TranslateUp runs. The result
            // panel stays hidden until ShowParlayBettingResultsView swaps it in.
            _MoreKindBetView.Visibility = ViewStates.Gone;
            _MoreKindBetParentView.Visibility = ViewStates.Gone;
            _KindBettingResultView.Visibility = ViewStates.Gone;

            _KindBettingCloseButton.Click += (object sender, EventArgs e) => {
                _Dialog.Cancel();
            };

            _KindBettingResultCloseButton.Click += (object sender, EventArgs e) => {
                _Dialog.Cancel();
            };

            // Tapping the backdrop behind the panel slides it down, the same as its close button
            // does.
            _MoreKindBetParentView.Click+= (object sender, EventArgs e) => {
                TranslateDown(_MoreKindBetView);
            };

            _MoreKindBetButton.Click += (object sender, EventArgs e) => {
                TranslateUp(_MoreKindBetView);
            };

            _MoreKindBetCloseButton.Click+= (object sender, EventArgs e) => {
                TranslateDown(_MoreKindBetView);
            };

            // Bound in code so each list's ItemsSource follows Sports, Details and BettingResults
            // on the view model.
            var set = this.CreateBindingSet<ParlayBettingDialog, ParlayBettingViewModel> ();
            set.Bind (_ListViewInSports).For (x => x.ItemsSource).To (vm => vm.Sports);
            set.Bind (_ListViewInDetails).For (x => x.ItemsSource).To (vm => vm.Details);
            set.Bind (_ListViewInResult).For (x => x.ItemsSource).To (vm => vm.BettingResults);
            set.Apply ();

            // Subscribes before the first manual call, so later refresh requests from the view
            // model also update the tools bar.
            ViewModel.RefreshViewAction += RefreshView;
            RefreshView ();

            // The timer started here is stopped in ShowParlayBettingResultsView and in OnDestroy.
            ViewModel.StartScheduleTimer ();

            // This is a plain assignment, not an event subscription, so it replaces any handler
            // assigned earlier.
            ViewModel.ShowParlayBettingResultsView = ShowParlayBettingResultsView;

            // Taps on the bare background and item clicks in two of the lists both route to
            // HideSoftInputFromWindow.
            view.Click += (object sender, EventArgs e) => {
                HideSoftInputFromWindow (view);     
            };

            _ListViewInSports.OnItemClickListener = this;
            _ListViewInDetails.OnItemClickListener = this;

            _Dialog.RequestWindowFeature ((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView (view);
            // Neither outside touches nor the Back key cancel this dialog. The close buttons call
            // Cancel directly, which still works on a non-cancelable dialog.
            _Dialog.SetCanceledOnTouchOutside (false);
            _Dialog.SetCancelable (false);

            var window = _Dialog.Window;
            var wlp = window.Attributes;
            // Unlike the centered dialogs, the window is asked to fill both horizontally and
            // vertically.
            wlp.Gravity = GravityFlags.FillHorizontal | GravityFlags.FillVertical;
            window.Attributes = wlp;
            return _Dialog;
        }

        public void ShowParlayBettingResultsView()
        {
            // Null-conditional, so the call is skipped when UpdateScheduleTimer is null.
            ViewModel.UpdateScheduleTimer?.Stop();
            // First half of a card flip: the betting view turns from 0 to 90 degrees about the Y
            // axis in 375 ms, leaving it edge-on. Only then is it hidden and the result view
            // turned from -90 to 0 degrees, so the whole flip takes 750 ms.
            var rotationObjectAnimator = ObjectAnimator.OfFloat(_KindBettingView, "rotationY", 0f,90f);
            rotationObjectAnimator.SetDuration(375);
            rotationObjectAnimator.Start();
            rotationObjectAnimator.AnimationEnd += (object sender, EventArgs e) =>
            {
                _KindBettingView.Visibility = ViewStates.Gone;
                _KindBettingResultView.Visibility = ViewStates.Visible;
                var resultRotationObjectAnimator = ObjectAnimator.OfFloat(_KindBettingResultView, "rotationY", -90f, 0f);
                resultRotationObjectAnimator.SetDuration(375);
                resultRotationObjectAnimator.Start();
                resultRotationObjectAnimator.AnimationEnd += (object sender1, EventArgs e1) =>
                {
                    
                };
            };
        }

        public void TranslateDown(View view)
        {
            // The panel and backdrop stop taking clicks during the slide, so a tap cannot start a
            // second animation. They stay unclickable after hiding, and TranslateUp turns clicks
            // back on when its own slide ends.
            view.Clickable = false;
            _MoreKindBetParentView.Clickable = false;
            // Converts 300 dp to pixels for this screen; at a density of 3.0 that is 900 px.
            var distance = Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 300f, Resources.DisplayMetrics);
            // Slides from the view's place to 300 dp lower. The view would snap back after the
            // animation, so AnimationEnd hides it with Gone.
            var animation = new TranslateAnimation(0, 0, 0, distance) { Duration = 500 };
            animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {
                view.Visibility = ViewStates.Gone;
                _MoreKindBetParentView.Visibility = ViewStates.Gone;
            };
            view.StartAnimation(animation);
        }

        public void TranslateUp(View view)
        {
            view.Clickable = false;
            _MoreKindBetParentView.Clickable = false;
            // Both views are made visible before animating, because a Gone view would not draw the
            // slide.
            _MoreKindBetParentView.Visibility = ViewStates.Visible;
            view.Visibility = ViewStates.Visible;
            var distance = Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 300f, Resources.DisplayMetrics);
            // Starts 300 dp below the view's laid-out position and slides up to it in 500 ms.
            var animation = new TranslateAnimation(0, 0, distance, 0) { Duration = 500 };
            animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {
                view.Clickable = true;
                _MoreKindBetParentView.Clickable = true;
            };
            view.StartAnimation(animation);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Stops the schedule timer so it does not keep running after the fragment is
            // destroyed.
            ViewModel.UpdateScheduleTimer?.Stop();
        }

        public void RefreshView()
        {
            // The tools bar shows only when Details has at least one entry; a null Details counts
            // as empty.
            _MenuToolsView.Visibility = ViewModel.Details == null || ViewModel.Details.Count <= 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        public bool OnKey (IDialogInterface dialog,  [GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Returning true reports the Back key as handled; every other key returns false and
            // keeps its default handling.
            if (keyCode == Keycode.Back) {
                return true;
            }

            return false;
        }

        #region IOnItemClickListener implementation

        public void OnItemClick (AdapterView parent, View view, int position, long id)
        {
            // A click in the sports or details list only passes the clicked row to
            // HideSoftInputFromWindow; nothing else happens here.
            HideSoftInputFromWindow (view);
        }
        #endregion
    }
}
