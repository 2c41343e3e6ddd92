/*
 * Expandable MvvmCross list with an optional pull-to-refresh header and a tap-to-load footer.
 * InitWithContext inflates both views and adds them as list header and footer. The header hides
 * behind a negative top padding and is dragged down in OnTouchEvent through pull, release and
 * refreshing states. Reaching the bottom switches the footer to its click prompt, and tapping it
 * starts loading. Display texts come from the string properties. Callers are notified through
 * HeaderRefreshingAction and FooterRefreshingAction and finish by setting IsHeaderRefreshing or
 * IsFooterRefreshing to false.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using System;

namespace GarreRia.Droid.Controls
{
    public class XExpandableListView : MvxExpandableListView, AbsListView.IOnScrollListener
    {
        private const string TAG = "RefreshListView";

        /// <summary>
        /// Pull moves to Release once the header is fully revealed, then to Refreshing on lift.
        /// HideHeaderView returns it to Pull.
        /// </summary>
        public enum HeaderRefreshState
        {
            /**
             * 下拉刷新
             */
            DOWN_PULL_REFRESH = 0,
            /**
             * 松开刷新
             */
            RELEASE_REFRESH = 1,
            /**
             * 正在刷新
             */
            REFRESHING = 2
        }

        /// <summary>
        /// CLICK_REFRESH shows the prompt text with no progress bar; REFRESHING shows the progress
        /// bar.
        /// </summary>
        public enum FooterRefreshState
        {
            /**
             * 点击加载更多
             */
            CLICK_REFRESH = 0,
            /**
             * 正在刷新
             */
            REFRESHING = 1
        }

        /// <summary>
        /// These texts are read each time RefreshHeaderView, RefreshFooterView or HideHeaderView
        /// runs, so a change shows at the next state change.
        /// </summary>
        public string RefreshHeaderPullToRefresh { get; set; }
        public string RefreshHeaderReleaseToRefresh { get; set; }
        public string RefreshHeaderRefreshing { get; set; }
        public string RefreshFooterClickToRefresh { get; set; }
        public string RefreshFooterRefreshing { get; set; }
        public string RefreshFooterNoMore { get; set; }

        /// <summary>
        /// Y of the last Down event; the drag distance is measured from here.
        /// </summary>
        private float _DownY;

        /**
         * 当前第一个可见Item的位置
         */
        private int _FirstVisibleItemPosition = 0;

        /**
         * 头部的当前刷新状态
         */

        private HeaderRefreshState _HeaderCurrentState = HeaderRefreshState.DOWN_PULL_REFRESH;

        /**
         * 底部的当前刷新状态
         */

        private FooterRefreshState _FooterCurrentState = FooterRefreshState.CLICK_REFRESH;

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
         * 是否滚动到底部
         */
        private bool _IsScrollToBottom;

        /**
         * 是否允许下拉刷新
         */
        private bool _IsEnableHeaderRefreshing;

        /// <summary>
        /// While false, OnTouchEvent skips all drag handling and the header is Gone. The setter
        /// uses _HeaderView, which every constructor creates through InitWithContext.
        /// </summary>
        public bool IsEnableHeaderRefreshing
        {
            get => _IsEnableHeaderRefreshing;
            set
            {
                _IsEnableHeaderRefreshing = value;
                _HeaderView.Visibility = _IsEnableHeaderRefreshing ?
                    ViewStates.Visible : ViewStates.Gone;
            }
        }

        /**
         * 是否允许加载更多
         */

        private bool _IsEnableFooterRefreshing;

        /// <summary>
        /// The footer starts Gone, so it appears only after this is set to true. While false,
        /// OnScrollStateChanged never arms the footer.
        /// </summary>
        public bool IsEnableFooterRefreshing
        {
            get => _IsEnableFooterRefreshing;
            set
            {
                _IsEnableFooterRefreshing = value;
                _FooterView.Visibility = _IsEnableFooterRefreshing ?
                    ViewStates.Visible : ViewStates.Gone;
            }
        }

        /**
         * 是否在进行加载数据
         */
        private bool _IsHeaderRefreshing;

        /// <summary>
        /// True shows the header fully in its refreshing state; false resets it through
        /// HideHeaderView. While true, the footer is never armed.
        /// </summary>
        public bool IsHeaderRefreshing
        {
            get => _IsHeaderRefreshing;
            set
            {
                _IsHeaderRefreshing = value;
                if (_IsHeaderRefreshing)
                {
                    _HeaderCurrentState = HeaderRefreshState.REFRESHING;
                    _HeaderView.SetPadding(0, 0, 0, 0);
                    RefreshHeaderView();
                }
                else
                {
                    HideHeaderView();
                }
            }
        }

        /// <summary>
        /// Invoked when the finger lifts while the header is in the release state.
        /// </summary>
        public Action HeaderRefreshingAction;

        /**
         * 是否在进行加载更多数据
         */
        private bool _IsFooterRefreshing;

        /// <summary>
        /// True shows the footer progress; false returns the footer to its click prompt.
        /// OnScrollStateChanged sets the backing field to true, so callers must set this to false
        /// before the footer can be armed again.
        /// </summary>
        public bool IsFooterRefreshing
        {
            get => _IsFooterRefreshing;
            set
            {
                _IsFooterRefreshing = value;
                if (_IsFooterRefreshing)
                {
                    _FooterCurrentState = FooterRefreshState.REFRESHING;
                    RefreshFooterView();
                }
                else
                {
                    HideFooterView();
                }
            }
        }

        /// <summary>
        /// Invoked only when the footer view is tapped.
        /// </summary>
        public Action FooterRefreshingAction;

        public XExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitWithContext(context);
        }


        public XExpandableListView(Context context, IAttributeSet attrs, MvxExpandableListAdapter adapter) : base(context, attrs, adapter)
        {
            InitWithContext(context);
        }

        /// <summary>
        /// Sets the scroll listener and creates both views before adding them to the list. Because
        /// of this, the property setters can rely on _HeaderView and _FooterView once any
        /// constructor returns.
        /// </summary>
        private void InitWithContext(Context context)
        {
            SetOnScrollListener(this);

            InitHeaderView();
            AddHeaderView(_HeaderView);

            InitFooterView();
            AddFooterView(_FooterView);
        }

        /**
        * 初始化底部刷新的view
        */
        private void InitFooterView()
        {
            _FooterView = View.Inflate(Context, Resource.Layout.listview_footer, null);

            _FooterProgressBar = _FooterView.FindViewById<View>(Resource.Id.pb_progress_bar);
            _FooterStateText = _FooterView.FindViewById<TextView>(Resource.Id.tv_state);

            // -1 and -2 are match-parent width and wrap-content height. The view was inflated
            // without a parent, so it has no layout params of its own.
            _FooterView.LayoutParameters = new ExpandableListView.LayoutParams(-1, -2);
            _FooterView.Visibility = ViewStates.Gone;
            _FooterView.Clickable = true;

            // The tap handler neither checks nor sets _IsFooterRefreshing. It only shows the
            // footer progress and invokes FooterRefreshingAction.
            _FooterView.Click += delegate
            {
                _FooterCurrentState = FooterRefreshState.REFRESHING;
                RefreshFooterView();
                FooterRefreshingAction?.Invoke();
            };
        }

        /**
         * 初始化头部刷新的view
         */
        private void InitHeaderView()
        {
            _HeaderView = View.Inflate(Context, Resource.Layout.listview_header, null);

            _HeaderView.LayoutParameters = new ExpandableListView.LayoutParams(-1, -2);

            _ProgressBar = _HeaderView.FindViewById<View>(Resource.Id.pb_progress_bar);
            _StateText = _HeaderView.FindViewById<TextView>(Resource.Id.tv_state);
            _LastUpdateTime = _HeaderView.FindViewById<TextView>(Resource.Id.tv_last_update_time);
            _LastUpdateTime.Text = "最后刷新时间: " + DateTime.Now.ToString("G");

            //提前测量高度
            _HeaderView.Measure(0, 0);

            // Measure(0, 0) uses an unspecified spec, so the height is available before layout.
            _HeaderViewHeight = _HeaderView.MeasuredHeight;

            // A height of 120 gives padding -120, which pushes the whole header out of sight.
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
        /// All drag handling runs only when IsEnableHeaderRefreshing is true; otherwise every event
        /// goes straight to the base list.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (IsEnableHeaderRefreshing)
            {
                var action = e.Action;
                switch (action)
                {
                    case MotionEventActions.Down:
                        _DownY = e.GetY();
                        break;
                    case MotionEventActions.Move:
                        // The distance is halved and added to -height. With a height of 120, a
                        // 260px drag gives paddingTop 10.
                        float moveY = e.GetY();

                        //计算临时的移动距离
                        float diffY = (moveY - _DownY) / 2;

                        //计算出最终paddingTop的值
                        float paddingTop = -_HeaderViewHeight + diffY;

                        // Acts only when the list is at its top row and the finger has moved down.
                        if (_FirstVisibleItemPosition == 0 && -_HeaderViewHeight < paddingTop)
                        {
                            // Passing padding 0 means the header is fully shown, so the state
                            // switches to release. Coming back below 0 switches back to pull.
                            if (paddingTop > 0 && _HeaderCurrentState == HeaderRefreshState.DOWN_PULL_REFRESH)
                            {
                                //改为Release状态
                                Mvx.Trace(TAG, "松开刷新");
                                _HeaderCurrentState = HeaderRefreshState.RELEASE_REFRESH;
                                RefreshHeaderView();
                            }
                            else if (paddingTop < 0 && _HeaderCurrentState == HeaderRefreshState.RELEASE_REFRESH)
                            {
                                Mvx.Trace(TAG, "下拉刷新");
                                _HeaderCurrentState = HeaderRefreshState.DOWN_PULL_REFRESH;
                                RefreshHeaderView();
                            }

                            // Overscroll is capped at half the header height; a 120px header stops
                            // at 60.
                            if (paddingTop > _HeaderViewHeight / 2)
                            {
                                paddingTop = _HeaderViewHeight / 2;
                            }
                            _HeaderView?.SetPadding(0, (int)paddingTop, 0, 0);

                            // Returns without calling the base list, so the list itself does not
                            // scroll during the drag.
                            return false;
                        }
                        break;
                    case MotionEventActions.Up:
                        // On lift in the release state, the header is shown fully, enters
                        // refreshing and the caller is notified. In the refreshing state the
                        // header stays until IsHeaderRefreshing is set to false.
                        if (_HeaderCurrentState == HeaderRefreshState.RELEASE_REFRESH)
                        {
                            Mvx.Trace(TAG, "刷新数据");
                            _HeaderView.SetPadding(0, 0, 0, 0);
                            _HeaderCurrentState = HeaderRefreshState.REFRESHING;
                            RefreshHeaderView();

                            //回调接口
                            HeaderRefreshingAction?.Invoke();

                            return false;
                        }
                        else if (_HeaderCurrentState == HeaderRefreshState.DOWN_PULL_REFRESH)
                        {
                            // A pull that did not pass the threshold hides the header again.
                            _HeaderView?.SetPadding(0, -_HeaderViewHeight, 0, 0);
                        }
                        break;
                }
            }

            // Down events, unhandled moves and other lifts reach the base list for normal
            // scrolling and clicks.
            return base.OnTouchEvent(e);
        }

        /**
        * 根据当前状态刷新HeaderView
        */

        public void RefreshHeaderView()
        {
            // Both waiting states hide the progress bar; only refreshing shows it.
            switch (_HeaderCurrentState)
            {
                case HeaderRefreshState.DOWN_PULL_REFRESH:
                    _ProgressBar.Visibility = ViewStates.Gone;
                    _StateText.Text = RefreshHeaderPullToRefresh;
                    break;
                case HeaderRefreshState.RELEASE_REFRESH:
                    _ProgressBar.Visibility = ViewStates.Gone;
                    _StateText.Text = RefreshHeaderReleaseToRefresh;
                    break;
                case HeaderRefreshState.REFRESHING:
                    _ProgressBar.Visibility = ViewStates.Visible;
                    _StateText.Text = RefreshHeaderRefreshing;
                    break;
            }
        }

        /**
        * 刷新底部的FooterView
        */

        public void RefreshFooterView()
        {
            // Switches the footer between the click prompt and the progress display, according to
            // _FooterCurrentState.
            switch (_FooterCurrentState)
            {
                case FooterRefreshState.CLICK_REFRESH:
                    _FooterProgressBar.Visibility = ViewStates.Gone;
                    _FooterStateText.Text = RefreshFooterClickToRefresh;
                    break;
                case FooterRefreshState.REFRESHING:
                    _FooterProgressBar.Visibility = ViewStates.Visible;
                    _FooterStateText.Text = RefreshFooterRefreshing;
                    break;
            }
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            // Checks only when scrolling stops or a fling begins.
            if (scrollState == ScrollState.Idle ||
                scrollState == ScrollState.Fling)
            {
                if (_IsScrollToBottom &&
                    !_IsHeaderRefreshing &&
                    !_IsFooterRefreshing &&
                    IsEnableFooterRefreshing
                )
                {
                    // Marks the footer busy through the field, bypassing the setter, and shows the
                    // click prompt. No action is invoked here; loading begins only when the footer
                    // is tapped.
                    _IsFooterRefreshing = true;
                    _FooterCurrentState = FooterRefreshState.CLICK_REFRESH;
                    RefreshFooterView();
                }
            }
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            _FirstVisibleItemPosition = firstVisibleItem;
            // True when the last visible position is the final index; for example, 20 rows with
            // last visible position 19.
            _IsScrollToBottom = LastVisiblePosition == totalItemCount - 1;
        }

        /*
		隐藏头部布局
		*/

        public void HideHeaderView()
        {
            // Restores the hidden padding, hides the progress bar, shows the pull text, updates
            // the timestamp and resets the state, so the next drag starts from pull.
            _HeaderView.SetPadding(0, -_HeaderViewHeight, 0, 0);
            _ProgressBar.Visibility = ViewStates.Gone;
            _StateText.Text = RefreshHeaderPullToRefresh;
            _LastUpdateTime.Text = "最后刷新时间: " + DateTime.Now.ToString("G");
            _HeaderCurrentState = HeaderRefreshState.DOWN_PULL_REFRESH;
        }

        public void HideFooterView()
        {
            // Returns the footer to its click prompt but leaves _IsFooterRefreshing unchanged; the
            // IsFooterRefreshing setter clears it.
            _FooterCurrentState = FooterRefreshState.CLICK_REFRESH;
            RefreshFooterView();
        }
    }
}
