/*
 * Builds the basic-measure submenu. The constructor sets an empty view list, the title and the
 * submenu layout, and OnInitialzeView refills that same list through AddMenuItem. Which entries
 * appear depends on whether the connected instrument is GNSS and whether the Output package is
 * present.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss;

namespace ObveDex.Mobile.App
{
    public class AppSettBasicMeasureSubMenuView : BaseView
    {
        public AppSettBasicMeasureSubMenuView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_BasicMeasure;
            LayoutType = LayoutType.SubMenu;
        }

        public override void OnInitialzeView()
        {
            var list = ViewList;
            AddMenuItem(ref list);
        }


        /// <summary>
        /// MeasureItemSet and MeasureOperation are aliases with the same values as Dislay and
        /// Serial, so one switch cannot hold a case for both names of a pair.
        /// </summary>
        public enum MenuItem
        {
            Dislay,
            Serial,
            MeasureItemSet = Dislay,
            MeasureOperation = Serial,
        }

        /// <summary>
        /// Clears the list first so that repeat calls do not stack up duplicate entries. A null
        /// list adds nothing, and a GNSS instrument without the Output package leaves the list
        /// empty.
        /// </summary>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                list.Clear();

                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    ListTool.AddMenuItem(Resource.Drawable.SurveyBasicMeasure, Properties.Resources.AppSettBasicMeasureView_Title, MenuItem.Dislay, ref list);
                }
                if (AppPackageTool.CheckPackage(AppPackage.Output))
                {
                    ListTool.AddMenuItem(Resource.Drawable.icon_serial, Properties.Resources.AppSettBasicMeasureOutputType_Title, MenuItem.Serial, ref list);
                }
            }
        }
    }
}
