/*
 * Runs a full-screen betting dialog bound to a BettingViewModel. It inflates the layout, finds the
 * bet-entry and result views, binds them to view-model properties, and then starts loading the bet
 * and the balance. The view-model drives the dialog through bound properties whose setters change
 * colors, animations and scrolling. A bet is placed when the horizontal shimmer view is scrolled
 * back to its start. The view-model then calls PlaceBetDidSuccessed, which flips the content over
 * to the result view, or PlaceBetDidFailured, which shakes the content and scrolls back. After the
 * flip, RefreshDetial polls the wager status while the bet is still confirming.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.Droid.Controls;
using Android.Views.Animations;
using Android.Animation;
using Android.Graphics;

namespace GarreRia.Droid.Dialogs
{
	/// <summary>
	/// Implements the scroll-changed listener so that OnScrollChanged receives scroll events from
	/// the shimmer view's tree, once InitBettingView registers it.
	/// </summary>
	public class BettingDialog : BaseDialogFragment<BettingViewModel>, ViewTreeObserver.IOnScrollChangedListener
	{
		View _MaskView;
		View _ActivityIndicator;
		TextView _CountDownTextView;
		TextView _ErrorMessageLabel;
		ImageView _OddsStatusImageView;
		EditText _InputAmount;
		TextView _StatusMessageTextView;
        TextView _OddsStringTextView;
        TextView _OddsNameTextView;
        View _ContainView;
        View _LoadingView;
        View _ContentView;
		Com.Facebook.Shimmer.ShimmerFrameLayout _ShimmerFrame;
		RadioButton _Btn20Amount;
		RadioButton _Btn50Amount;
        RadioButton _Btn100Amount;
		RadioButton _Btn200Amount;
        RadioButton _Btn500Amount;
        RadioButton _BtnMaxAmount;
        BSHorizontalScrollView _ShimmerView;

        public bool IsRunning { get; set; } = true;

        int _CountDownTime = 0;
		/// <summary>
		/// Bound from vm.CountDownTime. At exactly 10 the fade on the countdown label is cleared,
		/// and at exactly 0 it is started; any other value only updates the text. The setter
		/// touches _CountDownTextView, so the binding must be applied after InitBettingView.
		/// </summary>
		public int CountDownTime
		{
            get
            {
                return _CountDownTime;
            }
			set
			{
                _CountDownTime = value;
                if (_CountDownTime == 10)
                {
                	DisableUpdateOddsIndicator();
                }
                else if (_CountDownTime == 0)
                {
                    EnableUpdateOddsIndicator();
                }
				_CountDownTextView.Text = _CountDownTime.ToString();
	        }
		}

		private bool _OddsDescreased { get; set; }
		/// <summary>
		/// The incoming value is only stored. The redraw reads both OddsInscreased and
		/// OddsDescreased from the view-model, so the two flags are always shown together.
		/// </summary>
		public bool OddsDescreased
        {
	        get
	        {
		        return _OddsDescreased;
	        }
	        set
	        {
                _OddsDescreased = value;
		        UpdateUIWithOddsInscreased(ViewModel.OddsInscreased, ViewModel.OddsDescreased);
	        }
        }

        private bool _IsValidated;
        /// <summary>
        /// Turns scrolling of the shimmer view on or off, so the swipe that places a bet works only
        /// while the view-model reports valid input.
        /// </summary>
        public bool IsValidated
        {
	        get
	        {
		        return _IsValidated;
	        }
	        set
	        {
		        _IsValidated = value;
                _ShimmerView.IsScrollEnable = _IsValidated;
	        }
        }

        // tag betting result
        View _BettingResultView;
        ImageView _StatusImageView;
        TextView _StatusTextView;
        Button _BtnConfirm;
        Button _BtnCancel;

		private BetStatus _Status;
		/// <summary>
		/// On every status change, the setter stops the fade on the status icon and redraws the
		/// result icon and text from ViewModel.Status.
		/// </summary>
		public BetStatus Status
		{
			get
			{
				return _Status;
			}
			set
			{
				_Status = value;
				DisplayUpdateAnimation(false);
				UpdateStatusButton();
			} 
		}

		/// <summary>
		/// Must be set before OnCreateDialog runs; when it is null, the background image stays
		/// invisible.
		/// </summary>
		public Bitmap BlurBitmap { get; set; }

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// The binding context has to exist before BindingInflate can attach bindings to the
			// inflated layout.
			EnsureBindingContextSet(savedInstanceState);

			_Dialog = new Dialog(Activity, Resource.Style.TransparentDlgTheme);

			var view = this.BindingInflate(GarreRia.Droid.Resource.Layout.dialog_betting, null);

			_MaskView = view.FindViewById<View>(Resource.Id.MaskView);
			_MaskView.Click += ((s, e) => {
				_Dialog.Cancel();
			});

			var backgroundImg = view.FindViewById<ImageView>(Resource.Id.backgroundImg);
			if (backgroundImg != null)
			{
				backgroundImg.Visibility = ViewStates.Invisible;
				if (BlurBitmap != null)
				{
					backgroundImg.SetScaleType(ImageView.ScaleType.CenterCrop);
					backgroundImg.Visibility = ViewStates.Visible;
					backgroundImg.SetImageBitmap(BlurBitmap);
				}
			}

			// Both init methods fill the fields that the bound setters use, so they must run
			// before bindingSet.Apply pushes the first values.
			InitBettingView(view);
			InitBettingResultView(view);

			var bindingSet = this.CreateBindingSet<BettingDialog, BettingViewModel>();
			bindingSet.Bind(_InputAmount).To(vm => vm.InputAmountChip);

			bindingSet.Bind(_InputAmount).For(x => x.Hint).To(vm => vm.MinBet);
			bindingSet.Bind(_ErrorMessageLabel).To(vm => vm.ErrorMessage);
			// Bindings to this route view-model changes into the dialog's own property setters
			// instead of straight into views.
			bindingSet.Bind(this).For(x => x.CountDownTime).To(vm => vm.CountDownTime);
			bindingSet.Bind(_ActivityIndicator).For(x => x.Visibility).To(vm => vm.IsBusy).WithConversion("BoolToVisibilityReverse");
			bindingSet.Bind(_ContainView).For(x => x.Visibility).To(vm => vm.IsShowNormal).WithConversion("BoolToVisibilityReverse");
            bindingSet.Bind(_LoadingView).For(x => x.Visibility).To(vm => vm.IsShowLoading).WithConversion("BoolToVisibilityReverse");
            bindingSet.Bind(this).For(x => x.OddsDescreased).To(vm => vm.OddsDescreased);
            bindingSet.Bind(this).For(x => x.IsValidated).To(vm => vm.IsValidated);
            bindingSet.Bind(this).For(x => x.Status).To(vm => vm.Status);

            bindingSet.Apply();

            _ContentView.Visibility = ViewStates.Visible;
            _BettingResultView.Visibility = ViewStates.Invisible;

			// The callbacks are wired before the commands run, so any bet result raised later
			// reaches the dialog.
			ViewModel.PlaceBetDidSuccessed = PlaceBetDidSuccessed;
            ViewModel.PlaceBetDidFailured = PlaceBetDidFailured;

			ViewModel.LoadBetCommand.Execute();
			ViewModel.LoadBalanceCommand.Execute();

			_Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_Dialog.SetContentView(view);
			// Touches outside the content do not close the dialog; only the mask view and the
			// result buttons cancel it.
			_Dialog.SetCanceledOnTouchOutside(false);

			var window = _Dialog.Window;
			var layOutParams = window.Attributes;
			// Fill gravity stretches the window so the transparent dialog and its mask cover the
			// screen.
			layOutParams.Gravity = GravityFlags.Fill;
			window.Attributes = layOutParams;

			return _Dialog;
		}

		public override void OnDestroy()
		{
			IsRunning = false;
			// Stops both view-model timers so they no longer fire for a destroyed dialog. The
			// null-conditionals cover a view-model or timer that was never created.
			ViewModel?.UpdateScheduleTimer?.Stop();
            ViewModel?.WagerStatusAsyncTimer?.Stop();
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
			base.OnDestroyView();
		}

        public void InitBettingView(View view)
        {
			_ActivityIndicator = view.FindViewById<View>(Resource.Id.ActivityIndicator);
			_CountDownTextView = view.FindViewById<TextView>(Resource.Id.CountDownLabel);
			_ErrorMessageLabel = view.FindViewById<TextView>(Resource.Id.ErrorMessageLabel);
			_OddsStatusImageView = view.FindViewById<ImageView>(Resource.Id.OddsStatusImageView);
			_InputAmount = view.FindViewById<EditText>(Resource.Id.InputAmount);
			_StatusMessageTextView = view.FindViewById<TextView>(Resource.Id.StatusMessageTextView);
			_OddsStringTextView = view.FindViewById<TextView>(Resource.Id.OddsStringTextView);
			_OddsNameTextView = view.FindViewById<TextView>(Resource.Id.OddsNameTextView);
            _ContainView = view.FindViewById<View>(Resource.Id.ContainView);
            _LoadingView = view.FindViewById<View>(Resource.Id.LoadingView);
            _ContentView = view.FindViewById<View>(Resource.Id.ContentView);
            _ShimmerFrame = view.FindViewById<Com.Facebook.Shimmer.ShimmerFrameLayout>(Resource.Id.ShimmerFrame);
            _ShimmerView = view.FindViewById<BSHorizontalScrollView>(Resource.Id.ShimmerView);
			_Btn20Amount = view.FindViewById<RadioButton>(Resource.Id.Btn20Amount);
			_Btn50Amount = view.FindViewById<RadioButton>(Resource.Id.Btn50Amount);
            _Btn100Amount = view.FindViewById<RadioButton>(Resource.Id.Btn100Amount);
			_Btn200Amount = view.FindViewById<RadioButton>(Resource.Id.Btn200Amount);
            _Btn500Amount = view.FindViewById<RadioButton>(Resource.Id.Btn500Amount);
            _BtnMaxAmount = view.FindViewById<RadioButton>(Resource.Id.BtnMaxAmount);
            #region Apply for Shimmer
            _ShimmerFrame.Alpha = 0.4f;
			_ShimmerFrame.Duration = 1500; 
            _ShimmerFrame.StartShimmerAnimation();
            #endregion
            #region Apply for Amount Button
            _Btn20Amount.Click += DidSelectedAmountChip;
            _Btn50Amount.Click += DidSelectedAmountChip;
            _Btn100Amount.Click += DidSelectedAmountChip;
            _Btn200Amount.Click += DidSelectedAmountChip;
            _Btn500Amount.Click += DidSelectedAmountChip;
            _BtnMaxAmount.Click += DidSelectedAmountChip;
            #endregion
            _ShimmerView.ViewTreeObserver.AddOnScrollChangedListener(this);
        }

		public void OnScrollChanged()
        {
			// Scroll-changed events arrive on every scroll step. A bet is requested only when the
			// shimmer view rests at ScrollX 0 and the view-model is not already loading, so one
			// swipe does not place several bets.
			if (_ShimmerView.ScrollX == 0 && !ViewModel.IsLoading)
			{
                ViewModel.PlaceBetCommand.Execute();
			}
        }

		public void InitBettingResultView(View view)
        {
            _BettingResultView = view.FindViewById<View>(Resource.Id.BetResultView);
            _StatusImageView = view.FindViewById<ImageView>(Resource.Id.StatusImageView);
            _StatusTextView = view.FindViewById<TextView>(Resource.Id.StatusTextView);
            _BtnConfirm = view.FindViewById<Button>(Resource.Id.BtnConfirm);
            _BtnCancel = view.FindViewById<Button>(Resource.Id.BtnCancel); 
            _BtnConfirm.Click += ((sender, e) => {
                _Dialog.Cancel();
            });
            _BtnCancel.Click += ((sender, e) => {
                _Dialog.Cancel();
            });
        }

        public void HandleClickInErrorStatus()
        {
		}

		public void BackToPlaceBet()
		{
            // Aims at twice the view's width, which moves the scroll position away from 0 so that
            // another bet needs a fresh swipe.
            _ShimmerView.SmoothScrollTo(_ShimmerView.Width * 2, 0);
		}

		void DidSelectedAmountChip(object sender, EventArgs e)
		{
			var btn = sender as RadioButton;
			// The MAX chip uses the view-model's MaxBetValue; every other chip passes its label
			// text, for example "50", as the amount.
			if (btn.Text == "MAX")
			{
				ViewModel.InputAmountChip = ViewModel.MaxBetValue.ToString();
			}
			else
			{
				ViewModel.InputAmountChip = btn.Text;
			}
		}

		/// <summary>
		/// Example: increased shows icon_up with a yellow status message and white odds, name and
		/// countdown text. Decreased shows icon_down with the same colors. Neither shows icon_equal
		/// with a white message and cyan text.
		/// </summary>
		void UpdateUIWithOddsInscreased(bool inscreased, bool descreased)
		{
			Color TADownTextColor;

			if (inscreased)
			{
				TADownTextColor = Color.White;
				_OddsStatusImageView.SetImageResource(Resource.Mipmap.icon_up);
				_StatusMessageTextView.SetTextColor(Color.Rgb(255, 255, 0));

			}
			else if (descreased)
			{
				TADownTextColor = Color.White;
				_OddsStatusImageView.SetImageResource(Resource.Mipmap.icon_down);
				_StatusMessageTextView.SetTextColor(Color.Rgb(255, 255, 0));
			}
			else
			{
				TADownTextColor = Color.Rgb(0, 255, 255);
				_OddsStatusImageView.SetImageResource(Resource.Mipmap.icon_equal);
				_StatusMessageTextView.SetTextColor(Color.White);
			}

			_OddsStringTextView.SetTextColor(TADownTextColor);
			_OddsNameTextView.SetTextColor(TADownTextColor);
			_CountDownTextView.SetTextColor(TADownTextColor);
		}

        public void PlaceBetDidFailured()
        {
            DisplayShakeAnimation();
            BackToPlaceBet();
        }

		public void PlaceBetDidSuccessed()
        {
            // Both handlers are cleared first so that neither runs again while the flip plays, and
            // the odds update timer is stopped.
            ViewModel.PlaceBetDidFailured = null;
            ViewModel.PlaceBetDidSuccessed = null;

            ViewModel.UpdateScheduleTimer.Stop();

			// A two-stage flip, 375 ms each. The content turns from 0 to 90 degrees, is hidden,
			// and then the result view turns from -90 to 0 degrees, so it appears edge-on and
			// opens toward the viewer.
			var popUpAnimation = ObjectAnimator.OfFloat(_ContentView, "rotationY", 0.0f, 90f);
			popUpAnimation.SetDuration(375);
			popUpAnimation.Start();
			popUpAnimation.AnimationEnd += ((sender, e) => {

				_ContentView.Visibility = ViewStates.Invisible;
				_BettingResultView.Visibility = ViewStates.Visible;
				var popUpAnimation1 = ObjectAnimator.OfFloat(_BettingResultView, "rotationY", -90f, 0.0f);
				popUpAnimation1.SetDuration(375);
				popUpAnimation1.Start();
				popUpAnimation1.AnimationEnd += ((sender1, e1) => {
					ViewModel.PlaceBetDidFailured = null;
					ViewModel.PlaceBetDidSuccessed = null;
					// Polling starts only after the result view is fully shown.
					RefreshDetial();
				});
			});
        }

        void DisplayShakeAnimation()
		{
			//animation duration 1000
			ValueAnimator translationAnim = ValueAnimator.OfFloat(_ContentView.TranslationX, 0, 10f, 8, 8, 5, 5, 0);
			translationAnim.SetDuration(1000);
			translationAnim.Start();
		}

        public void EnableUpdateOddsIndicator()
        {
            // A fresh fade animation is loaded on each call and assigned before it starts, so
            // later calls replace rather than stack it.
            Animation fadeAnimation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.fade);
            _CountDownTextView.Animation = fadeAnimation;
            _CountDownTextView.StartAnimation(fadeAnimation);
        }

        public void DisableUpdateOddsIndicator()
        {
            _CountDownTextView.ClearAnimation();
        }

        public void RefreshDetial()
		{
			// Only the two confirming states start the icon fade and a wager status request. A
			// later status change through the Status setter clears the fade again.
			if (ViewModel.Status == BetStatus.BetConfirming
			   || ViewModel.Status == BetStatus.BetConfirming2)
			{
				DisplayUpdateAnimation(true);
				ViewModel.WagerStatusCommand.Execute();
			}
		}

		public void UpdateStatusButton()
        {
            // Statuses not listed here leave the result view as it was, and the confirming states
            // do not change button visibility.
            switch (ViewModel.Status)
            {
                case BetStatus.BetSuccess:
                    _BtnConfirm.Visibility = ViewStates.Visible;
                    _BtnConfirm.Visibility = ViewStates.Visible;
                    _StatusImageView.SetImageResource(Resource.Mipmap.icon_Betresult_true);
                    _StatusTextView.Text = "注单已被确认";
                    _StatusTextView.SetTextColor(Color.Rgb(0, 255, 255));
                    break;

                case BetStatus.BetGeneralError:
                    _BtnConfirm.Visibility = ViewStates.Visible;
                    _BtnConfirm.Visibility = ViewStates.Visible;
                    _StatusImageView.SetImageResource(Resource.Mipmap.icon_betresult_false);
                    _StatusTextView.Text = "注单可能已取消";
                    _StatusTextView.SetTextColor(Color.Red);
                    break;

                case BetStatus.BetConfirming:
                case BetStatus.BetConfirming2:
                    _StatusImageView.SetImageResource(Resource.Mipmap.icon_betresult_false);
                    _StatusTextView.Text = "注单正在确认中";
                    _StatusTextView.SetTextColor(Color.Rgb(250, 101, 32));
                    break;
            }
		}

        void DisplayUpdateAnimation(bool display)
        {
            // True starts a fade on the status icon while confirmation is pending; false clears
            // whatever animation the icon has.
            if (display == true)
            {
                Animation fadeAnimation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.fade);
                _StatusImageView.Animation = fadeAnimation;
                _StatusImageView.StartAnimation(fadeAnimation);
            }
            else
            {
                _StatusImageView.ClearAnimation();
            }
        }
    }
}
