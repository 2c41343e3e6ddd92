// Stand-in of MvvmCross 5.1's MvvmCross.Binding.BindingContext for building GarreRia off-device: plain, members that the project calls only; binding sets are described and never run.
using System;
using System.Linq.Expressions;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// Holds the data context (the view model) that a view's bindings read from.
    /// </summary>
    public interface IMvxBindingContext : IMvxDataConsumer
    {
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxTaskBasedBindingContext : IMvxBindingContext, IDisposable
    {
        public MvxTaskBasedBindingContext()
        {
        }

        public object DataContext { get; set; }

        public void Dispose()
        {
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
        }
    }

    /// <summary>
    /// The bindings of one view, described fluently. There is no binding engine off-device: the
    /// descriptions are not kept and Apply does nothing.
    /// </summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _Owner;

        internal MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _Owner = owner;
        }

        /// <summary>
        /// Binds a property of the owning view itself.
        /// </summary>
        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
        {
            return Bind(_Owner);
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            return new MvxFluentBindingDescription<TChildTarget, TSource>(childTarget);
        }

        public void Apply()
        {
        }
    }

    /// <summary>
    /// One binding: target view, its property, the source path and the converter; each call
    /// returns the description for the next.
    /// </summary>
    public class MvxFluentBindingDescription<TTarget, TSource>
        where TTarget : class
    {
        internal MvxFluentBindingDescription(TTarget target)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            return this;
        }
    }
}
