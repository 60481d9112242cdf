/*
 * Submenu of the design-data screen, offering three entries: centre line, vertical and
 * cross-section data. When the view initialises, its list is cleared and refilled with one item
 * per entry. Each item carries an icon, a label and a MenuItem value, and that value tells the
 * selected entry apart.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class RoadPlanSubMenuView : BaseView
    {
        public enum MenuItem
        {
            CenterLineData,
            VerticalData,
            XSectionData
        }

        /// <summary>
        /// Hidden, so the view can only be built with a DataCenter.
        /// </summary>
        private RoadPlanSubMenuView() { }

        internal RoadPlanSubMenuView(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Job_DesignData;
            LayoutType = LayoutType.SubMenu;
        }

        private DataCenter DataCenter { get; set; }

        #region BaseView override method

        /// <summary>
        /// ViewList is copied to a local because C# cannot pass a property by ref. AddMenuItem
        /// changes the same list object, so ViewList still receives the items.
        /// </summary>
        public override void OnInitialzeView()
        {
            var viewList = ViewList;
            AddMenuItem(ref viewList);
        }

        /// <summary>
        /// Clearing first keeps repeated initialisation from adding the entries twice. A null list
        /// is left untouched.
        /// </summary>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list == null)
                return;

            list.Clear();
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_DesignCenterData, Resources.RoadPlanSubMenu_CenterLineData, RoadPlanSubMenuView.MenuItem.CenterLineData, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_DesignVerticalData, Resources.RoadPlanSubMenu_VerticalData, RoadPlanSubMenuView.MenuItem.VerticalData, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_DesignXSectionData, Resources.RoadPlanSubMenu_XSectionData, RoadPlanSubMenuView.MenuItem.XSectionData, ref list);
        }
        #endregion BaseView override method
    }
}
