/*
 * Shows the reference point sub-menu with two entries: measure the point, or take its coordinate
 * from the database. The measure entry's icon follows the connected-instrument style, GNSS or
 * total station, which is checked each time the menu is rebuilt.
 */
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基準点設置方法選択メニュービュー
    /// </summary>
    public class StakeoutCornerSubMenuView : BaseView
    {
        /// <summary>
        /// 基準点設置メニュー要素
        /// </summary>
        public enum MenuItem
        {
            /// <summary>登録済み点指定</summary>
            SelectFromDB,
            /// <summary>観測</summary>
            Survey,
            // Names the Android screens use.
            Measure = Survey,
            /// <summary>
            /// Measure and Stakeout are aliases that share values with Survey and SelectFromDB.
            /// </summary>
            Stakeout = SelectFromDB,
        }
        public StakeoutCornerSubMenuView()
        {
            Initialize();
        }
        private void Initialize()
        {
            ViewList   = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle  = Resources.MainMenu_Stakeout_Corner;
        }
        public override void OnInitialzeView()
        {
            var list = ViewList;
            AddMenuItem( ref list );
        }
        private static void AddMenuItem( ref List<BaseViewObject> list )
        {
            if( null != list )
            {
                list.Clear();
                int imageSurveyType = ConnectInstrumnetStylePrmIO.IsGNSS ? Resource.Drawable.MeasureList_GNSS : Resource.Drawable.MeasureList_TS;
                int imageCoordType  = Resource.Drawable.CoordList;

                // Survey is added first, so the on-screen order differs from the enum's
                // declaration order; each entry carries its enum value.
                ListTool.AddMenuItem( imageSurveyType, Resources.CommonMenuItem_ReferencePointMeasure,    MenuItem.Survey,     ref list );
                ListTool.AddMenuItem( imageCoordType,  Resources.CommonMenuItem_ReferencePointCoordinate, MenuItem.SelectFromDB, ref list );
            }
        }
    }
}
