/*
 * Supplies the pages of a ViewPager, where each page is a vertical LinearLayout of
 * MeasureDataContentView rows built from the visible items of a BaseMeasurePage. A row gets the
 * stakeout panel when its item has a compass service, and the plain row otherwise. DestroyItem
 * clears the rows before removing the page. GetItemPosition reports every page as changed, so
 * Invalidate rebuilds them all. A shared fade animation on each page's remembered row icon makes
 * the data blink while blinking is switched on.
 */
namespace MelteRex.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Runtime;
    using Android.Views;
    using Android.Views.Animations;
    using Android.Widget;
    using Java.Lang;

    using Android.Support.V4.View;
    using ObveDex.Mobile.App;

    /// <summary>
    /// ページViewのデータアダプター
    /// </summary>
    internal class MeasurePagerAdapter : PagerAdapter
    {
        /// <summary>
        /// Remembers that blinking is on, so pages created later by InstantiateItem start blinking
        /// too.
        /// </summary>
        private bool m_NowBlink = false;
        public MeasurePagerAdapter(Activity context, List<BaseMeasurePage> list)
        {
            this.Inflater = (LayoutInflater)context.GetSystemService(Activity.LayoutInflaterService);

            // PageDataList is still null at this point, so AddRange only stores the list.
            this.AddRange(list);
            this.Activity = context;

            // BlinkList is sized once from the starting page count, and stays null for a null or
            // empty list. AddRange does not resize it, so pages beyond the starting count never
            // blink.
            if (list != null && list.Count > 0)
            {
                this.BlinkList = new MeasureDataContentView[list.Count];
            }
        }
        /// <summary>
        /// レイアウト情報
        /// </summary>
        private LayoutInflater Inflater { get; set; }
        /// <summary>
        /// 表示データオブジェクト
        /// </summary>
        private List<BaseMeasurePage> PageDataList { get; set; }
        /// <summary>
        /// アクティビティ情報
        /// </summary>
        private Activity Activity { get; set; }

        /// <summary>
        /// 点滅用描画情報
        /// </summary>
        private MeasureDataContentView[] BlinkList { get; set; }
        /// <summary>
        /// ページの初期化
        /// </summary>
        /// <param name="container"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            LinearLayout view = new LinearLayout(this.Activity);
            view.Orientation = Orientation.Vertical;

            var itemCnt = this.PageDataList[position].DataList.Count(item => item.Visible == true);

            foreach (var child in this.PageDataList[position].DataList)
            {
                if (child.Visible == true)
                {
                    MeasureDataContentView contentView = null;
                    // Every visible item must have a non-null StakeoutGNSS; a null CompassService
                    // selects the plain row.
                    if (child.StakeoutGNSS.CompassService == null)
                    {
                        contentView = new MeasureDataContentView(this.Activity, child);
                    }
                    else
                    {
                        contentView = new MeasureDataContentView(this.Activity, child, child.StakeoutGNSS.MeasureViewItem);
                    }
                    // Each row gets weight 1 in the vertical layout, so spare height is shared
                    // equally among the rows.
                    contentView.LayoutParameters = new LinearLayout.LayoutParams(ActionBar.LayoutParams.MatchParent, ActionBar.LayoutParams.WrapContent, 1);
                    view.AddView(contentView);
                    // Each visible row overwrites the page's slot, so only the last visible row of
                    // a page is remembered for blinking.
                    if (this.BlinkList != null && position < this.BlinkList.Length)
                    {
                        this.BlinkList[position] = contentView;
                    }
                }
            }

            // Blink restarts the animation on every remembered row, including the one just added.
            if (m_NowBlink)
                Blink();

            container.AddView(view);

            return view;
        }

        /// <summary>
        /// ページの破棄
        /// </summary>
        /// <param name="container"></param>
        /// <param name="position"></param>
        /// <param name="objectValue"></param>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            // Each content row is cleared so its navigation images release their drawables before
            // the page view is removed.
            var lLayout = objectValue as LinearLayout;
            if (lLayout != null)
            {
                for (int loopcount = 0; loopcount < lLayout.ChildCount; loopcount++)
                {
                    var child = lLayout.GetChildAt(loopcount);
                    if (child != null)
                    {
                        var dataView = child as MeasureDataContentView;
                        if (dataView != null)
                        {
                            dataView.Clear();
                        }
                    }
                }
            }
            
            // The container is cast to ViewPager before the page is removed from it.
            var pager = container.JavaCast<Android.Support.V4.View.ViewPager>();
            if (pager != null)
            {
                pager.RemoveView(objectValue as View);
            } 
        }
        /// <summary>
        /// ページ数を取得する
        /// </summary>
        public override int Count
        {
            get
            {
                if (this.PageDataList != null)
                {
                    return this.PageDataList.Count;
                }
                return 0;
            }
        }
        /// <summary>
        /// ページの同等チェック
        /// </summary>
        /// <param name="view"></param>
        /// <param name="objectValue"></param>
        /// <returns></returns>
        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            // A page is matched to the LinearLayout that InstantiateItem returned for it.
            return view.Equals(objectValue);
        }
        /// <summary>
        /// ページのタイトルを取得する
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // A position past the end of the list gets an empty title instead of an index error.
            if (position <= this.PageDataList.Count - 1)
            {
                return new Java.Lang.String(this.PageDataList[position].Title);
            }
            else
            {
                return new Java.Lang.String(string.Empty);
            }
        }
        /// <summary>
        /// データの変更処理
        /// </summary>
        /// <param name="objectValue"></param>
        /// <returns></returns>
        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            // -2 is PagerAdapter.POSITION_NONE, so after each NotifyDataSetChanged the pager
            // destroys and recreates every page.
            return -2;
        }
        /// <summary>
        /// 指定の計測表示ページの追加。
        /// </summary>
        /// <param name="list"></param>
        public void AddRange(List<BaseMeasurePage> list)
        {
            // Clears the old list object in place. If the caller passes that same list back, it
            // is kept as it is.
            if (this.PageDataList != null && !object.ReferenceEquals(this.PageDataList, list))
                this.PageDataList.Clear();
            // The new list is stored by reference, so later changes the caller makes to it are
            // seen by Count and InstantiateItem.
            this.PageDataList = list;
        }
        /// <summary>
        /// ページの更新処理
        /// </summary>
        public void Invalidate()
        {
            if (this.Activity != null)
            {
                // The update is posted to the UI thread, so Invalidate can be called from any
                // thread.
                this.Activity.RunOnUiThread(() =>
                {
                    this.NotifyDataSetChanged();
                });
            }
        }
        /// <summary>
        /// 杭打時のデータ情報の点滅開始
        /// </summary>
        public void StartBlink()
        {
            if (this.Activity != null)
            {
                // The flag is set at once, before the posted Blink runs on the UI thread.
                this.Activity.RunOnUiThread(() => 
                {
                    Blink();
                });
            }
            m_NowBlink = true;
        }
        /// <summary>
        /// 杭打時のデータ情報の点滅停止
        /// </summary>
        public void StopBlink()
        {
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    BlinkStop();
                });
            }
            m_NowBlink = false;
        }
        /// <summary>
        /// 点滅BLINK処理
        /// </summary>
        private void Blink()
        {
            if (this.BlinkList != null)
            {
                // The shared animation fades over 800 ms and restarts forever. Every remembered
                // icon runs the same instance, so the icons blink in step.
                animation.Duration = 800;
                animation.RepeatCount = -1;
                animation.RepeatMode = Android.Views.Animations.RepeatMode.Restart;
                foreach (var blink in this.BlinkList)
                {
                    if (blink != null)
                    {
                        blink.FindViewById<ImageView>(Resource.Id.imageView2).StartAnimation(animation);
                    }
                }
            }
        }
        private void BlinkStop()
        {
            if (this.BlinkList != null)
            {
                foreach (var blink in this.BlinkList)
                {
                    if (blink != null)
                    {
                        // ClearAnimation stops the fade on each remembered icon.
                        blink.FindViewById<ImageView>(Resource.Id.imageView2).ClearAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// A static fade from fully opaque to fully transparent, shared by all adapter instances.
        /// </summary>
        private static AlphaAnimation animation = new AlphaAnimation(1, 0);
    }

}
