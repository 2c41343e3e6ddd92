// Working replacement of MvvmCross 5.1's setup sequence for building and running GarreRia off-device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Core.Platform
{
    /// <summary>
    /// The start-up sequence. Initialize runs, in order: a fresh IoC container; the trace from
    /// CreateDebugTrace; InitializeFirstChance; InitializePlatformServices; every
    /// IMvxBootstrapAction found in GetBootstrapOwningAssemblies (plugin loading); the view model
    /// loader and navigation service; CreateApp, registered as IMvxApplication, and its
    /// Initialize (which registers the app start); the presenter from CreateViewPresenter;
    /// InitializeLastChance (where a platform sets up bindings and converters). The app is
    /// started afterwards with Mvx.Resolve&lt;IMvxAppStart&gt;().Start().
    /// </summary>
    public abstract class MvxSetup
    {
        public virtual void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        public virtual void InitializePrimary()
        {
            MvxIoCContainer.Initialize();
            var trace = CreateDebugTrace();
            if (trace != null)
                Mvx.RegisterSingleton(trace);
            InitializeFirstChance();
            InitializePlatformServices();
        }

        public virtual void InitializeSecondary()
        {
            PerformBootstrapActions();
            var loader = new MvxViewModelLoader();
            Mvx.RegisterSingleton<IMvxViewModelLoader>(loader);
            Mvx.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(null, loader));
            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            app.Initialize();
            var presenter = CreateViewPresenter();
            if (presenter != null)
                Mvx.RegisterSingleton(presenter);
            InitializeLastChance();
        }

        /// <summary>
        /// The trace behind Mvx.Trace; none (silent) by default.
        /// </summary>
        protected virtual IMvxTrace CreateDebugTrace()
        {
            return null;
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializePlatformServices()
        {
        }

        /// <summary>
        /// Assemblies searched for bootstrap actions; by default those of the setup class and of
        /// its bases above MvxSetup (so a setup derived elsewhere still finds the app's).
        /// </summary>
        protected virtual IEnumerable<Assembly> GetBootstrapOwningAssemblies()
        {
            var assemblies = new List<Assembly>();
            for (var type = GetType(); type != typeof(MvxSetup); type = type.BaseType)
            {
                if (!assemblies.Contains(type.Assembly))
                    assemblies.Add(type.Assembly);
            }
            return assemblies;
        }

        protected virtual IMvxApplication CreateApp()
        {
            return new MvxApplication();
        }

        /// <summary>
        /// The presenter navigation hands view models to; none by default.
        /// </summary>
        protected virtual IMvxViewPresenter CreateViewPresenter()
        {
            return null;
        }

        protected virtual void InitializeLastChance()
        {
        }

        private void PerformBootstrapActions()
        {
            var actionTypes = GetBootstrapOwningAssemblies()
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
                    && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in actionTypes)
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
        }
    }
}
