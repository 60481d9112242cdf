using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    /// <summary>
    /// The tab strip above a ViewPager: one tab per page, titled by the pager's adapter, in a row
    /// that scrolls sideways; a tap on a tab shows its page.
    /// </summary>
    public class SlidingTabLayout : HorizontalScrollView
    {
        private readonly LinearLayout m_TabStrip;
        private ViewPager m_ViewPager;

        public SlidingTabLayout(Context context) : this(context, null)
        {
        }

        public SlidingTabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            HorizontalScrollBarEnabled = false;
            m_TabStrip = new LinearLayout(context);
            AddView(m_TabStrip);
        }

        /// <summary>Makes the tabs of the pager's pages; call it after the pager has its adapter.</summary>
        public void SetViewPager(ViewPager viewPager)
        {
            m_ViewPager = viewPager;
            if (viewPager == null || viewPager.Adapter == null)
            {
                return;
            }
            PagerAdapter adapter = viewPager.Adapter;
            for (int i = 0; i < adapter.Count; i++)
            {
                int position = i;
                TextView tab = new TextView(Context);
                tab.Text = adapter.GetPageTitleFormatted(i)?.ToString() ?? string.Empty;
                tab.Click += (sender, e) => m_ViewPager.CurrentItem = position;
                m_TabStrip.AddView(tab);
            }
        }
    }
}
