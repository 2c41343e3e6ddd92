/*
 * Runs a two-page introduction in a ViewPager with a row of dot indicators. InitViews inflates
 * both pages once and hands them to an adapter that adds and removes those same views. InitDots
 * then takes one dot per page, and each page-selected callback moves the highlight. The start
 * button on the second page records the app version in private preferences and is also bound to
 * CloseCommand. Back sends the whole task to the background instead of closing the guide.
 */
namespace GarreRia.Droid.Activities
{
	using System.Collections.Generic;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Graphics;
	using Android.OS;
	using Android.Support.V4.Content;
	using Android.Support.V4.View;
	using Android.Views;
	using Android.Widget;
	using GarreRia.ViewModels;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Droid.Views;
	using static Android.Support.V4.View.ViewPager;

	[Activity(Theme = "@style/MyTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
	public class GuideActivity : MvxActivity<GuideViewModel>, IOnPageChangeListener
    {
		const string SHAREDPREFERENCES_NAME = "first_pref";

		private Button _BtnStart;
		private ViewPager _ViewPager;
		private ViewPagerAdapter _ViewPagerAdapter;
		private List<View> _Views;
		private ImageView[] _Dots;
		private int _CurrentIndex;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			StatusBarUtil.SetColor(this, Tools.GetColorFromInteger(ContextCompat.GetColor(this, Android.Resource.Color.White)));

			SetContentView(Resource.Layout.activity_guide);

			InitViews();
			InitDots();


			// Stores the current version name under the key Version in the first_pref file; Commit
			// writes it synchronously.
			_BtnStart.Click += (sender, e) =>
			{
				string versionName = Tools.GetAppVersionName(this);
				ISharedPreferences pref = GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
				ISharedPreferencesEditor edit = pref.Edit();
				edit.PutString("Version", versionName);
				edit.Commit();
			};
			
			var bindingSet = this.CreateBindingSet<GuideActivity, GuideViewModel>();
			bindingSet.Bind(_BtnStart)
				.To(vm => vm.CloseCommand);
			bindingSet.Apply();


			StatusBarUtil.SetColor(this, Color.White);
		}

		private void InitViews()
		{
			LayoutInflater inflater = LayoutInflater.From(this);
			_Views = new List<View>();
			_Views.Add(inflater.Inflate(Resource.Layout.guide_front, null));
			_Views.Add(inflater.Inflate(Resource.Layout.guide_back, null));

			// The start button exists only on the second page, so it is looked up inside that
			// inflated view rather than in the activity layout.
			_BtnStart = _Views[1].FindViewById<Button>(Resource.Id.guide_btn_start);

			_ViewPagerAdapter = new ViewPagerAdapter(_Views, this);
			_ViewPager = (ViewPager)this.FindViewById(Resource.Id.guide_vp_content);
			_ViewPager.Adapter = _ViewPagerAdapter;

			_ViewPager.AddOnPageChangeListener(this);
		}

		public override void OnBackPressed()
		{
			MoveTaskToBack(true);
		}

		private void InitDots()
		{
			LinearLayout dotLinearLayout = (LinearLayout)this.FindViewById(Resource.Id.guide_ll_dot);

			// The first _Views.Count children of guide_ll_dot become the dots, so that layout
			// needs at least one ImageView child per page.
			_Dots = new ImageView[_Views.Count];
			for (int i = 0; i < _Views.Count; i++)
			{
				_Dots[i] = (ImageView)dotLinearLayout.GetChildAt(i);
				_Dots[i].Enabled = true;
			}

			// A disabled dot marks the current page, and page 0 starts as current.
			_CurrentIndex = 0;
			_Dots[_CurrentIndex].Enabled = false;
		}

		private void SetCurrentDot(int position)
		{
			// Positions outside the page range and reselection of the current page are ignored.
			// For example, moving from page 0 to 1 disables dot 1, re-enables dot 0 and sets
			// _CurrentIndex to 1.
			if (position < 0 || position > _Views.Count - 1 || _CurrentIndex == position)
			{
				return;
			}

			_Dots[position].Enabled = false;
			_Dots[_CurrentIndex].Enabled = true;

			_CurrentIndex = position;
		}

		#region IOnPageChangeListener
		public void OnPageScrollStateChanged(int state) { }

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

		public void OnPageSelected(int position)
		{
			SetCurrentDot(position);
		}
		#endregion


        public class ViewPagerAdapter : PagerAdapter
        {
			private List<View> _Views;
            private Activity _Activity;

			public override int Count => _Views == null ? 0 : _Views.Count;

            public ViewPagerAdapter(List<View> views, Activity activity)
            {
                _Views = views;
				_Activity = activity;
			}

			/// <summary>
			/// InstantiateItem returns the page view itself as the key, so a page matches its key
			/// only by reference.
			/// </summary>
			public override bool IsViewFromObject(View view, Java.Lang.Object @object) => view == @object;

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
				container.RemoveView(_Views[position]);
			}

			public override void FinishUpdate(ViewGroup container){ }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                // Pages are reused, not rebuilt: the same inflated view is inserted at child index
                // 0 and returned as the page key.
                container.AddView(_Views[position], 0);
				return _Views[position];
			}
        }
	}
}
