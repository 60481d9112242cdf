/*
 * A main-menu style screen with two entries, export and import, each with its own icon and a
 * MenuItem value.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class DataExchangeSubMenuView : BaseView
    {
        public DataExchangeSubMenuView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Job_DataIO;
            LayoutType = LayoutType.MainMenu;
        }

        /// <summary>
        /// These are the values handed to ListTool.AddMenuItem with each entry.
        /// </summary>
        public enum MenuItem
        {
            Export,
            Import,
        }

        public override void OnInitialzeView()
        {
            var list = ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// Clearing first stops repeated OnInitialzeView calls from doubling the entries; a null
        /// list is left alone.
        /// </summary>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                list.Clear();
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_DataOut, Resources.DataExchangeSubMenu_Export, MenuItem.Export, ref list);
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_DataIn, Resources.DataExchangeSubMenu_Import, MenuItem.Import, ref list);
            }
        }
    }
}
