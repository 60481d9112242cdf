using System;
using System.Collections.Generic;

using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    using App = ObveDex.Mobile.App.Properties.Resources;

    /// <summary>
    /// <param>Station list for basic measurement</param>
    /// </summary>
    public class DataEditBasicMeasureStationListView : BaseListView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataCenter">DataCenter.</param>
        /// <param name="data">BaseLogicData.</param>
        public DataEditBasicMeasureStationListView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // The title row is built once here and kept in ViewListTop, apart from the station
            // rows that GetData rebuilds.
            ViewTitle = Properties.Resources.DataEditSubMenu_BasicMeasure;
            ViewListTop = new List<BaseViewObject>();

            // Title
            ViewStationName = new ViewTitle();
            ViewStationName.TextMain = App.DataEditBasicMsr_StationList;

            ViewListTop.Add(this.ViewStationName);
        }

        /// <summary>
        /// Define View Title.
        /// </summary>
        private ViewTitle ViewStationName { get; set; }

        /// <summary>
        /// Station data in this list.
        /// </summary>
        private DataEditBasicMeasureStationData StationData { get; set; }

        /// <summary>
        /// Pop-up menu of this class.
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> MenuItemList = new List<SelectItemData>();

                SelectItemData.AddMenuItem(Properties.Resources.DataEditBasicMsrMenuItem_ListSvData, PopupMenuItem.ListMeasure, ref MenuItemList);
                
                SelectItemData.AddMenuItem(Properties.Resources.DataEditBasicMsrMenuItem_DetailStation, PopupMenuItem.DetailStation, ref MenuItemList);

                SelectItemData.AddMenuItem(Properties.Resources.DataEditBasicMsrMenuItem_DeleteStation, PopupMenuItem.DeleteStation, ref MenuItemList);

                SelectItemData.AddMenuItem(Properties.Resources.DataEditBasicMsrMenuItem_EditStation, PopupMenuItem.EditStation, ref MenuItemList);

                return MenuItemList;
            }
        }

        /// <summary>
        /// Generate the list of view object from raw data.
        /// </summary>
        /// <param name="data">BaseLogicData.</param>
        /// <param name="viewList">List of BaseViewObject.</param>
        /// <returns>True for success, false for not.</returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // When GetInstance returns null, nothing is changed and false is returned. A null
            // viewList still returns true but saves no data and builds no rows.
            DataEditBasicMeasureStationData d = DataEditBasicMeasureStationData.GetInstance(data);

            if (d != null)
            {
                if (viewList != null)
                {
                    // The data is kept so that ReInitializeListView can rebuild the list after a
                    // delete without being passed the data again.
                    this.StationData = d;                       // Save original data

                    // The list is cleared first so that rows from an earlier load are not shown
                    // twice.
                    viewList.Clear();
                    d.SetViewStationList(ref viewList);        // Generate view objects
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Delete basic measurement point and its raw data, then redraw this view. (asynchronous)
        /// </summary>
        /// <param name="stationID">StationID in Stations table.</param>
        /// <returns>True for retry, false for go back.</returns>
        public async System.Threading.Tasks.Task<bool> Delete(int stationID)
        {
            // A station is deleted only if it exists, passes CheckDelete_StationData, and the user
            // confirms. Any refusal or cancel returns false.
            Station station = StationControl.SearchDB(this.DataCenter, stationID);

            if (station != null && CheckDelete_StationData(this.DataCenter, station))
            {
                var result =
                await Common.MesBox.ShowQuestionAsync(string.Format(App.CommonMessage_DeleteData, station.InstrumentName));
                {
                    if (result)
                    {
                        // The station is removed together with all of its basic measurement points
                        // in one call. A true result tells the caller to redraw this view.
                        StationControl.Delete_StationAndAllBasicMsrPnts(this.DataCenter, stationID);

                        return true;
                    }
                }
                    
            }

            return false;
        }

        /// <summary>
        /// Check to delete station data
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="station">Station data</param>
        /// <returns>True if permit to delete, false if not permit</returns>
        private static bool CheckDelete_StationData(DataCenter dataCenter, Station station)
        {
            // A null argument or a StationID of 0 or less is refused without showing any warning.
            if (dataCenter != null && station != null)
            {
                int id = station.StationID;

                if (id > 0)
                {

                    // The station currently in use can never be deleted. This check runs before
                    // the usage check, so the user sees the more specific warning.
                    if (id == dataCenter.CurrentStation.StationID)
                    {
                        // Not permitted to delete the current station
                        Common.MesBox.ShowWarning(App.DataEditBasicMsrMessage_NotPermitDeleteCurrentStation);
                        return false;
                    }

                    // Stations still used by other data are refused. Both refusals show a warning
                    // before returning false.
                    if (!StationControl.CanDeleteTheStation(dataCenter, id))
                    {
                        // Not permitted to delete the station
                        Common.MesBox.ShowWarning(App.DataEditBasicMsrMessage_FailDeleteUseOthers);
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Re-initialize list view.
        /// </summary>
        /// <returns></returns>
        public bool ReInitializeListView()
        {
            // The existing list object is reused and filled again in place. The saved StationData
            // is null until GetData has run once, and then this returns false.
            List<BaseViewObject> viewObjectList = this.ViewList;
            // Show Station List
            if (GetData(this.StationData, ref viewObjectList))
            {
                this.ViewList = viewObjectList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pop-up menu items.
        /// </summary>
        public enum PopupMenuItem
        {
            ListMeasure,
            DetailStation,
            DeleteStation,
            EditStation,
            StationDetail = DetailStation,
            StationEdit = EditStation,
            StationDelete = DeleteStation,
        }
    }

    /// <summary>
    /// List View of Measurement point for basic measurement
    /// </summary>
    public class DataEditBasicMeasureListTSView : BaseListView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="data">BaseLogicData</param>
        public DataEditBasicMeasureListTSView(DataCenter dataCenter, BaseLogicData data, int stationID)
            : base(dataCenter, data)
        {
            // The station ID is stored before any GetData call, because SetViewList filters the
            // points by it.
            ViewTitle = Properties.Resources.DataEditSubMenu_BasicMeasure;
            

            // StationID for basic measurement point list view 
            this.StationID = stationID;

            ViewListTop = new List<BaseViewObject>();

            // Title
            ViewBasicMsrName = new ViewTitle();
            ViewBasicMsrName.TextMain = App.DataEditBasicMsr_DataList;

            ViewListTop.Add(this.ViewBasicMsrName);
        }

        /// <summary>
        /// Define View Title.
        /// </summary>
        private ViewTitle ViewBasicMsrName { get; set; }

        /// <summary>
        /// Station ID of the basic measurement point list.
        /// </summary>
        private int StationID { get; set; }

        /// <summary>
        /// Basic measurement data in this list.
        /// </summary>
        private DataEditBasicMeasureData BasicMeasureData { get; set; }

        /// <summary>
        /// Pop-up menu of this class.
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> MenuItemList = new List<SelectItemData>();

                SelectItemData.AddMenuItem(App.CommonMenuItem_Detail, PopupMenuItem.Detail, ref MenuItemList);

                SelectItemData.AddMenuItem(App.CommonMenuItem_Delete, PopupMenuItem.Delete, ref MenuItemList);

                SelectItemData.AddMenuItem(App.CommonMenuItem_Edit, PopupMenuItem.Edit, ref MenuItemList);

                return MenuItemList;
            }
        }

        /// <summary>
        /// Generate the list of view object from raw data.
        /// </summary>
        /// <param name="data">BaseLogicData.</param>
        /// <param name="viewList">List of BaseViewObject.</param>
        /// <returns>True for success, false for not.</returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // Same contract as the station list: null data gives false, and a null viewList gives
            // true with nothing built.
            DataEditBasicMeasureData d = DataEditBasicMeasureData.GetInstance(data);

            if (d != null)
            {
                if (viewList != null)
                {
                    this.BasicMeasureData = d;                  // Save original data

                    viewList.Clear();

                    // Only the rows for this view's station are built.
                    d.SetViewList(this.StationID, ref viewList);        // Generate view objects
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delete basic measuremnet.
        /// </summary>
        /// <param name="basicMsrPntID"></param>
        /// <param name="tsRawID"></param>
        /// <param name="gnssRawDataID"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<bool> Delete(int basicMsrPntID, int? tsRawID, int? gnssRawDataID)
        {
            // The IDs are tried in priority order. A positive basic point ID wins over the raw
            // IDs; otherwise the TS raw ID is tried, then the GNSS one. If none is given, this
            // returns false.
            if (basicMsrPntID > 0)
            {
                return await Delete_BasicMeasure(this.DataCenter, basicMsrPntID);
            }
            else if (tsRawID != null)
            {
                return await Delete_OtherMeasure(this.DataCenter, (int)tsRawID);
            }
            else if (gnssRawDataID != null)
            {
                return await Delete_OtherMeasureGNSS(this.DataCenter, (int)gnssRawDataID);
            }

            return false;
        }

        /// <summary>
        /// Delete basic measurement point and its raw data, then re-draw this view. (asynchronous)
        /// </summary>
        /// <param name="basicMsrPntID">BasicMeasPnts.PointID.</param>
        /// <returns>True for retry, false for go back.</returns>
        private static async System.Threading.Tasks.Task<bool> Delete_BasicMeasure(DataCenter dataCenter, int basicMsrPntID)
        {
            // Find target measure data
            DbTSRawData rawData1 = null;
            DbGPSRawData rawData2 = null;

            // These out values are filled by GetRawData; only targetID is shown in the
            // confirmation.
            string targetID = string.Empty;
            string targetInfo = string.Empty;
            string targetName = targetInfo;

            // Get target data by searching TSRawData and GPSRawDate table
            BasicMeasureControl.GetRawData(dataCenter, basicMsrPntID, ref targetID, ref targetInfo, ref targetName, ref rawData1, ref rawData2);

            // The user is asked only when a TS or GNSS raw record is found for the point. If
            // neither exists, nothing is deleted.
            if (rawData1 != null || rawData2 != null)
            {
                var result =
                await Common.MesBox.ShowQuestionAsync(string.Format(App.CommonMessage_DeleteData, targetID));
                {
                    if (result)
                    {
                        // Deletion is keyed by the point ID, not by the raw records found above.
                        BasicMeasureControl.Delete_BasicMeasurePnt(dataCenter, basicMsrPntID);

                        return true;
                    }
                }
                    
            }
            return false;
        }

        /// <summary>
        /// Delete measure data, then redraw this view. (asynchronous) 
        /// </summary>
        /// <param name="dataCenter">DataCenter.</param>
        /// <param name="tsRawDataID">Target coordinate data.</param>
        /// <returns>True for retry, false for go back.</returns>
        private static async System.Threading.Tasks.Task<bool> Delete_OtherMeasure(DataCenter dataCenter, int tsRawDataID)
        {
            // This case, delete SurveyCoordnate and TSRawData
            SurveyCoordinate coord = CoordinateControl.SearchCoordinateByTSRawDataID(dataCenter, tsRawDataID);

            if (coord != null)
            {

                var result =
                     await Common.MesBox.ShowQuestionAsync(string.Format(App.CommonMessage_DeleteData, coord.PointName));
                {
                    if (result)
                    {
                        CoordinateControl.DeleteCoordinate(dataCenter, coord.CoordID);

                        return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Delete measure data, then redraw this view. (asynchronous) 
        /// </summary>
        /// <param name="dataCenter">DataCenter.</param>
        /// <param name="gnssRawDataID">Target coordinate data.</param>
        /// <returns>True for retry, false for go back.</returns>
        private static async System.Threading.Tasks.Task<bool> Delete_OtherMeasureGNSS(DataCenter dataCenter, int gnssRawDataID)
        {
            // This case, delete SurveyCoordnate and RTKGPSRawData
            SurveyCoordinate coord = CoordinateControl.SearchCoordinateByGNSSRawDataID(dataCenter, gnssRawDataID);

            if (coord != null)
            {
                var result =
                await Common.MesBox.ShowQuestionAsync(string.Format(App.CommonMessage_DeleteData, coord.PointName));
                {
                    if (result)
                    {
                        CoordinateControl.DeleteCoordinate(dataCenter, coord.CoordID);
                        return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Re-initialize list view.
        /// </summary>
        /// <returns></returns>
        public bool ReInitializeListView()
        {
            List<BaseViewObject> viewObjectList = this.ViewList;
            // This returns false if BasicMeasureData was never loaded.
            if (GetData(this.BasicMeasureData, ref viewObjectList))
            {
                this.ViewList = viewObjectList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pop-up menu items.
        /// </summary>
        public enum PopupMenuItem
        {
            Detail,
            Delete,
            Edit
        }
    }
}
