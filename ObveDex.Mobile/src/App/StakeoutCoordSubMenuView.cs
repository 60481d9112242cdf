/*
 * Shows the coordinate stakeout sub-menu with two entries, single point and point list, each
 * tagged with its MenuItem value. OnInitialzeView clears the list before adding, so repeated calls
 * never duplicate the entries.
 */
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 放点方法選択メニュービュー
    /// </summary>
    public class StakeoutCoordSubMenuView : BaseView
    {
        /// <summary>
        /// 放点メニュー要素
        /// </summary>
        public enum MenuItem
        {
            /// <summary>単点入力</summary>
            CoordPoint,
            /// <summary>一覧入力</summary>
            CoordList,
            // Names the Android screens use.
            Current = CoordPoint,
            /// <summary>
            /// These aliases share values with CoordPoint and CoordList, so either name matches the
            /// same selected entry.
            /// </summary>
            Destination = CoordList,
        }
        public StakeoutCoordSubMenuView()
        {
            Initialize();
        }
        private void Initialize()
        {
            // The list starts empty here and is refilled each time the view is initialised.
            ViewList   = new List<BaseViewObject>();
            ViewTitle  = Resources.MainMenu_Stakeout_Coord;
            LayoutType = LayoutType.SubMenu;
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

                ListTool.AddMenuItem( Resource.Drawable.StakeoutCoordPoint, Resources.CommonMenuItem_SinglePoint, MenuItem.CoordPoint, ref list );
                ListTool.AddMenuItem( Resource.Drawable.StakeoutCoordList,  Resources.CommonMenuItem_ListPoint,   MenuItem.CoordList,  ref list );
            }
        }
    }
}
