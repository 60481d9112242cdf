/*
 * Fills the detail list for one stakeout coordinate point, reusing the coordinate edit detail
 * view. It takes the item at the requested index from the logic's view list and rebuilds it
 * through CoordDetailTool's stakeout detail builder.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class StakeoutCoordPointDetailView : CoordEditDetailView
    {

        public StakeoutCoordPointDetailView(DataEditCoordDetailLogic data) : base(data)
        {


        }


        /// <summary>
        /// Returns true whenever the item is found, even if viewList is null and nothing is filled.
        /// It returns false when data is not a DataEditCoordDetailLogic or the index has no item.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            DataEditCoordDetailLogic editData = data as DataEditCoordDetailLogic;
            if (editData != null)
            {

                BaseViewObject findData = Util.Find(editData.ViewList, index);
                if (findData != null)
                {
                    if (viewList != null)
                    {
                        viewList.Clear();

                        // Builds into a separate list so viewList receives only the finished
                        // stakeout detail objects.
                        List<BaseViewObject> newList = new List<BaseViewObject>();
                        CoordDetailTool coordDetailTool = new CoordDetailTool(data.DataCenter);
                        coordDetailTool.SetViewSOCoordDetail(findData, ref newList);

                        viewList.AddRange(newList);
                    }
                    return true;
                }
            }
            return false;
        }


    }
}
