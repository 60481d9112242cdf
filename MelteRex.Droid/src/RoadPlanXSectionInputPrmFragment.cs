/*
 * Opens the placement parameter input screen for cross-section survey data on a new
 * RoadPlanXSectionInputPrmView. The view starts from the cross-section that the map screen writes
 * to GlobalData.SelectData.XSection before navigating here.
 */
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// 横断測量データ配置パラメタ入力画面
    /// </summary>
    public class RoadPlanXSectionInputPrmFragment : BaseRoadCenterLineInputFragment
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
            Instance = new RoadPlanXSectionInputPrmView(dataCenter);

            // Instance is set and then cast back, which succeeds for the view just created, so the
            // cross-section is assigned before Instance is returned.
            RoadPlanXSectionInputPrmView view = Instance as RoadPlanXSectionInputPrmView;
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
