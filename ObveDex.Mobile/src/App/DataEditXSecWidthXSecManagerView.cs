/*
 * Lists all cross sections sorted by cumulative distance, each row showing the name and distance,
 * with a popup for drawing, editing the section, editing height and deleting. GetData reloads
 * ListPnts from the database into the shared XSecWidthManageData and adds one row per entry in the
 * same order. Row index i therefore matches ListPnts[i], which Delete relies on.
 * ReInitializeListView reruns GetData with that stored data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;


namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthXSecManagerView : BaseRoadPlanListView
    {
        public DataEditXSecWidthXSecManagerView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.RoadManagerXSection_Select;
        }

        /// <summary>
        /// Set by GetData. Delete and ReInitializeListView read it, so GetData must have run first.
        /// </summary>
        private XSecWidthManageData XSecManageData { get; set; }

        /// <summary>
        /// Handle menu choices by these ids, not by position: PopupMenu adds them as Map, EditXSec,
        /// EditHeight, Delete, which differs from the declaration order.
        /// </summary>
        public enum PopupMenuItem
        {
            EditXSec,
            Delete,
            Map,
            EditHeight
        }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> popupMenu = new List<SelectItemData>();

                SelectItemData.AddMenuItem(Properties.Resources.DataEditXSecWidth_MenuItemDrawing, 
                                            PopupMenuItem.Map, ref popupMenu);
                SelectItemData.AddMenuItem(Properties.Resources.DataEditXSecWidth_MenuItemEditXSection, 
                                            PopupMenuItem.EditXSec, ref popupMenu);
                SelectItemData.AddMenuItem(Properties.Resources.DataEditXSecWidth_MenuItemEditHeight, 
                                            PopupMenuItem.EditHeight, ref popupMenu);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete,
                                            PopupMenuItem.Delete, ref popupMenu);

                return popupMenu;
            }
        }

        /// <summary>
        /// Always returns true, even when the data or ListPnts is missing. In that case viewList is
        /// left as it was.
        /// </summary>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            XSecWidthManageData xSecManageData = XSecWidthManageData.GetInstance(data);
            XMeasureControl xMeasureControl = new XMeasureControl(DataCenter);

            if ((xSecManageData != null) && (xMeasureControl != null))
            {
                XSecManageData = xSecManageData;
                xSecManageData.ListPnts = xMeasureControl.GetXMeasurePntsListFromDB();

                if (xSecManageData.ListPnts != null)
                {
                    // Sorted ascending by cumulative distance as double: for example 120.5, -10.0,
                    // 35.0 become -10.0, 35.0, 120.5. List.Sort is not stable, so sections with
                    // equal distances may appear in either order.
                    xSecManageData.ListPnts.Sort(((x, y) =>
                    {
                        return ((double)x.CumulativeDist).CompareTo((double)y.CumulativeDist);
                    }));

                    if (viewList != null)
                    {
                        viewList.Clear();

                        foreach (XMeasurePnts item in xSecManageData.ListPnts)
                        {
                            ViewDetail detail = AddListMain(item);
                            viewList.Add(detail);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null for a null entry. The row icon and menu image are fixed for every section.
        /// </summary>
        private static ViewDetail AddListMain(XMeasurePnts xMeasurePnts)
        {
            if (xMeasurePnts != null)
            {
                ViewDetail detail = new ViewDetail
                {
                    IsGoneImageLeftList = false,
                    ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More),
                    TextMain = xMeasurePnts.Name,
                    TextSub = string.Format("{0}:{1}", Properties.Resources.CommonRoad_Cumulative, AppResources.ToString(xMeasurePnts.CumulativeDist)),
                    ViewControlType = ViewControlType.ListView,
                    Image = AppResources.GetImage(Resource.Drawable.ChangedPoint)
                };
                return detail;
            }
            return null;
        }

        /// <summary>
        /// Looks up the section by list index in ListPnts and asks for confirmation, showing its
        /// name. When Find yields nothing or the name is empty, it returns false without asking.
        /// After a deletion the list is not refreshed here.
        /// </summary>
        public async Task<bool> Delete(int index)
        {
            XMeasurePnts pntsData = Util.Find(XSecManageData.ListPnts, index);

            if (pntsData != null && !string.IsNullOrEmpty(pntsData.Name))
            {
                if (await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, pntsData.Name)))
                {
                    XMeasureControl xMeasureControl = new XMeasureControl(DataCenter);
                    xMeasureControl.DeleteFromDBXMeasurePnts(pntsData.XMeasurePntsID);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes the stored XSecManageData rather than LogicData, so the refresh uses what the
        /// last GetData kept.
        /// </summary>
        public bool ReInitializeListView()
        {
            List<BaseViewObject> viewList = ViewList;
            if (GetData(XSecManageData, ref viewList))
            {
                ViewList = viewList;
                return true;
            }
            return false;
        }
    }
}
