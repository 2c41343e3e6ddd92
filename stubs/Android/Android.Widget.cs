// Stand-in of Android's Android.Widget for building GarreRia off-device: plain, members that the project calls only; widgets keep what is set and never draw.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public bool FullScroll(FocusSearchDirection direction)
        {
            // Returns true without moving ScrollX, whereas Android scrolls to the edge in that
            // direction.
            return true;
        }

        public void SmoothScrollTo(int x, int y)
        {
            // Sets ScrollX at once, with no limit to the content width, whereas Android animates
            // toward x and keeps it within the scroll range.
            ScrollX = x;
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Sets the picked date; Month reads it back counted from 0, as Android does.
        /// </summary>
        public DateTime DateTime
        {
            set
            {
                Year = value.Year;
                Month = value.Month - 1;
                DayOfMonth = value.Day;
            }
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }
    }

    public class TextView : View
    {
        private string _Text;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>
        /// Setting the text raises AfterTextChanged, as a text watcher hears it on Android.
        /// </summary>
        public string Text
        {
            get => _Text ?? string.Empty;
            set
            {
                _Text = value;
                AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs());
            }
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public void SetTextColor(Color color)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool _Checked;

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// A change of state raises CheckedChange.
        /// </summary>
        public bool Checked
        {
            get => _Checked;
            set
            {
                if (_Checked == value)
                {
                    return;
                }
                _Checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Checking a button raises CheckedChange with its id.
        /// </summary>
        public void Check(int id)
        {
            // Raises the event on every call, even for the id already checked, and checks or
            // unchecks no button, whereas Android's check does nothing for the current id and
            // updates the buttons.
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public void SetImageResource(int resId)
        {
        }

        public void SetImageBitmap(Bitmap bm)
        {
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            private ScaleType()
            {
            }

            public static ScaleType CenterCrop { get; } = new ScaleType();
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class SeekBar : AbsSeekBar
    {
        private int _Progress;

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public int Progress
        {
            get => _Progress;
            set
            {
                // Any value is stored, negative or past the maximum, whereas Android clamps
                // progress to its range; the event args carry neither the progress nor whether the
                // user made the change.
                if (_Progress == value)
                {
                    return;
                }
                _Progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs());
            }
        }

        public class ProgressChangedEventArgs : EventArgs
        {
        }
    }

    public class RatingBar : AbsSeekBar
    {
        private float _Rating;

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public float Rating
        {
            get => _Rating;
            set
            {
                // The rating is stored as given, whereas Android limits it to the number of stars
                // and rounds it to the step size.
                if (_Rating == value)
                {
                    return;
                }
                _Rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs());
            }
        }

        public class RatingBarChangeEventArgs : EventArgs
        {
        }
    }

    /// <summary>
    /// Plays nothing: starting writes the video path to standard output.
    /// </summary>
    public class VideoView : View
    {
        private string _Path;

        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetVideoPath(string path)
        {
            _Path = path;
        }

        /// <summary>
        /// The listener is dropped, so completion is never reported, whereas Android calls it when
        /// playback ends.
        /// </summary>
        public void SetOnCompletionListener(Android.Media.MediaPlayer.IOnCompletionListener l)
        {
        }

        public void Start()
        {
            Console.WriteLine("[Android] VideoView plays: " + _Path);
        }

        public void Pause()
        {
        }

        public void SeekTo(int msec)
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
    }

    /// <summary>
    /// Showing a toast writes its text to standard output.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private readonly string _Text;

        private Toast(string text)
        {
            _Text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Console.WriteLine("[Android] Toast: " + _Text);
        }
    }

    public enum ScrollState
    {
        Idle = 0,
        Fling = 2,
    }

    public enum TranscriptMode
    {
        AlwaysScroll = 2,
    }

    public interface IListAdapter
    {
        int Count { get; }

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface ISpinnerAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IExpandableListAdapter
    {
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IOnItemClickListener OnItemClickListener { get; set; }

        public int Count => AdapterCount;

        /// <summary>
        /// Nothing scrolls off-device, so every item counts as visible.
        /// </summary>
        public int LastVisiblePosition => Count - 1;

        /// <summary>
        /// Views without an adapter of their own here, such as Spinner, always report Count 0 and
        /// LastVisiblePosition -1.
        /// </summary>
        internal virtual int AdapterCount => 0;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public interface IOnItemClickListener
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Scroll is never raised and SetOnScrollListener drops its listener, so no scroll callback
        /// ever comes, whereas Android reports scrolling to both.
        /// </summary>
        public event EventHandler<ScrollEventArgs> Scroll;

        public virtual IListAdapter Adapter { get; set; }

        public TranscriptMode TranscriptMode { get; set; }

        internal override int AdapterCount => Adapter?.Count ?? 0;

        public void SetOnScrollListener(IOnScrollListener l)
        {
        }

        public interface IOnScrollListener
        {
            void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState);

            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
        }

        public class ScrollEventArgs : EventArgs
        {
            public int VisibleItemCount { get; }
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h)
            {
            }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetSelection(int position)
        {
        }

        /// <summary>
        /// Header and footer views are dropped: Count and Adapter stay those of the plain adapter,
        /// whereas Android wraps the adapter in a HeaderViewListAdapter that counts them.
        /// </summary>
        public void AddHeaderView(View v)
        {
        }

        public void AddFooterView(View v)
        {
        }

        public class FixedViewInfo : Java.Lang.Object
        {
            public FixedViewInfo(ListView outer)
            {
            }

            public Java.Lang.Object Data { get; set; }

            public bool IsSelectable { get; set; }

            public View View { get; set; }
        }
    }

    public class ExpandableListView : ListView
    {
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetAdapter(IExpandableListAdapter adapter)
        {
        }

        public bool ExpandGroup(int groupPos)
        {
            return true;
        }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetNumColumns(int numColumns)
        {
        }
    }

    public abstract class AbsSpinner : AdapterView
    {
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual int GetItemViewType(int position)
        {
            return 0;
        }

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        /// <summary>
        /// No list is drawn off-device, so there is nothing to refresh.
        /// </summary>
        public virtual void NotifyDataSetChanged()
        {
        }
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        protected BaseExpandableListAdapter()
        {
        }

        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract int GroupCount { get; }

        public abstract bool HasStableIds { get; }

        public virtual int ChildTypeCount => 1;

        public abstract int GetChildrenCount(int groupPosition);

        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);

        public abstract long GetChildId(int groupPosition, int childPosition);

        public abstract Java.Lang.Object GetGroup(int groupPosition);

        public abstract long GetGroupId(int groupPosition);

        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual int GetChildType(int groupPosition, int childPosition)
        {
            return 0;
        }

        public virtual void OnGroupExpanded(int groupPosition)
        {
        }

        public virtual void OnGroupCollapsed(int groupPosition)
        {
        }

        public virtual void NotifyDataSetChanged()
        {
        }
    }

    /// <summary>
    /// Puts fixed header rows before and fixed footer rows after the rows of a wrapped adapter.
    /// </summary>
    public class HeaderViewListAdapter : Java.Lang.Object, IListAdapter
    {
        private readonly IList<ListView.FixedViewInfo> _Headers;
        private readonly IList<ListView.FixedViewInfo> _Footers;

        public HeaderViewListAdapter(IList<ListView.FixedViewInfo> headerViewInfos, IList<ListView.FixedViewInfo> footerViewInfos, IListAdapter adapter)
        {
            _Headers = headerViewInfos ?? new List<ListView.FixedViewInfo>();
            _Footers = footerViewInfos ?? new List<ListView.FixedViewInfo>();
            WrappedAdapter = adapter;
        }

        public IListAdapter WrappedAdapter { get; }

        private int WrappedCount => WrappedAdapter?.Count ?? 0;

        public virtual int Count => _Headers.Count + WrappedCount + _Footers.Count;

        public virtual View GetView(int position, View convertView, ViewGroup parent)
        {
            if (position < _Headers.Count)
            {
                return _Headers[position].View;
            }
            position -= _Headers.Count;
            if (position < WrappedCount)
            {
                return WrappedAdapter.GetView(position, convertView, parent);
            }
            return _Footers[position - WrappedCount].View;
        }
    }
}
