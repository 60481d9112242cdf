/*
 * Defines the list screen for GM elements of the center line. GetData casts the shared logic data
 * to RoadPlanCenterLineGmElementData, clears the row list and has SetViewElementList fill it. The
 * option menu holds a single map entry and the popup menu a detail entry and a map-item entry;
 * both lists are rebuilt on each read from resource texts and the enum values below.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ListView-路面計画(中心線情報_GM要素)
    /// </summary>
    public class RoadPlanCenterLineGmElementListView : BaseListView
    {
        /// <summary>
        /// オプションメニュー項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// 地図表示
            /// </summary>
            Map,
        }

        /// <summary>
        /// ポップアップメニュー項目
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// 中心線情報追加
            /// </summary>
            Detail,
            /// <summary>
            /// 地図へ追加
            /// </summary>
            MapItem,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RoadPlanCenterLineGmElementListView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            this.ViewTitle = Properties.Resources.RoadPlanSubMenu_CenterLineData;
        }

        /// <summary>
        /// オプションメニューデータ取得
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Built fresh per read, so no menu state is kept between calls.
                List<SelectItemData> itemList = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_All, OptionMenuItem.Map, ref itemList);

                return itemList;
            }
        }

        /// <summary>
        /// ポップアップメニューデータ取得
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> itemList = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref itemList);

                // The map-item entry follows the detail entry, matching the enum order.
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_Item, PopupMenuItem.MapItem, ref itemList);
                return itemList;
            }
        }

        /// <summary>
        /// リストビューデータ取得
        /// </summary>
        /// <param name="data">外部データ</param>
        /// <param name="viewList">リストビューに設定するデータ格納先</param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // GetInstance yields null for data of any other type, and GetData then returns false
            // without touching viewList.
            RoadPlanCenterLineGmElementData instance = RoadPlanCenterLineGmElementData.GetInstance(data);
            if (instance != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                    // The result of SetViewElementList is ignored; if nothing is produced the list
                    // stays cleared.
                    instance.SetViewElementList(ref viewList);
                }

                // True when the cast succeeds, even if viewList is null.
                return true;
            }

            return false;
        }
    }
}
