/*
 * Lists the past activities of the promotion. OnCreate binds the progress overlay to IsBusy, and
 * the first OnStart for a view model runs LoadDataCommand.
 */
using Android.App;
using Android.OS;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Content.PM;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FIFAActivityRecordActivity : BaseActivity<FIFAActivityRecordViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.activity_fifa_activity_record;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<FIFAActivityRecordActivity, FIFAActivityRecordViewModel>();
            bindingSet.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            bindingSet.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The past activities load once per view model.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;
            // IsInitialized is set before the load starts, so returning to the screen during the
            // load, or after it fails, does not start it again.
            ViewModel.LoadDataCommand.Execute();
        }
    }
}
