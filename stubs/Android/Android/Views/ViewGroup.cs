// Stands in for the Android platform (Mono.Android): Android.Views.ViewGroup and the window, headless.
// See README.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> m_Children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// These margins are stored, but the window's layout pass in this stub never reads
            /// them. Android places and sizes a child inside its margins.
            /// </summary>
            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            internal int RightMargin { get; set; }

            internal int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }

        public int ChildCount
        {
            get { return m_Children.Count; }
        }

        internal IList<View> Children
        {
            get { return m_Children; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < m_Children.Count ? m_Children[index] : null;
        }

        public virtual void AddView(View child)
        {
            AddViewInternal(child, -1);
        }

        public void AddView(View child, int index)
        {
            AddViewInternal(child, index);
        }

        public void RemoveView(View view)
        {
            int index = m_Children.IndexOf(view);
            if (index >= 0)
            {
                RemoveViewAt(index);
            }
        }

        /// <summary>
        /// This stub drops the flag, unlike Android, which records it and passes it up the parent
        /// chain so that ancestors skip intercepting the touch events that follow.
        /// </summary>
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
        }

        /// <summary>The layout parameters a child of this group gets from the layout file.</summary>
        internal virtual LayoutParams GenerateLayoutParams(int width, int height)
        {
            return new MarginLayoutParams(width, height);
        }

        internal void AddViewInternal(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            if (child.LayoutParameters == null)
            {
                child.LayoutParameters = GenerateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            }
            // Any index outside the list appends the child. Android also appends for a negative
            // index, but it throws IndexOutOfBoundsException for an index past the child count.
            if (index < 0 || index > m_Children.Count)
            {
                index = m_Children.Count;
            }
            m_Children.Insert(index, child);
            child.Parent = this;
            if (AttachedWindow != null)
            {
                child.DispatchAttachedToWindow(AttachedWindow);
            }
            RequestLayout();
        }

        internal void RemoveViewAt(int index)
        {
            View child = m_Children[index];
            RequestLayout();
            // The layout request comes before the removal. The child is removed from the list
            // before it is detached, so a detach handler no longer finds it among its parent's
            // children.
            m_Children.RemoveAt(index);
            if (child.AttachedWindow != null)
            {
                child.DispatchDetachedFromWindow();
            }
            child.Parent = null;
        }

        internal void RemoveAllViewsInternal()
        {
            while (m_Children.Count > 0)
            {
                RemoveViewAt(m_Children.Count - 1);
            }
        }

        /// <summary>The children a user sees now; a pager shows only its current page.</summary>
        internal virtual IEnumerable<View> ShownChildren
        {
            get { return m_Children.ToArray(); }
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            foreach (View child in m_Children.ToArray())
            {
                View found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override void DispatchVisibilityChanged(View changedView, ViewStates visibility)
        {
            base.DispatchVisibilityChanged(changedView, visibility);
            foreach (View child in m_Children.ToArray())
            {
                child.DispatchVisibilityChanged(changedView, visibility);
            }
        }

        internal override void DispatchAttachedToWindow(Window window)
        {
            base.DispatchAttachedToWindow(window);
            foreach (View child in m_Children.ToArray())
            {
                child.DispatchAttachedToWindow(window);
            }
        }

        internal override void DispatchWindowFocusChanged(bool hasFocus)
        {
            base.DispatchWindowFocusChanged(hasFocus);
            foreach (View child in m_Children.ToArray())
            {
                child.DispatchWindowFocusChanged(hasFocus);
            }
        }

        internal override void DispatchDetachedFromWindow()
        {
            foreach (View child in m_Children.ToArray())
            {
                child.DispatchDetachedFromWindow();
            }
            base.DispatchDetachedFromWindow();
        }
    }

    /// <summary>The top view of an activity or dialog; ids are found below it.</summary>
    internal sealed class DecorView : ViewGroup
    {
        public DecorView(Context context) : base(context)
        {
        }
    }

    [Flags]
    public enum GravityFlags
    {
        Top = 0x30,
        Center = 0x11,
    }

    [Flags]
    public enum SoftInput
    {
        StateAlwaysHidden = 0x03,
        AdjustPan = 0x20,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public GravityFlags Gravity { get; set; }
    }

    /// <summary>An activity's or dialog's window, with one decor view and one tree observer.</summary>
    public class Window : Java.Lang.Object
    {
        readonly DecorView m_Decor;
        WindowManagerLayoutParams m_Attributes = new WindowManagerLayoutParams();

        internal Window(Context context)
        {
            Observer = new ViewTreeObserver();
            m_Decor = new DecorView(context);
            m_Decor.Id = Android.Resource.Id.Content;
            m_Decor.DispatchAttachedToWindow(this);
            LayoutRequested = true;
        }

        public View DecorView
        {
            get { return m_Decor; }
        }

        public WindowManagerLayoutParams Attributes
        {
            get { return m_Attributes; }
            set { m_Attributes = value; }
        }

        internal ViewTreeObserver Observer { get; private set; }

        internal bool LayoutRequested { get; set; }

        internal bool HasFocus { get; private set; }

        internal void SetFocus(bool hasFocus)
        {
            if (HasFocus != hasFocus)
            {
                HasFocus = hasFocus;
                m_Decor.DispatchWindowFocusChanged(hasFocus);
            }
        }

        internal void SetContentView(View view)
        {
            m_Decor.RemoveAllViewsInternal();
            if (view.LayoutParameters == null)
            {
                view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            }
            m_Decor.AddViewInternal(view, -1);
        }

        internal ViewGroup ContentParent
        {
            get { return m_Decor; }
        }

        internal View FindViewById(int id)
        {
            return m_Decor.FindViewTraversal(id);
        }

        /// <summary>After a change: views take their sizes, adapter views build their rows, then GlobalLayout is raised.</summary>
        internal void PerformLayout()
        {
            int passes = 0;
            while (LayoutRequested && passes++ < 10)
            {
                LayoutRequested = false;
                Layout(m_Decor);
                Observer.DispatchOnGlobalLayout();
            }
        }

        /// <summary>
        /// The window fills the screen; a view as wide or high as match_parent takes its parent's width
        /// or height, a weighted 0dp one of a linear layout its share of what the others leave (their
        /// sizes given in the layout; wrap_content counts 0). Other sizes stay as the app sets them.
        /// </summary>
        static void Layout(View view)
        {
            var parent = view.Parent as ViewGroup;
            ViewGroup.LayoutParams lp = view.LayoutParameters;
            if (parent == null)
            {
                // This stub sizes the top view to the fixed screen. It applies no gravity and
                // leaves no room for system bars, unlike an Android window.
                view.Right = view.Left + DisplayMetrics.Screen.WidthPixels;
                view.Bottom = view.Top + DisplayMetrics.Screen.HeightPixels;
            }
            else if (lp != null)
            {
                var linear = parent as Android.Widget.LinearLayout;
                bool vertical = linear != null && linear.Orientation == Android.Widget.Orientation.Vertical;
                if (lp.Width == ViewGroup.LayoutParams.MatchParent || (linear != null && !vertical && lp.Width == 0))
                {
                    view.Right = view.Left + (lp.Width == 0 ? Share(linear, view, false) : parent.Width);
                }
                if (lp.Height == ViewGroup.LayoutParams.MatchParent || (vertical && lp.Height == 0))
                {
                    view.Bottom = view.Top + (lp.Height == 0 ? Share(linear, view, true) : parent.Height);
                }
            }
            view.LayoutPass();
            var group = view as ViewGroup;
            if (group != null)
            {
                foreach (View child in group.Children.ToArray())
                {
                    Layout(child);
                }
            }
        }

        /// <summary>A weighted child's part of the length that the linear layout's other shown children leave.</summary>
        static int Share(Android.Widget.LinearLayout parent, View child, bool vertical)
        {
            int rest = vertical ? parent.Height : parent.Width;
            float weights = 0;
            foreach (View sibling in parent.Children.Where(c => c.Visibility != ViewStates.Gone))
            {
                var lp = sibling.LayoutParameters as Android.Widget.LinearLayout.LayoutParams;
                int length = sibling.LayoutParameters == null ? 0 : vertical ? sibling.LayoutParameters.Height : sibling.LayoutParameters.Width;
                if (lp != null && lp.Weight > 0 && length == 0)
                {
                    weights += lp.Weight;
                }
                else
                {
                    rest -= Math.Max(length, 0);
                }
            }
            var own = child.LayoutParameters as Android.Widget.LinearLayout.LayoutParams;
            // The share is truncated to whole pixels. For example, three equal weights over 1080
            // pixels give each child 360, and 1000 pixels over three give 333 each. Android's
            // weightSum is not consulted.
            return own == null || own.Weight <= 0 ? 0 : (int)(Math.Max(rest, 0) * own.Weight / weights);
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();

        public Display DefaultDisplay
        {
            get { return Display.Instance; }
        }
    }

    /// <summary>A fixed screen of 1080 x 1920 pixels.</summary>
    public sealed class Display : Java.Lang.Object
    {
        internal const int ScreenWidth = 1080;
        internal const int ScreenHeight = 1920;
        internal static readonly Display Instance = new Display();

        Display()
        {
        }

        public void GetSize(Point outSize)
        {
            outSize.X = ScreenWidth;
            outSize.Y = ScreenHeight;
        }
    }
}
