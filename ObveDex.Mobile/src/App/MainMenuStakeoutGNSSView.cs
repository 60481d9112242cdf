/*
 * Builds the stakeout tab's menu for GNSS use. OnInitialzeView clears the view list and adds six
 * entries in order: batter rail, road, coordinates, division, offset and corner. Each entry pairs
 * an icon, a text resource and its MenuItem value. Rebuilding from an empty list means repeated
 * initialization gives the same menu.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class MainMenuStakeoutGNSSView : BaseMainMenuView
    {
        #region Construction
        public MainMenuStakeoutGNSSView()
        {
        }
        #endregion

        #region MenuItem
        public enum MenuItem
        {
            /// <summary>放出し バッターレール設置</summary>
            Stakeout_BatterRail,
            /// <summary>放出し 道路</summary>
            Stakeout_Road,
            /// <summary>放出し 座標値</summary>
            Stakeout_Coord,

            /// <summary>
            /// Division entry, shown with the StakeoutDivision icon and the
            /// MainMenu_Stakeout_Division text.
            /// </summary>
            Stakeout_Division,
            /// <summary>放出し オフセット値</summary>
            Stakeout_Offset,

            /// <summary>
            /// Corner entry, shown with the StakeoutCorner icon.
            /// </summary>
            Stakeout_Corner
        }
        #endregion

        #region Public Method
        /// <summary>
        /// メインメニュー（放出し）初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // The local is needed for ref passing and is written back to ViewList after the last
            // addition.
            var list = this.ViewList;
            list.Clear();
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_BatterRail, Resources.MainMenu_Stakeout_BatterRail, MenuItem.Stakeout_BatterRail, ref list);
            ListTool.AddMenuItem(Resource.Drawable.StakeoutRoad, Resources.MainMenu_Stakeout_Road, MenuItem.Stakeout_Road, ref list);
            // The coordinate entry reuses the MeasureList_GNSS drawable as its icon.
            ListTool.AddMenuItem(Resource.Drawable.MeasureList_GNSS, Resources.MainMenu_Stakeout_Coord, MenuItem.Stakeout_Coord, ref list);
            ListTool.AddMenuItem(Resource.Drawable.StakeoutDivision, Resources.MainMenu_Stakeout_Division, MenuItem.Stakeout_Division, ref list);
            ListTool.AddMenuItem(Resource.Drawable.StakeoutOffset, Resources.MainMenu_Stakeout_Offset, MenuItem.Stakeout_Offset, ref list);
            ListTool.AddMenuItem(Resource.Drawable.StakeoutCorner, Resources.MainMenu_Stakeout_Corner, MenuItem.Stakeout_Corner, ref list);
            this.ViewList = list;
        }
        #endregion
    }
}
