// Stand-in of MvvmCross 5.1's MvvmCross.Binding.Droid.BindingContext for building GarreRia off-device: plain, members that the project calls only; inflating gives the Android stand-in's empty view.
using System;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        /// <summary>
        /// Inflates a layout whose bindings read from this context's data context.
        /// </summary>
        View BindingInflate(int resourceId, ViewGroup viewGroup);
    }

    internal class MvxAndroidBindingContext : MvxTaskBasedBindingContext, IMvxAndroidBindingContext
    {
        public MvxAndroidBindingContext(IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext = null)
        {
            LayoutInflaterHolder = layoutInflaterHolder;
            DataContext = dataContext;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            return LayoutInflaterHolder.LayoutInflater.Inflate(resourceId, viewGroup);
        }
    }

    /// <summary>
    /// Gives the inflater of a context that is looked up when needed (a fragment has its activity
    /// only once it is attached).
    /// </summary>
    internal class MvxLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        private readonly Func<Context> _Context;

        public MvxLayoutInflaterHolder(Func<Context> context)
        {
            _Context = context;
        }

        public LayoutInflater LayoutInflater => LayoutInflater.From(_Context());
    }

    public static class MvxAndroidBindingContextHelpers
    {
        /// <summary>
        /// No layout is being inflated off-device, so this is a fresh binding context over the
        /// current top activity.
        /// </summary>
        public static IMvxAndroidBindingContext Current()
        {
            return new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => MvxAndroidCurrentTopActivity.Instance.Activity));
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
        }
    }
}
