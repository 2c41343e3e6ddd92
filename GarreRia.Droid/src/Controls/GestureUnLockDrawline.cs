/*
 * Records a pattern-unlock gesture over an array of circle views and draws it. A press inside a
 * circle starts the path. Moves that enter circles append their one-based numbers to
 * _InputPassword and bring the path to that circle's centre. Moves between circles drag the path's
 * last point after the finger. On release the digit string goes to Verification and the
 * highlights, path and digits are cleared; Circles must be assigned, as the view group's layout
 * does, before touches arrive.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using System.Text;

namespace GarreRia.Droid.Controls
{
    public class GestureUnLockDrawline : View
    {
        const string GRAYCOLOR = "#FFFFFFFF"; 
        const string BLUECOLOR = "#FF00FFFF";
        /// <summary>
        /// Stroke width of the gesture path; LINE_NORMAL is the thinner outline width used for the
        /// circles.
        /// </summary>
        const float LINE_WIDTH = 10.0f; 
        const float LINE_NORMAL = 3;

        public IMvxCommand Verification { get; set; }

        /// <summary>
        /// Shared state: OnTouchEvent builds it, OnDraw strokes it and UnInitCircles resets it.
        /// </summary>
        public Path _Path = new Path();
        private Paint _Paint;
        /// <summary>
        /// Last path endpoint: it tracks the finger between circles and snaps to a circle's centre
        /// once the finger enters one.
        /// </summary>
        private float _NextX;
        private float _NextY;
        /// <summary>
        /// Holds the pattern as a string of digits, one per visited circle.
        /// </summary>
        public StringBuilder _InputPassword;
        private GestureUnLockView[] _Circles;

        public GestureUnLockView[] Circles
        {
            set { _Circles = value; }
        }

        public GestureUnLockDrawline(Context context) : base(context)
        {
            _Paint = new Paint
            {
                AntiAlias = true,
                Color = Color.ParseColor(GRAYCOLOR)
            };
            _InputPassword = new StringBuilder();
        }

        public GestureUnLockDrawline(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _Paint = new Paint
            {
                AntiAlias = true,
                Color = Color.ParseColor(GRAYCOLOR)
            };
            _InputPassword = new StringBuilder();
        }

        public GestureUnLockDrawline(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _Paint = new Paint
            {
                AntiAlias = true,
                Color = Color.ParseColor(GRAYCOLOR)
            };
            _InputPassword = new StringBuilder();
        }

        public GestureUnLockDrawline(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            _Paint = new Paint
            {
                AntiAlias = true,
                Color = Color.ParseColor(GRAYCOLOR)
            };
            _InputPassword = new StringBuilder();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            MotionEventActions action = e.Action;
            int index;
            switch (action)
            {
                case MotionEventActions.Down:
                    index = this.GetClickedIndex(e.GetX(), e.GetY());
                    // A press outside every circle returns false, so the view does not receive the
                    // rest of that gesture.
                    if (index >= 0 && index < _Circles.Length)
                    {
                        this.GatherInput(index);
                        // Starts a new subpath at the pressed circle's centre.
                        _Path.MoveTo(_Circles[index].X, _Circles[index].Y);
                        return true;
                    }
                    return false;
                case MotionEventActions.Move:
                    float nextX = e.GetX();
                    float nextY = e.GetY();
                    int clickIndex = this.GetClickedIndex(nextX, nextY);
                    if (clickIndex >= 0 && clickIndex < _Circles.Length)
                    {
                        this._Circles[clickIndex].IsClicked = true;
                        this.GatherInput(clickIndex);
                        // If the previous endpoint was already on a circle, a new segment is
                        // added; otherwise the path's last point, which was tracking the finger,
                        // is moved onto this circle's centre.
                        if (GetClickedIndex(_NextX, _NextY) >= 0)
                        {
                            _Path.LineTo(_Circles[clickIndex].X, _Circles[clickIndex].Y);
                        }
                        else
                        {
                            _Path.SetLastPoint(_Circles[clickIndex].X, _Circles[clickIndex].Y);
                        }
                        _NextX = _Circles[clickIndex].X;
                        _NextY = _Circles[clickIndex].Y;
                    }
                    else
                    {
                        _NextX = nextX;
                        _NextY = nextY;
                        // Moves the path's last point to the finger rather than adding a segment,
                        // so no extra points accumulate between circles.
                        _Path.SetLastPoint(_NextX, _NextY);
                    }
                    this.Invalidate();
                    break;
                case MotionEventActions.Up:
                    // With the group's row-major grid, a stroke across the top row and then down
                    // to the centre passes "1235".
                    Verification?.Execute(_InputPassword.ToString());
                    // Clears highlights, path and digits right after the command runs, ready for
                    // the next gesture.
                    this.UnInitCircles();
                    break;
            }

            return base.OnTouchEvent(e);
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Drawing errors are traced and swallowed, so a failed frame does not throw out of
            // OnDraw.
            try
            {
                base.OnDraw(canvas);

                if (_Circles == null)
                {
                    return;
                }
                // Every circle outline is drawn with the same colour and width whatever its
                // IsClicked value, and the path is drawn over them.
                for (int i = 0; i < _Circles.Length; i++)
                {
                    GestureUnLockView circle = _Circles[i];
                    _Paint.Color = Color.ParseColor(GRAYCOLOR);
                    _Paint.SetStyle(Paint.Style.Stroke);
                    _Paint.StrokeWidth = LINE_NORMAL;
                    canvas.DrawCircle(circle.X, circle.Y, circle.OutterRadius, _Paint);
                }
                _Paint.SetStyle(Paint.Style.Stroke);
                _Paint.StrokeWidth = LINE_WIDTH;
                _Paint.Color = Color.ParseColor(BLUECOLOR);
                canvas.DrawPath(this._Path, _Paint);
                canvas.Save();
            }
            catch (Exception e)
            {
                Mvx.Trace("GestureUnLockDrawline: DrawError:" + e.StackTrace);
            }
        }

        public void UnInitCircles()
        {
            if (_Circles != null)
            {
                for (int i = 0; i < _Circles.Length; i++)
                {
                    _Circles[i].IsClicked = false;
                }
                Invalidate();
            }
            if (_Path != null)
            {
                _Path.Reset();
            }
            _InputPassword.Clear();
        }

        public void GatherInput(int index)
        {
            int pwdNumber = index + 1;
            if (_InputPassword.Length == 0)
            {
                _InputPassword.Append(pwdNumber);
                return;
            }
            // Only consecutive duplicates are skipped: staying in the same circle adds nothing,
            // but going 1, 2, back to 1 appends 1 again.
            char lastChar = _InputPassword[_InputPassword.Length - 1];
            // The last digit is read back as a number; with the group's nine circles, pwdNumber
            // runs from 1 to 9, so each entry is one character.
            int lastNumber = Java.Lang.Character.GetNumericValue(lastChar);
            if (lastNumber != pwdNumber)
            {
                _InputPassword.Append(pwdNumber);
            }
        }

        /// <summary>
        /// The hit test uses each circle's bounding square, with a side of twice OutterRadius, not
        /// the true circle. The first match in array order wins, and -1 means no circle.
        /// </summary>
        public int GetClickedIndex(float x, float y)
        {
            for (int i = 0; i < _Circles.Length; i++)
            {
                GestureUnLockView circle = _Circles[i];
                if (x >= circle.X - circle.OutterRadius && x <= circle.X + circle.OutterRadius &&
                    y <= circle.Y + circle.OutterRadius && y >= circle.Y - circle.OutterRadius)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
