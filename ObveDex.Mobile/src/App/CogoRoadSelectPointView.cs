/*
 * Adapts the stakeout road point and coordinate selection screen to the width-stake entry of the
 * coordinate calculations. It turns off composed points and sets the width-stake title. It offers
 * previous and next cross-section menu items only while a regular cross-section, not a
 * user-defined one, is in use.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// 座標計算⇒道路幅杭　道路　点群・座標選択のViewクラスです。
    /// </summary>
    public class CogoRoadSelectPointView : StakeoutRoadSelectPointView {

        public CogoRoadSelectPointView(DataCenter dataCenter, StakeoutRoadPointLogic stakeoutRoadData)
            : base(dataCenter, stakeoutRoadData) {
            AddComposedPoint = false;
            ViewTitle = Properties.Resources.CogoSubMenu_WidthStake;
        }

        public override List<SelectItemData> OptionMenuDatas {
            get {
                List<SelectItemData> items = new List<SelectItemData>();

                // With a user cross-section the returned list is empty.
                if (!StakeoutRoadData.IsUserXSection) {
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionPrev, OptionMenuItem.Prev, ref items);
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionNext, OptionMenuItem.Next, ref items);
                }

                return items;
            }
        }
    }
}
