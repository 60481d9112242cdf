/*
 * Shows the detail rows of one basic-measurement entry. GetData casts the shared data to
 * DataEditBasicMeasureData, takes the entry at the given index in its BasicMeasureList and lets
 * SetViewDetail fill the cleared view list.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class DataEditBasicMeasureDetailView : BaseDetailView
    {
        public DataEditBasicMeasureDetailView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.DataEditSubMenu_BasicMeasure;
        }

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            var input = DataEditBasicMeasureData.GetInstance(data);
            if (input != null)
            {
                var station = Util.Find(input.BasicMeasureList, index);
                if (station != null)
                {
                    if (viewList != null)
                    {
                        viewList.Clear();
                        input.SetViewDetail(station, ref viewList);
                    }
                    // Returns true whenever the entry exists, even if viewList is null and nothing
                    // was filled.
                    return true;
                }
            }
            return false;
        }

    }
}
