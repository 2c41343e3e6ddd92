/*
 * Shows bet order records on two swipeable pages: page 0 is bound to the view model's
 * UnCompletedViewModel and page 1 to its CompletedViewModel. OnCreate builds the pager adapter
 * from the activity's view model, connects the tab strip to the pager so each tab takes its label
 * from the adapter, and picks the opening page from IDataService's IsUnCompletedOrder flag. The
 * adapter creates both fragments once and returns those same instances whenever a page is
 * requested.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using MvvmCross.Droid.Support.V4;
using GarreRia.Droid.Fragments;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Util;
using MvvmCross.Platform;
using GarreRia.Services;

namespace GarreRia.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme")]
    public class BetOrdersActivity : BaseActivity<BetOrdersViewModel>
    {
        /// <summary>
        /// Page count reported to the pager. It must equal the length of _Items and _ItemTitles,
        /// because both are indexed by position with no bounds check.
        /// </summary>
        private static readonly int ITEM_NUM = 2;
        private ViewPagerAdapter _Adapter;
        private TabLayout _TabLayout;
        private ViewPager _ViewPager;

        protected override int _ResourceId => Resource.Layout.BetOrders;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _Adapter = new ViewPagerAdapter(ViewModel, this.SupportFragmentManager);
            _ViewPager = this.FindViewById(Resource.Id.pager) as ViewPager;
            _TabLayout = this.FindViewById(Resource.Id.tabs) as TabLayout;
            _ViewPager.Adapter = _Adapter;

            _TabLayout.SetupWithViewPager(_ViewPager);

            // Zero dip converts to zero pixels on every screen density, so pages sit edge to edge
            // with no gap.
            int pageMargin = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 0, Resources.DisplayMetrics));
            _ViewPager.PageMargin = pageMargin;

            // Example: IsUnCompletedOrder true opens page 0 (uncompleted records); false opens
            // page 1 (completed records).
            _ViewPager.CurrentItem = Mvx.Resolve<IDataService>().IsUnCompletedOrder ? 0 : 1;

            var set = this.CreateBindingSet<BetOrdersActivity, BetOrdersViewModel>();
            set.Apply();
        }

        public class ViewPagerAdapter : Android.Support.V4.App.FragmentPagerAdapter
        {
            private List<string> _ItemTitles;
            private readonly List<MvxFragment> _Items;

            public override int Count => ITEM_NUM;

            public ViewPagerAdapter(BetOrdersViewModel viewModel, Android.Support.V4.App.FragmentManager fm) : base(fm)
            {
                _Items = new List<MvxFragment>
                {
                    new GarreRia.Droid.Fragments.UnBetOrderRecordsFragment(),
                    new GarreRia.Droid.Fragments.BetOrderRecordsFragment(),
                };

                // Index order ties each fragment to its child view model and to the title at the
                // same index in _ItemTitles.
                _Items[0].ViewModel = viewModel.UnCompletedViewModel;
                _Items[1].ViewModel = viewModel.CompletedViewModel;

                _ItemTitles = new List<string>
                {
                    "未结算",
                    "已结算",
                };
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(_ItemTitles[position]);
            }

            public override Android.Support.V4.App.Fragment GetItem(int position)
            {
                return _Items[position];
            }
        }
    }
}
