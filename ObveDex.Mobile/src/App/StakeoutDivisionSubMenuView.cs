/*
 * Shows the stake-out division submenu with three entries (line, circle and curve), each with its
 * own icon and title. The selected entry is identified by its MenuItem value.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class StakeoutDivisionSubMenuView : BaseView
    {
        public enum MenuItem
        {
            /// <summary>
            /// Line starts at 0, so Circle and Curve follow as 1 and 2.
            /// </summary>
            Line = 0,
            Circle,
            Curve,
        }

        public StakeoutDivisionSubMenuView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.MainMenu_Stakeout_Division;
        }

        public override void OnInitialzeView()
        {
            List<BaseViewObject> list = ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// Clears the list before adding the items, so repeated initialization never duplicates
        /// entries. A null list is skipped.
        /// </summary>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                list.Clear();
                ListTool.AddMenuItem(Resource.Drawable.StakeoutDivision, Properties.Resources.StakeoutSubMenu_DivisionLine, MenuItem.Line, ref list);
                ListTool.AddMenuItem(Resource.Drawable.StakeoutDivisionArc, Properties.Resources.StakeoutSubMenu_DivisionCircle, MenuItem.Circle, ref list);
                ListTool.AddMenuItem(Resource.Drawable.StakeoutDivisionRadius, Properties.Resources.StakeoutSubMenu_DivisionCurve, MenuItem.Curve, ref list);
            }
        }
    }
}
