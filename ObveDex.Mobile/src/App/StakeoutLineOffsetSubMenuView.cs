/*
 * Builds the stakeout offset submenu. The constructor sets an empty ViewList, the submenu layout
 * and the title. OnInitialzeView then refills that list with two entries, a reference point
 * measurement and a reference point coordinate entry, each tagged with a MenuItem value.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using Collections = System.Collections;
using Res = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    public class StakeoutLineOffsetSubMenuView : BaseView
    {
        /// <summary>
        /// SelectFromDB is 0 and Survey is 1, and the alias members reuse those two values. So
        /// BaseLine equals Survey and PointToSetting equals SelectFromDB, and code may test for
        /// either name.
        /// </summary>
        public enum MenuItem
        {
            SelectFromDB = 0,
            Survey,
            // Names the Android screens use.
            BaseLine = Survey,
            BaseCoord = SelectFromDB,
            GNSSRefPoint = Survey,
            PointToSetting = SelectFromDB,
        }

        // *-*-* Constructor *-*-*

        public StakeoutLineOffsetSubMenuView()
        {
            this.Initialize();
        }

        // *-*-* Private Methods *-*-*

        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();

            // LayoutType
            LayoutType = ObveDex.Mobile.Common.LayoutType.SubMenu;

            // Location
            ViewTitle = Properties.Resources.MainMenu_Stakeout_Offset;
        }

        #region View oerride


        public override void OnInitialzeView()
        {
            List<BaseViewObject> list = this.ViewList;
            StakeoutLineOffsetSubMenuView.AddMenuItem(list);
        }

        private static void AddMenuItem(List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Clearing first means a repeated OnInitialzeView gives the same two entries, not
                // duplicates.
                list.Clear();

                // The measurement icon follows the instrument type read from
                // ConnectInstrumnetStylePrmIO.IsGNSS each time the list is rebuilt.
                int imageTs = (ConnectInstrumnetStylePrmIO.IsGNSS) ? Resource.Drawable.MeasureList_GNSS : Resource.Drawable.MeasureList_TS;
                int imageCoord = Resource.Drawable.CoordList;

                ListTool.AddMenuItem<StakeoutLineOffsetSubMenuView.MenuItem>(imageTs, Res.CommonMenuItem_ReferencePointMeasure, MenuItem.Survey, ref list);    // 基準点測量
                ListTool.AddMenuItem<StakeoutLineOffsetSubMenuView.MenuItem>(imageCoord, Res.CommonMenuItem_ReferencePointCoordinate, MenuItem.SelectFromDB, ref list);    // 基準点座標値入力
            }
        }

        #endregion // View oerride
    }
}
