/*
 * Shows bet orders for a chosen date range. It reloads them on every start, on a tap of the error
 * area, and whenever the user picks a range in a popup. The date button opens
 * SelectBetOrderDateDialog over a blurred snapshot of the content. Each of the dialog's five
 * choices goes through LoadBetOrdersByDateType, which copies the tapped label, sets the view
 * model's DateType and runs LoadDataCommand when CanExecute allows it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarreRia.Droid.Extensions;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;

namespace GarreRia.Droid.Fragments
{
	public class BetOrderRecordsFragment : BaseFragmentWithStatus<BetOrderRecordsViewModel>
    {
        protected override int _FragmentId => Resource.Layout.BetOrderRecords;

        View _SelectDateButton;
        TextView _SelectDateTextView;
        MvvmCross.Binding.Droid.Views.MvxListView _ListView;

		public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);


            _ListView = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxListView>(Resource.Id.ListView);
            // The adapter gets this fragment's binding context so row bindings resolve in the same
            // context. The cast requires BindingContext to be an IMvxAndroidBindingContext.
            _ListView.Adapter = new BetOrdersListAdapter(Activity, (IMvxAndroidBindingContext)BindingContext);

            _SelectDateButton = view.FindViewById<View>(Resource.Id.SelectDateButton);
            _SelectDateTextView = view.FindViewById<TextView>(Resource.Id.SelectDateTextView);
 
            var bindingSet = this.CreateBindingSet<BetOrderRecordsFragment, BetOrderRecordsViewModel>();

            bindingSet.Apply();

            _SelectDateButton.Click += (sender, e) => {
                // Taps are ignored while the view model reports busy, so no dialog opens during a
                // load.
                if (ViewModel.IsBusy)
                    return;

                var dialog = new Dialogs.SelectBetOrderDateDialog();
                // The blur is taken from the content view at tap time, so the dialog background
                // matches what is on screen.
                dialog.BlurBitmap = FastBlurUtil.CreateBlurBitmap(_ContentView);
                // Each handler receives the tapped TextView, whose text becomes the button label
                // next to the matching range.
                dialog.Selected24HourHandler += (TextView obj) => {
                    LoadBetOrdersByDateType(obj, BetOrderRecordsViewModel.SelectDateEnum.Hour24);
                };
                dialog.Selected48HourHandler += (TextView obj) => {
                    LoadBetOrdersByDateType(obj, BetOrderRecordsViewModel.SelectDateEnum.Hour48);
                };
                dialog.SelectedOneWeekHandler += (TextView obj) => {
                    LoadBetOrdersByDateType(obj, BetOrderRecordsViewModel.SelectDateEnum.OneWeek);
                };
                dialog.SelectedCurrentMonthHandler += (TextView obj) => {
                    LoadBetOrdersByDateType(obj, BetOrderRecordsViewModel.SelectDateEnum.CurrentMonth);
                };
                dialog.SelectedLastMonthHandler += (TextView obj) => {
                    LoadBetOrdersByDateType(obj, BetOrderRecordsViewModel.SelectDateEnum.LastMonth);
                };

                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), "SelectBetOrderDateDialog");
            };

            return view;
		}

        void LoadBetOrdersByDateType(TextView textView, BetOrderRecordsViewModel.SelectDateEnum dateType)
        {
            // The label and DateType are set before the load, so both change even when
            // LoadDataCommand cannot execute.
            _SelectDateTextView.Text = textView.Text;
            ViewModel.DateType = dateType;
            if (ViewModel.LoadDataCommand.CanExecute())
                ViewModel.LoadDataCommand.Execute();
        }

        public override void OnStart()
        {
            base.OnStart();
            // This runs on every start, not only the first, so coming back to the fragment reloads
            // with the current DateType.
            if (ViewModel.LoadDataCommand.CanExecute())
                ViewModel.LoadDataCommand.Execute();
        }

        public override void HandleClickInErrorStatus()
        {
            base.HandleClickInErrorStatus();
            // This uses the same CanExecute guard as OnStart, so a retry tap does nothing when the
            // command refuses.
            if (ViewModel.LoadDataCommand.CanExecute())
                ViewModel.LoadDataCommand.Execute();
        }
    }
}
