/*
 * Drives a menu list whose rows change appearance as they scroll toward the top. On each scroll,
 * every visible row's top position decides how far its overlay moves up and how tall a band its
 * content is centred in. Rows below 180dp use a 100dp band, rows near the top grow to 180dp, and
 * list padding lets rows reach that area.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Fragments
{
    public class HomeMenuFragment : BaseFragment<HomeMenuViewModel>, View.IOnLayoutChangeListener
    {

        protected override int _FragmentId => Resource.Layout.HomeMenuFragment;
        MvxListView _ListView;

        float _OffsetInPixels;
        float _HeightInPixels;
        float _LastHeightInPixels;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _ListView = view.FindViewById<MvxListView>(Resource.Id.filterlist);
            var displayMetrics = new DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            // Used only to size the bottom padding below.
            var textHeight = TypedValue.ApplyDimension(ComplexUnitType.Dip, 116, Resources.DisplayMetrics);

            _LastHeightInPixels = TypedValue.ApplyDimension(ComplexUnitType.Dip, 180, Resources.DisplayMetrics);
            _OffsetInPixels = TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Resources.DisplayMetrics);
            // 180dp - 80dp = 100dp, so the growth from _HeightInPixels to _LastHeightInPixels
            // equals _OffsetInPixels.
            _HeightInPixels = _LastHeightInPixels - _OffsetInPixels;


            // Unclipped, so overlays moved above a row's top stay drawn over the padding and
            // neighbouring rows.
            _ListView.SetClipToPadding(false);
            _ListView.SetClipChildren(false);
            _ListView.Scroll += HandleOnScroll;

            _ListView.AddOnLayoutChangeListener(this);
            // Top padding starts rows at the offset; the large bottom padding, screen height minus
            // 116dp minus 180dp, lets the last rows scroll up into the top area.
            _ListView.SetPadding(0, (int)_OffsetInPixels, 0, (int)(displayMetrics.HeightPixels - textHeight - _LastHeightInPixels));

            var set = this.CreateBindingSet<HomeMenuFragment, HomeMenuViewModel>();

            set.Apply();
            return view;
        }

        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
        }

        private void HandleOnScroll(object sender, AbsListView.ScrollEventArgs e)
        {
            // GetChildAt counts only on-screen children from 0, matching VisibleItemCount.
            for (int i = 0; i < e.VisibleItemCount; i++)
            {
                var child = _ListView.GetChildAt(i);

                var overlay = child.FindViewById(Resource.Id.filteritem_overlay);
                var content = child.FindViewById(Resource.Id.filteritem_content);

                var y = child.GetY();

                float translationY = 0;
                float scale = _HeightInPixels;

                // At or above the offset, rows stay at full size: overlay raised by the whole
                // offset and band 180dp.
                if (y <= _OffsetInPixels)
                {
                    translationY = -_OffsetInPixels;
                    scale = _LastHeightInPixels;
                }
                else if (y <= _LastHeightInPixels)
                {
                    // Linear blend between 180dp and the offset: with density 1 and y = 130, diff
                    // = 50 / 100 * 80 = 40, giving band 140 and overlay raised 40; y = 180 gives 0
                    // and y = 80 gives 80, so sizes join smoothly.
                    var diff = Math.Abs(_LastHeightInPixels - y) / _HeightInPixels * (_LastHeightInPixels - _HeightInPixels);

                    scale = _HeightInPixels + diff;
                    translationY = -diff;

                }

                overlay.TranslationY = translationY;
                // Centres the content vertically within a band of height scale measured from the
                // row's top.
                content.TranslationY = (scale - content.Height) / 2;
            }
        }

        /// <summary>
        /// GetView just returns the base MvxAdapter row view.
        /// </summary>
        public class CustomMvxAdapter : MvxAdapter
        {
            public CustomMvxAdapter(Android.Content.Context context) : base(context)
            {
            }

            public CustomMvxAdapter(Android.Content.Context context, MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
            {
            }

            protected override View GetView(int position, View convertView, ViewGroup parent, int templateId)
            {
                return base.GetView(position, convertView, parent, templateId);
            }
        }
    }
}
