/*
 * Opens the horizontal offset screen for cross-section survey data on a new
 * RoadPlanXSectionInputOffsetView. The view starts from the cross-section that the map screen
 * writes to GlobalData.SelectData.XSection before navigating here.
 */
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// 横断測量データ水平オフセット(2次座標移動)画面
    /// </summary>
    public class RoadPlanXSectionInputOffsetFragment : BaseRoadCenterLineInputFragment
    {
        #region メソッド

        #region OnCreateInstance

        /// <summary>
        /// インスタンスを作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // インスタンスを作成
            Instance = new RoadPlanXSectionInputOffsetView(dataCenter);

            // The cast back succeeds for the object just created, so XSection is set on the same
            // object that is returned as Instance.
            RoadPlanXSectionInputOffsetView view = Instance as RoadPlanXSectionInputOffsetView;
            if (view != null)
            {
                view.XSection = GlobalData.SelectData.XSection;
            }

            return Instance;
        }

        #endregion OnCreateInstance

        #endregion メソッド
    }
}
