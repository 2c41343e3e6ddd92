/*
 * Builds full-screen dialogs on MvvmCross dialog fragments. A generic base adds keyboard hiding
 * and a Show that commits its own fragment transaction, and two subclasses each construct their
 * Dialog in OnCreateDialog. Each subclass sets up the binding context, inflates a bound layout,
 * wires clicks and optionally shows a blurred background bitmap. It then configures the window and
 * returns the dialog kept in _Dialog. The last-bets dialog loads its data on creation, while the
 * date dialog reports choices through handler properties the caller sets.
 */
using System;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using GarreRia.ViewModels;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// 主要为了减少开发项目重复功能
    /// </summary>
    public class BaseDialogFragment<TViewModel> : MvxDialogFragment<TViewModel> where TViewModel : class, IMvxViewModel
    {
        #region Property

        /// <summary>
        /// The dialog built by the subclass in OnCreateDialog; click handlers cancel through it, so
        /// it must be assigned before any of them can fire.
        /// </summary>
        protected Dialog _Dialog;

        #endregion


        #region Window

        //首先，继承DialogFragment
        //写完所有的data以及layout后，*******重要，OnCreateDialog *******
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The base builds no dialog; each concrete dialog overrides this to create, fill and
            // return its own.
            return null;
        }

        #endregion


        #region Touch

        public void HideSoftInputFromWindow(View view)
        {
            // Uses the given view's window token to close the keyboard; if the input service is
            // unavailable nothing happens.
            InputMethodManager imm = (InputMethodManager)this.Context.GetSystemService(Android.Content.Context.InputMethodService);
            if (imm != null)
            {
                imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.NotAlways);
            }
        }

        #endregion


        #region Override

        /// <summary>
        /// dialog fragment布局中继承compatv4的前提展示 修复版
        /// 修复dialog在前，再执行dialog.show()为DialogFragment显示在前，而不是自己创建的dialog显示在前
        /// 并修复IllegalStateException: Can not perform this action after onSaveInstanceState
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="tag"></param>
        public override void Show(Android.Support.V4.App.FragmentManager manager, string tag)
        {
            // Adds this fragment under the tag and commits, instead of calling the base Show; any
            // exception from the transaction is traced and swallowed, so the dialog simply does
            // not appear.
            try
            {
                Android.Support.V4.App.FragmentTransaction ft = manager.BeginTransaction();
                ft.Add(this, tag);
                ft.Commit();
            }
            catch (Exception ex)
            {
                Mvx.Trace("ABSDIALOGFRAG", "Exception", ex);
            }
        }

        #endregion
    }


    /// <summary>
    /// Shows the user's recent bet orders in a list bound to LastBetOrdersViewModel, with a
    /// tappable hint area that reloads them.
    /// </summary>
    public class LastBetOrdersDialog : BaseDialogFragment<LastBetOrdersViewModel>
    {

        #region Properties

        protected View _ErrorStatus;

        public Bitmap BlurBitmap { get; set; }

        #endregion

        #region window

        /// <summary>
        /// dialog fragment布局中继承compatv4的前提
        /// dialog fragment里layout布局继承compatv4的前提
        /// </summary>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The binding context has to exist before BindingInflate, otherwise the layout's
            // bindings have no view model to attach to.
            EnsureBindingContextSet(savedInstanceState);

            _Dialog = new Android.App.Dialog(base.Activity, Resource.Style.Dialog_FullScreen);

            // Inflated with no parent; the dialog takes the view through SetContentView further
            // down.
            var view = this.BindingInflate(Resource.Layout.dialog_lastbet_order, null);

            var blurBackgroundImageView = view.FindViewById<ImageView>(Resource.Id.blurbyIvbg);
            if (blurBackgroundImageView != null)
            {
                // The background starts hidden and is shown only when the caller set BlurBitmap
                // before the dialog was created.
                blurBackgroundImageView.Visibility = ViewStates.Invisible;
                if (BlurBitmap != null)
                {
                    blurBackgroundImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                    blurBackgroundImageView.Visibility = ViewStates.Visible;
                    blurBackgroundImageView.SetImageBitmap(BlurBitmap);
                }
            }

            _ErrorStatus = view.FindViewById<View>(Resource.Id.hintLayout);

            if (_ErrorStatus != null)
            {
                // Tapping the hint area re-runs the same load command used on creation.
                _ErrorStatus.Click += (sender, e) =>
                {
                    HandleClickInErrorStatus();
                };
            }

            var listView = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxListView>(Resource.Id.LastbetList);
            // This adapter gives parlay and single orders different row layouts and is handed the
            // fragment's binding context.
            listView.Adapter = new Extensions.LastBetOrderListAdapter(base.Activity, (IMvxAndroidBindingContext)BindingContext);

            var headerView = view.FindViewById<View>(Resource.Id.classification_SubHeaderView);
            // Tapping the header dismisses the dialog, as does touching outside it.
            headerView.Click += (sender, e) =>
            {
                _Dialog.Cancel();
            };

            _Dialog.RequestWindowFeature(1);
            _Dialog.SetContentView(view);
            _Dialog.SetCanceledOnTouchOutside(true);

            Window win = _Dialog.Window;
            WindowManagerLayoutParams lp = win.Attributes;
            // Filling both directions together with the full-screen style makes the dialog cover
            // the whole window.
            lp.Gravity = GravityFlags.FillHorizontal | GravityFlags.FillVertical;
            win.Attributes = lp;

            // Loading starts as soon as the dialog is built, before it is on screen.
            ViewModel.LoadLastBetsCommand.Execute();

            return _Dialog;
        }

        public void HandleClickInErrorStatus()
        {
            ViewModel.LoadLastBetsCommand.Execute();
        }

        #endregion

    }

    /// <summary>
    /// Offers five date ranges for bet orders; it has no view model of its own, and the caller
    /// learns the choice through the handler properties.
    /// </summary>
    public class SelectBetOrderDateDialog : BaseDialogFragment<MvxViewModel>
    {
        #region Properties

        private TextView _24HourButton { get; set; }

        private TextView _48HourButton { get; set; }

        private TextView _CurrentMonthButton { get; set; }

        private TextView _LastMonthButton { get; set; }

        private TextView _OneWeekButton { get; set; }

        /// <summary>
        /// Each handler receives the tapped TextView; when a handler is unset, the tap only closes
        /// the dialog.
        /// </summary>
        public Action<TextView> SelectedLastMonthHandler { get; set; }

        public Action<TextView> SelectedCurrentMonthHandler { get; set; }

        public Action<TextView> SelectedOneWeekHandler { get; set; }

        public Action<TextView> Selected48HourHandler { get; set; }

        public Action<TextView> Selected24HourHandler { get; set; }

        public Bitmap BlurBitmap { get; set; }
        #endregion

        #region window

        /// <summary>
        /// dialog fragment布局中继承compatv4的前提
        /// dialog fragment里layout布局继承compatv4的前提
        /// </summary>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            EnsureBindingContextSet(savedInstanceState);

            _Dialog = new Android.App.Dialog(base.Activity, Resource.Style.Dialog_FullScreen);

            var view = this.BindingInflate(Resource.Layout.dialog_betorder_date, null);

            // All five lookups are used without null checks, so the layout must contain every one
            // of these ids.
            _24HourButton = view.FindViewById<TextView>(Resource.Id.dialog_bet_order_date_24_hour);
            _48HourButton = view.FindViewById<TextView>(Resource.Id.dialog_bet_order_date_48_hour);
            _OneWeekButton = view.FindViewById<TextView>(Resource.Id.dialog_bet_order_date_1_week);
            _CurrentMonthButton = view.FindViewById<TextView>(Resource.Id.dialog_bet_order_date_current_month);
            _LastMonthButton = view.FindViewById<TextView>(Resource.Id.dialog_bet_order_date_last_month);

            _24HourButton.Clickable = true;
            _24HourButton.Click += (sender, e) =>
            {
                // The dialog is cancelled first and the handler runs afterwards, so the caller
                // reacts with the dialog already closing; the same order holds for all five
                // ranges.
                _Dialog.Cancel();
                Selected24HourHandler?.Invoke(sender as TextView);
            };

            _48HourButton.Clickable = true;
            _48HourButton.Click += (sender, e) =>
            {

                _Dialog.Cancel();
                Selected48HourHandler?.Invoke(sender as TextView);
            };

            _OneWeekButton.Clickable = true;
            _OneWeekButton.Click += (sender, e) =>
            {

                _Dialog.Cancel();
                SelectedOneWeekHandler?.Invoke(sender as TextView);
            };

            _CurrentMonthButton.Clickable = true;
            _CurrentMonthButton.Click += (sender, e) =>
            {

                _Dialog.Cancel();
                SelectedCurrentMonthHandler?.Invoke(sender as TextView);
            };

            _LastMonthButton.Clickable = true;
            _LastMonthButton.Click += (sender, e) =>
            {

                _Dialog.Cancel();
                SelectedLastMonthHandler?.Invoke(sender as TextView);
            };

            // Same optional blurred background as the last-bets dialog: hidden unless BlurBitmap
            // was set beforehand.
            var blurBackgroundImageView = view.FindViewById<ImageView>(Resource.Id.blurbyIvbg);
            if (blurBackgroundImageView != null)
            {
                blurBackgroundImageView.Visibility = ViewStates.Invisible;
                if (BlurBitmap != null)
                {
                    blurBackgroundImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                    blurBackgroundImageView.Visibility = ViewStates.Visible;
                    blurBackgroundImageView.SetImageBitmap(BlurBitmap);
                }
            }

            var headerView = view.FindViewById<View>(Resource.Id.classification_SubHeaderView);
            headerView.Click += (sender, e) =>
            {
                _Dialog.Cancel();
            };

            _Dialog.RequestWindowFeature(1);
            _Dialog.SetContentView(view);
            _Dialog.SetCanceledOnTouchOutside(true);

            Window win = _Dialog.Window;
            WindowManagerLayoutParams lp = win.Attributes;
            lp.Gravity = GravityFlags.FillHorizontal | GravityFlags.FillVertical;
            win.Attributes = lp;

            // Unlike the last-bets dialog, nothing is loaded here; this dialog only reports a
            // selection.
            return _Dialog;
        }

        #endregion
    }


}
