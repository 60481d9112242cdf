/*
 * Builds the two-entry submenu for choosing an offset reference point: measure it, or take its
 * coordinate from the coordinate list. Each entry carries a MenuItem value. The enum's extra names
 * share the values of its two main members.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
namespace ObveDex.Mobile.App
{
    public class SurveyOffsetReferencePositionSubMenuView : BaseView
    {
        public SurveyOffsetReferencePositionSubMenuView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.MainMenu_Survey_Offset;
        }

        /// <summary>
        /// Aliases have the same underlying values. FromInputting and PointToSetting equal
        /// SelectFromDB (0), and GNSSRefPoint equals Survey (1), so a switch cannot list an alias
        /// and its target as separate cases.
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 座標入力subメニュー表示
            /// </summary>
            SelectFromDB,
            /// <summary>
            /// 参照点計測起動
            /// </summary>
            Survey,
            // Names the Android screens use.
            FromInputting = SelectFromDB,
            PointToSetting = SelectFromDB,
            GNSSRefPoint = Survey,
        }

        public override void OnInitialzeView()
        {
            List<BaseViewObject> list = ViewList;
            AddMenuItem(ref list);
        }

        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            // A null list is left alone. Otherwise the list is rebuilt from empty with Survey
            // first and SelectFromDB second, the reverse of their enum order.
            if (list != null)
            {
                list.Clear();
                // The measure icon follows the connected instrument style: the TS icon unless GNSS
                // is active.
                int imageMeasure = (!ConnectInstrumnetStylePrmIO.IsGNSS) ? Resource.Drawable.MeasureList_TS : Resource.Drawable.MeasureList_GNSS;
                int imageDB = Resource.Drawable.CoordList;

                ListTool.AddMenuItem(imageMeasure, Properties.Resources.CommonMenuItem_ReferencePointMeasure, MenuItem.Survey, ref list);
                ListTool.AddMenuItem(imageDB, Properties.Resources.CommonMenuItem_ReferencePointCoordinate, MenuItem.SelectFromDB, ref list);
            }
        }
    }
}
