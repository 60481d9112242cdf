/*
 * Lists the stake-out points held by a division logic object. After the base view initializes, it
 * swaps in the list built by the corner view's shared helper from the object's StakeoutInfos, but
 * only when that helper reports success.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class StakeoutDivisionPointSelectListView : BaseCoordSelectListView
    {
        private BaseStakeoutDivisionLogic Data { get; set; }

        public StakeoutDivisionPointSelectListView(DataCenter dataCenter, BaseStakeoutDivisionLogic data)
            : base(dataCenter)
        {
            Data = data;
            // Includes every point type in the base coordinate search.
            base.SearchPointType = CoordSelectModule.Type.AllPoint;
        }

        public override void OnInitialzeView()
        {
            base.OnInitialzeView();

            {
                List<BaseViewObject> list = ViewList;
                if (StakeoutCornerPointSelectListView.ReinitializeListViewMain(Data.StakeoutInfos, ref list))
                {
                    ViewList = list;
                }
            }
        }

        protected override string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm)
        {
            return string.Empty;
        }
    }
}
