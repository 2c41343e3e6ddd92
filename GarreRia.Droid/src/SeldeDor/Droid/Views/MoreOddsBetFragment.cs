using Android.OS;
using Android.Views;
using GarreRia.Droid;
using GarreRia.Droid.Fragments;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;

namespace SeldeDor.Droid.Views
{
    /// <summary>
    /// One tab of the match page (full match or first half): every market of its view model, one
    /// row type per market, and a section panel that jumps the list to a chosen market.
    /// </summary>
    public class MoreOddsBetFragment : BaseFragment<MoreOddsBetViewModel>
    {
        protected override int _FragmentId => Resource.Layout.MoreOddsBetFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var moreOddsListView = view.FindViewById<MvxListView>(Resource.Id.more_odds_listView);
            var sectionView = view.FindViewById(Resource.Id.more_bet_section);
            var sectionListView = view.FindViewById<MvxListView>(Resource.Id.moreBetSesectionListView);
            sectionListView.ItemTemplateId = Resource.Layout.listitem_moreodds;
            sectionView.Visibility = ViewStates.Invisible;

            view.FindViewById(Resource.Id.btn_opensection).Click += (sender, e) =>
            {
                sectionView.Visibility = ViewStates.Visible;
            };
            view.FindViewById(Resource.Id.btn_closesection).Click += (sender, e) =>
            {
                sectionView.Visibility = ViewStates.Invisible;
            };

            // The panel closes before the selection is handed on, and the view model then scrolls
            // the odds list to the chosen market.
            sectionListView.ItemClick = new MvxCommand<MoreOddsViewModel>(obj =>
            {
                sectionView.Visibility = ViewStates.Invisible;
                ViewModel.OddsItemSelectedCommand.Execute(obj);
            });
            ViewModel.MoveToSelectedCellAction = position => moreOddsListView.SetSelection(position);

            moreOddsListView.Adapter = new MoreOddsBetListAdapter(Activity, (IMvxAndroidBindingContext)BindingContext);

            // Both lists read the same ViewModels collection, so the panel lists exactly the
            // markets shown.
            var set = this.CreateBindingSet<MoreOddsBetFragment, MoreOddsBetViewModel>();
            set.Bind(moreOddsListView).For(x => x.ItemsSource).To(vm => vm.ViewModels);
            set.Bind(sectionListView).For(x => x.ItemsSource).To(vm => vm.ViewModels);
            set.Apply();

            return view;
        }
    }
}
