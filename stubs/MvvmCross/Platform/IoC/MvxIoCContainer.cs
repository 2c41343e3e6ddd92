// Working replacement of MvvmCross 5.1's IoC container for building and running GarreRia off-device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    /// <summary>
    /// Holds the registrations and builds registered classes by constructor injection: the
    /// constructor with the most parameters whose every parameter can be resolved is used.
    /// </summary>
    internal class MvxIoCContainer
    {
        private static MvxIoCContainer _Instance;

        private readonly Dictionary<Type, Func<object>> _Resolvers = new Dictionary<Type, Func<object>>();
        private readonly object _Lock = new object();

        /// <summary>
        /// The current container; a first one is created on demand.
        /// </summary>
        public static MvxIoCContainer Instance
        {
            get
            {
                if (_Instance == null)
                    Interlocked.CompareExchange(ref _Instance, new MvxIoCContainer(), null);
                return _Instance;
            }
        }

        /// <summary>
        /// Replaces the current container by an empty one (each setup starts afresh).
        /// </summary>
        public static void Initialize()
        {
            _Instance = new MvxIoCContainer();
        }

        public void RegisterSingleton(Type type, object instance)
        {
            Set(type, () => instance);
        }

        public void RegisterLazySingleton(Type type, Func<object> constructor)
        {
            var lazy = new Lazy<object>(constructor, LazyThreadSafetyMode.ExecutionAndPublication);
            Set(type, () => lazy.Value);
        }

        public bool CanResolve(Type type)
        {
            lock (_Lock)
            {
                return _Resolvers.ContainsKey(type);
            }
        }

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_Lock)
            {
                if (!_Resolvers.TryGetValue(type, out resolver))
                    throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
            }
            return resolver();
        }

        public object IocConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType)))
                    continue;
                var arguments = parameters.Select(p => Resolve(p.ParameterType)).ToArray();
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException e)
                {
                    throw new MvxIoCResolveException(e.InnerException, "Failed to construct {0}", type.FullName);
                }
            }
            throw new MvxIoCResolveException("Failed to construct {0}: no public constructor whose parameters can all be resolved", type.FullName);
        }

        private void Set(Type type, Func<object> resolver)
        {
            lock (_Lock)
            {
                _Resolvers[type] = resolver;
            }
        }
    }
}
