/*
 * Builds the intersection submenu: the constructor sets an empty item list, the submenu layout and
 * the title, and OnInitialzeView refills that same list with four entries, each pairing an icon, a
 * label and a MenuItem value. The last four MenuItem names are aliases of the first four.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;

    using ObveDex.Mobile.Common;

    /// <summary>
    /// Submenu listing the four intersection methods.
    /// </summary>
    public class CogoIntersectionSubMenuView : BaseView
    {
        public CogoIntersectionSubMenuView()
        {
            // The list must exist before OnInitialzeView runs, because AddMenuItem does nothing
            // when it is null.
            this.ViewList = new List<BaseViewObject>();
            this.LayoutType = LayoutType.SubMenu;
            this.ViewTitle = Properties.Resources.MainMenu_Cogo_Intersection;
        }

        /// <summary>
        /// Values start at 0 and follow the order in which the items are added to the menu.
        /// </summary>
        public enum MenuItem
        {
            INT_4P = 0,
            INT_CL,
            INT_2C,
            INT_LP,
            /// <summary>
            /// Aliases share values, e.g. Ans4 equals INT_4P (0) and Intersection equals INT_LP
            /// (3), so a switch cannot use both names of a pair as separate cases.
            /// </summary>
            Ans4 = INT_4P,
            CL = INT_CL,
            C = INT_2C,
            Intersection = INT_LP,
        }

        #region Overrider...

        public override void OnInitialzeView()
        {
            List<BaseViewObject> list = this.ViewList;
            // The local refers to the same list object as ViewList, so entries added through it
            // appear in the view.
            AddMenuItem(ref list);
        }
        #endregion

        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Cleared first so repeated initialisation does not duplicate the entries.
                list.Clear();

                ListTool.AddMenuItem(
                    Resource.Drawable.MainMenu_CogoIntersection4P,
                    Properties.Resources.CogoSubMenu_Intersection_4P,
                    MenuItem.INT_4P,
                    ref list);

                ListTool.AddMenuItem(
                    Resource.Drawable.MainMenu_CogoIntersectionCL,
                    Properties.Resources.CogoSubMenu_Intersection_CL,
                    MenuItem.INT_CL,
                    ref list);

                ListTool.AddMenuItem(
                    Resource.Drawable.MainMenu_CogoIntersectionCC,
                    Properties.Resources.CogoSubMenu_Intersection_2C,
                    MenuItem.INT_2C,
                    ref list);

                ListTool.AddMenuItem(
                    Resource.Drawable.MainMenu_CogoIntersectionPT,
                    Properties.Resources.CogoSubMenu_Intersection_LP,
                    MenuItem.INT_LP,
                    ref list);
            }
        }
    }
}
