/*
 * Shows the outbox message list with reload and paging bound to MessageOutboxViewModel.
 * OnCreateView routes the list's two loading callbacks to guarded methods and binds items, item
 * clicks and loading flags, and OnStart initializes the view model once. Unlike the inbox, no
 * dialog is opened here, and item clicks go straight to ViewItemCommand.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using GarreRia.ViewModels;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Droid.Dialogs;
using GarreRia.Droid.Controls;

namespace GarreRia.Droid.Fragments
{
    [Android.Runtime.Register("seldedor.droid.fragments.MessageOutboxFragment")]
    public class MessageOutboxFragment : BaseFragment<MessageOutboxViewModel>
    {
        #region Override methods

        protected override int _FragmentId
        {
            get
            {
                return Resource.Layout.MessageOutboxFragment;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var MessageListview = view.FindViewById<ExtendListView>(Resource.Id.MessageListview);
            // The list invokes these callbacks to ask for a reload and for more items, and the
            // methods below decide whether to forward each request.
            MessageListview.BeginLoadingCallback = HeaderRereshing;
            MessageListview.BeginLoadingMoreCallback = FooterRefreshing;

            var set = this.CreateBindingSet<MessageOutboxFragment, MessageOutboxViewModel>();
            set.Bind(MessageListview).For(x => x.ItemsSource).To(vm => vm.Items);
            set.Bind(MessageListview).For(x => x.ItemClick).To(vm => vm.ViewItemCommand);
            set.Bind(MessageListview).For(x => x.IsLoadingData).To(vm => vm.IsBusy);
            set.Bind(MessageListview).For(x => x.IsLoadingMoreData).To(vm => vm.IsLoadMore);
            set.Bind(MessageListview).For(x => x.IsCanLoadingMore).To(vm => vm.IsCanLoadingMore);
            set.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsRunning);

            set.Apply();

            return view;
        }


        public override void OnStart()
        {
            base.OnStart();

            // IsInitialized is set before InitializeDataCommand runs, so even if the command fails
            // it is not retried on a later OnStart with the same view model.
            if (ViewModel.IsInitialized) return;
            ViewModel.IsInitialized = true;

            ViewModel.InitializeDataCommand.Execute();
        }



        #endregion Override methods


        #region Event methods

        public void HeaderRereshing()
        {
            if ( ViewModel.IsBusy || ViewModel.IsLoadMore) return;

            ViewModel.LoadDataCommand.Execute();
        }

        public void FooterRefreshing()
        {
            // This uses the same guard as the reload, so no load-more starts while IsBusy or
            // IsLoadMore is set; IsCanLoadingMore is bound to the list rather than checked here.
            if (ViewModel.IsBusy || ViewModel.IsLoadMore) return;

            ViewModel.LoadMoreDataCommand.Execute();
        }



        #endregion Event methods
    }

}
