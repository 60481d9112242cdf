// Stands in for the Android platform (Mono.Android): Android.Views menus, input events, surfaces,
// animations and input methods, headless. See README.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);

        void Clear();

        IMenuItem GetItem(int index);

        int Size();
    }

    /// <summary>A menu item; the host reads its title.</summary>
    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int groupId, int itemId, int order, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int GroupId { get; private set; }

        public int ItemId { get; private set; }

        public int Order { get; private set; }

        public string Title { get; private set; }

        public override string ToString()
        {
            return Title;
        }
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> m_Items = new List<MenuItem>();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(groupId, itemId, order, title);
            int index = m_Items.FindIndex(i => i.Order > order);
            m_Items.Insert(index < 0 ? m_Items.Count : index, item);
            return item;
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public IMenuItem GetItem(int index)
        {
            return m_Items[index];
        }

        public int Size()
        {
            return m_Items.Count;
        }

        public IReadOnlyList<MenuItem> Items
        {
            get { return m_Items; }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater()
        {
        }
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; private set; }

        public Keycode KeyCode { get; private set; }
    }

    [Flags]
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 0xff,
    }

    /// <summary>A touch at one or more points; the host program makes them.</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float[] m_X;
        readonly float[] m_Y;

        internal MotionEvent(MotionEventActions action, float[] x, float[] y)
        {
            Action = action;
            m_X = x;
            m_Y = y;
        }

        public MotionEventActions Action { get; private set; }

        public int PointerCount
        {
            get { return m_X.Length; }
        }

        public int GetPointerId(int pointerIndex)
        {
            // The id is always the index here. On a device a pointer keeps its id while its index
            // can change as other pointers go up.
            return pointerIndex;
        }

        public float GetX()
        {
            return m_X[0];
        }

        public float GetX(int pointerIndex)
        {
            return m_X[pointerIndex];
        }

        public float GetY()
        {
            return m_Y[0];
        }

        public float GetY(int pointerIndex)
        {
            return m_Y[pointerIndex];
        }
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);

        void SurfaceCreated(ISurfaceHolder holder);

        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);

        Canvas LockCanvas();

        void UnlockCanvasAndPost(Canvas canvas);
    }

    /// <summary>The surface exists while the view is attached; its size is the screen's, and drawing on it shows nothing.</summary>
    public class SurfaceView : View
    {
        readonly SurfaceHolder m_Holder;

        public SurfaceView(Context context) : base(context)
        {
            m_Holder = new SurfaceHolder();
        }

        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            m_Holder = new SurfaceHolder();
        }

        public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            m_Holder = new SurfaceHolder();
        }

        public ISurfaceHolder Holder
        {
            get { return m_Holder; }
        }

        internal override void DispatchAttachedToWindow(Window window)
        {
            base.DispatchAttachedToWindow(window);
            m_Holder.Create();
        }

        internal override void DispatchDetachedFromWindow()
        {
            m_Holder.Destroy();
            base.DispatchDetachedFromWindow();
        }

        internal override void LayoutPass()
        {
            base.LayoutPass();
            m_Holder.Resize(Width, Height);
        }

        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            readonly List<ISurfaceHolderCallback> m_Callbacks = new List<ISurfaceHolderCallback>();
            volatile bool m_Valid;
            volatile int m_Width;
            volatile int m_Height;

            public void AddCallback(ISurfaceHolderCallback callback)
            {
                m_Callbacks.Add(callback);
            }

            public Canvas LockCanvas()
            {
                return m_Valid && m_Width > 0 && m_Height > 0 ? new Canvas(m_Width, m_Height) : null;
            }

            public void UnlockCanvasAndPost(Canvas canvas)
            {
            }

            /// <summary>
            /// Only SurfaceCreated is sent here, and SurfaceChanged waits for the next layout pass
            /// through Resize. The platform follows creation with a size change at once.
            /// </summary>
            public void Create()
            {
                m_Valid = true;
                foreach (ISurfaceHolderCallback callback in m_Callbacks.ToArray())
                {
                    callback.SurfaceCreated(this);
                }
            }

            /// <summary>The surface takes the view's size from the layout; a new size is told as a phone tells it.</summary>
            public void Resize(int width, int height)
            {
                if (!m_Valid || (width == m_Width && height == m_Height))
                {
                    return;
                }
                m_Width = width;
                m_Height = height;
                foreach (ISurfaceHolderCallback callback in m_Callbacks.ToArray())
                {
                    callback.SurfaceChanged(this, Format.Rgba8888, width, height);
                }
            }

            public void Destroy()
            {
                foreach (ISurfaceHolderCallback callback in m_Callbacks.ToArray())
                {
                    callback.SurfaceDestroyed(this);
                }
                m_Valid = false;
                m_Width = 0;
                m_Height = 0;
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Done = 6,
    }

    /// <summary>There is no soft keyboard; the host types into views.</summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        InputMethodManager()
        {
        }

        public bool ShowSoftInput(View view, int flags)
        {
            // Flags are ignored and the answer is always true, where the platform returns false
            // when the view is not the one the input method serves.
            return true;
        }
    }
}

namespace Android.Views.Animations
{
    public enum RepeatMode
    {
        Restart = 1,
        Reverse = 2,
    }

    /// <summary>Kept on the view that starts it; nothing moves.</summary>
    public abstract class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        public long Duration { get; set; }

        public int RepeatCount { get; set; }

        /// <summary>
        /// Unset, this is 0, which is neither Restart nor Reverse. The platform's animation starts
        /// with Restart.
        /// </summary>
        public RepeatMode RepeatMode { get; set; }
    }

    public class AlphaAnimation : Animation
    {
        /// <summary>
        /// Both alpha values are ignored here. The platform's animation keeps them to fade the
        /// view.
        /// </summary>
        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
        }
    }
}

namespace Android.Views.Accessibility
{
    // Named by a using directive of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}
