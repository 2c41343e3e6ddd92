/*
 * Lists unbet orders through an adapter that shares the fragment's binding context. It reloads
 * them on every start and on each tap of the error area, running LoadDataCommand only when
 * CanExecute allows.
 */
using Android.Runtime;
using Android.Views;
using GarreRia.Droid.Extensions;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace GarreRia.Droid.Fragments
{
	public class UnBetOrderRecordsFragment : BaseFragmentWithStatus<UnBetOrderRecordsViewModel>
    {
        protected override int _FragmentId => Resource.Layout.UnBetOrderRecords;


        MvvmCross.Binding.Droid.Views.MvxListView _ListView;
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

            _ListView = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxListView>(Resource.Id.ListView);
            // The cast requires the binding context to be the Android one that the adapter
            // constructor takes.
            _ListView.Adapter = new UnBetOrdersListAdapter(Activity, (IMvxAndroidBindingContext)BindingContext);


            var bindingSet = this.CreateBindingSet<UnBetOrderRecordsFragment, UnBetOrderRecordsViewModel>();
            bindingSet.Apply();

            return view;
		}

        public override void OnStart()
        {
            base.OnStart();
            // There is no IsInitialized guard here, so each return to the fragment triggers a
            // fresh load.
            if (ViewModel.LoadDataCommand.CanExecute())
                ViewModel.LoadDataCommand.Execute();
        }

        public override void HandleClickInErrorStatus()
        {
            // The base hook has an empty body, so only the reload below has an effect.
            base.HandleClickInErrorStatus();
            if (ViewModel.LoadDataCommand.CanExecute())
                ViewModel.LoadDataCommand.Execute();
        }
    }
}
