/*
 * Shows the personal account screen, binding the progress indicator to IsBusy and the checkbox to
 * IsLiveVideoEnable. Each OnStart refreshes the main and sport balances when their commands allow
 * it. The download-app dialog handler is attached only on the first start, guarded by a flag kept
 * on the view model.
 */
using Android.App;
using Android.OS;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Widget;

namespace GarreRia.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class PersonalActivity : BaseActivity<PersonalViewModel>
    {
        private CheckBox _Checkbox;

        protected override int _ResourceId => Resource.Layout.Personal;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _Checkbox = FindViewById<CheckBox>(Resource.Id.checkbox);

            var set = this.CreateBindingSet<PersonalActivity, PersonalViewModel>();

            // _BindableProgress is inherited from the base activity; it stays visible for as long
            // as the view model reports IsBusy.
            set.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);

            set.Bind(_Checkbox)
                .For(x => x.Checked)
                .To(x => x.IsLiveVideoEnable);

            set.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // CanExecute is checked first, so a start never triggers a load the command currently
            // refuses, such as one already in flight.
            if (ViewModel.LoadMainBalanceCommand.CanExecute())
            {
                ViewModel.LoadMainBalanceCommand.Execute();
            }

            if (ViewModel.LoadSportBalanceCommand.CanExecute())
            {
                ViewModel.LoadSportBalanceCommand.Execute();
            }

            // OnStart runs on every return to the screen, so without this flag each start would
            // add another handler and one request would open several dialogs.
            if (ViewModel.IsInitialized) return;
            ViewModel.IsInitialized = true;

            ViewModel.ShowDownloadBetAppView += () =>
            {
                var dialog = new Dialogs.DownloadBetAppDialog();
                dialog.DataContext = ViewModel.DownloadBetAppViewModel;
                dialog.Show(SupportFragmentManager.BeginTransaction(), "DownloadBetAppDialog");
            };
        }
    }
}
