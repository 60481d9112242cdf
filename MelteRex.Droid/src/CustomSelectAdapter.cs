/*
 * Presents SelectItemData entries in list views, binding each row's optional icon and text into a
 * row layout. The normal row view uses the layout ID passed to the constructor. The drop-down row
 * view always uses list_spinner_dropdown_item. Both go through GetSpinnerView, which reuses
 * recycled views. When built with isCustomFilter, the adapter replaces ArrayAdapter's text filter
 * with one that never removes items, so an auto-complete field using it always offers the full
 * list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CustomSelectAdapter : ArrayAdapter<SelectItemData>
    {
        #region private & protected member variable

        /// <summary>
        /// Created only when IsCustomFilter is true. The Filter property returns it in that case
        /// and the base filter otherwise.
        /// </summary>
        private Filter m_Filter;
        
        #endregion

        #region public method

        /// <summary>
        /// 選択項目用のコンストラクタ
        /// </summary>
        /// <param name="context"></param>
        /// <param name="resource"></param>
        /// <param name="items"></param>
        public CustomSelectAdapter(Context context, int resource, List<SelectItemData> items, bool isCustomFilter = false)
            : base(context, resource, items)
        {
            ResourceID = resource;
            Inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            IsCustomFilter = isCustomFilter;

            if (IsCustomFilter)
            {
                // Each adapter gets its own CustomFilter bound to it, which reports and refreshes
                // this adapter's full contents.
                m_Filter = new CustomFilter(this);
            }
        }

        #endregion

        #region event handler

        /// <summary>
        /// 拡張Filter。
        /// </summary>
        private class CustomFilter : Filter
        {
            /// <summary>
            /// コンストラクタ。
            /// </summary>
            /// <param name="adapter"></param>
            public CustomFilter(CustomSelectAdapter adapter)
            {
                Adapter = adapter;
            }

            /// <summary>
            /// A non-null constraint yields the adapter itself and its full count, so whatever is
            /// typed, nothing is filtered out. A null constraint yields an empty result.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                FilterResults result = new FilterResults();
                if (constraint != null)
                {
                    result.Values = Adapter;
                    result.Count = Adapter.Count;
                }

                return result;
            }

            /// <summary>
            /// The computed results are ignored. Notifying the adapter just redraws the current
            /// list, which keeps every item visible.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                Adapter.NotifyDataSetChanged();
            }


            private CustomSelectAdapter Adapter { get; set; }
        }
        #endregion

        /// <summary>
        /// dropDownView用のリソースID。
        /// </summary>
        private int ResourceID { get; set; }

        /// <summary>
        /// Inflater。
        /// </summary>
        private LayoutInflater Inflater { get; set; }

        private bool IsCustomFilter { get; set; }

        /// <summary>
        /// カスタムFilter。
        /// </summary>
        public override Filter Filter
        {
            get
            {
                if (!IsCustomFilter)
                {
                    return base.Filter;
                }

                return m_Filter;
            }
        }

        /// <summary>
        /// Spinner用のGetView()
        /// </summary>
        /// <param name="position"></param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The parent argument is not used. Rows are built from ResourceID, the layout given to
            // the constructor.
            return GetSpinnerView(position, convertView, ResourceID);
        }

        /// <summary>
        /// SpinnerItem用のGetView()
        /// </summary>
        /// <param name="position"></param>
        /// <param name="convertView"></param>
        /// <param name="resourceID"></param>
        /// <returns></returns>
        private View GetSpinnerView(int position, View convertView, int resourceID)
        {
            // A recycled view is reused as is, so it must come from the same layout. Otherwise the
            // FindViewById lookups below would fail.
            if (convertView == null)
            {
                convertView = Inflater.Inflate(resourceID, null);
            }

            // Itemを取得
            SelectItemData item = GetItem(position);

            // When GetItem returns null, the view is returned without rebinding, and a recycled
            // view keeps its previous content.
            if (item != null)
            {
                // アイコン表示
                ImageView image = convertView.FindViewById<ImageView>(Resource.Id.SelectImageSymbol);
                // The icon view is collapsed when there is no image, so text-only rows take no
                // space for it.
                if (item.Image == null)
                {
                    image.Visibility = ViewStates.Gone;
                }
                else
                {
                    image.Visibility = ViewStates.Visible;
                    image.SetImageDrawable(item.Image);
                }

                // 表示テキスト表示
                TextView textView = convertView.FindViewById<TextView>(Resource.Id.SelectItemText);
                textView.Text = item.Text;

                // 文字色反映
                textView.SetTextColor(ContextCompat.GetColorStateList(Android.App.Application.Context, Resource.Color.color_item_txt));

            }

            return convertView;
        }

        /// <summary>
        /// Spinnerのドロップダウン部分をカスタマイズする為、ドロップダウン用のViewを取得
        /// </summary>
        /// <param name="position"></param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            // Drop-down rows ignore ResourceID and always use the spinner drop-down layout.
            return GetSpinnerView(position, convertView, Resource.Layout.list_spinner_dropdown_item);
        }

        /// <summary>
        /// 文字色。
        /// </summary>
        public Color ForegroundColor { get; set; }

        /// <summary>
        /// 背景色。
        /// </summary>
        public Color BackgroundColor { get; set; }
    }
}
