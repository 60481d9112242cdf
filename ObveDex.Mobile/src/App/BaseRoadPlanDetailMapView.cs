/*
 * Serves as the base for road-plan map screens: at construction it shows the current road's name
 * as a top item when the DataCenter holds a horizontal. SetTopRoadName lets a caller add a
 * road-name item with a name it supplies.
 */
using Android.Widget;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// CAD画面の基礎クラス
    /// </summary>
    public abstract class BaseRoadPlanDetailMapView : BaseDetailMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private BaseRoadPlanDetailMapView()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="data">参照データの基礎クラス</param>
        /// <param name="type">CADの種類(道路/座標)</param>
        public BaseRoadPlanDetailMapView(DataCenter dataCenter, BaseLogicData data, Cad.CadControl.Type type)
            : base(dataCenter, data, type)
        {
            // The base constructor has already run and set DataCenter. With no DataCenter or no
            // horizontal, no road-name item is added.
            if (DataCenter != null && DataCenter.Horizontal != null)
            {
                AddTopItem(Properties.Resources.RoadManagerRoad_Name, DataCenter.Horizontal.Name);
            }
        }

        /// <summary>
        /// 路線名名を設定する
        /// </summary>
        /// <param name="name"></param>
        public void SetTopRoadName(string name)
        {
            // Uses the same label as the constructor, so the item reads as the road name.
            AddTopItem(Properties.Resources.RoadManagerRoad_Name, name);
        }
    }
}
