/*
 * Shows the inbox message list and drives its refresh, paging and detail dialog through
 * MessageInboxViewModel. OnCreateView hooks the list's reload and load-more callbacks to two
 * guarded methods and binds list items, clicks and loading flags to the view model. OnStart runs
 * the one-time initialization and subscribes to the view model's ShowDialog event so that it opens
 * a detail dialog.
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
    /// <summary>
    /// Fixes the Java-side class name under which Android refers to this fragment.
    /// </summary>
    [Android.Runtime.Register("seldedor.droid.fragments.MessageInboxFragment")]
    public class MessageInboxFragment : BaseFragment<MessageInboxViewModel>
    {
        #region Override methods

        protected override int _FragmentId
        {
            get
            {
                return Resource.Layout.MessageInboxFragment;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var MessageListview = view.FindViewById<ExtendListView>(Resource.Id.MessageListview);
            MessageListview.BeginLoadingCallback = HeaderRereshing;
            MessageListview.BeginLoadingMoreCallback = FooterRefreshing;

            var set = this.CreateBindingSet<MessageInboxFragment, MessageInboxViewModel>();
            set.Bind(MessageListview).For(x => x.ItemsSource).To(vm => vm.Items);
            set.Bind(MessageListview).For(x => x.ItemClick).To(vm => vm.ViewItemCommand);
            // The list's own loading indicators follow IsBusy and IsLoadMore, the same flags
            // HeaderRereshing and FooterRefreshing check, while the overlay progress below follows
            // IsRunning instead.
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

            if (ViewModel.IsInitialized) return;
            ViewModel.IsInitialized = true;

            ViewModel.InitializeDataCommand.Execute();

            // This is subscribed only on the pass that sets IsInitialized, so the handler is
            // attached once per view model; DialogViewModel is read when the event fires, and the
            // fragment must be attached to an activity at that moment.
            ViewModel.ShowDialog += () =>
            {
                var dialog = new MessageInboxDetailDialog()
                {
                    DataContext = ViewModel.DialogViewModel,
                 };

                dialog.Show(Activity.SupportFragmentManager.BeginTransaction(), nameof(MessageInboxDetailDialog));
            };
        }



        #endregion Override methods


        #region Event methods

        public void HeaderRereshing()
        {
            // Skips the reload while either a reload or a load-more is flagged as running, so the
            // two requests are not started on top of each other.
            if ( ViewModel.IsBusy || ViewModel.IsLoadMore) return;

            ViewModel.LoadDataCommand.Execute();
        }

        public void FooterRefreshing()
        {
            if (ViewModel.IsBusy || ViewModel.IsLoadMore) return;

            ViewModel.LoadMoreDataCommand.Execute();
        }



        #endregion Event methods
    }

}
