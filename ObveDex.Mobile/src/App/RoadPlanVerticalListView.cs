/*
 * List view of the vertical's PVI points. It offers a map option and a per-row menu; the menu adds
 * edit and delete only for the Muramasa job type. Rows come from RoadPlanVerticalData, and
 * deletion asks the user before removing the point from the database.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using Android.Graphics;
using ObveDex.Mobile.Calculation;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class RoadPlanVerticalListView : BaseRoadPlanListView
    {
        public enum OptionMenuItem
        {
            Map
        }

        public enum PopupMenuItem
        {
            Detail,
            Edit,
            Delete
        }

        public RoadPlanVerticalListView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data){ ViewTitle = Resources.RoadPlanSubMenu_VerticalData; }

        #region BaseView override method
        /// <summary>
        /// Built anew on each access, holding only the map item.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var list = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Resources.RoadManagerMap_Vertical, OptionMenuItem.Map, ref list);
                return list;
            }
        }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var list = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref list);
                // Edit and Delete appear only when the job type is JobType.Muramasa; every other
                // type shows Detail alone.
                if (DataCenter.JobInfo.JobType == JobType.Muramasa)
                {
                    SelectItemData.AddMenuItem(Resources.CommonMenuItem_Edit,   PopupMenuItem.Edit  , ref list);
                    SelectItemData.AddMenuItem(Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref list);
                }
                return list;
            }
        }

        /// <summary>
        /// Returns false only when the data is not RoadPlanVerticalData. A failed load still
        /// returns true, leaving the cleared list empty.
        /// </summary>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            var logicData = RoadPlanVerticalData.GetInstance(data);
            if (logicData == null)
                return false;

            if (viewList != null)
            {
                viewList.Clear();
                logicData.SetViewVerticalList(ref viewList);
            }
            return true;
        }
        #endregion BaseView override method

        /// <summary>
        /// The prompt names the point through XSectionControlEx, using its cumulative distance. A
        /// row is deleted only when the user confirms, and then the method returns true. Neither
        /// this view's rows nor PVIList are changed here.
        /// </summary>
        public async Task<bool> DeleteData(DbPVIPnt pviPnt)
        {
            if (pviPnt == null)
                return false;

            if(await MesBox.ShowQuestionAsync(string.Format(Resources.CommonMessage_DeleteData, XSectionControlEx.GetXsectionName(DataCenter, pviPnt.CumulativeDist))))
            {
                DbPVIPnt.DeleteFromDB(DataCenter.DBConnection, pviPnt.PVIPntID);
                return true;
            }
            return false;
        }
    }
}
