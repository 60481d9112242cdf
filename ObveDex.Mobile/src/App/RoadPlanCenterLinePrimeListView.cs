/*
 * Defines the list screen for center-line main points, with two flags that choose which points
 * appear. GetData clears the row list and passes VisibleElementPnt and VisibleIntermediatePnt to
 * SetViewPrimeList as its element and intermediate-point switches; the call also refreshes the
 * PrimeList the detail screen reads. The option menu is rebuilt on each read, and its two toggle
 * labels are formatted from the current flag values, so they follow any change to the flags. The
 * popup menu holds only a detail entry.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ListView-路面計画(中心線情報_主点情報)
    /// </summary>
    public class RoadPlanCenterLinePrimeListView : BaseListView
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
            /// <summary>
            /// 路面計画の要素・中間点表示
            /// </summary>
            VisibleElementPnt,
            /// <summary>
            /// 座標法（中間点-基本点）の要素・中間点表示
            /// </summary>
            VisibleIntermediatePnt,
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
        }

        /// <summary>
        /// 路面計画の要素・中間点
        /// </summary>
        public bool VisibleElementPnt { get; set; }

        /// <summary>
        /// 座標法（中間点-基本点）の要素・中間点
        /// </summary>
        public bool VisibleIntermediatePnt { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public RoadPlanCenterLinePrimeListView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            // Both kinds of point are shown by default; with both flags off the list is empty, yet
            // GetData still returns true.
            this.VisibleElementPnt = true;
            this.VisibleIntermediatePnt = true;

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
            RoadPlanCenterLinePrimeData instance = RoadPlanCenterLinePrimeData.GetInstance(data);
            if (instance != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                    // The flags are read on each refresh, so a change takes effect on the next
                    // GetData.
                    instance.SetViewPrimeList(this.VisibleElementPnt, this.VisibleIntermediatePnt, ref viewList);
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
                List<SelectItemData> itemList = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_All, OptionMenuItem.Map, ref itemList);

                // ToStringBool combines each label with its flag's current value, so the two
                // toggle entries show the present state.
                SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.RoadManagerCenterLine_Prime, this.VisibleElementPnt), OptionMenuItem.VisibleElementPnt, ref itemList);
                SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.DataExchange_IntermediatePoint, this.VisibleIntermediatePnt), OptionMenuItem.VisibleIntermediatePnt, ref itemList);            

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
                // The single Detail entry matches the only PopupMenuItem value.
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref itemList);

                return itemList;
            }
        }

    }
}
