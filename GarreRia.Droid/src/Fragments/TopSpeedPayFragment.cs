/*
 * Shows five amount radio buttons, forwards the chosen label to TopSpeedPayViewModel and opens a
 * bank-selection dialog when the view model asks for one. OnCreateView finds the buttons, attaches
 * one click handler and binds the progress overlay to IsBusy. OnStart loads data once per view
 * model and subscribes to ShowDialog in that same first pass.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Dialogs;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Fragments
{
    public class TopSpeedPayFragment : BaseFragment<TopSpeedPayViewModel>
    {
        #region Local variables


        private RadioButton _BtnAmount1;
        private RadioButton _BtnAmount2;
        private RadioButton _BtnAmount3;
        private RadioButton _BtnAmount4;
        private RadioButton _BtnAmount5;

        #endregion Local variables

        #region Override methods

        protected override int _FragmentId
        {
            get
            {
                return Resource.Layout.TopSpeedPayFragment;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _BtnAmount1 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonFA1);
            _BtnAmount2 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonFA2);
            _BtnAmount3 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonFA3);
            _BtnAmount4 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonFA4);
            _BtnAmount5 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonFA5);

            _BtnAmount1.Click += HandleSelectAmount;
            _BtnAmount2.Click += HandleSelectAmount;
            _BtnAmount3.Click += HandleSelectAmount;
            _BtnAmount4.Click += HandleSelectAmount;
            _BtnAmount5.Click += HandleSelectAmount;

            var set = this.CreateBindingSet<TopSpeedPayFragment, TopSpeedPayViewModel>();
            set.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);

            set.Apply();
            return view;
        }


        private void HandleSelectAmount(object sender, EventArgs e)
        {

            // RadioButton is a TextView, so the cast succeeds for each subscribed button, and the
            // command receives the label string exactly as shown.
            ViewModel.SelectAmountCommand.Execute(((TextView)sender).Text);
        }

        public override void OnStart()
        {
            base.OnStart();

            // Returning early also skips the ShowDialog subscription below, so that handler is
            // attached only once per view model.
            if (ViewModel.IsInitialized) return;
            ViewModel.IsInitialized = true;

            ViewModel.LoadDataCommand.Execute();

            ViewModel.ShowDialog += () =>
            {
                // SelectBank is read when the event fires, not when the handler is subscribed, and
                // Activity must be non-null at that moment for the transaction to be created.
                var dialog = new SelectBankDialog()
                {
                    DataContext = ViewModel.SelectBank,

                };
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), nameof(SelectBankDialog));
            };
        }



        #endregion Override methods
    }
}
