/*
 * Builds the station list for basic-measurement data editing and the detail rows for a chosen
 * station. SetViewStationList loads from the database each station that has basic-measurement
 * points or observations of visible measure points, sorted newest setup date first. It then drops
 * stations that ClearUnUseStation or GetStationName reject, and fills the view list and
 * StationList side by side. ClearUnUseStation can delete a station from the database while the
 * list is being built. SetViewStationDetail, given one entry of StationList, replaces the view
 * list with that station's name, coordinates, instrument height and backsight rows.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class DataEditBasicMeasureStationData : BaseLogicData
    {
        #region CONSTRUCTOR
        public DataEditBasicMeasureStationData(DataCenter dataCenter)
            : base(dataCenter)
        { }
        #endregion

        #region PROPERTY

        /// <summary>
        /// Parallel to the rows made by SetViewStationList: entry n is the station behind row n,
        /// which is how a detail view maps a row index back to a station.
        /// </summary>
        public List<DbStation> StationList { get; private set; }

        #endregion

        #region PUBLIC METHOD

        public bool SetViewStationList(ref List<BaseViewObject> listViewDetail)
        {
            var stationList = GetStationList(DataCenter);
            var newStationList = new List<DbStation>();
            var bFlg = SetViewStationListMain(DataCenter, stationList, ref newStationList, ref listViewDetail); 
            // Replaced on every call, and left empty if SetViewStationListMain returned false, so
            // no earlier station list outlives a rebuild.
            StationList = newStationList;

            return bFlg;
        }

        #endregion

        #region PRIVATE METHOD
        private static List<DbStation> GetStationList(DataCenter dataCenter)
        {
            // Returns null without a database. SetViewStationListMain then returns false and no
            // rows are built.
            if (dataCenter == null || dataCenter.DBConnection == null)
            {
                return null;
            }

            var dbConnection = dataCenter.DBConnection;
            List<DbStation> ret = null;

            var cordnateList = DbCoordinate.SearchDbByCodeAndType(dbConnection, string.Empty, SurveyCoordinate.PointType.MeasurePoint);
            if (cordnateList != null)
            {
                // PointType is a bit set. Any coordinate carrying the InvisiblePoint bit is
                // dropped here, so it cannot make a station appear in the second pass.
                cordnateList.RemoveAll(coordinate => ((coordinate.PointType & SurveyCoordinate.PointType.InvisiblePoint) != 0));
            }

            var basicMeasurePntList = DbBasicMeasurePnt.SearchDB(dbConnection, null);
            var tsRawList = DbTSRawData.SearchDB(dbConnection, null);
            var allStationList = DbStation.SearchDB(dbConnection, null);
            if (allStationList != null)
            {
                // The first pass adds stations that own basic-measurement points. The second adds
                // stations whose raw observations hit a visible measure point. The StationID check
                // inside each FindAndAddItem keeps a station from being added twice across both
                // passes.
                foreach (DbStation item in allStationList)
                {
                    FindAndAddItem(dbConnection, item, basicMeasurePntList, tsRawList, ref ret);
                }

                foreach (DbStation item in allStationList)
                {
                    FindAndAddItem(dbConnection, item, cordnateList, tsRawList, ref ret);
                }
            }

            if (ret != null)
            {
                // ソート.
                ret.Sort((DbStation a, DbStation b) => { return Compare(a.SetupDate, b.SetupDate); });
            }

            return ret;
        }

        /// <summary>
        /// Both dates must have values; a null SetupDate throws here. Equal dates return
        /// 0.
        /// </summary>
        private static int Compare(DateTime? a, DateTime? b)
        {
            var time = a.Value;
            var value = (b.Value - time).TotalSeconds;
            if (value == 0)
            {
                return 0;
            }
            if (value < 0)
            {
                return -1;
            }
            return 1;
        }

        private static void FindAndAddItem(DBConnection dbConnection, DbStation station, List<DbBasicMeasurePnt> basicMeasurePntList
            , List<DbTSRawData> tsRawList, ref List<DbStation> stationList)
        {
            if (station == null || basicMeasurePntList == null || tsRawList == null)
            {
                return;
            }

            foreach (var item in basicMeasurePntList)
            {
                // Each basic-measurement point is tied to a station only through its TS raw row. A
                // point whose TSRawID has no raw row is ignored.
                var tsRaw = tsRawList.Find((input) => input.TSRawID == item.TSRawID);
                if (tsRaw == null || tsRaw.StationID != station.StationID)
                {
                    continue;
                }
                // The first hit creates the list with this station and moves on. Later hits add
                // the station only if no entry has the same StationID.
                if (stationList == null)
                {
                    stationList = new List<DbStation>();
                    stationList.Add(station);
                    continue;
                }

                var find = stationList.Find((input) => (input.StationID == station.StationID));
                if (find == null) 
                {
                    stationList.Add(station);
                }
            }
        }

        private static void FindAndAddItem(DBConnection dbConnection, DbStation station, List<DbCoordinate> coordList
            , List<DbTSRawData> tsRawList, ref List<DbStation> stationList)
        {
            if (station == null || coordList == null || tsRawList == null)
            {
                return;
            }
            // A station with no raw observations is skipped before any matching.
            if (station.CountRawData(dbConnection) <= 0)
            {
                return;
            }
            List<DbCoordinate> findCoordList = null;
            // Collects the coordinates that this station's raw rows point at. The station is added
            // only if at least one of them is in coordList, that is, a visible measure point.
            var findTsRawList = tsRawList.FindAll( (input) => (input.StationID == station.StationID) );
            if (findTsRawList != null)
            {
                foreach( var tsRawItem in findTsRawList )
                {
                    var find = coordList.Find((input) => (input.CoordID == tsRawItem.CoordID));
                     if (find != null)
                    {
                        if (findCoordList == null)
                        {
                            findCoordList = new List<DbCoordinate>();
                        }
                        findCoordList.Add(find);
                    }
                }
            }

            if (findCoordList != null)
            {
                if (stationList == null)
                {
                    stationList = new List<DbStation>();
                }
                if (stationList.Find((input) => (input.StationID == station.StationID)) == null)
                {
                    stationList.Add(station);
                }
            }
        }

        private static bool SetViewStationListMain(DataCenter dataCenter, List<DbStation> inputList, ref List<DbStation> stationList
            , ref List<BaseViewObject> listViewDetail)
        {
            // stationList must be non-null on entry, because matching stations are appended to it.
            if (dataCenter == null || inputList == null || listViewDetail == null)
            {
                return false;
            }

            listViewDetail.Clear();
            foreach (var station in inputList)
            {

                // A false here means the station was null, the current station is unknown, or the
                // station was just deleted.
                if (ClearUnUseStation(dataCenter, station) == false)
                {
                    continue;
                }

                var stationName = string.Empty;
                if (GetStationName(dataCenter.DBConnection, station, ref stationName) == false)
                {
                    continue;
                }

                var viewDetail = AddList(dataCenter, station, stationName);
                if (viewDetail != null)
                {
                    // The row and the station are appended together, keeping StationList and
                    // listViewDetail in the same order.
                    listViewDetail.Add(viewDetail);
                    stationList.Add(station);
                }

            }

            return true;
        }

        /// <summary>
        /// Returns true to keep the station. A station with basic-measurement points is always
        /// kept. Otherwise, a station other than the current one that has no raw data and uses a
        /// local coordinate system whose origin point is missing or unnamed is deleted with its
        /// backsight, and false is returned. A DCException during this check is shown and the
        /// station is kept.
        /// </summary>
        private static bool ClearUnUseStation(DataCenter dataCenter, DbStation station)
        {
            if (dataCenter == null || dataCenter.CurrentStation == null || station == null)
            {
                return false;
            }
            // 機器点からの測量は除く.
            var basicMeasurePntList = DbBasicMeasurePnt.SearchDbByStationID(dataCenter.DBConnection, station.StationID);
            if (basicMeasurePntList != null && basicMeasurePntList.Count != 0)
            {
                return true;
            }

            // 視準データ(基本測量1回目)無し.
            if (dataCenter.CurrentStation.StationID != station.StationID && station.CountRawData(dataCenter.DBConnection) == 0)
            {
                try
                {
                    if (station.LocalCoordSys == true)
                    {
                        DbPointNameControl origin = null;
                        if (station.StnPointID != null)
                        {
                            origin = DbPointNameControl.SearchDB(dataCenter.DBConnection, station.StnPointID.Value);
                        }
                        if (origin == null || string.IsNullOrEmpty(origin.PointName))
                        {
                            StationControl.DeleteStationWithBS(dataCenter, station);
                            return false;
                        }
                    }
                }
                catch (DCException dce)
                {
                    MesBox.ShowUnexpected(dce);
                }
            }

            return true;
        }

        /// <summary>
        /// Fills stationName from the origin point when StnPointID is set and non-zero, and leaves
        /// it unchanged otherwise. The empty-name test assumes the caller starts with an empty
        /// name. A false result hides the station from the list.
        /// </summary>
        internal static bool GetStationName(DBConnection dbConnection, DbStation station, ref string stationName)
        {
            if (dbConnection == null || station == null)
            {
                return false;
            }
            if (station.StnPointID != null && station.StnPointID != 0)
            {
                DbPointNameControl originPt = DbPointNameControl.SearchDB(dbConnection, (int)station.StnPointID);
                if (originPt != null && string.IsNullOrEmpty(originPt.PointName) == false)
                {
                    stationName = originPt.PointName;
                }
            }

            if (stationName == string.Empty && station.LocalCoordSys == true)
            {
                var rawList = DbTSRawData.SearchDbByStationID(dbConnection, station.StationID);
                if (rawList != null)
                {
                    // Only the first raw row is examined, because the loop breaks after it. A
                    // local-system station with no origin name is rejected if that row has an X
                    // measure point record.
                    foreach (var raw in rawList)
                    {
                        var xPnt = DbXMeasurePnt.SearchDbByTSRawID(dbConnection, raw.TSRawID);
                        if (xPnt != null)
                        {
                            return false;
                        }
                        break;
                    }
                }
            }
            return true;
        }

        private static ViewDetail AddList(DataCenter dataCenter, DbStation station, string pointName)
        {
            if (dataCenter == null || station == null)
            {
                return null;
            }

            // The cast throws if SetupDate is null, so each listed station needs a setup date, as
            // the sort already requires.
            DateTime dt = (DateTime)station.SetupDate;

            var subText = string.Empty;
            // A named station is shown as a known point with its name. An unnamed one is labelled
            // as a resection.
            if (string.IsNullOrEmpty(pointName) == false)
            {
                subText = string.Format("{0} {1}:{2}", Properties.Resources.StationSubMenu_KnowPoint, Properties.Resources.StationDetail_StationName, pointName);
            }
            else
            {
                subText = string.Format("{0}", Properties.Resources.StationSubMenu_Resection);
            }

            ViewDetail detailView = new ViewDetail();
            detailView.TextMain = dt.ToLocalTime().ToShortDateString();
            var coord = new Coordinate(station.Ni, station.Ei, station.Zi);
            detailView.TextSub = subText;

            detailView.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);         
            // CurrentStation is non-null here, because ClearUnUseStation returns false when it is
            // null.
            detailView.Image = (dataCenter.CurrentStation.StationID == station.StationID)
                ? AppResources.GetImage(Resource.Drawable.Icon_Job_Current) : AppResources.GetImage(Resource.Drawable.Icon_Job);
            // The station object travels with the row so that a selection can recover it.
            detailView.SelectItemData.Data = station;
            detailView.ViewControlType = ViewControlType.ListView;

            return detailView;
        }

        public bool SetViewStationDetail(DbStation station, ref List<BaseViewObject> listViewDetail)
        {
            return SetViewStationDetailMain( DataCenter, station, ref listViewDetail); 
        }

        /// <summary>
        /// Always returns true. The rows are rebuilt only when GetPointName succeeds; otherwise
        /// listViewDetail is left as it was.
        /// </summary>
        private static bool SetViewStationDetailMain(DataCenter dataCenter, DbStation station, ref List<BaseViewObject> listViewDetail)
        {
            string stationName = string.Empty;
            string bsName = string.Empty;
            if (GetPointName(dataCenter, station, ref stationName,ref bsName))
            {
                AddList(station, stationName, bsName, ref listViewDetail);
            }
            return true;
        }

        private static bool GetPointName(DataCenter dataCenter, DbStation station, ref string stationName,ref string bsName)
        {
            if (dataCenter == null || station == null)
            {
                return false;
            }
            // Unlike GetStationName, this looks up a StnPointID of 0 as well.
            if (station.StnPointID != null)
            {
                DbPointNameControl originPt = DbPointNameControl.SearchDB(dataCenter.DBConnection, (int)station.StnPointID);
                if (originPt != null)
                {
                    stationName = originPt.PointName;
                }
            }

            // The backsight name comes from the station's first backsight raw row. If there is
            // none, bsName stays empty.
            var bsRaw = Util.Find(DbBSRawData.SearchDbByStationID(dataCenter.DBConnection, station.StationID), 0);
            if (bsRaw != null)
            {
                DbPointNameControl bs = DbPointNameControl.SearchDB(dataCenter.DBConnection, bsRaw.PointID);
                if (bs != null)
                {
                    bsName = bs.PointName;
                }
            }
            return true;
        }

        private static bool AddList(DbStation station, string stationName, string bsName, ref List<BaseViewObject> listViewDetail)
        {
            if (station == null || listViewDetail == null)
            {
                return false;
            }
            // Rows always come in this order: station name, the vertical 3D coordinate rows,
            // instrument height, backsight name, backsight angle.
            listViewDetail.Clear();
            listViewDetail.Add(new ViewDetail(Mobile.App.Properties.Resources.StationDetail_StationName, stationName));
            var resource = new CoordinateResources();
            ListTool.AddListVertical3D(new Coordinate(station.Ni, station.Ei, station.Zi), resource, ref listViewDetail);
            listViewDetail.Add(new ViewDetail(Mobile.App.Properties.Resources.StationDetail_HeightInstrument, AppResources.ToString(station.Hi, true)));
            listViewDetail.Add(new ViewDetail(Mobile.App.Properties.Resources.StationDetail_BSName, bsName));
            listViewDetail.Add(new ViewDetail(Mobile.App.Properties.Resources.StationDetail_BSAngle, AppResources.ToString(station.BSInputAngle, true)));
            return true;
        }

        public static DataEditBasicMeasureStationData GetInstance(BaseLogicData input)
        {
            // Returns null when input is another BaseLogicData type, which callers check before
            // use.
            return input as DataEditBasicMeasureStationData;
        }

        #endregion
    }
}
