/*
 * Builds the header and tab captions for the road centerline screen. The header is one detail row
 * showing the name of the current horizontal alignment. The tab list holds element, prime point
 * and brake point tabs, with an input tab placed first only for Muramasa jobs.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路センターライン　Tableビュー
    /// </summary>
    public class RoadCenterLineTabView : BaseView
    {
        #region プロパティ
        /// <summary>
        /// タブ名称
        /// </summary>
        public List<string> TabNameList { get; private set; }

        /// <summary>
        /// 道路名称情報表示項目
        /// </summary>
        public ViewDetail ViewRoadName { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">設計データ群</param>
        public RoadCenterLineTabView(DataCenter dataCenter)
        {
            ViewListTop = new List<BaseViewObject>();

            TabNameList = new List<string>();

            ViewRoadName = new ViewDetail();
            ViewRoadName.TextMain = Resources.RoadManagerRoad_Name;
            // Reads Horizontal.Name directly, so the design data must already have a horizontal
            // alignment loaded.
            ViewRoadName.TextData = dataCenter.Horizontal.Name;

            ViewListTop.Add(ViewRoadName);

            // Because the input tab is added conditionally, the tab list holds four entries for
            // Muramasa jobs and three otherwise. Tab positions shift by one between the two cases.
            if (dataCenter.JobInfo.JobType == JobType.Muramasa)
            {
                TabNameList.Add(Resources.RoadManagerCenterLine_Input);
            }
            
            TabNameList.Add(Resources.RoadManagerCenterLine_Element);
            TabNameList.Add(Resources.RoadManagerCenterLine_Prime);
            TabNameList.Add(Resources.RoadManagerBrake_Point);
        }
        #endregion

        #region Viewベースから継承
        /// <summary>
        /// 画面表示後の画面処理
        /// </summary>
        public override void OnInitialzeView()
        {
        }
        #endregion
    }
}
