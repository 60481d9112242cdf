/*
 * Fills the detail screen for one plus point: GetData casts the shared logic data to
 * RoadPlanCenterLinePlusData, takes the point at the tapped row index from the cached PlusList and
 * rebuilds viewList through SetViewPlusDetail. The index lines up because the list rows were built
 * in PlusList order.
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
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// View-DetailView-中心線情報詳細(プラス杭)
    /// </summary>
    public class RoadPlanCenterLinePlusDetailView : BaseRoadPlanDetailView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RoadPlanCenterLinePlusDetailView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data)
        {
            this.ViewTitle = Properties.Resources.RoadManagerCenterLine_Plus;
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
            RoadPlanCenterLinePlusData instance = RoadPlanCenterLinePlusData.GetInstance(data);
            if (instance != null)
            {
                // PlusList is only filled once the list screen has run SetViewPlusList.
                DbIntermediatePnt item = Util.Find(instance.PlusList, index);
                if (item != null)
                {
                    if (viewList != null)
                    {
                        viewList.Clear();
                        instance.SetViewPlusDetail(item, ref viewList);
                    }

                    // True once the point is found, even if viewList is null or the detail builder
                    // returns false.
                    return true;
                }
            }

            return false;
        }
    }
}
