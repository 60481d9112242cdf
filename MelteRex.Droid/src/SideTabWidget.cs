/*
 * Provides side tabs: SideTabContentView inflates one tab with a title and an icon, and
 * SideTabWidget is a TabWidget turned vertical whose AddView gives each added child an equal share
 * of the height.
 */
namespace MelteRex.Droid
{
    using Android.App;
    using Android.Content;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    /// <summary>
    /// メインタブ処理
    /// </summary>
    internal class SideTabContentView : FrameLayout
    {
        private LayoutInflater inflater = (LayoutInflater)Android.App.Application.Context.GetSystemService(Android.Content.Context.LayoutInflaterService);
        public SideTabContentView(Android.Content.Context context)
            : base(context)
        {
        }
        /// <summary>
        /// icon is a drawable resource id passed to SetImageResource.
        /// </summary>
        public SideTabContentView(Android.Content.Context context, string title, int icon)
            : base(context)
        {
            View view1 = inflater.Inflate(global::MelteRex.Droid.Resource.Layout.control_side_tab, null);
            TextView tvTitle = (TextView)view1.FindViewById(global::MelteRex.Droid.Resource.Id.sidePagerLabel);
            ImageView imageView = (ImageView)view1.FindViewById(global::MelteRex.Droid.Resource.Id.sidePagerIcon);
            tvTitle.Text = title;
            imageView.SetImageResource(icon);

            AddView(view1);
        }
    }

    /// <summary>
    /// 横タブ化する
    /// </summary>
    public class SideTabWidget : TabWidget
    {
        public SideTabWidget(Android.Content.Context context)
            : base(context)
        {
            // Every constructor sets vertical orientation so the tabs stack down the side.
            this.Orientation = Android.Widget.Orientation.Vertical;
        }

        public SideTabWidget(Android.Content.Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.Orientation = Android.Widget.Orientation.Vertical;
        }

        public SideTabWidget(Android.Content.Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            this.Orientation = Android.Widget.Orientation.Vertical;
        }
        public override void AddView(View child)
        {
            // Height 0 with weight 1 splits the height equally, so three tabs in 600 pixels get
            // 200 each. Any layout params the child already had are replaced.
            var layoutParams = new LinearLayout.LayoutParams(ActionBar.LayoutParams.MatchParent, 0, 1);
            layoutParams.SetMargins(0, 0, 0, 0);
            child.LayoutParameters = layoutParams;
            base.AddView(child);
        }
    }
}
