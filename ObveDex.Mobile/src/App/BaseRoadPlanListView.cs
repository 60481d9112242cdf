/*
 * Base for road-plan list screens: at construction it shows the open road's name as a top item
 * when the DataCenter has one.
 */
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線リスト画面クラス
    /// </summary>
    public abstract class BaseRoadPlanListView : BaseListView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private BaseRoadPlanListView()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="data">参照データの基礎クラス</param>
        public BaseRoadPlanListView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // DataCenter comes from the base constructor. If it or its Horizontal is null, no
            // road-name item is added.
            if (DataCenter != null && DataCenter.Horizontal != null)
            {
                AddTopItem(Properties.Resources.RoadManagerRoad_Name, DataCenter.Horizontal.Name);
            }
        }
    }
}
