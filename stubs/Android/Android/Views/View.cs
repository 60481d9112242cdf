// Stands in for the Android platform (Mono.Android): Android.Views.View, headless. See README.
// Views keep their state and raise their events; nothing is drawn, and a window's layout pass gives
// a view the size of its parent where the layout asks for it (match_parent, a weight), else sizes
// and positions stay as the app sets them.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public interface IViewParent
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object
    {
        EventHandler m_Click;
        ViewStates m_Visibility;
        ViewTreeObserver m_Observer;

        public View(Context context)
        {
            Context = context;
            Enabled = true;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public Context Context { get; private set; }

        /// <summary>The id given by the layout (android:id), 0 when none.</summary>
        internal int Id { get; set; }

        /// <summary>The window the view is attached to, null while detached.</summary>
        internal Window AttachedWindow { get; private set; }

        /// <summary>What the host runs on a click when the app hooks no Click handler (dialog buttons, tabs).</summary>
        internal Action DefaultClick { get; set; }

        internal View.IOnTouchListener TouchListener { get; private set; }

        public IViewParent Parent { get; internal set; }

        public bool Enabled { get; set; }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        internal Color? BackgroundColor { get; private set; }

        internal Animation Animation { get; private set; }

        public int Left { get; internal set; }

        public int Top { get; internal set; }

        public int Right { get; internal set; }

        public int Bottom { get; internal set; }

        public int Width
        {
            get { return Right - Left; }
        }

        public int Height
        {
            get { return Bottom - Top; }
        }

        /// <summary>
        /// In Android, X is Left plus TranslationX, and setting X changes TranslationX; in this
        /// stub X and Y are fields of their own that Left, Top and TranslationX neither feed nor
        /// follow.
        /// </summary>
        internal float X { get; set; }

        internal float Y { get; set; }

        public ViewStates Visibility
        {
            get { return m_Visibility; }
            set
            {
                if (m_Visibility != value)
                {
                    m_Visibility = value;
                    DispatchVisibilityChanged(this, value);
                    RequestLayout();
                }
            }
        }

        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                if (AttachedWindow != null)
                {
                    return AttachedWindow.Observer;
                }
                return m_Observer ?? (m_Observer = new ViewTreeObserver());
            }
        }

        public event EventHandler Click
        {
            add
            {
                m_Click += value;
                Clickable = true;
            }
            remove
            {
                m_Click -= value;
            }
        }

        public event EventHandler<View.TouchEventArgs> Touch;

        public event EventHandler<View.KeyEventArgs> KeyPress;

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            internal TouchEventArgs(MotionEvent e)
            {
                Event = e;
                Handled = true;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; private set; }
        }

        public class KeyEventArgs : EventArgs
        {
            internal KeyEventArgs(Keycode keyCode, KeyEvent e)
            {
                KeyCode = keyCode;
                Event = e;
                Handled = true;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; private set; }

            public KeyEvent Event { get; private set; }
        }

        public void SetOnTouchListener(View.IOnTouchListener l)
        {
            TouchListener = l;
        }

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewTraversal(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return id == Id ? this : null;
        }

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        /// <summary>
        /// Padding is dropped in this stub, unlike Android, which stores it and takes it into
        /// account in measuring, layout and drawing.
        /// </summary>
        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
        }

        /// <summary>
        /// The animation is only stored here and never run, unlike Android, which plays it on the
        /// view over time.
        /// </summary>
        public void StartAnimation(Animation animation)
        {
            Animation = animation;
        }

        public void ClearAnimation()
        {
            Animation = null;
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        public void OffsetLeftAndRight(int offset)
        {
            Left += offset;
            Right += offset;
        }

        public void OffsetTopAndBottom(int offset)
        {
            Top += offset;
            Bottom += offset;
        }

        /// <summary>Offsets from the laid-out position; kept, not drawn.</summary>
        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
        }

        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
        }

        /// <summary>
        /// This stub ignores the call, unlike Android, which sets the view's scroll offsets and
        /// redraws.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
        }

        public void Invalidate()
        {
        }

        /// <summary>True when the view and its parents are visible and attached; the rectangle is the view's bounds.</summary>
        public bool GetGlobalVisibleRect(Rect r)
        {
            // The rectangle is the view's own Left, Top, Right and Bottom, relative to its parent
            // and not clipped. Android gives it in the root view's coordinates, clipped by every
            // ancestor.
            r.Set(Left, Top, Right, Bottom);
            return AttachedWindow != null && IsShown;
        }

        /// <summary>
        /// This stub always gives the whole fixed screen, unlike Android, which leaves out system
        /// bars and the area the soft keyboard covers.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            outRect.Set(0, 0, Display.ScreenWidth, Display.ScreenHeight);
        }

        internal bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                {
                    if (v.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        /// <summary>
        /// This stub always returns false and never clicks. In Android, the default handler
        /// consumes touches on a clickable or long-clickable view and performs the click when the
        /// finger lifts.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected virtual void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        /// <summary>The window's layout pass over this view.</summary>
        internal virtual void LayoutPass()
        {
            OnLayout(true, Left, Top, Right, Bottom);
        }

        public virtual void OnWindowFocusChanged(bool hasWindowFocus)
        {
        }

        internal virtual void DispatchVisibilityChanged(View changedView, ViewStates visibility)
        {
            OnVisibilityChanged(changedView, visibility);
        }

        internal virtual void DispatchAttachedToWindow(Window window)
        {
            AttachedWindow = window;
            if (m_Observer != null)
            {
                window.Observer.Merge(m_Observer);
                m_Observer = null;
            }
            OnAttachedToWindow();
            ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs());
            if (window.HasFocus)
            {
                OnWindowFocusChanged(true);
            }
            OnVisibilityChanged(this, Visibility);
        }

        internal virtual void DispatchWindowFocusChanged(bool hasFocus)
        {
            OnWindowFocusChanged(hasFocus);
        }

        internal virtual void DispatchDetachedFromWindow()
        {
            OnDetachedFromWindow();
            ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs());
            AttachedWindow = null;
        }

        internal void RequestLayout()
        {
            if (AttachedWindow != null)
            {
                AttachedWindow.LayoutRequested = true;
            }
        }

        /// <summary>A tap: Click handlers if the app hooked any, else the view's own default.</summary>
        internal virtual void PerformClick()
        {
            if (m_Click != null)
            {
                m_Click(this, EventArgs.Empty);
            }
            else if (DefaultClick != null)
            {
                DefaultClick();
            }
        }

        internal void DispatchTouch(MotionEvent e)
        {
            if (TouchListener != null && Enabled && TouchListener.OnTouch(this, e))
            {
                return;
            }
            if (Touch != null && Enabled)
            {
                var args = new TouchEventArgs(e);
                Touch(this, args);
                if (args.Handled)
                {
                    return;
                }
            }
            OnTouchEvent(e);
        }

        /// <summary>Raises KeyPress; returns whether a handler took the key.</summary>
        internal virtual bool DispatchKey(KeyEvent e)
        {
            if (KeyPress != null)
            {
                var args = new KeyEventArgs(e.KeyCode, e);
                KeyPress(this, args);
                return args.Handled;
            }
            return false;
        }
    }

    /// <summary>Moves the view at once; nothing is animated.</summary>
    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View m_View;

        internal ViewPropertyAnimator(View view)
        {
            m_View = view;
        }

        public ViewPropertyAnimator X(float value)
        {
            m_View.X = value;
            return this;
        }

        public ViewPropertyAnimator Y(float value)
        {
            m_View.Y = value;
            return this;
        }
    }

    /// <summary>One per window; GlobalLayout is raised after a change of the window's views.</summary>
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        EventHandler m_GlobalLayout;

        internal ViewTreeObserver()
        {
        }

        public event EventHandler GlobalLayout
        {
            add { m_GlobalLayout += value; }
            remove { m_GlobalLayout -= value; }
        }

        internal void Merge(ViewTreeObserver other)
        {
            m_GlobalLayout += other.m_GlobalLayout;
            other.m_GlobalLayout = null;
        }

        internal void DispatchOnGlobalLayout()
        {
            m_GlobalLayout?.Invoke(this, EventArgs.Empty);
        }
    }
}
