/*
 * Pull-to-refresh and load-more list for MvvmCross. The constructor inflates a header and a footer
 * layout and wraps the item adapter with them. Touch events drag the header down through pull,
 * release and refreshing states, and scroll callbacks start loading more when the list rests on
 * its last row. The header is hidden by a top padding of minus its measured height and revealed by
 * moving that padding toward zero. Callers react to BeginLoadingCallback and
 * BeginLoadingMoreCallback, then set IsLoadingData or IsLoadingMoreData back to false to hide the
 * header or finish the footer.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;

namespace GarreRia.Droid.Controls
{
    public class ExtendListView : MvxListView, AbsListView.IOnScrollListener
    {
        private const int DEFAULT_HEADER_ID = -1;

        private const string TAG = "RefreshListView";

        /**
         * 当前第一个可见Item的位置
         */
        private int _FirstVisibleItemPosition = 0;

        /// <summary>
        /// Y of the last Down event. Every Move measures its drag distance from here.
        /// </summary>
        private float _DownY;
        /**
         * 下拉刷新
         */

        private const int DOWN_PULL_REFRESH = 0;

        /**
         * 松开刷新
         */

        private const int RELEASE_REFRESH = 1;

        /**
         * 正在刷新
         */

        private const int REFRESHING = 2;

        /**
         * 当前状态
         */

        private RefreshState _CurrentState = RefreshState.DOWN_PULL_REFRESH;

        /**
         * 头部的View
         */
        private View _HeaderView;

        /**
         * 头部View的高度
         */
        private int _HeaderViewHeight;

        /**
         * 进度条
         */
        private View _ProgressBar;

        /**
         * 下拉刷新
         */
        private TextView _StateText;

        /**
         * 刷新时间
         */
        private TextView _LastUpdateTime;

        /**
         * 箭头指向上的动画
         */

        private RotateAnimation _UpAnimation;

        /**
         * 箭头指向下的动画
         */
        private RotateAnimation _DownAnimation;

        /**
         * FooterView
         */
        private View _FooterView;

        /**
         * 进度条
         */
        private View _FooterProgressBar;

        /**
         * 底部状态文字
         */
        private TextView _FooterStateText;

        /**
         * FooterView的高度
         */
        private int _FooterViewHeight;

        /**
         * 是否滚动到底部
         */
        private bool _IsScrollToBottom;

        /**
         * 是否在进行加载数据
         */
        private bool _IsLoadingData;

        /// <summary>
        /// Setting true shows the header fully in its refreshing state without any drag: padding
        /// goes to 0 and the progress bar appears. Setting false resets everything through
        /// HideHeaderView.
        /// </summary>
        public bool IsLoadingData
        {
            get => _IsLoadingData;
            set
            {
                _IsLoadingData = value;
                if (_IsLoadingData)
                {
                    _CurrentState = RefreshState.REFRESHING;
                    _HeaderView.SetPadding(0, 0, 0, 0);
                    RefreshHeaderView();
                }
                else
                {
                    HideHeaderView();
                }
            }
        }

        /**
         * 是否在进行加载更多数据
         */
        private bool _IsLoadingMoreData;

        /// <summary>
        /// True moves the list to its end through RefreshFooterView. False calls HideFooterView,
        /// which only resets footer padding. OnScrollStateChanged sets the backing field directly,
        /// so callers must set this to false before another load-more can start.
        /// </summary>
        public bool IsLoadingMoreData
        {
            get => _IsLoadingMoreData;
            set
            {
                _IsLoadingMoreData = value;
                if (_IsLoadingMoreData)
                    RefreshFooterView();
                else
                    HideFooterView();
            }
        }

        /** 判断是否可以加载更多数据 */
        private bool _IsCanLoadingMore;

        /// <summary>
        /// While a header refresh is running (_IsLoadingData), only the flag is stored and the
        /// footer is left untouched. Otherwise true shows the footer with its progress bar and
        /// loading text, and false hides both and shows the end-of-list text.
        /// </summary>
        public bool IsCanLoadingMore
        {
            get => _IsCanLoadingMore;
            set
            {
                _IsCanLoadingMore = value;
                if (_IsLoadingData)
                {
                    return;
                }
                if (_IsCanLoadingMore)
                {
                    _FooterView.Visibility = ViewStates.Visible;
                    _FooterProgressBar.Visibility = ViewStates.Visible;
                    _FooterStateText.Text = "加载更多中...";
                }
                else
                {
                    _FooterView.Visibility = ViewStates.Gone;
                    _FooterProgressBar.Visibility = ViewStates.Gone;
                    _FooterStateText.Text = "我是有底线的";
                }
            }
        }

        /// <summary>
        /// Invoked from OnTouchEvent when the finger lifts while the header is in the release
        /// state.
        /// </summary>
        public Action BeginLoadingCallback;

        /// <summary>
        /// Invoked from OnScrollStateChanged each time a load-more starts.
        /// </summary>
        public Action BeginLoadingMoreCallback;

        /// <summary>
        /// InitHeaderView and InitFooterView must run before GetHeaders and GetFooters. Those add a
        /// view only when its field is non-null, so reversing the order would give the adapter no
        /// header or footer.
        /// </summary>
        public ExtendListView(Context context, IAttributeSet attrs) : base(context, attrs, null)
        {
            var adapter = new MvxAdapter(context);

            InitHeaderView();
            InitFooterView();

            // The item template id comes from the XML attributes and is applied to the inner
            // adapter, which HeaderMvxAdapter then wraps.
            var itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            adapter.ItemTemplateId = itemTemplateId;

            var headers = GetHeaders();
            var footers = GetFooters();

            var mvxAdapter = new HeaderMvxAdapter(headers, footers, adapter);
            Adapter = mvxAdapter;
            // The list listens to its own scroll events to track the first visible row and whether
            // the last row is shown.
            SetOnScrollListener(this);
        }

        private IList<FixedViewInfo> GetFixedViewInfos(int id)
        {
            var fixedViewInfos = new List<FixedViewInfo>();
            var view = GetBoundView(id);
            if (view != null)
            {
                var info = new FixedViewInfo(this)
                {
                    Data = null,
                    IsSelectable = true,
                    View = view
                };

                fixedViewInfos.Add(info);
            }

            return fixedViewInfos;
        }

        /// <summary>
        /// Returns a one-element list holding the footer, or an empty list if _FooterView is still
        /// null.
        /// </summary>
        private IList<FixedViewInfo> GetFooters()
        {
            var footers = new List<FixedViewInfo>();
            if (_FooterView != null)
            {
                var info = new FixedViewInfo(this)
                {
                    Data = null,
                    IsSelectable = true,
                    View = _FooterView
                };

                footers.Add(info);
            }
            return footers;
        }

        /// <summary>
        /// Same as GetFooters, but for _HeaderView.
        /// </summary>
        private IList<FixedViewInfo> GetHeaders()
        {
            var headers = new List<FixedViewInfo>();
            if (_HeaderView != null)
            {
                var info = new FixedViewInfo(this)
                {
                    Data = null,
                    IsSelectable = true,
                    View = _HeaderView
                };

                headers.Add(info);
            }
            return headers;
        }

        private View GetBoundView(int id)
        {
            if (id == DEFAULT_HEADER_ID)
                return null;

            var bindingContext = MvxAndroidBindingContextHelpers.Current();

            return bindingContext.BindingInflate(id, null);
        }

        /**
        * 初始化底部刷新的view
        */

        private void InitFooterView()
        {
            // The footer is inflated without a parent; the wrapping adapter places it in the list.
            _FooterView = View.Inflate(Context, Resource.Layout.listview_footer, null);

            _FooterProgressBar = _FooterView.FindViewById<View>(Resource.Id.pb_progress_bar);
            _FooterStateText = _FooterView.FindViewById<TextView>(Resource.Id.tv_state);

            //提前测量高度
            _FooterView.Measure(0, 0);
            // Measure(0, 0) passes an unspecified size spec, so the height is known before any
            // layout pass.
            _FooterViewHeight = _FooterView.MeasuredHeight;

            // The footer starts Gone until IsCanLoadingMore shows it.
            _FooterView.Visibility = ViewStates.Gone;
        }

        /**
         * 初始化头部刷新的view
         */
        private void InitHeaderView()
        {
            _HeaderView = View.Inflate(Context, Resource.Layout.listview_header, null);

            _ProgressBar = _HeaderView.FindViewById<View>(Resource.Id.pb_progress_bar);
            _StateText = _HeaderView.FindViewById<TextView>(Resource.Id.tv_state);
            _LastUpdateTime = _HeaderView.FindViewById<TextView>(Resource.Id.tv_last_update_time);
            _LastUpdateTime.Text = "最后刷新时间: " + DateTime.Now.ToString("G");

            //提前测量高度
            _HeaderView.Measure(0, 0);

            _HeaderViewHeight = _HeaderView.MeasuredHeight;

            // Negative top padding equal to the height collapses the header; for example, a height
            // of 120 gives padding -120.
            _HeaderView.SetPadding(0, -_HeaderViewHeight, 0, 0);

            InitAnimation();
        }

        private void InitAnimation()
        {
            _UpAnimation = new RotateAnimation(0f, -180,
                Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf,
                0.5f)
            {
                Duration = 500,
                FillAfter = true
            };

            _DownAnimation = new RotateAnimation(-180, -360,
                Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf,
                0.5f)
            {
                Duration = 500,
                FillAfter = true
            };
        }

        /// <summary>
        /// Touch handling that moves the header padding with the finger and drives the refresh
        /// state machine.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var action = e.Action;
            switch (action)
            {
                case MotionEventActions.Down:
                    // Remember where the gesture started.
                    _DownY = e.GetY();
                    break;
                case MotionEventActions.Move:
                    // The finger distance is halved, so a 300px drag moves the header by 150px.
                    float moveY = e.GetY();

                    //计算临时的移动距离
                    float diffY = (moveY - _DownY) / 2;

                    //计算出最终paddingTop的值
                    float paddingTop = -_HeaderViewHeight + diffY;

                    // Acts only when the list is scrolled to the top and the finger has moved
                    // down, which is what makes paddingTop greater than -height.
                    if (_FirstVisibleItemPosition == 0 && -_HeaderViewHeight < paddingTop)
                    {
                        // Crossing padding 0 means the header is fully revealed. For a height of
                        // 120, a 260px drag gives diffY 130 and paddingTop 10, so the state
                        // switches to release.
                        if (paddingTop > 0 && _CurrentState == RefreshState.DOWN_PULL_REFRESH)
                        {
                            //改为Release状态
                            Mvx.Trace(TAG, "松开刷新");
                            _CurrentState = RefreshState.RELEASE_REFRESH;
                            RefreshHeaderView();
                        }
                        else if (paddingTop < 0 && _CurrentState == RefreshState.RELEASE_REFRESH)
                        {
                            // Pushing back up above full reveal returns to the pull state.
                            Mvx.Trace(TAG, "下拉刷新");
                            _CurrentState = RefreshState.DOWN_PULL_REFRESH;
                            RefreshHeaderView();
                        }

                        // Overscroll is capped at half the header height; a 120px header stops at
                        // padding 60.
                        if (paddingTop > _HeaderViewHeight / 2)
                        {
                            paddingTop = _HeaderViewHeight / 2;
                        }
                        _HeaderView.SetPadding(0, (int)paddingTop, 0, 0);

                        // Consumes the move, so the base list does not scroll while the header is
                        // being dragged.
                        return true;
                    }
                    break;
                case MotionEventActions.Up:
                    // On lift, the release state snaps the header to padding 0, enters refreshing
                    // and notifies the caller. In the refreshing state nothing changes until
                    // IsLoadingData is set to false.
                    if (_CurrentState == RefreshState.RELEASE_REFRESH)
                    {
                        Mvx.Trace(TAG, "刷新数据");
                        _HeaderView.SetPadding(0, 0, 0, 0);
                        _CurrentState = RefreshState.REFRESHING;
                        RefreshHeaderView();

                        //回调接口
                        BeginLoadingCallback?.Invoke();
                    }
                    else if (_CurrentState == RefreshState.DOWN_PULL_REFRESH)
                    {
                        // A pull that did not reach the threshold hides the header again.
                        _HeaderView.SetPadding(0, -_HeaderViewHeight, 0, 0);
                    }
                    break;
            }
            // Down, Up and moves that did not drag the header reach the base list, so normal
            // scrolling and clicks still work.
            return base.OnTouchEvent(e);
        }

        /**
        * 根据当前状态刷新HeaderView
        */

        private void RefreshHeaderView()
        {
            // Only the refreshing state changes the progress bar; HideHeaderView hides it again.
            switch (_CurrentState)
            {
                case RefreshState.DOWN_PULL_REFRESH:
                    _StateText.Text = "下拉刷新";
                    break;
                case RefreshState.RELEASE_REFRESH:
                    _StateText.Text = "松开刷新";
                    break;
                case RefreshState.REFRESHING:
                    _ProgressBar.Visibility = ViewStates.Visible;
                    _StateText.Text = "正在刷新中...";
                    break;
            }
        }

        /**
        * 刷新索引FooterView
        */

        private void RefreshFooterView()
        {
            Mvx.Trace(TAG, "加载更多数据");
            // Selects the position equal to the adapter's item count, which moves the list to its
            // end so the footer comes into view.
            SetSelection(Count);
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            // Checks only when scrolling stops or a fling begins, not on every scroll frame.
            if (scrollState == ScrollState.Idle ||
                scrollState == ScrollState.Fling)
            {
                if (_IsScrollToBottom &&
                    !_IsLoadingData &&
                    !_IsLoadingMoreData &&
                    _IsCanLoadingMore)
                {
                    // Sets the field rather than the property, so the IsLoadingMoreData setter
                    // does not run. The next line does the scroll, and the flag blocks repeat
                    // triggers until the caller clears it.
                    _IsLoadingMoreData = true;
                    RefreshFooterView();

                    //让外面的调用者加载更多数据
                    BeginLoadingMoreCallback?.Invoke();
                }
            }
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            _FirstVisibleItemPosition = firstVisibleItem;
            // True when the last visible position equals the last index; for example, 20 items
            // with last visible position 19.
            _IsScrollToBottom = LastVisiblePosition == totalItemCount - 1;
        }

        /*
		隐藏头部布局
		*/

        public void HideHeaderView()
        {
            // Fully resets the header: hidden padding, no progress bar, pull text, fresh timestamp
            // and the pull state. The next drag then starts the cycle again.
            _HeaderView.SetPadding(0, -_HeaderViewHeight, 0, 0);
            _ProgressBar.Visibility = ViewStates.Gone;
            _StateText.Text = "下拉刷新";
            _LastUpdateTime.Text = "最后刷新时间: " + DateTime.Now.ToString("G");
            _CurrentState = RefreshState.DOWN_PULL_REFRESH;
        }

        public void HideFooterView()
        {
            // Only clears the footer padding; its visibility stays as IsCanLoadingMore left it.
            _FooterView.SetPadding(0, 0, 0, 0);
        }
    }
}
