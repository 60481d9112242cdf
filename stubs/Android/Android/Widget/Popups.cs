// Stands in for the Android platform (Mono.Android): toasts, popup menus and web views, headless.
// See README. What is shown is kept where the host program reads and answers it (Android.App.Host).
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        public Toast(Context context)
        {
            Context = context;
        }

        internal Context Context { get; private set; }

        public View View { get; set; }

        public ToastLength Duration { get; set; }

        public void Show()
        {
            Host.ShowToast(this);
        }

        public void Cancel()
        {
            Host.CancelToast(this);
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        readonly Menu m_Menu = new Menu();

        /// <summary>
        /// The context is ignored here; only the anchor is kept.
        /// </summary>
        public PopupMenu(Context context, View anchor)
        {
            Anchor = anchor;
        }

        internal View Anchor { get; private set; }

        public IMenu Menu
        {
            get { return m_Menu; }
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public class MenuItemClickEventArgs : EventArgs
        {
            internal MenuItemClickEventArgs(IMenuItem item)
            {
                Item = item;
                Handled = true;
            }

            public IMenuItem Item { get; private set; }

            internal bool Handled { get; set; }
        }

        public void Show()
        {
            Host.ShowPopupMenu(this);
        }

        internal void Choose(IMenuItem item)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item));
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool BuiltInZoomControls { get; set; }
    }

    /// <summary>Keeps the address it is told to load; no page is fetched or shown.</summary>
    public class WebView : Android.Views.View
    {
        readonly WebSettings m_Settings = new WebSettings();

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings
        {
            get { return m_Settings; }
        }

        internal string Url { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
        }
    }
}
