/*
 * Defines the list screen for plus points of the center line, with a popup menu offering detail
 * and map display. GetData casts the shared logic data to RoadPlanCenterLinePlusData, clears the
 * row list and has SetViewPlusList rebuild the rows, which also refreshes the PlusList the detail
 * screen indexes into.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ListView-路面計画(中心線情報_プラス杭)
    /// </summary>
    public class RoadPlanCenterLinePlusListView : BaseListView
    {
        /// <summary>
        /// ポップアップメニュー項目
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// プラス杭情報表示
            /// </summary>
            Detail,
            /// <summary>
            /// 地図表示
            /// </summary>
            Map,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter"></param>
        public RoadPlanCenterLinePlusListView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            this.ViewTitle = Properties.Resources.RoadPlanSubMenu_CenterLineData;
        }

        /// <summary>
        /// リストビューデータ取得
        /// </summary>
        /// <param name="data">外部データ</param>
        /// <param name="viewList">リストビューに設定するデータ格納先</param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            RoadPlanCenterLinePlusData instance = RoadPlanCenterLinePlusData.GetInstance(data);
            if (instance != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                    // The result is ignored; when no point qualifies, the list stays cleared.
                    instance.SetViewPlusList(ref viewList);
                }

                // True means the data object had the right type, not that rows exist.
                return true;
            }

            return false;
        }

        /// <summary>
        /// ポップアップメニューデータ取得
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> itemList = new List<SelectItemData>();
                // The map entry reuses the resource text of the map option used by the other
                // center-line lists.
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref itemList);
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_All, PopupMenuItem.Map, ref itemList);

                return itemList;
            }
        }

    }
}
