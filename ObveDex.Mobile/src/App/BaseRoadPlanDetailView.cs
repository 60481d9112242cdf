/*
 * Base for road-plan detail screens: at construction it adds the open road's name as a top item
 * when the DataCenter holds a horizontal.
 */
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線編集画面クラス
    /// </summary>
    public abstract class BaseRoadPlanDetailView : BaseDetailView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private BaseRoadPlanDetailView()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="data">参照データの基礎クラス</param>
        public BaseRoadPlanDetailView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // Runs after the base constructor has set DataCenter. If DataCenter or Horizontal is
            // null, no road-name item is added.
            if (DataCenter != null && DataCenter.Horizontal != null)
            {
                AddTopItem(Properties.Resources.RoadManagerRoad_Name, DataCenter.Horizontal.Name);
            }
        }
    }
}
