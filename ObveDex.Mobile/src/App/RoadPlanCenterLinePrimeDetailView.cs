/*
 * Fills the detail screen for one main point: GetData casts the shared logic data to
 * RoadPlanCenterLinePrimeData, takes the point at the tapped row index from the cached PrimeList
 * and rebuilds viewList through SetViewPrimeDetail. The index lines up because the list rows were
 * built in PrimeList order, under the flags of the last list refresh.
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
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// View-DetailView-中心線情報詳細(主点情報)
    /// </summary>
    public class RoadPlanCenterLinePrimeDetailView : BaseRoadPlanDetailView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RoadPlanCenterLinePrimeDetailView(DataCenter dataCenter, BaseLogicData roadPlanDetail) : base(dataCenter, roadPlanDetail)
        {
            this.ViewTitle = Properties.Resources.RoadManagerCenterLine_Prime;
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
            RoadPlanCenterLinePrimeData instance = RoadPlanCenterLinePrimeData.GetInstance(data);
            if (instance != null)
            {
                // PrimeList reflects the last SetViewPrimeList call, so the index refers to the
                // rows as they were last shown.
                DbIntermediatePnt item = Util.Find(instance.PrimeList, index);
                if (item != null)
                {
                    if (viewList != null)
                    {
                        viewList.Clear();
                        instance.SetViewPrimeDetail(item, ref viewList);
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
