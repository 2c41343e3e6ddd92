// Stand-in of MvvmCross 5.1's MvvmCross.Droid.Views activities for building GarreRia off-device: plain, an activity that holds its view model and binding context.
using Android.App;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Droid.Views
{
    /// <summary>
    /// The data context is the binding context's; layouts are inflated through this activity.
    /// </summary>
    public abstract class MvxActivity : Activity, IMvxBindingContextOwner
    {
        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => this));
        }

        public IMvxBindingContext BindingContext { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            MvxAndroidCurrentTopActivity.Instance.Activity = this;
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidCurrentTopActivity.Instance.Activity = this;
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity
        where TViewModel : class, IMvxViewModel
    {
    }
}
