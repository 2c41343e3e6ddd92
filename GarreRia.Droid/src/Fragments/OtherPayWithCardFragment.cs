/*
 * Presents five amount radio buttons for a card payment and passes the chosen label to
 * OtherPayWithCardViewModel. OnCreateView looks the buttons up and attaches one shared click
 * handler, and OnStart loads the view model's data the first time it finds it uninitialized.
 */
using System;
using Android.OS;
using Android.Views;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Widget;

namespace GarreRia.Droid.Fragments
{
    public class OtherPayWithCardFragment : BaseFragment<OtherPayWithCardViewModel>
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
                return Resource.Layout.OtherPayWithCardFragment;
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

            // One handler serves all five buttons and tells them apart only by the sender's text,
            // so two buttons with the same label send the same value.
            _BtnAmount1.Click += HandleSelectAmount;
            _BtnAmount2.Click += HandleSelectAmount;
            _BtnAmount3.Click += HandleSelectAmount;
            _BtnAmount4.Click += HandleSelectAmount;
            _BtnAmount5.Click += HandleSelectAmount;

            var set = this.CreateBindingSet<OtherPayWithCardFragment, OtherPayWithCardViewModel>();

            set.Apply();
            return view;
        }


        private void HandleSelectAmount(object sender, EventArgs e)
        {

            // The cast to RadioButton holds for every sender, since only the five RadioButtons are
            // subscribed.
            ViewModel.SelectAmountCommand.Execute(((RadioButton)sender).Text);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The flag is kept on the view model, so a fragment rebuilt around the same view model
            // skips the load.
            if (ViewModel.IsInitialized) return;
            ViewModel.IsInitialized = true;

            ViewModel.LoadDataCommand.Execute();
        }



        #endregion Override methods
    }
}
