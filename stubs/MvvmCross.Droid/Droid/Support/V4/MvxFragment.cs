// Stand-in of MvvmCross 5.1's support fragments and dialog fragments (MvvmCross.Droid.Support.V4) for building GarreRia off-device: plain, fragments that hold their view model and binding context.
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Support.V4
{
    /// <summary>
    /// The view model is the data context, which is the binding context's; layouts are inflated
    /// through the activity the fragment is attached to.
    /// </summary>
    public class MvxFragment : Fragment, IMvxBindingContextOwner
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => Activity));
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public virtual IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            set { DataContext = value; }
        }
    }

    public abstract class MvxFragment<TViewModel> : MvxFragment
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return base.ViewModel as TViewModel; }
            set { base.ViewModel = value; }
        }
    }

    /// <summary>
    /// Like MvxFragment; BindingContext is typed as the Android binding context, since the code
    /// hands it to adapters as one.
    /// </summary>
    public abstract class MvxDialogFragment : DialogFragment, IMvxBindingContextOwner
    {
        protected MvxDialogFragment()
        {
            BindingContext = new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => Activity));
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

        /// <summary>
        /// Called before inflating in OnCreateDialog: makes sure there is a binding context.
        /// </summary>
        protected void EnsureBindingContextSet(Bundle b0)
        {
            if (BindingContext == null)
                BindingContext = new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => Activity));
        }
    }

    public abstract class MvxDialogFragment<TViewModel> : MvxDialogFragment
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
