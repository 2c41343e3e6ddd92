/*
 * Builds the deposit screen as tabs over a pager, with one page for each supported pay item in the
 * view model's list and the tab strip taking its titles from the pager. The adapter builds every
 * page fragment once, in its constructor, so the list is read only when the screen is created and
 * later changes to it do not show. The view model's busy flag drives the progress indicator.
 */
using System.Collections.Generic;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using GarreRia.Droid.Fragments;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using SeldeDor.Droid;
using Fragment = Android.Support.V4.App.Fragment;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DepositActivity : BaseActivity<DepositViewModel>
    {
        private ViewPagerAdapter _Adapter;
        private TabLayout _TabLayout;
        private ViewPager _ViewPager;
        protected override int _ResourceId => Resource.Layout.activity_deposit;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            _Adapter = new ViewPagerAdapter(ViewModel, this.SupportFragmentManager);
            _ViewPager = FindViewById(Resource.Id.viewPager) as ViewPager;
            _TabLayout = FindViewById(Resource.Id.tabLayout) as TabLayout;
            _ViewPager.Adapter = _Adapter;
            // Creates one tab for each adapter page, titled through GetPageTitleFormatted.
            _TabLayout.SetupWithViewPager(_ViewPager);


            var set = this.CreateBindingSet<DepositActivity, DepositViewModel>();
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            set.Apply();
        }

        /// <summary>
        /// Holds one fragment and one title for each mapped pay item. The two lists are filled
        /// together, so the same position indexes both.
        /// </summary>
        public class ViewPagerAdapter : FragmentPagerAdapter
        {
            private readonly DepositViewModel _ViewModel;
            private readonly List<MvxFragment> _Items;
            private List<string> _ItemTitles;

            /// <summary>
            /// Counts only the mapped items, so it can be less than PayItemList.Count. For example,
            /// three pay items where one has an unlisted type give two pages.
            /// </summary>
            public override int Count => _Items.Count;


            public ViewPagerAdapter(DepositViewModel viewModel, Android.Support.V4.App.FragmentManager fm) : base(fm)
            {
                _ViewModel = viewModel;
                _Items     = new List<MvxFragment>(_ViewModel.PayItemList.Count);
                _ItemTitles =  new List<string>(_ViewModel.PayItemList.Count);
                foreach (var payItem in _ViewModel.PayItemList)
                {
                    MvxFragment fragment = null;

                    // BANK, THIRDBANK, THIRDFIX and BANKWITHNUMBER each have their own fragment;
                    // THIRD and BIGALIPAY share OtherPayFragment.
                    switch (payItem.PayData.Type)
                    {
                        case DepositEnum.BANK:
                            fragment = new TopSpeedPayFragment();
                            break;

                        case DepositEnum.THIRD:
                            fragment = new OtherPayFragment();
                            break;

                        case DepositEnum.THIRDBANK:
                            fragment = new ThirdPayFragment();
                            break;

                        case DepositEnum.BIGALIPAY:
                            fragment = new OtherPayFragment();
                            break;

                        case DepositEnum.THIRDFIX:
                            fragment = new FixAmountPayFragment();
                            break;

                        case DepositEnum.BANKWITHNUMBER:
                            fragment = new OtherPayWithCardFragment();
                            break;
                    }

                    // A type with no case leaves the fragment null, and that item is skipped with
                    // neither a page nor a title.
                    if (fragment != null)
                    {
                        // Each page's data context is its own pay item, not the deposit view
                        // model.
                        fragment.DataContext = payItem;
                        _Items.Add(fragment);
                        _ItemTitles.Add(payItem.PayData.Name);
                    }
                }
            }

            /// <summary>
            /// Wraps the stored title in a Java string for the tab; position must be below Count.
            /// </summary>
            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(_ItemTitles[position]);
            }

            /// <summary>
            /// Returns the instance built in the constructor, the same one on each call; position
            /// must be below Count.
            /// </summary>
            public override Fragment GetItem(int position)
            {
                return _Items[position];
            }
        }
    }
}
