// Stands in for the Android platform (Mono.Android): Android.Widget adapter views and adapters, headless.
// See README. Rows are built through the adapter's GetView on the layout pass after a change; an item
// handed out by GetItem/GetItemAtPosition is a Java.Lang.Object whose Instance is the app's item.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public interface IListAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);

        bool IsEnabled(int position);
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter()
        {
        }

        internal event Action DataSetChanged;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual bool IsEnabled(int position)
        {
            return true;
        }

        public virtual void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return Java.Lang.Holder.Wrap(this[position]);
        }
    }

    /// <summary>Rows from a layout with one text view showing each item; the default filter keeps items that start with the typed text.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>, IFilterable
    {
        readonly LayoutInflater m_Inflater;
        readonly int m_Resource;
        List<T> m_Objects;
        List<T> m_Original;
        Filter m_Filter;

        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            m_Resource = resource;
            m_Inflater = LayoutInflater.From(context);
            m_Objects = new List<T>(objects);
        }

        public override int Count
        {
            get { return m_Objects.Count; }
        }

        public override T this[int position]
        {
            get { return m_Objects[position]; }
        }

        public new T GetItem(int position)
        {
            return m_Objects[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// While a filter is in place, this adds to both the unfiltered list and the shown list, so
        /// new items show at once. Android adds only to the unfiltered list then, and the shown
        /// list keeps the last filter's result until the next filtering.
        /// </summary>
        public void AddAll(ICollection<T> collection)
        {
            (m_Original ?? m_Objects).AddRange(collection);
            if (m_Original != null)
            {
                m_Objects.AddRange(collection);
            }
            NotifyDataSetChanged();
        }

        /// <summary>
        /// This empties both lists. Android clears only the unfiltered list while a filter is in
        /// place.
        /// </summary>
        public void Clear()
        {
            m_Original?.Clear();
            m_Objects.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A row with no text view anywhere in it comes back here without text. Android's
        /// ArrayAdapter, built without a field id, casts the whole row to a text view and throws
        /// IllegalStateException when it is not one.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? m_Inflater.Inflate(m_Resource, parent, false);
            TextView text = FirstTextView(view);
            if (text != null)
            {
                object item = this[position];
                text.Text = item == null ? string.Empty : item.ToString();
            }
            return view;
        }

        static TextView FirstTextView(View view)
        {
            var text = view as TextView;
            if (text != null)
            {
                return text;
            }
            var group = view as ViewGroup;
            return group == null ? null : group.Children.Select(FirstTextView).FirstOrDefault(t => t != null);
        }

        public virtual Filter Filter
        {
            get { return m_Filter ?? (m_Filter = new ArrayFilter(this)); }
        }

        sealed class ArrayFilter : Filter
        {
            readonly ArrayAdapter<T> m_Adapter;

            public ArrayFilter(ArrayAdapter<T> adapter)
            {
                m_Adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                List<T> all;
                lock (m_Adapter)
                {
                    if (m_Adapter.m_Original == null)
                    {
                        m_Adapter.m_Original = new List<T>(m_Adapter.m_Objects);
                    }
                    all = new List<T>(m_Adapter.m_Original);
                }
                string prefix = constraint == null ? string.Empty : constraint.ToString().ToLowerInvariant();
                List<T> kept = prefix.Length == 0 ? all : all.Where(item =>
                {
                    string text = item == null ? string.Empty : item.ToString().ToLowerInvariant();
                    return text.StartsWith(prefix, StringComparison.Ordinal) || text.Split(' ').Any(word => word.StartsWith(prefix, StringComparison.Ordinal));
                }).ToList();
                return new FilterResults { Values = Java.Lang.Holder.Wrap(kept), Count = kept.Count };
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // An empty result also goes through NotifyDataSetChanged here, whereas Android
                // calls NotifyDataSetInvalidated for it.
                m_Adapter.m_Objects = (List<T>)Java.Lang.Holder.Unwrap(results.Values);
                m_Adapter.NotifyDataSetChanged();
            }
        }
    }

    public abstract class Filter : Java.Lang.Object
    {
        public class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }

            public Java.Lang.Object Values { get; set; }
        }

        protected abstract FilterResults PerformFiltering(ICharSequence constraint);

        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        /// <summary>Filters on a pool thread and publishes on the main looper; done is called after publishing.</summary>
        internal void Run(string constraint, Action<int> done)
        {
            var text = constraint == null ? null : new Java.Lang.String(constraint);
            var handler = new Handler(Looper.MainLooper);
            // Every call is filtered and published in turn, and always on the main looper. Android
            // drops a pending request when a newer one arrives, and publishes on the thread that
            // called filter.
            Task.Run(() =>
            {
                FilterResults results = PerformFiltering(text);
                handler.Post(() =>
                {
                    PublishResults(text, results);
                    done?.Invoke(results == null ? 0 : results.Count);
                });
            });
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        internal const int InvalidPosition = -1;
        IListAdapter m_Adapter;
        bool m_RowsDirty;
        int m_Selected = InvalidPosition;
        int m_Notified = InvalidPosition;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            internal ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public IListAdapter Adapter
        {
            get { return m_Adapter; }
            set
            {
                var old = m_Adapter as BaseAdapter;
                if (old != null)
                {
                    old.DataSetChanged -= OnDataSetChanged;
                }
                m_Adapter = value;
                var adapter = value as BaseAdapter;
                if (adapter != null)
                {
                    adapter.DataSetChanged += OnDataSetChanged;
                }
                m_Selected = InvalidPosition;
                m_Notified = InvalidPosition;
                OnDataSetChanged();
            }
        }

        public int SelectedItemPosition
        {
            get { return m_Selected; }
        }

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            // A position past the end gives null here. Android passes it on to the adapter's
            // GetItem, which may throw.
            return m_Adapter == null || position < 0 || position >= m_Adapter.Count ? null : m_Adapter.GetItem(position);
        }

        /// <summary>The position of the row that holds the view, or -1.</summary>
        public int GetPositionForView(View view)
        {
            for (View v = view; v != null; v = v.Parent as View)
            {
                if (v.Parent == this)
                {
                    return RowPosition(Children.IndexOf(v));
                }
            }
            return InvalidPosition;
        }

        internal virtual int RowPosition(int childIndex)
        {
            return childIndex;
        }

        void OnDataSetChanged()
        {
            if (m_Adapter != null && SelectsItems)
            {
                if (m_Adapter.Count == 0)
                {
                    m_Selected = InvalidPosition;
                }
                else if (m_Selected < 0 || m_Selected >= m_Adapter.Count)
                {
                    SelectItem(0);
                }
            }
            m_RowsDirty = true;
            RequestLayout();
        }

        /// <summary>Whether the view keeps a selected item (a spinner does, a list does not).</summary>
        internal virtual bool SelectsItems
        {
            get { return false; }
        }

        /// <summary>Selects an item; ItemSelected follows on the looper, once per change.</summary>
        internal void SelectItem(int position)
        {
            m_Selected = position;
            m_RowsDirty = true;
            RequestLayout();
            new Handler(Looper.MainLooper).Post(NotifySelected);
        }

        /// <summary>Raises ItemSelected for the selected item, unless it was raised for it already.</summary>
        internal void NotifySelected()
        {
            if (m_Selected != m_Notified && m_Adapter != null && m_Selected >= 0 && m_Selected < m_Adapter.Count)
            {
                m_Notified = m_Selected;
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), m_Selected, m_Adapter.GetItemId(m_Selected)));
            }
        }

        internal override void LayoutPass()
        {
            LayoutRows();
            base.LayoutPass();
        }

        /// <summary>Rebuilds the rows after a change; run by the window's layout pass.</summary>
        internal void LayoutRows()
        {
            if (!m_RowsDirty)
            {
                return;
            }
            m_RowsDirty = false;
            RemoveAllViewsInternal();
            if (m_Adapter != null)
            {
                BuildRows(m_Adapter);
            }
        }

        internal abstract void BuildRows(IListAdapter adapter);

        /// <summary>The host's tap on row position; false when the row is missing or disabled.</summary>
        internal virtual bool PerformItemClick(int position)
        {
            LayoutRows();
            if (m_Adapter == null || position < 0 || position >= m_Adapter.Count || !m_Adapter.IsEnabled(position))
            {
                return false;
            }
            View row = null;
            for (int i = 0; i < ChildCount; i++)
            {
                if (RowPosition(i) == position)
                {
                    row = GetChildAt(i);
                }
            }
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, position, m_Adapter.GetItemId(position)));
            return true;
        }

        internal bool HasItemClick
        {
            get { return ItemClick != null; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }

        internal int FirstVisiblePosition { get; private set; }

        public void SetSelection(int position)
        {
            FirstVisiblePosition = position;
        }

        internal override void BuildRows(IListAdapter adapter)
        {
            // Every row is built here, each with no recycled view. Android builds only the rows
            // that fit on screen and hands recycled rows back as convertView.
            for (int i = 0; i < adapter.Count; i++)
            {
                View row = adapter.GetView(i, null, this);
                if (row != null)
                {
                    AddViewInternal(row, -1);
                }
            }
        }
    }

    /// <summary>Shows the selected item's row; the host picks an item, which raises ItemSelected.</summary>
    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Prompt { get; set; }

        internal override bool SelectsItems
        {
            get { return true; }
        }

        public void SetSelection(int position)
        {
            if (Adapter != null && position >= 0 && position < Adapter.Count)
            {
                SelectItem(position);
            }
        }

        internal override int RowPosition(int childIndex)
        {
            return SelectedItemPosition;
        }

        internal override void BuildRows(IListAdapter adapter)
        {
            if (SelectedItemPosition >= 0 && SelectedItemPosition < adapter.Count)
            {
                View row = adapter.GetView(SelectedItemPosition, null, this);
                if (row != null)
                {
                    AddViewInternal(row, -1);
                }
            }
        }

        internal override bool PerformItemClick(int position)
        {
            if (Adapter == null || position < 0 || position >= Adapter.Count || !Enabled)
            {
                return false;
            }
            // Android tells the shown selection right after the layout that shows it, before any pick
            NotifySelected();
            SelectItem(position);
            return true;
        }
    }

    /// <summary>Typing filters the adapter and shows the drop-down; the host picks from it while it shows.</summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
            Threshold = 2;
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Threshold = 2;
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Threshold = 2;
        }

        public IListAdapter Adapter { get; set; }

        /// <summary>
        /// Any value is stored as given. Android's setThreshold turns zero or less into 1.
        /// </summary>
        public int Threshold { get; set; }

        public int DropDownHeight { get; set; }

        public bool IsPopupShowing { get; private set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void ShowDropDown()
        {
            IsPopupShowing = Adapter != null;
        }

        public void DismissDropDown()
        {
            IsPopupShowing = false;
        }

        /// <summary>After the host types: filter when enough is typed, then show or hide the drop-down.</summary>
        internal void OnTyped()
        {
            var filterable = Adapter as IFilterable;
            if (filterable == null || filterable.Filter == null || Text.Length < Threshold)
            {
                DismissDropDown();
                return;
            }
            filterable.Filter.Run(Text, count =>
            {
                if (count > 0)
                {
                    ShowDropDown();
                }
                else
                {
                    DismissDropDown();
                }
            });
        }

        /// <summary>The host's pick from the shown drop-down: the item's text goes in, then ItemClick.</summary>
        internal bool PerformItemClick(int position)
        {
            if (!IsPopupShowing || Adapter == null || position < 0 || position >= Adapter.Count)
            {
                return false;
            }
            object item = Java.Lang.Holder.Unwrap(Adapter.GetItem(position));
            Text = item == null ? string.Empty : item.ToString();
            DismissDropDown();
            // Parent and view are null here. Android passes the drop-down's list view and the
            // picked row.
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
            return true;
        }
    }
}
