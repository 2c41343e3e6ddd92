// Working replacement of MvvmCross 5.1's Mvx statics (IoC and trace) for building and running GarreRia off-device.
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    /// <summary>
    /// Entry point to the IoC container and to the trace.
    /// </summary>
    public static class Mvx
    {
        public static TService Resolve<TService>() where TService : class
        {
            return (TService)MvxIoCContainer.Instance.Resolve(typeof(TService));
        }

        public static bool CanResolve<TService>() where TService : class
        {
            return MvxIoCContainer.Instance.CanResolve(typeof(TService));
        }

        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            MvxIoCContainer.Instance.RegisterSingleton(typeof(TInterface), theObject);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            MvxIoCContainer.Instance.RegisterLazySingleton(typeof(TInterface), () => MvxIoCContainer.Instance.IocConstruct(typeof(TType)));
        }

        public static TType IocConstruct<TType>() where TType : class
        {
            return (TType)MvxIoCContainer.Instance.IocConstruct(typeof(TType));
        }

        public static void Trace(string message, params object[] args)
        {
            Trace(MvxTraceLevel.Diagnostic, message, args);
        }

        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            // Silent unless a trace is registered.
            var container = MvxIoCContainer.Instance;
            if (!container.CanResolve(typeof(IMvxTrace)))
                return;
            var trace = (IMvxTrace)container.Resolve(typeof(IMvxTrace));
            if (args == null || args.Length == 0)
                trace.Trace(level, "mvx", message);
            else
                trace.Trace(level, "mvx", message, args);
        }

        public static void Error(string message, params object[] args)
        {
            Trace(MvxTraceLevel.Error, message, args);
        }
    }
}
