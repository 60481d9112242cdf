/*
 * Builds the job tab's menu for GNSS use. OnInitialzeView clears the view list and adds one entry
 * per job function: project, road, coordinates, design data, observation data, data I/O and log,
 * in that order. Each entry carries its icon, its text resource and the MenuItem value that
 * identifies the selection. Because the list is cleared first, calling the method again yields the
 * same menu rather than a longer one.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class MainMenuJobGNSSView : BaseMainMenuView
    {
        #region Construction
        public MainMenuJobGNSSView()
        {
        }
        #endregion

        #region MenuItem
        public enum MenuItem
        {
            /// <summary>工事 プロジェクト選択</summary>
            Job_Select,
            /// <summary>工事 路線選択</summary>
            Job_RoadSelect,
            /// <summary>工事 計算用座標</summary>
            Job_CoordinateData,
            /// <summary>工事 計画データ操作</summary>
            Job_DesignData,
            /// <summary>工事 測点データ検索</summary>
            Job_ObservationData,
            /// <summary>工事 データ入出力</summary>
            Job_DataIO,
            /// <summary>工事 ログ管理</summary>
            Job_Log
        }
        #endregion

        #region Public Method
        /// <summary>
        /// メインメニュー（工事）初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // A property can't be passed by ref, so ListTool works on a local that is assigned
            // back to ViewList afterwards.
            var list = this.ViewList;
            list.Clear();
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_JobManager, Resources.MainMenu_Job_JobSelect, MenuItem.Job_Select, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_RoadManager, Resources.MainMenu_Job_RoadSelect, MenuItem.Job_RoadSelect, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CoordinateData, Resources.MainMenu_Job_Coordinate, MenuItem.Job_CoordinateData, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_DesignData, Resources.MainMenu_Job_DesignData, MenuItem.Job_DesignData, ref list);
            // Observation data uses the GNSS observation icon; the other entries use the general
            // main-menu icons.
            ListTool.AddMenuItem(Resource.Drawable.ObservationGNSSData, Resources.MainMenu_Job_ObservationData, MenuItem.Job_ObservationData, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_DataIO, Resources.MainMenu_Job_DataIO, MenuItem.Job_DataIO, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_Log, Resources.MainMenu_Job_Log, MenuItem.Job_Log, ref list);
            // The write-back keeps ViewList correct even if ListTool replaced the list through the
            // ref.
            this.ViewList = list;
        }
        #endregion
    }
}
