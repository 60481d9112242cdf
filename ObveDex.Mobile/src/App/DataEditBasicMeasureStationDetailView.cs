/*
 * Shows the detail rows of one basic-measurement station under a fixed heading row. GetData casts
 * the shared data to DataEditBasicMeasureStationData, takes the station at the row index from
 * StationList and lets SetViewStationDetail replace the view list.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class DataEditBasicMeasureStationDetailView : BaseRoadPlanDetailView
    {
        public DataEditBasicMeasureStationDetailView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.DataEditSubMenu_BasicMeasure;

            // ViewListTop holds only the heading row, built once here.
            ViewListTop = new List<BaseViewObject>();
            // 局名設定.
            ViewBasicMsrName = new ViewTitle();
            ViewBasicMsrName.TextMain = Properties.Resources.DataEditBasicMsr_StationDetail;
            ViewListTop.Add(ViewBasicMsrName);
        }

        private ViewTitle ViewBasicMsrName { get; set; }

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            var input = DataEditBasicMeasureStationData.GetInstance(data);
            if (input != null)
            {
                // StationList is filled in the same order as the station rows, so the tapped row
                // index selects the matching station. If no station is found, false is returned
                // and the view list is untouched.
                var station = Util.Find(input.StationList, index);
                if (station != null)
                {
                    if (viewList != null)
                    {
                        viewList.Clear();
                        input.SetViewStationDetail(station, ref viewList);
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
