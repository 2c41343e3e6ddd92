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
    /// Sort order picker (by competition or by match time) over a blurred copy of the screen. The
    /// current order shows selected; tapping an order closes the dialog and then runs its command.
    /// </summary>
    public class SelectOddsSortTypeDialog : BaseDialogFragment<SelectOddsSortTypeViewModel>
    {
        public Bitmap BlurBitmap { get; set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            EnsureBindingContextSet(savedInstanceState);

            _Dialog = new Android.App.Dialog(base.Activity, Resource.Style.Dialog_FullScreen);

            var view = this.BindingInflate(Resource.Layout.dialog_select_oddssorttype, null);

            var competitionButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_sort_competition);
            var timeButton = view.FindViewById<TextView>(Resource.Id.dialog_select_odds_sort_time);

            competitionButton.Click += (sender, e) =>
            {
                _Dialog.Cancel();
                ViewModel.SelectByCompetitionCommand.Execute();
            };
            timeButton.Click += (sender, e) =>
            {
                _Dialog.Cancel();
                ViewModel.SelectByTimeCommand.Execute();
            };

            var set = this.CreateBindingSet<SelectOddsSortTypeDialog, SelectOddsSortTypeViewModel>();
            set.Bind(competitionButton).For(x => x.Selected).To(vm => vm.IsByCompetition);
            set.Bind(timeButton).For(x => x.Selected).To(vm => vm.IsByTime);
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
