using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// Odds format picker (European or Hong Kong) over a blurred copy of the screen. The current
    /// format shows selected; tapping a format closes the dialog and then runs its command.
    /// </summary>
    public class SelectOddsTypeDialog : BaseDialogFragment<SelectOddsTypeViewModel>
    {
        public Bitmap BlurBitmap { get; set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            EnsureBindingContextSet(savedInstanceState);

            _Dialog = new Android.App.Dialog(base.Activity, Resource.Style.Dialog_FullScreen);

            var view = this.BindingInflate(Resource.Layout.dialog_select_oddstype, null);

            var euroButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_type_euro);
            var hongKongButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_type_hk);

            euroButton.Click += (sender, e) =>
            {
                _Dialog.Cancel();
                ViewModel.SelectEuroCommand.Execute();
            };
            hongKongButton.Click += (sender, e) =>
            {
                _Dialog.Cancel();
                ViewModel.SelectHongKongCommand.Execute();
            };

            var set = this.CreateBindingSet<SelectOddsTypeDialog, SelectOddsTypeViewModel>();
            set.Bind(euroButton).For(x => x.Selected).To(vm => vm.IsEuro);
            set.Bind(hongKongButton).For(x => x.Selected).To(vm => vm.IsHongKong);
            set.Apply();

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
