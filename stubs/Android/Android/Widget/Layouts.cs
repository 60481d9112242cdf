// Stands in for the Android platform (Mono.Android): Android.Widget layouts and tabs, headless.
// See README. Layouts keep their children and parameters; nothing is measured.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum LayoutRules
    {
        Above = 2,
        AlignParentTop = 10,
    }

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

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height)
        {
            return new LayoutParams(width, height);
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

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }
        }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height)
        {
            return new LayoutParams(width, height);
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly HashSet<LayoutRules> m_Rules = new HashSet<LayoutRules>();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            internal ICollection<LayoutRules> Rules
            {
                get { return m_Rules; }
            }

            public void AddRule(LayoutRules verb)
            {
                m_Rules.Add(verb);
            }

            public void RemoveRule(LayoutRules verb)
            {
                m_Rules.Remove(verb);
            }
        }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height)
        {
            return new LayoutParams(width, height);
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

        public bool HorizontalFadingEdgeEnabled { get; set; }

        public bool HorizontalScrollBarEnabled { get; set; }

        internal int FadingEdgeLength { get; private set; }

        public void SetFadingEdgeLength(int length)
        {
            FadingEdgeLength = length;
        }
    }

    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context)
        {
        }

        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>The strip of tab indicators; a tap on an indicator selects its tab.</summary>
    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context)
        {
        }

        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TabWidget(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// This only adds the child. Android's TabWidget also makes it focusable and clickable and
        /// wires its click to select the tab at its index. Here that happens only for indicators
        /// added through AddTabSpec.
        /// </summary>
        public override void AddView(View child)
        {
            base.AddView(child);
        }
    }

    public class TabHost : FrameLayout
    {
        readonly List<TabSpec> m_Tabs = new List<TabSpec>();
        int m_CurrentTab = -1;

        public TabHost(Context context) : base(context)
        {
        }

        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public sealed class TabSpec : Java.Lang.Object
        {
            internal TabSpec(string tag)
            {
                SpecTag = tag;
            }

            internal string SpecTag { get; private set; }

            internal string Label { get; private set; }

            internal View Indicator { get; private set; }

            public TabSpec SetIndicator(string label)
            {
                Label = label;
                return this;
            }

            public TabSpec SetIndicator(View view)
            {
                Indicator = view;
                return this;
            }
        }

        public class TabChangeEventArgs : EventArgs
        {
            internal TabChangeEventArgs(string tabId)
            {
                TabId = tabId;
            }

            public string TabId { get; private set; }
        }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        public TabWidget TabWidget
        {
            get { return FindViewById(Android.Resource.Id.Tabs) as TabWidget; }
        }

        internal IList<TabSpec> Tabs
        {
            get { return m_Tabs; }
        }

        public int CurrentTab
        {
            get { return m_CurrentTab; }
            set
            {
                if (value < 0 || value >= m_Tabs.Count || value == m_CurrentTab)
                {
                    return;
                }
                m_CurrentTab = value;
                OnTabChanged(m_Tabs[value].SpecTag);
                TabChanged?.Invoke(this, new TabChangeEventArgs(m_Tabs[value].SpecTag));
            }
        }

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec(tag);
        }

        /// <summary>Adds the indicator (a label gives an icon and a text view) to the tab widget; the first tab becomes current.</summary>
        internal void AddTabSpec(TabSpec tabSpec)
        {
            // With no indicator set, a blank label indicator is built here. Android's addTab
            // throws IllegalArgumentException when no indicator was set, and also when no content
            // was set, which this stub has no way to set.
            View indicator = tabSpec.Indicator;
            if (indicator == null)
            {
                var layout = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                layout.AddViewInternal(new ImageView(Context), -1);
                layout.AddViewInternal(new TextView(Context) { Text = tabSpec.Label ?? string.Empty }, -1);
                indicator = layout;
            }
            int index = m_Tabs.Count;
            indicator.DefaultClick = () => CurrentTab = index;
            m_Tabs.Add(tabSpec);
            TabWidget.AddView(indicator);
            if (m_CurrentTab == -1)
            {
                CurrentTab = 0;
            }
        }

        internal virtual void OnTabChanged(string tabId)
        {
        }
    }
}
