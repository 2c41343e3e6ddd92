/*
 * A payment screen with five preset amount radio buttons. A click sends the button's own text to
 * SelectAmountCommand, so the amounts come from the layout, not from code. Data loads once per
 * view model, the first time the fragment starts, guarded by IsInitialized.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace GarreRia.Droid.Fragments
{
   
	public class OtherPayFragment : BaseFragment<OtherPayViewModel>
	{
        protected override int _FragmentId => Resource.Layout.OtherPay;

        RadioButton _BtnAmount1;
        RadioButton _BtnAmount2;
        RadioButton _BtnAmount3;
        RadioButton _BtnAmount4;
        RadioButton _BtnAmount5;

      
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);


            _BtnAmount1 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount1);
            _BtnAmount2 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount2);
            _BtnAmount3 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount3);
            _BtnAmount4 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount4);
            _BtnAmount5 = view.FindViewById<RadioButton>(Resource.Id.BtnAmount5);

            // All five buttons share one handler, which tells them apart by sender.
            _BtnAmount1.Click += HandleSelectAmount;
            _BtnAmount2.Click += HandleSelectAmount;
            _BtnAmount3.Click += HandleSelectAmount;
            _BtnAmount4.Click += HandleSelectAmount;
            _BtnAmount5.Click += HandleSelectAmount;

            var bindingSet = this.CreateBindingSet<OtherPayFragment, OtherPayViewModel>();
            bindingSet.Apply();

            return view;
		}

        void HandleSelectAmount(object sender, EventArgs e)
        {
            // The label text is passed unchanged. For example, a button reading 100 sends the
            // string "100", not a number.
            ViewModel.SelectAmountCommand.Execute(((RadioButton)sender).Text);
        }

        public override void OnStart()
        {
            base.OnStart();
            // The flag is set before the load runs, so later starts with the same view model never
            // trigger a second load.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;
            ViewModel.LoadDataCommand.Execute();
        }
    }
}
