/*
 * Shows the detail of one center-line input element, choosing how to read it from the horizontal
 * method currently set in the DataCenter. GetData resolves the logic data to a
 * RoadPlanCenterLineElementData and dispatches to one of two helpers. IP-based methods look the
 * index up in the IP list, and element-based methods look it up in the element list. Each helper
 * then lets the element data fill the view list through SetViewInputElementDetail.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class RoadPlanCenterLineInputElementDetailView : BaseRoadPlanDetailView
    {
        #region コンストラクタ

        public RoadPlanCenterLineInputElementDetailView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Resources.RoadManagerCenterLine_Input;
        }

        #endregion

        #region overrideメソッド

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {

            var view = RoadPlanCenterLineElementData.GetInstance(data);
            if (view != null)
            {
                // Any other method, or logic data that is not element data, yields false and
                // leaves viewList untouched.
                switch (this.DataCenter.Horizontal.Method)
                {
                    case HorizontalMethod.IP_Coord:
                    case HorizontalMethod.IP_AngDist:
                        return GetDataIPCoordIPAngDist(view, index, ref viewList);
                    case HorizontalMethod.Bearing_Dist_Element:
                    case HorizontalMethod.IP_AngDist_Element:
                        return GetDataBearingDistElement(view, index, ref viewList);
                    default:
                        break;
                }

            }
            return false;
        }

        private static bool GetDataIPCoordIPAngDist(RoadPlanCenterLineElementData data, int index, ref List<BaseViewObject> viewList)
        {
            var ip = data.GetDataIPCoordIPAngDistList().Find(index);
            if (ip != null)
            {
                // A null viewList still returns true, so a caller can use this only to check that
                // the index exists.
                if (viewList != null)
                {
                    // The list is cleared before refilling, so rows from an earlier element never
                    // remain.
                    viewList.Clear();
                    var listViewObj = new List<BaseViewObject>();
                    data.SetViewInputElementDetail(ip, null, null, ref listViewObj);
                    viewList.AddRange(listViewObj);
                }
                return true;
            }
            return false;
        }

        private static bool GetDataBearingDistElement(RoadPlanCenterLineElementData data, int index, ref List<BaseViewObject> viewList)
        {
            var element = data.GetDataBearingDistElementList().Find(index);
            if (element != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                    var listViewObj = new List<BaseViewObject>();
                    // Only the element and its point are passed and the IP slot is null, the
                    // reverse of the IP path above.
                    data.SetViewInputElementDetail(null, element.GmElem, element.ElemPnt, ref listViewObj);
                    viewList.AddRange(listViewObj);
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
