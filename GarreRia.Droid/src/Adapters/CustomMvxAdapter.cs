/*
 * An MvvmCross list adapter whose rows are built and bound from the raw items of its source, while
 * it reports no Java item object and uses each row's position as its id. GetView reads the item at
 * the position and passes it, with any recycled view, to GetBindableView; a null ItemsSource is
 * traced as an error and yields no view.
 */
using System;
using Android.Content;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Platform;
using Java.Lang;
namespace GarreRia.Droid.Adapters
{
    public class CustomMvxAdapter : MvxAdapter
    {
        /// <summary>
        /// Takes the binding context that MvvmCross reports as current when the adapter is created.
        /// </summary>
        public CustomMvxAdapter(Context context) : base(context, MvxAndroidBindingContextHelpers.Current())
        {
        }

        public CustomMvxAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java peer from its JNI handle.
        /// </summary>
        protected CustomMvxAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // GetView fetches rows through GetRawItem, so no Java object is produced for a
            // position.
            return null;
        }

        public override long GetItemId(int position)
        {
            // The id moves with the row, so it changes whenever items are inserted or removed
            // above it.
            return position;
        }

        protected override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent, int templateId)
        {
            Android.Views.View getView;
            
            if (ItemsSource == null)
            {
                MvxBindingTrace.Trace(MvxTraceLevel.Error, "GetView called when ItemsSource is null");
                getView = null;
            }
            else
            {
                var sourceObject = GetRawItem(position);
                getView = GetBindableView(convertView, sourceObject, parent, templateId);
            }
            return getView;
        }
    }
}
