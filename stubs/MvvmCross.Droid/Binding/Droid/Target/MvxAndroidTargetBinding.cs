// Stand-in of MvvmCross 5.1's Android target bindings (MvvmCross.Binding.Droid.Target) for building GarreRia off-device: plain, members that the project calls only.
using System;
using System.Reflection;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.Target
{
    /// <summary>
    /// Base of a custom binding to one Android view; subclasses give TargetType and SetValueImpl.
    /// </summary>
    public abstract class MvxAndroidTargetBinding : MvxTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
            : base(target)
        {
        }
    }

    /// <summary>
    /// Binds CompoundButton.Checked.
    /// </summary>
    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding
    {
        public MvxCompoundButtonCheckedTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target)
        {
        }

        public override Type TargetType => typeof(bool);

        protected override void SetValueImpl(object target, object value)
        {
            ((CompoundButton)target).Checked = (bool)value;
        }
    }
}
