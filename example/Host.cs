// Does the Android host's part for GarreRia off-device: starts the app through the real Setup and App, and prints each screen shown.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using GarreRia.Droid;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace GarreRia.Example
{
    /// <summary>
    /// Shows a view model as Android would: names the activity (or fragment, dialog) of 002 that shows it, and tells the view model it appeared.
    /// The activity in front is an instance of the last activity class shown (its lifecycle is not run), so that messages have a screen to show on.
    /// </summary>
    public class ScreenPresenter : IMvxViewPresenter, IMvxAndroidCurrentTopActivity
    {
        public Activity Activity { get; private set; } = new Activity();

        /// <summary>Every view model shown, in order; kept alive as the Android views would keep them.</summary>
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public void Show(MvxViewModelRequest request)
        {
            var viewModel = request.ViewModelInstance;
            lock (Shown)
                Shown.Add(viewModel);
            var view = ViewFor(viewModel.GetType());
            Console.WriteLine($"screen: {viewModel.GetType().Name} in {view?.Name ?? "(no Android view)"}");
            if (view != null && typeof(Activity).IsAssignableFrom(view))
                Activity = (Activity)Activator.CreateInstance(view);
            viewModel.ViewAppeared();
        }

        /// <summary>The view models shown so far (the app shows them from its own threads).</summary>
        public IMvxViewModel[] Snapshot()
        {
            lock (Shown)
                return Shown.ToArray();
        }

        public void Close(IMvxViewModel viewModel)
        {
            Console.WriteLine($"closed: {viewModel.GetType().Name}");
        }

        /// <summary>The class of 002 whose generic base names the view model type.</summary>
        public static Type ViewFor(Type viewModelType)
        {
            return typeof(Setup).Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && Bases(t).Any(b => b.IsGenericType && b.GetGenericArguments().Contains(viewModelType)));
        }

        private static IEnumerable<Type> Bases(Type type)
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
                yield return t;
        }
    }

    public static class Host
    {
        /// <summary>Creates the Setup with a stand-in application context, initialises it, registers the presenter and starts the app.</summary>
        public static ScreenPresenter Start()
        {
            new Setup(new Application()).Initialize();
            var presenter = new ScreenPresenter();
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(presenter);
            Mvx.Resolve<IMvxAppStart>().Start();
            return presenter;
        }

        public static void Main(string[] args)
        {
            Start();
            Console.WriteLine("started; press Enter to stop");
            Console.ReadLine();
        }
    }
}
