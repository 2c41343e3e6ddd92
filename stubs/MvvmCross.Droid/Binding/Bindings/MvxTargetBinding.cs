// Stand-in of MvvmCross 5.1's target bindings and their factory registry (MvvmCross.Binding.Bindings.*) for building GarreRia off-device: plain, members that the project calls only.
using System;
using System.Collections.Generic;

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
        Type TargetType { get; }

        void SetValue(object value);
    }

    /// <summary>
    /// A target binding over one view: SetValue hands the view and the value to SetValueImpl.
    /// </summary>
    public abstract class MvxTargetBinding : MvxBinding, IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }

        public abstract Type TargetType { get; }

        public void SetValue(object value)
        {
            SetValueImpl(Target, value);
        }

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

        /// <summary>
        /// Builds the binding registered under targetName for the target's type or its nearest
        /// base type; false when none is registered.
        /// </summary>
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    internal class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<Type, Dictionary<string, Func<object, IMvxTargetBinding>>> _Factories = new Dictionary<Type, Dictionary<string, Func<object, IMvxTargetBinding>>>();

        public void RegisterCustomBindingFactory<TView>(string name, Func<TView, IMvxTargetBinding> factory) where TView : class
        {
            if (!_Factories.TryGetValue(typeof(TView), out var byName))
            {
                byName = new Dictionary<string, Func<object, IMvxTargetBinding>>();
                _Factories[typeof(TView)] = byName;
            }
            byName[name] = target => factory((TView)target);
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            for (var type = target?.GetType(); type != null; type = type.BaseType)
            {
                if (_Factories.TryGetValue(type, out var byName) && byName.TryGetValue(targetName, out var factory))
                {
                    binding = factory(target);
                    return true;
                }
            }
            binding = null;
            return false;
        }
    }
}
