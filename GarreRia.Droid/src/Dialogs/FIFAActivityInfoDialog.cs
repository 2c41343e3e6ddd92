using Android.App;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.ViewModels;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// Card of the prize-pool promotion raised from Home; its button opens the detail page and an
    /// outside tap closes it.
    /// </summary>
    public class FIFAActivityInfoDialog : BaseDialogFragment<FIFAActivityViewModel>
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            EnsureBindingContextSet(savedInstanceState);
            _Dialog = new Dialog(Activity, Resource.Style.DialogFragmentNoFloating);

            var view = this.BindingInflate(Resource.Layout.dialog_fifa_activity_info, null);

            _Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView(view);
            _Dialog.SetCanceledOnTouchOutside(true);

            var window = _Dialog.Window;
            var wlp = window.Attributes;
            wlp.Gravity = GravityFlags.Center;
            window.Attributes = wlp;
            return _Dialog;
        }
    }
}
