/*
 * Shows the messaging screen as three swipeable pages, inbox, outbox and message writing, with a
 * tab strip above them. The nested adapter builds the three fragments once and hands each the
 * matching child view model of the activity's MessageViewModel. OnCreate connects the adapter to
 * the pager, ties the tabs to the pager, and binds the progress indicator to the view model's busy
 * flag.
 */
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using SeldeDor.Droid;
using GarreRia.ViewModels;
using GarreRia.Droid.Fragments;
using MvvmCross.Binding.BindingContext;
using Android.Content.PM;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MessageActivity : BaseActivity<MessageViewModel>
    {
        /// <summary>
        /// Page count reported to the pager; it must equal the number of fragments and titles built
        /// in the adapter, since positions index both lists.
        /// </summary>
        private static int ITEM_NUM = 3;

        /// <summary>
        /// Keeps the fragment instances it creates in its constructor and returns them by position,
        /// so each page keeps its fragment and assigned view model.
        /// </summary>
        public class ViewPagerAdapter : FragmentPagerAdapter
        {
            private readonly List<MvxFragment> _Items;
            private List<string> _ItemTitles;
            public override int Count
            {
                get
                {
                    return ITEM_NUM;
                }
            }
            public ViewPagerAdapter(MessageViewModel viewModel, FragmentManager fm)
                : base(fm)
            {
                _Items = new List<MvxFragment>
                {
                    new MessageInboxFragment(),
                    new MessageOutboxFragment(),
                    new MessageWriteFragment(),
                };
                // Order matters: index 0 is the inbox, 1 the outbox and 2 the writer, matching the
                // title list below.
                _Items[0].ViewModel = viewModel.MessageInBox;
                _Items[1].ViewModel = viewModel.MessageOutBox;
                _Items[2].ViewModel = viewModel.MessageWrite;

                _ItemTitles = new List<string>()
                {
                    "收件箱",
                    "发件箱",
                    "写站内信"
                };
            }
            /// <summary>
            /// Called by the tab layout for each page; the title at the same index as the fragment
            /// becomes the tab label.
            /// </summary>
            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(_ItemTitles[position]);
            }
            public override Android.Support.V4.App.Fragment GetItem(int position)
            {
                return _Items[position];
            }
        }

        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.MessageLayout;
            }
        }

        private ViewPagerAdapter _Adapter;
        private TabLayout _TabLayout;
        private ViewPager _ViewPager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The adapter is built after base.OnCreate, since ViewModel is read here to split into
            // the three page view models.
            _Adapter = new ViewPagerAdapter(ViewModel, SupportFragmentManager);
            _ViewPager = FindViewById(Resource.Id.pager) as ViewPager;
            _TabLayout = FindViewById(Resource.Id.tabs) as TabLayout;
            _ViewPager.Adapter = _Adapter;
            // The tab layout creates one tab per adapter page and labels it from
            // GetPageTitleFormatted, so the adapter is assigned first.
            _TabLayout.SetupWithViewPager(_ViewPager);
            var bindingSet = this.CreateBindingSet<MessageActivity, MessageViewModel>();
            bindingSet.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            // Apply activates the bindings declared on the set.
            bindingSet.Apply();
        }
    }
}
