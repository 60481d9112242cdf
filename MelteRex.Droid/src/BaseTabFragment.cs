/*
 * Hosts one child fragment per TabContentList entry, using either a ViewPager with a sliding tab
 * strip or a FragmentTabHost whose tab row is wrapped in a horizontal scroll view; Swipeable picks
 * the mode when the view is created. CurrentTab reads and writes whichever control that mode
 * created. The selected index is saved under the concrete subclass's type name when the fragment
 * is destroyed and read back right after the view is built. Activity results are forwarded to the
 * child fragment of the current tab.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace MelteRex.Droid
{
    public class BaseTabFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// Must be filled before OnCreateView, which builds every tab from it; list positions are
        /// the indexes used by CurrentTab.
        /// </summary>
        public List<TabContent> TabContentList { get; set; } = new List<TabContent>();

        /// <summary>
        /// Read in OnCreateView and by CurrentTab; changed after the view exists, CurrentTab
        /// consults a control that was never created, so it returns 0 and ignores sets.
        /// </summary>
        public bool Swipeable { get; set; } = true;

        public bool IsRecode { get; set; }

        private FragmentTabHost tabHost;

        private PagerAdapter pagerAdapter;
        private ViewPager viewPager;
        private TabWidget tabWidget;

        private HorizontalScrollView horizontalScrollView;

        private SlidingTabLayout slidingTabLayout;

        private const string keyName = "TabIndex";
        /// <summary>
        /// Display width in pixels, filled only in tab-host mode; used to size tabs and to centre
        /// the selected one.
        /// </summary>
        private int screenWidth;

        private int m_PrevTab = 0;
        /// <summary>
        /// Returns 0 when the control for the current mode has not been created yet or has been
        /// released, and a set is silently dropped in that case.
        /// </summary>
        public int CurrentTab
        {
            get
            {
                if (Swipeable)
                {
                    if (viewPager != null)
                    {
                        return viewPager.CurrentItem;
                    }
                }
                else
                {
                    if (tabHost != null)
                    {
                        return tabHost.CurrentTab;
                    }
                }
                return 0;
            }

            set
            {
                if (Swipeable)
                {
                    if (viewPager != null)
                    {
                        viewPager.CurrentItem = value;
                    }
                }
                else
                {
                    if (tabHost != null)
                    {
                        tabHost.CurrentTab = value;
                    }
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;

            // Any failure during building is shown in a message box, and the view returned may be
            // null or only partly set up.
            try
            {
                if (Swipeable)
                {
                    view = inflater.Inflate(Resource.Layout.BaseTabViewPager, container, false);

                    viewPager = view.FindViewById<ViewPager>(Resource.Id.BaseViewPager);

                    pagerAdapter = new ViewPagerAdapter(ChildFragmentManager, TabContentList);
                    viewPager.Adapter = pagerAdapter;

                    slidingTabLayout = view.FindViewById<SlidingTabLayout>(Resource.Id.BaseSlidingTabLayout);
                    slidingTabLayout.SetViewPager(viewPager);
                }
                else
                {
                    view = inflater.Inflate(Resource.Layout.BaseTabHost, container, false);

                    tabHost = view.FindViewById<FragmentTabHost>(Android.Resource.Id.TabHost);
                    tabWidget = view.FindViewById<TabWidget>(Android.Resource.Id.Tabs);
                    // Setup must come before any tab is added; fragments for the tabs are placed
                    // in the RealTabContent container and managed by this fragment's child
                    // manager.
                    tabHost.Setup(Activity, ChildFragmentManager, Resource.Id.RealTabContent);

                    InitializeHorizontalTabs();

                    SetupTabHost(TabContentList);

                    // Runs after SetupTabHost because it styles the indicator views the tabs
                    // created; called earlier it would find no tabs.
                    SetTextSizeAndColor(18, ContextCompat.GetColorStateList(Application.Context, Resource.Drawable.color_tabhost));

                    Point size = new Point();
                    Activity.WindowManager.DefaultDisplay.GetSize(size);
                    screenWidth = size.X;

                    // Tab widths are only known after layout, so sizing waits for the first global
                    // layout; the handler removes itself, so it runs once.
                    tabHost.ViewTreeObserver.GlobalLayout += SetTabWidth;

                    tabHost.TabChanged += (sender, e) => { ScrollToCurrentTab(); };
                }

                InitializeListViewTop(view, null, System.Drawing.Color.Empty, null);

                // Restored only after the pager or tab host exists, since CurrentTab ignores sets
                // until then.
                OnTabIndexRestore();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return view;
        }

        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
        }
             
        /// <summary>
        /// Calls OnResume on every child fragment except ownerFragment.
        /// </summary>
        public void Update(BaseDependOnOSFragment ownerFragment)
        {
            var fragmentList = ChildFragmentManager.Fragments;
            if (fragmentList != null)
            {
                foreach(var fragment in fragmentList)
                {
                    if (ownerFragment != fragment)
                    {
                        fragment.OnResume();
                    }
                }
            }
        }

        public override void OnStart()
        {
            if (Swipeable)
            {
                if (viewPager != null)
                {
                    // Subscribed here and removed in OnStop so repeated start and stop cycles do
                    // not stack handlers.
                    viewPager.PageSelected += OnPageSelected;
                }
            }

            base.OnStart();
        }

        public override void OnStop()
        {
            if (Swipeable)
            {
                if (viewPager != null)
                {
                    viewPager.PageSelected -= OnPageSelected;
                }
            }

            base.OnStop();
        }

        public override void OnDestroy()
        {
            // Saved before the pager is disposed, because CurrentTab would read 0 once viewPager
            // is null.
            SaveTabIndex(CurrentTab);

            if (viewPager != null)
            {
                viewPager.Dispose();
                viewPager = null;
            }

            if (pagerAdapter != null)
            {
                pagerAdapter.Dispose();
                pagerAdapter = null;
            }

            base.OnDestroy();
        }

        /// <summary>
        /// The result goes to the first child whose runtime type equals the current tab's
        /// FragmentType; the break keeps it to one fragment even when several share that type.
        /// </summary>
        public override void OnActivityResult(ResultData data)
        {
            base.OnActivityResult(data);

            var fragmentList = ChildFragmentManager.Fragments;
            if (fragmentList != null)
            {
                foreach (var fragment in fragmentList)
                {
                    var tagContent = fragment.GetType();
                    if (tagContent == (TabContentList[CurrentTab]).FragmentType)
                    {
                        ((BaseDependOnOSFragment)fragment).OnActivityResult(data);
                        break;
                    }
                }
            }
        }

        protected virtual void OnTabIndexRestore()
        {
            CurrentTab = GetTabIndex();
            m_PrevTab = CurrentTab;
        }

        /// <summary>
        /// Widens any tab narrower than an equal share of the screen; for example, 1080 px across 4
        /// tabs gives 270, so a 200 px tab becomes 270 while a 320 px tab stays as it is.
        /// </summary>
        private void SetTabWidth(object sender, EventArgs e)
        {
            int targetTabWidth = screenWidth / TabContentList.Count;
            for (int i = 0; i < TabContentList.Count; i++)
            {
                if (tabHost.TabWidget.GetChildAt(i).Width < targetTabWidth)
                {
                    ViewGroup.LayoutParams layoutParams = tabHost.TabWidget.GetChildAt(i).LayoutParameters;
                    layoutParams.Width = targetTabWidth;
                    tabHost.TabWidget.GetChildAt(i).LayoutParameters = layoutParams;
                }
            }

            tabHost.ViewTreeObserver.GlobalLayout -= SetTabWidth;
        }

        /// <summary>
        /// Moves the tab row out of its parent LinearLayout into a new horizontal scroll view
        /// inserted at position 0, so tabs wider than the screen can scroll.
        /// </summary>
        private void InitializeHorizontalTabs()
        {
            LinearLayout layout = (LinearLayout)tabWidget.Parent;

            horizontalScrollView = new HorizontalScrollView(Activity);

            horizontalScrollView.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            horizontalScrollView.HorizontalFadingEdgeEnabled = true;
            int dimension = 30;
            float scale = Resources.DisplayMetrics.Density;
            // Converts 30 dp to pixels with rounding; at density 2.0 this gives 30 × 2 + 0.5 =
            // 60.5, truncated to 60.
            int dimensionInPixels = (int)(dimension * scale + 0.5f);
            horizontalScrollView.SetFadingEdgeLength(dimensionInPixels);

            layout.AddView(horizontalScrollView, 0);
            layout.RemoveView(tabWidget);
            horizontalScrollView.AddView(tabWidget);

            horizontalScrollView.HorizontalScrollBarEnabled = false;
        }

        /// <summary>
        /// Scrolls so the selected tab sits in the middle of the screen; for example, left 600,
        /// width 200 and screen 1080 give 600 − 540 + 100 = 160, and tabs near the start clamp to
        /// 0.
        /// </summary>
        private void ScrollToCurrentTab()
        {
            var tabLeft = tabWidget.GetChildAt(tabHost.CurrentTab).Left;
            int scrollPos = 0;

            scrollPos = tabLeft - screenWidth / 2 + tabWidget.GetChildAt(tabHost.CurrentTab).Width / 2;

            if (scrollPos < 0)
            {
                scrollPos = 0;
            }

            horizontalScrollView.ScrollTo(scrollPos, 0);
        }

        private void SetupTabHost(List<TabContent> tabContentList)
        {
            for (int i = 0; i < tabContentList.Count; i++)
            {
                AddTab(tabHost, tabContentList[i].Name, tabContentList[i].FragmentType);
            }
        }

        /// <summary>
        /// The name serves as both the tab's tag and its label; the tab host creates the fragment
        /// from its type with no arguments.
        /// </summary>
        private void AddTab(FragmentTabHost tabHost, string name, Type fragmentType)
        {
            TabHost.TabSpec tabSpec = tabHost.NewTabSpec(name);
            tabSpec.SetIndicator(name);
            tabHost.AddTab(tabSpec, Java.Lang.Class.FromType(fragmentType), null);
        }

        /// <summary>
        /// Looks only at the direct children of each tab indicator and restyles those that are
        /// TextViews; the size is in sp, and a null colour list leaves colours unchanged.
        /// </summary>
        private void SetTextSizeAndColor(float sizeSP, Android.Content.Res.ColorStateList colorList)
        {
            if (tabWidget != null)
            {
                for (int i = 0; i < tabWidget.ChildCount; i++)
                {
                    ViewGroup viewGroup = tabWidget.GetChildAt(i) as ViewGroup;
                    for (int j = 0; j < viewGroup.ChildCount; j++)
                    {
                        TextView textView = viewGroup.GetChildAt(j) as TextView;
                        if (textView != null)
                        {
                            textView.SetTextSize(ComplexUnitType.Sp, sizeSP);
                            if (colorList != null)
                            {
                                textView.SetTextColor(colorList);
                            }
                        }
                    }
                }
            }
        }

        private void SaveTabIndex(int index)
        {
            // The full type name is the key, so each subclass remembers its own tab.
            string key = this.GetType().ToString();
            RegistryMgr.SetValue<int>(keyName, key, index);
        }

        private int GetTabIndex()
        {
            string key = this.GetType().ToString();
            // Falls back to 0, the first tab, when nothing has been saved for this type.
            return RegistryMgr.GetValue<int>(keyName, key, 0);
        }
    }

    /// <summary>
    /// Pairs the fragment type shown in a tab with the tab's label.
    /// </summary>
    public class TabContent
    {
        public TabContent(Type fragmentType, string name)
        {
            FragmentType = fragmentType;
            Name = name;
        }

        public Type FragmentType { get; set; }

        public string Name { get; set; }
    }
}
