/*
 * Detail view for one PVI point, chosen by index. It finds the point in the shared
 * RoadPlanVerticalData.PVIList and asks that data object for the detail rows.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class RoadPlanVerticalDetailView : BaseRoadPlanDetailView
    {
        public RoadPlanVerticalDetailView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data){ }

        #region BaseView override method
        /// <summary>
        /// Returns false when the data is not vertical data or nothing is found at this index. It
        /// returns true even when viewList is null, in which case no rows are built.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            var logicData = RoadPlanVerticalData.GetInstance(data);
            if (logicData == null)
                return false;

            var pvi = Util.Find(logicData.PVIList, index);
            if (pvi == null)
                return false;

            if (viewList != null)
            {
                viewList.Clear();
                logicData.SetViewVerticalDetail(pvi, ref viewList);
            }
            return true;
        }
        #endregion BaseView override method
    }
}
