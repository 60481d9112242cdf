/*
 * Builds the calculation tab's menu. OnInitialzeView empties the view list and refills it with six
 * entries. Each entry pairs a drawable, a text resource and the MenuItem value that identifies the
 * choice.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class MainMenuCogoGNSSView : BaseMainMenuView
    {
        #region Construction
        public MainMenuCogoGNSSView()
        {
        }
        #endregion

        #region MenuItem
        public enum MenuItem
        {
            /// <summary>計算 路線計算</summary>
            Cogo_RoadCalc,
            /// <summary>計算 交点計算</summary>
            Cogo_Intersection,
            /// <summary>計算 角距離、座標交換</summary>
            Cogo_RawCoordExchange,

            /// <summary>
            /// Division entry, shown with the StakeoutDivision icon that the stakeout menu also
            /// uses.
            /// </summary>
            Cogo_Division,

            /// <summary>
            /// Offset point entry, shown with the MainMenu_Cogo_Offset text.
            /// </summary>
            Cogo_OffsetPoint,

            /// <summary>
            /// Area entry, shown with the MainMenu_CogoArea icon.
            /// </summary>
            Cogo_Area
        }
        #endregion

        #region Public Method
        /// <summary>
        /// メインメニュー（計算）初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // ListTool takes the list by ref, so a local is used and written back at the end in
            // case a call replaced it.
            var list = this.ViewList;
            // Clearing first means each initialization rebuilds the menu instead of appending
            // duplicates; the call order below sets the display order.
            list.Clear();
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoWidthStake, Resources.MainMenu_Cogo_RoadCalc, MenuItem.Cogo_RoadCalc, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoIntersection, Resources.MainMenu_Cogo_Intersection, MenuItem.Cogo_Intersection, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoRawCoordExchange, Resources.MainMenu_Cogo_AngDist, MenuItem.Cogo_RawCoordExchange, ref list);
            ListTool.AddMenuItem(Resource.Drawable.StakeoutDivision, Resources.MainMenu_Cogo_Division, MenuItem.Cogo_Division, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoOffsetPoint, Resources.MainMenu_Cogo_Offset, MenuItem.Cogo_OffsetPoint, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoArea, Resources.MainMenu_Cogo_Area, MenuItem.Cogo_Area, ref list);
            this.ViewList = list;
        }
        #endregion
    }
}
