/*
 * Starts the whole program through TestApp and checks that its one screen at start is the login
 * view model, that the presenter maps it to LoginActivity, and that the printed output names that
 * pairing.
 */
using GarreRia.Droid.Activities;
using GarreRia.Example;
using GarreRia.ViewModels;
using Xunit;

namespace GarreRia.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheProgramStartsAtTheLoginScreen()
        {
            // Disposing restores the console writer and stops the stub server.
            using (var app = TestApp.Start())
            {
                var login = Assert.IsType<LoginViewModelEx>(Assert.Single(app.Screens.Snapshot()));
                Assert.Equal(typeof(LoginActivity), ScreenPresenter.ViewFor(login.GetType()));
                Assert.Contains("screen: LoginViewModelEx in LoginActivity", app.Output);
            }
        }
    }
}
