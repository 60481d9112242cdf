// Stands in for the Android support library (Xamarin.Android.Support.v4/v7): tab host, view pager,
// adapters, compat helpers, app-compat activity and toolbar, headless. See README.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    /// <summary>Each tab's fragment is made from its class and shown in the container when the tab is current.</summary>
    public class FragmentTabHost : TabHost
    {
        readonly List<TabInfo> m_Infos = new List<TabInfo>();
        FragmentManager m_Manager;
        int m_ContainerId;
        TabInfo m_LastTab;
        bool m_Attached;

        sealed class TabInfo
        {
            public string Tag;
            public Type Type;
            public Bundle Args;
            public Fragment Fragment;
        }

        public FragmentTabHost(Context context) : base(context)
        {
        }

        public FragmentTabHost(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Only the manager and container id are kept. The context is ignored and the tab host's
        /// own setup is not run here, unlike the support library, which also builds the tab widget
        /// and content frame and gives the container its id.
        /// </summary>
        public void Setup(Context context, FragmentManager manager, int containerId)
        {
            m_Manager = manager;
            m_ContainerId = containerId;
        }

        public void AddTab(TabSpec tabSpec, Java.Lang.Class clss, Bundle args)
        {
            var info = new TabInfo { Tag = tabSpec.SpecTag, Type = clss.Type, Args = args };
            if (m_Attached)
            {
                info.Fragment = m_Manager.FindFragmentByTag(info.Tag);
                if (info.Fragment != null && !info.Fragment.Detached)
                {
                    FragmentTransaction ft = m_Manager.BeginTransaction();
                    ft.Detach(info.Fragment);
                    ft.Commit();
                }
            }
            m_Infos.Add(info);
            // The spec is added as given, where the support library first gives it a placeholder
            // content factory.
            AddTabSpec(tabSpec);
        }

        internal override void DispatchAttachedToWindow(Window window)
        {
            base.DispatchAttachedToWindow(window);
            if (m_Attached || m_Manager == null)
            {
                return;
            }
            m_Attached = true;
            string current = CurrentTab >= 0 ? m_Infos[CurrentTab].Tag : null;
            FragmentTransaction ft = null;
            foreach (TabInfo info in m_Infos)
            {
                info.Fragment = m_Manager.FindFragmentByTag(info.Tag);
                if (info.Fragment != null && !info.Fragment.Detached)
                {
                    if (info.Tag == current)
                    {
                        m_LastTab = info;
                    }
                    else
                    {
                        ft = ft ?? m_Manager.BeginTransaction();
                        ft.Detach(info.Fragment);
                    }
                }
            }
            ft = DoTabChanged(current, ft);
            if (ft != null)
            {
                ft.Commit();
                m_Manager.ExecPendingActions();
            }
        }

        internal override void DispatchDetachedFromWindow()
        {
            m_Attached = false;
            base.DispatchDetachedFromWindow();
        }

        internal override void OnTabChanged(string tabId)
        {
            if (m_Attached)
            {
                FragmentTransaction ft = DoTabChanged(tabId, null);
                if (ft != null)
                {
                    ft.Commit();
                }
            }
        }

        FragmentTransaction DoTabChanged(string tag, FragmentTransaction ft)
        {
            TabInfo next = m_Infos.FirstOrDefault(i => i.Tag == tag);
            if (next == null || m_LastTab == next)
            {
                return ft;
            }
            ft = ft ?? m_Manager.BeginTransaction();
            if (m_LastTab != null && m_LastTab.Fragment != null)
            {
                ft.Detach(m_LastTab.Fragment);
            }
            if (next.Fragment == null)
            {
                next.Fragment = (Fragment)Activator.CreateInstance(next.Type);
                next.Fragment.Arguments = next.Args;
                ft.Add(m_ContainerId, next.Fragment, next.Tag);
            }
            else
            {
                ft.Attach(next.Fragment);
            }
            m_LastTab = next;
            return ft;
        }
    }

    /// <summary>Each page is a fragment, added to the pager through the manager and kept (detached) when off screen;
    /// only the current page's options menu is shown.</summary>
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager m_Manager;
        FragmentTransaction m_CurTransaction;
        Fragment m_CurrentPrimaryItem;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            m_Manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            m_CurTransaction = m_CurTransaction ?? m_Manager.BeginTransaction();
            // The tag is built from the position itself. The support library builds it from
            // GetItemId, which defaults to the position but can be overridden, and this stub has
            // no GetItemId.
            string name = "android:switcher:" + container.Id + ":" + position;
            Fragment fragment = m_Manager.FindFragmentByTag(name);
            if (fragment != null)
            {
                m_CurTransaction.Attach(fragment);
            }
            else
            {
                fragment = GetItem(position);
                m_CurTransaction.Add(container.Id, fragment, name);
            }
            if (fragment != m_CurrentPrimaryItem)
            {
                fragment.SetMenuVisibility(false);
            }
            return fragment;
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            var fragment = (Fragment)objectValue;
            if (fragment != m_CurrentPrimaryItem)
            {
                m_CurrentPrimaryItem?.SetMenuVisibility(false);
                fragment?.SetMenuVisibility(true);
                m_CurrentPrimaryItem = fragment;
            }
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            m_CurTransaction = m_CurTransaction ?? m_Manager.BeginTransaction();
            m_CurTransaction.Detach((Fragment)objectValue);
        }

        internal override void FinishUpdate(ViewGroup container)
        {
            if (m_CurTransaction != null)
            {
                m_CurTransaction.Commit();
                m_CurTransaction = null;
                m_Manager.ExecPendingActions();
            }
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue)
        {
            return ((Fragment)objectValue).View == view;
        }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal const int PositionUnchanged = -1;
        internal const int PositionNone = -2;

        internal event Action DataSetChanged;

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new NotSupportedException("Required method instantiateItem was not overridden");
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            throw new NotSupportedException("Required method destroyItem was not overridden");
        }

        public virtual int GetItemPosition(Java.Lang.Object objectValue)
        {
            return PositionUnchanged;
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        internal virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
        }

        internal virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke();
        }
    }

    /// <summary>Keeps the current page and one page either side; only the current page is shown to the host.</summary>
    public class ViewPager : ViewGroup
    {
        sealed class ItemInfo
        {
            public int Position;
            public Java.Lang.Object Object;
        }

        readonly List<ItemInfo> m_Items = new List<ItemInfo>();
        PagerAdapter m_Adapter;
        IOnPageChangeListener m_Listener;
        int m_CurItem;
        bool m_NeedsPopulate;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            internal PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get { return m_Adapter; }
            set
            {
                if (m_Adapter != null)
                {
                    m_Adapter.DataSetChanged -= OnDataSetChanged;
                    m_Adapter.StartUpdate(this);
                    foreach (ItemInfo item in m_Items)
                    {
                        m_Adapter.DestroyItem(this, item.Position, item.Object);
                    }
                    m_Adapter.FinishUpdate(this);
                    m_Items.Clear();
                    RemoveAllViewsInternal();
                }
                m_Adapter = value;
                m_CurItem = 0;
                if (m_Adapter != null)
                {
                    m_Adapter.DataSetChanged += OnDataSetChanged;
                    Populate();
                }
            }
        }

        public int CurrentItem
        {
            get { return m_CurItem; }
            set { SetCurrentItem(value, false); }
        }

        /// <summary>
        /// smoothScroll is ignored and the page changes at once, where the library's pager can
        /// animate the move.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (m_Adapter == null || m_Adapter.Count == 0)
            {
                return;
            }
            item = Math.Max(0, Math.Min(item, m_Adapter.Count - 1));
            if (item == m_CurItem && m_Items.Count > 0)
            {
                return;
            }
            m_CurItem = item;
            Populate();
            // Only OnPageSelected reaches the listener. OnPageScrolled and
            // OnPageScrollStateChanged are never called here, unlike the library's pager, which
            // reports scrolling as well.
            m_Listener?.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        public void SetOnPageChangeListener(IOnPageChangeListener listener)
        {
            m_Listener = listener;
        }

        void OnDataSetChanged()
        {
            m_Adapter.StartUpdate(this);
            foreach (ItemInfo item in m_Items.ToArray())
            {
                // Only PositionNone is acted on. An item given a new position keeps its old one
                // here, where the library's pager moves it to the position the adapter returns.
                if (m_Adapter.GetItemPosition(item.Object) == PagerAdapter.PositionNone)
                {
                    m_Items.Remove(item);
                    m_Adapter.DestroyItem(this, item.Position, item.Object);
                }
            }
            m_Adapter.FinishUpdate(this);
            m_CurItem = Math.Max(0, Math.Min(m_CurItem, m_Adapter.Count - 1));
            Populate();
        }

        /// <summary>Pages are made once the pager is laid out in a window, as a real pager does on measure.</summary>
        void Populate()
        {
            if (AttachedWindow == null)
            {
                m_NeedsPopulate = true;
                return;
            }
            m_NeedsPopulate = false;
            int count = m_Adapter.Count;
            m_Adapter.StartUpdate(this);
            foreach (ItemInfo item in m_Items.ToArray())
            {
                if (Math.Abs(item.Position - m_CurItem) > 1 || item.Position >= count)
                {
                    m_Items.Remove(item);
                    m_Adapter.DestroyItem(this, item.Position, item.Object);
                }
            }
            for (int position = Math.Max(0, m_CurItem - 1); position <= Math.Min(count - 1, m_CurItem + 1); position++)
            {
                if (!m_Items.Any(i => i.Position == position))
                {
                    m_Items.Add(new ItemInfo { Position = position, Object = m_Adapter.InstantiateItem(this, position) });
                }
            }
            m_Adapter.SetPrimaryItem(this, m_CurItem, m_Items.FirstOrDefault(i => i.Position == m_CurItem)?.Object);
            m_Adapter.FinishUpdate(this);
        }

        internal override void LayoutPass()
        {
            if (m_NeedsPopulate && m_Adapter != null && AttachedWindow != null)
            {
                Populate();
            }
            base.LayoutPass();
        }

        internal override IEnumerable<Android.Views.View> ShownChildren
        {
            get
            {
                ItemInfo current = m_Items.FirstOrDefault(i => i.Position == m_CurItem);
                if (current == null)
                {
                    return Enumerable.Empty<Android.Views.View>();
                }
                return Children.Where(child => m_Adapter.IsViewFromObject(child, current.Object)).ToArray();
            }
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static ColorStateList GetColorStateList(Context context, int id)
        {
            // The context is ignored and the list is made from the id alone, where the library
            // loads the color resource through the context.
            return new ColorStateList(id);
        }
    }

    public static class FileProvider
    {
        /// <summary>A content URI naming the file under the provider's authority.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // The URI is always the authority, then /files, then the absolute path, with no check.
            // The library maps the path through the provider's configured roots and throws for a
            // file outside them.
            return Android.Net.Uri.Parse("content://" + authority + "/files" + file.AbsolutePath);
        }
    }
}

namespace Android.Support.V4.Widget
{
    // Named by using directives of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}

namespace Android.Support.Design.Widget
{
    // Named by using directives of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal string Title { get; set; }
    }
}

namespace Android.Support.V7.App
{
    /// <summary>The bar over the activity: the toolbar the activity set, or none.</summary>
    public class ActionBar : Java.Lang.Object
    {
        readonly Android.Support.V7.Widget.Toolbar m_Toolbar;

        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            m_Toolbar = toolbar;
        }

        public string Title
        {
            get { return m_Toolbar.Title; }
            set { m_Toolbar.Title = value; }
        }
    }

    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
        }
    }
}
