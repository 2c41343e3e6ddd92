/*
 * Shows the detail of a sent-message conversation in a list that stays scrolled to its newest
 * entry. The progress indicator is bound to the view model's busy flag, and a one-time
 * subscription to the view model's SendMessage event moves the list to its last item after each
 * send.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using SeldeDor.Droid;
using Android.Content.PM;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MessageOutBoxDetialActivity : BaseActivity<MessageOutboxDetailViewModel>
    {
        private MvxListView _ListView;
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.MessageOutBoxDetialLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<MessageOutBoxDetialActivity, MessageOutboxDetailViewModel>();
            bindingSet.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            bindingSet.Apply();

            _ListView = FindViewById<MvxListView>(Resource.Id.container_two);
            // AlwaysScroll makes the list jump to the bottom whenever its data changes.
            _ListView.TranscriptMode = TranscriptMode.AlwaysScroll;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // OnStart runs on every return to the foreground; the flag on the view model keeps the
            // handler from being added again.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;
            // Posting defers the selection until the list has processed pending updates, so the
            // count read inside includes the item just added.
            ViewModel.SendMessage += (obj) => _ListView.Post(() =>
            {
                _ListView.SetSelection(ViewModel.Items.Count - 1);
            });
        }
    }
}
