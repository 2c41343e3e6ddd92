// Stand-in of Android's Android.Views (with InputMethods and Animations) and Android.Animation for building GarreRia off-device: plain, members that the project calls only.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    using Animation = Android.Views.Animations.Animation;

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    /// <summary>
    /// A view that keeps what is set on it and never draws or measures: sizes and positions are
    /// the ones last given to Layout, and FindViewById searches the views added to a group.
    /// </summary>
    public class View : Java.Lang.Object
    {
        private int _Left;
        private int _Top;
        private int _Right;
        private int _Bottom;
        private readonly List<IOnLayoutChangeListener> _LayoutChangeListeners = new List<IOnLayoutChangeListener>();
        private ViewTreeObserver _ViewTreeObserver;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler Click;

        public Context Context { get; }

        public Resources Resources => Context?.Resources;

        /// <summary>
        /// Starts at 0, whereas an Android view with no id reports -1, so FindViewById(0) here
        /// returns the first view that was never given an id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Typed object rather than Java.Lang.Object, so that any managed object can be kept.
        /// </summary>
        public object Tag { get; set; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Focusable { get; set; }

        public bool Clickable { get; set; }

        public bool Selected { get; set; }

        public string ContentDescription { get; set; }

        public float Alpha { get; set; } = 1;

        public float Rotation { get; set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public int ScrollX { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Animation Animation { get; set; }

        public IBinder WindowToken => null;

        public int Width => _Right - _Left;

        public int Height => _Bottom - _Top;

        public int MeasuredHeight { get; private set; }

        public ViewTreeObserver ViewTreeObserver => _ViewTreeObserver ?? (_ViewTreeObserver = new ViewTreeObserver());

        public static View Inflate(Context context, int resource, ViewGroup root)
        {
            return LayoutInflater.From(context).Inflate(resource, root);
        }

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        internal virtual View FindViewTraversal(int id)
        {
            return Id == id ? this : null;
        }

        public float GetX()
        {
            return _Left + TranslationX;
        }

        public float GetY()
        {
            return _Top + TranslationY;
        }

        public void Layout(int l, int t, int r, int b)
        {
            var oldLeft = _Left;
            var oldTop = _Top;
            var oldRight = _Right;
            var oldBottom = _Bottom;
            // Only the bounds are stored and every listener is told, even when the bounds are
            // unchanged; OnLayout is never called, so a ViewGroup's children keep their own
            // bounds, whereas Android's layout calls onLayout.
            _Left = l;
            _Top = t;
            _Right = r;
            _Bottom = b;
            foreach (var listener in _LayoutChangeListeners.ToArray())
            {
                listener.OnLayoutChange(this, l, t, r, b, oldLeft, oldTop, oldRight, oldBottom);
            }
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            // Only the height is kept and the measured width is dropped, whereas Android records
            // both.
            MeasuredHeight = measuredHeight;
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        /// <summary>
        /// Nothing is drawn off-device: the canvas is left as it is.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
        }

        public void Invalidate()
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        protected virtual bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
        {
            return false;
        }

        /// <summary>
        /// There is no UI thread queue off-device: the action runs at once.
        /// </summary>
        public bool Post(Action action)
        {
            action();
            return true;
        }

        public void StartAnimation(Animation animation)
        {
            Animation = animation;
            animation.Run();
        }

        public void ClearAnimation()
        {
            Animation = null;
        }

        public void AddOnLayoutChangeListener(IOnLayoutChangeListener listener)
        {
            _LayoutChangeListeners.Add(listener);
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnLayoutChangeListener
        {
            void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
        }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec)
            {
                return measureSpec & 0x3FFFFFFF;
            }

            public static MeasureSpecMode GetMode(int measureSpec)
            {
                return (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
            }
        }
    }

    /// <summary>
    /// Declares no members, unlike Android's Unspecified, Exactly and AtMost, so GetMode yields
    /// values without names.
    /// </summary>
    public enum MeasureSpecMode
    {
    }

    public abstract class ViewGroup : View
    {
        private readonly List<View> _Children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _Children.Count;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < _Children.Count ? _Children[index] : null;
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            AddView(child, index, child.LayoutParameters);
        }

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            // An index past the end, like a negative one, appends the child, whereas Android
            // throws for an index beyond the child count.
            if (index < 0 || index > _Children.Count)
            {
                _Children.Add(child);
            }
            else
            {
                _Children.Insert(index, child);
            }
        }

        public void RemoveView(View view)
        {
            _Children.Remove(view);
        }

        public void SetClipToPadding(bool clipToPadding)
        {
        }

        public void SetClipChildren(bool clipChildren)
        {
        }

        protected abstract void OnLayout(bool changed, int l, int t, int r, int b);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in _Children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }

    /// <summary>
    /// Layouts are not loaded off-device: inflating gives an empty frame, attached to the root
    /// when one is given.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _Context;

        private LayoutInflater(Context context)
        {
            _Context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = new Android.Widget.FrameLayout(_Context);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public class MotionEvent : Java.Lang.Object
    {
        private MotionEvent()
        {
        }

        public MotionEventActions Action { get; }

        public float GetX()
        {
            return 0;
        }

        public float GetY()
        {
            return 0;
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
    }

    public class KeyEvent : Java.Lang.Object
    {
    }

    public enum Keycode
    {
        Back = 4,
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        FillHorizontal = 7,
        Center = 17,
        Bottom = 80,
        FillVertical = 112,
        Fill = 119,
    }

    public enum FocusSearchDirection
    {
        Right = 66,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    public class Window : Java.Lang.Object
    {
        internal Window()
        {
        }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public void AddFlags(WindowManagerFlags flags)
        {
            Attributes.Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Attributes.Flags &= ~flags;
        }

        public void SetStatusBarColor(Color color)
        {
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        TranslucentStatus = 0x04000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public GravityFlags Gravity { get; set; }

        public WindowManagerFlags Flags { get; set; }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>
    /// One portrait phone screen: 1080 x 1920 pixels at density 3.
    /// </summary>
    public class Display : Java.Lang.Object
    {
        internal static readonly Display Default = new Display();
        internal static readonly IWindowManager DefaultWindowManager = new WindowManager();

        private Display()
        {
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = 1080;
            outMetrics.HeightPixels = 1920;
            outMetrics.Density = 3;
        }

        private sealed class WindowManager : IWindowManager
        {
            public Display DefaultDisplay => Default;
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        internal ViewTreeObserver()
        {
        }

        /// <summary>
        /// Nothing scrolls off-device, so no listener is ever called.
        /// </summary>
        public void AddOnScrollChangedListener(IOnScrollChangedListener listener)
        {
        }

        public interface IOnScrollChangedListener
        {
            void OnScrollChanged();
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        NotAlways = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        /// <summary>
        /// No soft keyboard is ever shown off-device, so there is nothing to hide.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return false;
        }
    }
}

namespace Android.Views.Animations
{
    /// <summary>
    /// Nothing is drawn; a started animation only waits out its running time (duration times the
    /// passes) and then raises AnimationEnd, so that code waiting for the end goes on.
    /// </summary>
    public abstract class Animation : Java.Lang.Object
    {
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public long Duration { get; set; }

        public bool FillAfter { get; set; }

        public int RepeatCount { get; set; }

        public RepeatMode RepeatMode { get; set; }

        internal void Run()
        {
            // A negative RepeatCount counts as one pass, so where Android's infinite repeat (-1)
            // never ends, AnimationEnd here comes after one Duration; Duration 300 with
            // RepeatCount 2 waits 900 ms. RepeatMode and FillAfter are not used.
            var passes = RepeatCount < 0 ? 1 : RepeatCount + 1;
            // The end is raised from a task continuation, normally on a thread-pool thread,
            // whereas Android calls it on the UI thread; it is still raised if ClearAnimation ran
            // in the meantime.
            Task.Delay(TimeSpan.FromMilliseconds(Duration * passes)).ContinueWith(_ => AnimationEnd?.Invoke(this, new AnimationEndEventArgs()));
        }

        public class AnimationEndEventArgs : EventArgs
        {
        }
    }

    public enum RepeatMode
    {
        Reverse = 2,
    }

    public enum Dimension
    {
        RelativeToSelf = 1,
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
        }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        {
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
        }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Animation resources are not loaded off-device: every id gives a still fade.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            return new AlphaAnimation(1, 1);
        }
    }
}

namespace Android.Animation
{
    /// <summary>
    /// Nothing is drawn; a started animator waits out its duration and then raises AnimationEnd.
    /// </summary>
    public abstract class Animator : Java.Lang.Object
    {
        public event EventHandler AnimationEnd;

        /// <summary>
        /// Starts at 0, so Start without SetDuration ends at once, whereas Android's default
        /// duration is 300 ms.
        /// </summary>
        internal long Duration { get; set; }

        public void Start()
        {
            Task.Delay(TimeSpan.FromMilliseconds(Duration)).ContinueWith(_ => AnimationEnd?.Invoke(this, EventArgs.Empty));
        }
    }

    public class ValueAnimator : Animator
    {
        public static ValueAnimator OfFloat(params float[] values)
        {
            return new ValueAnimator();
        }

        public ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }
    }

    public class ObjectAnimator : ValueAnimator
    {
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            // Target, property name and values are ignored, and so are the values of
            // ValueAnimator.OfFloat: the property never changes, and only the end event comes
            // after the duration.
            return new ObjectAnimator();
        }
    }
}
