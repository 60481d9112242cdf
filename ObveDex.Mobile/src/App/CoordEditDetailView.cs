/*
 * Shows the detail rows of one coordinate. GetData picks the entry at index from the logic
 * object's ViewList and has CoordDetailTool turn it into display rows, which the base class's
 * navigation uses to step between coordinates.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using CoordinateControl = ObveDex.Mobile.App.CoordinateControl;

namespace ObveDex.Mobile.App
{
    public class CoordEditDetailView : BaseDetailView
    {
        public CoordEditDetailView(DataEditCoordDetailLogic data) : base(data.DataCenter, data)
        {
            Initialize();
        }

        /// <summary>
        /// Runs after the base constructor, replacing its ViewList with a new empty one and setting
        /// the title.
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Job_Coordinate;

            LayoutType = LayoutType.Setting;
        }

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            DataEditCoordDetailLogic dataEditCoordDetailLogic = data as DataEditCoordDetailLogic;
            if (dataEditCoordDetailLogic != null)
            {
                BaseViewObject viewDetailCoordinateBase = Util.Find(dataEditCoordDetailLogic.ViewList, index);
                if (viewDetailCoordinateBase != null)
                {
                    // A null list comes from the IsNext/IsPrev probe, so existence is reported
                    // without building rows. Otherwise the list passed in is normally the base's
                    // own ViewList, so it is cleared and refilled in place.
                    if (viewList != null)
                    {
                        viewList.Clear();
                        List<BaseViewObject> list = new List<BaseViewObject>();
                        CoordDetailTool coordDetailTool = new CoordDetailTool(data.DataCenter);
                        {
                            coordDetailTool.SetViewCoordDetail(viewDetailCoordinateBase, ref list);
                        }
                        viewList.AddRange(list);
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
