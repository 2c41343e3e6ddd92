/*
 * Shows the transaction record list with pull-to-refresh at the top and load-more at the bottom.
 * The list calls back into the activity, which runs the view model's load commands, and bindings
 * feed the view model's busy, loading-more and can-load-more flags back to the list so it shows or
 * ends its loading states.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using Android.Content.PM;
using GarreRia.Droid.Controls;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TransRecordActivity : BaseActivity<TransRecordViewModel>
    {
        private ExtendListView _ListView;
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.TransRecordLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _ListView = this.FindViewById<ExtendListView>(Resource.Id.list);
            // The list invokes these callbacks when the user pulls the header or reaches the
            // footer.
            _ListView.BeginLoadingCallback = HeaderRereshing;
            _ListView.BeginLoadingMoreCallback = FooterRefreshing;
            _ListView.Selected = false;

            var bindingSet = this.CreateBindingSet<TransRecordActivity, TransRecordViewModel>();
            //绑定顶部刷新
            bindingSet.Bind(_ListView).For(x => x.IsLoadingData).To(vm => vm.IsBusy);
            // Lets the list end its footer indicator when the view model's load-more flag goes
            // false.
            bindingSet.Bind(_ListView).For(x => x.IsLoadingMoreData).To(vm => vm.IsLoadMore);
            // Lets the view model tell the list whether more pages exist.
            bindingSet.Bind(_ListView).For(x => x.IsCanLoadingMore).To(vm => vm.IsCanLoadingMore);
            bindingSet.Apply();
        }

        /// <summary>
        /// 顶部刷新回调
        /// </summary>
        public void HeaderRereshing()
        {
            // A refresh is ignored while any load runs; for example, with IsLoadMore true a header
            // pull does nothing, so two loads never overlap.
            if (ViewModel.IsBusy || ViewModel.IsLoadMore)
                return;
            ViewModel.LoadDataCommand.Execute();
        }

        /// <summary>
        /// 底部刷新回调
        /// </summary>
        public void FooterRefreshing()
        {
            // Same guard as the header: a footer request is dropped while a refresh or a previous
            // load-more is still running.
            if (ViewModel.IsBusy || ViewModel.IsLoadMore)
                return;
            ViewModel.LoadMoreDataCommand.Execute();
        }
    }
}
