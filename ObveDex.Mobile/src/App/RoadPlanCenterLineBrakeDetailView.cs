/*
 * Fills the detail screen for one brake point: GetData casts the shared logic data to
 * RoadPlanCenterLineBrakeData, takes the record at the tapped row index from its cached BrakeList
 * and rebuilds viewList with that record's detail rows. The index lines up because the list rows
 * were built in BrakeList order.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Views;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// View-DetailView-中心線情報詳細
    /// </summary>
    public class RoadPlanCenterLineBrakeDetailView : BaseRoadPlanDetailView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RoadPlanCenterLineBrakeDetailView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            this.ViewTitle = Properties.Resources.RoadManagerBrake_Point;
        }

        /// <summary>
        /// リストビューデータ取得
        /// </summary>
        /// <param name="data">入力データ</param>
        /// <param name="index">リストビューのインデックス</param>
        /// <param name="viewList">リストビューに設定するデータ格納先</param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            RoadPlanCenterLineBrakeData instance = RoadPlanCenterLineBrakeData.GetInstance(data);
            if (instance != null)
            {
                // index is the row position on the list screen, which follows BrakeList order.
                DbBrake item = Util.Find(instance.BrakeList, index);
                if (item != null)
                {
                    if (viewList != null)
                    {
                        viewList.Clear();
                        instance.SetViewBrakeDetail(item, ref viewList);
                    }

                    // Returns true once the record is found, even when viewList is null or
                    // SetViewBrakeDetail returns false.
                    return true;
                }

            }

            return false;
        }
    }
}
