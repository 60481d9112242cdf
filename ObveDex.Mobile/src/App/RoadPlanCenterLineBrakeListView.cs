/*
 * Defines the list screen for brake points on the center line, with a map option menu and a popup
 * menu of detail, edit and delete for each row. GetData casts the shared logic data to
 * RoadPlanCenterLineBrakeData, clears the row list and lets SetViewBrakeList reload the records
 * from the database and rebuild the rows. That reload also refreshes the BrakeList the detail
 * screen reads. Both menu properties build a new list on each read from resource texts and the
 * enum values below.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ListView-路面計画(中心線情報_縦曲線情報)
    /// </summary>
    public class RoadPlanCenterLineBrakeListView : BaseListView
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
            /// IP情報表示
            /// </summary>
            Detail,
            /// <summary>
            /// IP情報編集
            /// </summary>
            Edit,
            /// <summary>
            /// IP情報削除
            /// </summary>
            Delete,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RoadPlanCenterLineBrakeListView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            this.ViewTitle = Properties.Resources.RoadPlanSubMenu_CenterLineData;
        }

        /// <summary>
        /// リストビューデータ取得
        /// </summary>
        /// <param name="data">入力データ</param>
        /// <param name="viewList">リストビューに設定するデータ格納先</param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // GetInstance yields null for data of any other type, and GetData then returns false
            // without touching viewList.
            RoadPlanCenterLineBrakeData instance = RoadPlanCenterLineBrakeData.GetInstance(data);
            if (instance != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                    // The result of SetViewBrakeList is ignored; a failed load leaves the cleared
                    // list empty.
                    instance.SetViewBrakeList(ref viewList);
                }

                // True means the data object had the right type, not that rows were produced.
                return true;
            }

            return false;
        }

        /// <summary>
        /// オプションメニューデータ取得
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // A new list per read, so changes made by a caller do not carry over to the next
                // read.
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
                // Entries appear in enum order: Detail, Edit, Delete.
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref itemList);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref itemList);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref itemList);

                return itemList;
            }
        }

    }
}
