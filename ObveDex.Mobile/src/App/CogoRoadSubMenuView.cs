/*
 * Builds the road-calculation submenu of the coordinate calculations with two entries, width stake
 * and road reference point. OnInitialzeView clears ViewList in place and refills it with an icon,
 * a caption and a MenuItem value for each entry.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// 座標計算⇒道路計算のサブメニュー内容を表示するViewクラスです。
    /// </summary>
    public class CogoRoadSubMenuView : BaseView {

        public CogoRoadSubMenuView() {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.MainMenu_Cogo_RoadCalc;
        }

        public override void OnInitialzeView() {
            List<BaseViewObject> list = ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// MenuItemの内容クラスのデータを一時格納リストに追加するメソッドです。
        /// </summary>
        /// <param name="list">メニュー項目リスト</param>
        private static void AddMenuItem(ref List<BaseViewObject> list) {
            if (list != null) {
                list.Clear();
                //座標計算⇒道路計算のサブメニューメニュー項目を追加
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoWidthStake, Properties.Resources.CogoSubMenu_WidthStake, MenuItem.Cogo_WidthStake, ref list);
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoRoadRefPoint, Properties.Resources.CogoSubMenu_RoadRef, MenuItem.Cogo_RoadRef, ref list);
            }
        }

        /// <summary>
        /// RoadSidePoint and RefCoord are aliases with the same values as Cogo_WidthStake (0) and
        /// Cogo_RoadRef (1), so either name selects the same entry.
        /// </summary>
        public enum MenuItem {
            Cogo_WidthStake,
            Cogo_RoadRef,
            RoadSidePoint = Cogo_WidthStake,
            RefCoord = Cogo_RoadRef,
        }
    }
}
