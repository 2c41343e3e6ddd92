/*
 * Binding target that writes a bound value to an ImageView's Alpha, declaring float as its target
 * type.
 */
using System;
using Android.Widget;
using MvvmCross.Binding.Droid.Target;

namespace GarreRia.Droid.Extensions
{

    public class ImageViewAlphaTargetBinding : MvxAndroidTargetBinding
    {
        public ImageViewAlphaTargetBinding(ImageView target) : base(target)
        { }
        protected override void SetValueImpl(object target, object value)
        {
            // The value is unboxed straight to float, so it must arrive as a boxed float; a boxed
            // double or null throws.
            var view = (ImageView)target;
            view.Alpha = (float)value;
        }

        public override Type TargetType
        {
            get { return typeof(float); }
        }
    }
}
