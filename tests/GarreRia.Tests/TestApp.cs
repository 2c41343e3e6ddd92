using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using GarreRia.Example;
using GarreRia.Helpers;
using GarreRia.Services;
using GarreRia.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Sportsbook;

namespace GarreRia.Tests
{
    /// <summary>
    /// The program as example/ starts it (real Setup and App), against stubs/Sportsbook on a free 127.0.0.1 port,
    /// with the app's files in a fresh folder.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        public SportsbookServer Server { get; }
        public ScreenPresenter Screens { get; }
        private readonly StringWriter _Output = new StringWriter();
        private readonly TextWriter _Console = Console.Out;

        private TestApp()
        {
            var port = FreePort();
            Server = new SportsbookServer(Store.Load(AppContext.BaseDirectory));
            Server.Start($"http://127.0.0.1:{port}/");
            Environment.SetEnvironmentVariable(HostSetting.Variable, $"http://127.0.0.1:{port}");
            var home = Path.Combine(Path.GetTempPath(), "garreria-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            Console.SetOut(TextWriter.Synchronized(_Output));
            Screens = Host.Start();
        }

        public static TestApp Start() => new TestApp();

        /// <summary>A port on this machine that nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>What the app and the server printed: screens shown, messages (toasts), codes sent.</summary>
        public string Output => _Output.ToString();

        public T Resolve<T>() where T : class => Mvx.Resolve<T>();

        /// <summary>The last view model of that type shown.</summary>
        public T Shown<T>() where T : class, IMvxViewModel => Screens.Snapshot().OfType<T>().LastOrDefault();

        /// <summary>
        /// Does what LoginActivity.OnStart runs first: the version check, which finds the main URL and ends by loading the saved
        /// login (whose end may still set the user name and password); returns the login screen once both commands have ended.
        /// </summary>
        public LoginViewModelEx CheckVersion()
        {
            var login = Shown<LoginViewModelEx>();
            login.VersionUpdateCommand.Execute();
            WaitFor(() => Resolve<IDataService>().VersionData != null && VersionCheckEnded(login), "the version check");
            return login;
        }

        /// <summary>Whether the login screen is not busy and its version check and the saved-login load have both ended.</summary>
        public static bool VersionCheckEnded(LoginViewModelEx login)
        {
            return !login.IsBusy && login.VersionUpdateCommand.CanExecute() && login.LoadDataCommand.CanExecute();
        }

        /// <summary>
        /// Checks the version as LoginActivity does on start, then logs in with a user name and password as a person types them;
        /// returns Home once it is shown.
        /// </summary>
        public HomeViewModel LogIn(string userName = "demo01", string password = "demo12345")
        {
            var login = CheckVersion();
            login.UserName = userName;
            login.Password = password;
            login.LoginCommand.Execute();
            WaitFor(() => Shown<HomeViewModel>() != null, "Home");
            return Shown<HomeViewModel>();
        }

        /// <summary>Waits until the condition holds (the app's requests run on other threads); fails after 15 s.</summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.UtcNow.AddSeconds(15);
            while (!condition())
            {
                if (DateTime.UtcNow > until)
                    throw new TimeoutException("waited in vain for " + what);
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            Console.SetOut(_Console);
            Server.Dispose();
        }
    }
}
