using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.Droid.BindingContext;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// A picker of two choices over a blurred copy of the screen. The current choice shows
    /// selected; tapping a choice closes the dialog and then runs its command.
    /// </summary>
    public abstract class SelectTwoChoicesDialog<TViewModel> : BaseDialogFragment<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public Bitmap BlurBitmap { get; set; }

        protected abstract int LayoutId { get; }

        /// <summary>
        /// Looks up the two choices in the inflated view, wires them with Choose and binds their Selected.
        /// </summary>
        protected abstract void BindChoices(View view);

        protected void Choose(TextView choice, IMvxCommand command)
        {
            choice.Click += (sender, e) =>
            {
                _Dialog.Cancel();
                command.Execute();
            };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            EnsureBindingContextSet(savedInstanceState);

            _Dialog = new Android.App.Dialog(base.Activity, Resource.Style.Dialog_FullScreen);

            var view = this.BindingInflate(LayoutId, null);
            BindChoices(view);

            var blurBackgroundImageView = view.FindViewById<ImageView>(Resource.Id.blurbyIvbg);
            if (blurBackgroundImageView != null)
            {
                // Shown only when a blurred background was set before the dialog was built.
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

            // 1 is Window.FEATURE_NO_TITLE, which must come before SetContentView.
            _Dialog.RequestWindowFeature(1);
            _Dialog.SetContentView(view);
            _Dialog.SetCanceledOnTouchOutside(true);

            Window win = _Dialog.Window;
            WindowManagerLayoutParams lp = win.Attributes;
            lp.Gravity = GravityFlags.FillHorizontal | GravityFlags.FillVertical;
            win.Attributes = lp;

            return _Dialog;
        }
    }
}
