/*
 * Works like the other payment screen: five radio buttons pass their text to SelectAmountCommand.
 * On the first start with a given view model, it runs LoadDataCommand and subscribes to
 * ShowDialog. Each ShowDialog request opens a new bank-selection dialog bound to the view model's
 * SelectBank.
 */
using System;
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace GarreRia.Droid.Fragments
{
   
	public class ThirdPayFragment : BaseFragment<ThirdPayViewModel>
    {
        protected override int _FragmentId => Resource.Layout.ThirdPay;

        RadioButton _BtnAmount1;
        RadioButton _BtnAmount2;
        RadioButton _BtnAmount3;
        RadioButton _BtnAmount4;
        RadioButton _BtnAmount5;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

            _BtnAmount1 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount1);
            _BtnAmount2 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount2);
            _BtnAmount3 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount3);
            _BtnAmount4 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount4);
            _BtnAmount5 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount5);

            // One shared handler serves all five buttons, and the sender shows which preset was
            // tapped.
            _BtnAmount1.Click += HandleSelectAmount;
            _BtnAmount2.Click += HandleSelectAmount;
            _BtnAmount3.Click += HandleSelectAmount;
            _BtnAmount4.Click += HandleSelectAmount;
            _BtnAmount5.Click += HandleSelectAmount;

            var bindingSet = this.CreateBindingSet<ThirdPayFragment, ThirdPayViewModel>();
            bindingSet.Apply();

            return view;
        }

        void HandleSelectAmount(object sender, EventArgs e)
        {
            // The cast holds because only the five RadioButtons above subscribe to this handler.
            ViewModel.SelectAmountCommand.Execute(((RadioButton)sender).Text);
        }

        public override void OnStart()
        {
            base.OnStart();
            // IsInitialized lives on the view model, so both the load and the subscription below
            // happen once for each view model.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;
            ViewModel.LoadDataCommand.Execute();

            // Every request builds a new dialog with no blur bitmap and no check for one already
            // showing.
            ViewModel.ShowDialog += () => {
                var dialog = new  Dialogs.SelectBankDialog();
                dialog.DataContext = ViewModel.SelectBank;
                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectBankDialog");
            };
        }
    }
}
