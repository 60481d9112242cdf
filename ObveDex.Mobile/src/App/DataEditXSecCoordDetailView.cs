/*
 * Shows the detail rows of one cross-section coordinate: GetData looks up the selected row in an
 * XSecCoordEditDetail list by index and has that object expand it into measure coordinate, measure
 * data and note rows.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class DataEditXSecCoordDetailView : BaseDetailView
    {
        public DataEditXSecCoordDetailView(DataCenter dataCenter)
            : base(dataCenter, null)
        {
            // Logic object that rebuilds the coordinate list and produces the detail rows.
            LogicData = new XSecCoordEditDetail(dataCenter);
            ViewTitle = AppResources.MainMenu_Job_Coordinate;
        }

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            XSecCoordEditDetail instance = GetInstance(data);
            if (instance != null)
            {
                // Reading ViewList rebuilds the list, so index refers to the freshly rebuilt
                // order.
                BaseViewObject selectedData = instance.ViewList.Find(index);

                if (selectedData != null)
                {
                    // With a null viewList the row is still found and true is returned, but
                    // nothing is filled.
                    if (viewList != null)
                    {
                        viewList.Clear();
                        List<BaseViewObject> viewDetail = new List<BaseViewObject>();
                        instance.SetViewCoordDetail(selectedData, ref viewDetail);
                        viewList.AddRange(viewDetail);
                    }
                    return true;
                }
            }
            return false;
        }

        static XSecCoordEditDetail GetInstance(BaseLogicData input)
        {
            // Any input that is not an XSecCoordEditDetail yields null, which makes GetData return
            // false.
            if (input == null) { return null; }
            return input as XSecCoordEditDetail;
        }
    }
}
