/*
 * Shows the road stakeout submenu with two entries, single point and list. Each entry carries a
 * MenuItem value that identifies the choice.
 */
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路計画ポイント 作成の選択画面
    /// </summary>
    public class StakeoutRoadSubMenuView : BaseView
    {
        public enum MenuItem
        {
            /// <summary>
            /// CoordPoint is 0 and CoordList is 1. The aliases below reuse those values, so
            /// LineStakeout equals CoordPoint and CurveStakeout equals CoordList.
            /// </summary>
            CoordPoint,
            CoordList,
            // Names the Android screens use.
            LineStakeout = CoordPoint,
            CurveStakeout = CoordList,
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public StakeoutRoadSubMenuView()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Stakeout_Road;
            LayoutType = LayoutType.SubMenu;
        }


        /// <summary>
        /// 画面初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            var workViewList = ViewList;
            AddMenuItem(ref workViewList);
        }

        /// <summary>
        /// 処理方法選択メニュー
        /// </summary>
        /// <param name="list">メニューリスト</param>
        static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Clearing first keeps repeated calls of OnInitialzeView from adding the two
                // entries twice. A null list is left alone.
                list.Clear();

                // 単独
                ListTool.AddMenuItem(Resource.Drawable.StakeoutRoadPoint, Resources.CommonMenuItem_SinglePoint, MenuItem.CoordPoint, ref list);

                // リスト
                ListTool.AddMenuItem(Resource.Drawable.StakeoutRoadList, Resources.CommonMenuItem_ListPoint, MenuItem.CoordList, ref list);
            }
        }
    }
}
