/*
 * Builds the station-setup submenu from the shared DataCenter. It lists the setup methods, then a
 * status line saying whether the current station is set up, and it offers station information only
 * after setup. CheckJobAndStationSetup lets callers require an open job database, and optionally a
 * completed setup, before acting on a menu choice.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class StationSubMenuView:BaseView
    {
        /// <summary>
        /// The parameterless constructor is private, so every instance has a DataCenter and an
        /// initialized view list.
        /// </summary>
        private StationSubMenuView() { }
        public StationSubMenuView(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            Initialize();
        }
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_StationSetup;
            LayoutType = LayoutType.SubMenu;

            ViewHelpMessage = new ViewTitle();
            ViewHelpMessage.ViewControlSize = ViewControlSize.Normal;
            ViewHelpMessage.BackColor = System.Drawing.Color.LightGray;
        }

        /// <summary>
        /// The numeric values identify the menu entries that AddMenuItem receives. KnownLine is
        /// defined but never added by OnInitialzeView.
        /// </summary>
        public enum MenuItem
        {
            KnowPoint = 0,
            ResectionPoint = 1,
            KnownLine = 2,
            BenchMark = 3,
            BSCheck = 4,
            StationInfo = 5,
            // Names the Android screens use.
            KnownPoint = KnowPoint,
            Benchmark = BenchMark,
            Infomation = StationInfo,
        };

        private DataCenter DataCenter
        {
            get;
            set;
        }

        private ViewTitle ViewHelpMessage
        {
            get;
            set;
        }

        /// <summary>
        /// The list is cleared first, so rebuilding after a setup change leaves no duplicate
        /// entries. It reads DataCenter.CurrentStation without a null check, so a current station
        /// must exist when the view is built.
        /// </summary>
        public override void OnInitialzeView()
        {
            List<BaseViewObject> viewList = ViewList;
            viewList.Clear();
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StationKnown, Resources.StationSubMenu_KnowPoint, MenuItem.KnowPoint, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StationResectionPoints, Resources.StationSubMenu_Resection, MenuItem.ResectionPoint, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StationBenchmark, Resources.StationSubMenu_Benchmark, MenuItem.BenchMark, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StationBSCheck, Resources.StationSbuMenu_BSCheck, MenuItem.BSCheck, ref viewList);

            // An empty detail row separates the method entries from the status line.
            ViewDetail detail = new ViewDetail(string.Empty, string.Empty);
            viewList.Add(detail);
            string stationSetupString = (this.DataCenter.CurrentStation.SetupDone) ? Resources.StationSetup_SetupDone : Resources.StationSetup_NotSetupDone;
            ViewHelpMessage.TextMain = string.Format("{0}:{1}", Resources.MainMenu_StationSetup, stationSetupString);
            viewList.Add(ViewHelpMessage);

            // The StationInfo entry appears only when setup is done, so its presence depends on
            // state at the time the view is built.
            if (this.DataCenter.CurrentStation.SetupDone)
            {
                ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_info, Resources.StationSbuMenu_StationInfo, MenuItem.StationInfo, ref viewList);
            }
        }

        public bool CheckJobAndStationSetup(bool mode)
        {
            return CheckJobAndStationSetup(this.DataCenter, mode);
        }
        /// <summary>
        /// The job check always runs first. A closed or missing database connection gives the "job
        /// not open" warning even when mode also requires a station setup.
        /// </summary>
        private static bool CheckJobAndStationSetup(DataCenter dataCenter, bool mode)
        {
            if (!IsOpenJob(dataCenter))
            {
                MesBox.ShowWarning(Resources.CommonMessage_NotOpenJob);
                return false;
            }

            // mode set to true additionally requires CurrentStation to exist with SetupDone, which
            // suits actions that need an established station.
            if (mode && !IsStationSetupDone(dataCenter))
            {
                MesBox.ShowWarning(Resources.StationMessage_NotStationSetup);
                return false;
            }
            return true;
        }
        private static bool IsOpenJob(DataCenter dataCenter)
        {
            if (dataCenter != null)
            {
                if ((dataCenter.DBConnection != null) && (dataCenter.DBConnection.IsOpen))
                {
                    return true;
                }
            }
            return false;
        }
        private static bool IsStationSetupDone(DataCenter dataCenter)
        {
            if (dataCenter != null)
            {
                if ((dataCenter.CurrentStation != null) && dataCenter.CurrentStation.SetupDone)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
