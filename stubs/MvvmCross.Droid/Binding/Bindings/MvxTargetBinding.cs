// Stand-in of MvvmCross 5.1's target bindings and their factory registry (MvvmCross.Binding.Bindings.*) for building GarreRia off-device: plain, members that the project calls only.
using System;

namespace MvvmCross.Binding.Bindings
{
    public abstract class MvxBinding : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// Sets one property of a view from a bound value.
    /// </summary>
    public interface IMvxTargetBinding : IDisposable
    {
    }

    /// <summary>
    /// A target binding over one view: subclasses give TargetType and SetValueImpl, which a binding
    /// engine would call (there is none off-device).
    /// </summary>
    public abstract class MvxTargetBinding : MvxBinding, IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
        }

        public abstract Type TargetType { get; }

        protected abstract void SetValueImpl(object target, object value);
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    /// <summary>
    /// Custom target bindings by view type and target name, as a setup registers them.
    /// </summary>
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TView>(string name, Func<TView, IMvxTargetBinding> factory) where TView : class;
    }

    /// <summary>
    /// No binding engine runs off-device to build the registered bindings, so none is kept.
    /// </summary>
    internal class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        public void RegisterCustomBindingFactory<TView>(string name, Func<TView, IMvxTargetBinding> factory) where TView : class
        {
        }
    }
}
