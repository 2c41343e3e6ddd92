// Stand-in of MvvmCross 5.1's support fragment activity (MvvmCross.Droid.Support.V4) for building GarreRia off-device: plain, an activity that holds its view model and binding context.
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Droid.Support.V4
{
    /// <summary>
    /// The data context is the binding context's; layouts are inflated through this activity.
    /// BindingContext is typed as the Android binding context, since the code hands it to
    /// adapters as one.
    /// </summary>
    public class MvxFragmentActivity : FragmentActivity, IMvxBindingContextOwner
    {
        public MvxFragmentActivity()
        {
            BindingContext = new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => this));
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get { return BindingContext; }
            set { BindingContext = (IMvxAndroidBindingContext)value; }
        }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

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

    public abstract class MvxFragmentActivity<TViewModel> : MvxFragmentActivity
        where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Stored as the data context.
        /// </summary>
        public TViewModel ViewModel
        {
            get { return DataContext as TViewModel; }
            set { DataContext = value; }
        }
    }
}
