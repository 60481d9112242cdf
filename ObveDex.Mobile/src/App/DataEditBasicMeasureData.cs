/*
 * Builds the data-edit list of measurements for one station or for all stations, and the detail
 * rows for an entry the user selects. GetBasicMeasureList merges stored basic measure points with
 * total-station and GNSS raw records that no basic point references and that have an observation
 * coordinate. Each becomes a BasicMeasureLap, and the result is sorted newest first. SetViewList
 * and SetViewListAll keep that list in BasicMeasureList and turn each entry into a ViewDetail row
 * whose selection data is the entry itself. SetViewDetail takes such an entry back, re-reads its
 * raw record and point name through DataCenter.DBConnection, and replaces the caller's rows with
 * the detail rows.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Logic data behind the basic measure edit screens, reached from a BaseLogicData reference
    /// through GetInstance; its static helpers take the DataCenter explicitly and keep no state
    /// besides BasicMeasureList.
    /// </summary>
    public class DataEditBasicMeasureData : BaseLogicData
    {
        public DataEditBasicMeasureData(DataCenter dataCenter)
            :base(dataCenter)
        {

        }


        /// <summary>
        /// Holds the list built by the most recent SetViewList or SetViewListAll call, so the
        /// screen can map rows back to entries; it is null when there is no database connection or
        /// nothing was found.
        /// </summary>
        public List<BasicMeasureLap> BasicMeasureList
        {
            get;
            private set;
        }


        /// <summary>
        /// Replaces BasicMeasureList with the entries for stationID and then fills listViewDetail
        /// from them; it returns false and leaves listViewDetail untouched when no entry was found,
        /// because the list is then null.
        /// </summary>
        public bool SetViewList(int stationID, ref List<BaseViewObject> listViewDetail)
        {
            this.BasicMeasureList = DataEditBasicMeasureData.GetBasicMeasureList(this.DataCenter, stationID);

            return SetViewBasicMeasureListMain(this.DataCenter, this.BasicMeasureList, ref listViewDetail);
        }



        /// <summary>
        /// Returns null without a DataCenter or connection, and also when the station has no basic
        /// points and no qualifying raw records, since the result list is only created when the
        /// first entry is added.
        /// </summary>
        private static List<BasicMeasureLap> GetBasicMeasureList(DataCenter dataCenter, int stationID)
        {
            if (dataCenter != null)
            {
                if (dataCenter.DBConnection != null)
                {
                    List<BasicMeasureLap> basicMeasureList = null;
                    List<DbBasicMeasurePnt> basicMsrList = DbBasicMeasurePnt.SearchDbByStationID(dataCenter.DBConnection, stationID);
                    // AddBasicMeasure reverses basicMsrList in place before this same list is
                    // passed on; the raw-data search only uses it to exclude referenced records,
                    // so its order does not matter there.
                    DataEditBasicMeasureData.AddBasicMeasure(dataCenter, basicMsrList, ref basicMeasureList);
                    DataEditBasicMeasureData.SearchRawDataAndCoordinate(dataCenter.DBConnection, stationID, basicMsrList, ref basicMeasureList);
                    if (basicMeasureList != null)
                    {
                        // Any exception thrown during sorting is swallowed and the list is
                        // returned in whatever order it then holds.
                        try
                        {
                            basicMeasureList.Sort(
                                (a, b) =>
                                {
                                    return DataEditBasicMeasureData.Compare(a.MsrDate, b.MsrDate);
                                }
                            );
                        }
                        catch
                        {

                        }
                    }
                    return basicMeasureList;
                }
            }

            return null;
        }

        private static int Compare(DateTime a, DateTime b)
        {
            // Comparator for newest-first ordering: a later `a` sorts before `b`; equal times
            // return 0.
            if ((b - a).TotalSeconds == 0)
                return 0;
            // Worked example: a = 10:00:05 and b = 10:00:00 give b - a = -5 s, so the result is -1
            // and the later measurement a is placed first.
            if ((b - a).TotalSeconds < 0)
                return -1;

            return 1;
        }


        /// <summary>
        /// Appends one lap per basic measure point, creating the target list lazily; with a null or
        /// empty input it returns false and leaves the list as it was, possibly null.
        /// </summary>
        private static bool AddBasicMeasure(DataCenter dataCenter, List<DbBasicMeasurePnt> basicMsrList, ref List<BasicMeasureLap> basicMeasureLapLsit)
        {
            if (basicMsrList != null && basicMsrList.Count > 0)
            {
                // Reversal mutates the caller's list, which GetBasicMeasureList then hands to
                // SearchRawDataAndCoordinate.
                basicMsrList.Reverse();
                foreach (DbBasicMeasurePnt basicMsr in basicMsrList)
                {
                    if (basicMeasureLapLsit == null)
                        basicMeasureLapLsit = new List<BasicMeasureLap>();
                    BasicMeasureLap basicMeasureLap = new BasicMeasureLap(dataCenter, basicMsr);
                    basicMeasureLapLsit.Add(basicMeasureLap);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// With a station ID only total-station raw records are loaded and gnssRawList stays null,
        /// so the GNSS search adds nothing; passing null loads all total-station and GNSS raw
        /// records.
        /// </summary>
        private static bool SearchRawDataAndCoordinate(DBConnection dBConnection, int? stationID, List<DbBasicMeasurePnt> basicMsrList, ref List<BasicMeasureLap> basicMeasureLapLsit)
        {
            if (dBConnection != null)
            {
                List<DbTSRawData> tsRawList = null;
                List<DbGPSRawData> gnssRawList = null;

                if (stationID.HasValue)
                {
                    tsRawList = DbTSRawData.SearchDbByStationID(dBConnection, stationID.Value);
                }
                else
                {
                    tsRawList = DbTSRawData.SearchDB(dBConnection, null);
                    gnssRawList = DbGPSRawData.SearchDB(dBConnection, null);
                }

                // The TS search runs before the GNSS search, so standalone TS entries are appended
                // ahead of GNSS ones; the later sort reorders them by date.
                DataEditBasicMeasureData.SearchTSRawDataAndCoordinate(dBConnection, basicMsrList, tsRawList, ref basicMeasureLapLsit);
                DataEditBasicMeasureData.SearchGNSSRawDataAndCoordinate(dBConnection, basicMsrList, gnssRawList, ref basicMeasureLapLsit);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Adds a lap for each total-station raw record that no basic point refers to, pairing it
        /// with the observation coordinate of its coordinate ID; records without a coordinate ID or
        /// without such a coordinate are skipped.
        /// </summary>
        private static void SearchTSRawDataAndCoordinate(DBConnection dBConnection, List<DbBasicMeasurePnt> basicMsrList, List<DbTSRawData> tsRawList, ref List<BasicMeasureLap> basicMeasureLapLsit)
        {
            if (tsRawList != null)
            {
                if (basicMsrList != null)
                {
                    foreach (DbBasicMeasurePnt basicMsrItem in basicMsrList)
                    {
                        // For each basic point only the first raw record with the same TSRawID is
                        // removed, which drops records already shown through a basic point so they
                        // are not listed twice.
                        int index = tsRawList.FindIndex(
                            (input) =>
                            {
                                return input.TSRawID == basicMsrItem.TSRawID;
                            }
                        );
                        if (index >= 0)
                        {
                            tsRawList.RemoveAt(index);
                        }
                    }
                }

                foreach (DbTSRawData tsRawItem in tsRawList)
                {
                    if (tsRawItem != null)
                    {
                        if (tsRawItem.CoordID.HasValue)
                        {
                            List<DbCoordinate> coordinateList = DbCoordinate.SearchDbByCoordID(dBConnection, tsRawItem.CoordID.Value);
                            if (coordinateList != null)
                            {
                                // Coordinates carrying the CHECK flag are discarded first, so a
                                // check coordinate never becomes the coordinate of an entry even
                                // if it also has the OBSERVATION flag.
                                coordinateList.RemoveAll(
                                    (coordinate) =>
                                    {
                                        return (coordinate.PointType & PointTypeFlags.CHECK) != 0;
                                    }
                                );

                                // The coordinate that Util.Find returns for the OBSERVATION flag
                                // among the remaining ones is used; when it returns null the raw
                                // record yields no entry.
                                DbCoordinate coordinate_NeedObservation = Util.Find<DbCoordinate>(coordinateList, PointTypeFlags.OBSERVATION);
                                if (coordinate_NeedObservation != null)
                                {
                                    if (basicMeasureLapLsit == null)
                                        basicMeasureLapLsit = new List<BasicMeasureLap>();
                                    BasicMeasureLap basicMeasureLap = new BasicMeasureLap(tsRawItem, coordinate_NeedObservation);
                                    basicMeasureLapLsit.Add(basicMeasureLap);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the total-station search for GNSS raw records, matching basic points on GPSRawID
        /// and applying the same CHECK filter and OBSERVATION lookup.
        /// </summary>
        private static void SearchGNSSRawDataAndCoordinate(DBConnection dBConnection, List<DbBasicMeasurePnt> basicMsrList, List<DbGPSRawData> gnssRawList, ref List<BasicMeasureLap> basicMeasureLapLsit)
        {
            if (gnssRawList != null)
            {
                if (basicMsrList != null)
                {
                    foreach (DbBasicMeasurePnt basicMsrItem in basicMsrList)
                    {
                        int index = gnssRawList.FindIndex(
                            (input) =>
                            {
                                return input.GPSRawID == basicMsrItem.GPSRawID;
                            }
                        );
                        if (index >= 0)
                        {
                            gnssRawList.RemoveAt(index);
                        }
                    }
                }

                foreach (DbGPSRawData gnssRawItem in gnssRawList)
                {
                    if (gnssRawItem != null)
                    {
                        if (gnssRawItem.CoordID.HasValue)
                        {
                            List<DbCoordinate> coordinateList = DbCoordinate.SearchDbByCoordID(dBConnection, gnssRawItem.CoordID.Value);
                            if (coordinateList != null)
                            {
                                coordinateList.RemoveAll(
                                    (coordinate) =>
                                    {
                                        return (coordinate.PointType & PointTypeFlags.CHECK) != 0;
                                    }
                                );

                                DbCoordinate coordinate_NeedObservation = Util.Find<DbCoordinate>(coordinateList, PointTypeFlags.OBSERVATION);
                                if (coordinate_NeedObservation != null)
                                {
                                    if (basicMeasureLapLsit == null)
                                        basicMeasureLapLsit = new List<BasicMeasureLap>();
                                    BasicMeasureLap basicMeasureLap = new BasicMeasureLap(gnssRawItem, coordinate_NeedObservation);
                                    basicMeasureLapLsit.Add(basicMeasureLap);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Requires all three arguments to be non-null, otherwise it returns false without touching
        /// listViewDetail; on success it returns true even when every lap was skipped.
        /// </summary>
        private static bool SetViewBasicMeasureListMain(DataCenter dataCenter, List<BasicMeasureLap> basicMeasureLapLsit, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter != null && basicMeasureLapLsit != null && listViewDetail != null)
            {
                listViewDetail.Clear();

                // A lap whose raw record or point name control cannot be found is skipped
                // silently, so the row count can be lower than the lap count and row positions
                // need not match BasicMeasureList indices.
                foreach (BasicMeasureLap basicMeasureLap in basicMeasureLapLsit)
                {
                    // TSRawID is checked first, so a lap with both IDs is always shown as a
                    // total-station measurement.
                    if (basicMeasureLap.TSRawID.HasValue)
                    {
                        DbTSRawData tsRaw = DbTSRawData.SearchDB(dataCenter.DBConnection, basicMeasureLap.TSRawID.Value);
                        if (tsRaw != null)
                        {
                            DbPointNameControl control = DbPointNameControl.SearchDB(dataCenter.DBConnection, tsRaw.PointID);
                            if (control != null)
                            {
                                ViewDetail viewDetail = DataEditBasicMeasureData.AddList(control.PointName, basicMeasureLap, tsRaw);
                                if (viewDetail != null)
                                {
                                    listViewDetail.Add(viewDetail);
                                }
                            }
                        }
                    }
                    else if (basicMeasureLap.GPSRawID.HasValue)
                    {
                        DbGPSRawData gnssRaw = DbGPSRawData.SearchDB(dataCenter.DBConnection, basicMeasureLap.GPSRawID.Value);
                        if (gnssRaw != null)
                        {
                            DbPointNameControl control = DbPointNameControl.SearchDB(dataCenter.DBConnection, gnssRaw.PointID);
                            if (control != null)
                            {
                                ViewDetail viewDetail = DataEditBasicMeasureData.AddList(control.PointName, basicMeasureLap, gnssRaw);
                                if (viewDetail != null)
                                {
                                    listViewDetail.Add(viewDetail);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Total-station list row: the point name as main text, and a two-line sub text holding the
        /// measurement date and time and then the target height.
        /// </summary>
        private static ViewDetail AddList(string pointName, BasicMeasureLap basicMeasureLap, DbTSRawData tsRaw)
        {
            if (tsRaw != null)
            {
                ViewDetail viewDetail = new ViewDetail();
                viewDetail.TextMain = pointName;
                viewDetail.TextSub = string.Format("{0}:{1}\r\n{2}:{3}", Properties.Resources.DataEditFormCtrl_TimeStamp, AppResources.ToStringDate(tsRaw.MsrDate) + " " + AppResources.ToStringTime(tsRaw.MsrDate), Properties.Resources.CommonHeight_Target, AppResources.ToString(tsRaw.Ht));

                // The lap itself is stored as selection data so that the selected row can be
                // passed straight to SetViewDetail.
                viewDetail.SelectItemData.Data = basicMeasureLap;
                viewDetail.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
                viewDetail.ViewControlType = ViewControlType.ListView;

                return viewDetail;
            }
            return null;
        }

        /// <summary>
        /// GNSS list row; unlike the total-station row it formats the date and time with
        /// DateTime.ToShortDateString and ToLongTimeString, which follow the current culture, and
        /// shows the antenna height instead of the target height.
        /// </summary>
        private static ViewDetail AddList(string pointName, BasicMeasureLap basicMeasureLap, DbGPSRawData gnssRawData)
        {
            if (gnssRawData != null)
            {
                ViewDetail viewDetail = new ViewDetail();
                viewDetail.TextMain = pointName;
                viewDetail.TextSub = string.Format("{0}:{1}\r\n{2}:{3}", Properties.Resources.DataEditFormCtrl_TimeStamp, gnssRawData.MsrDate.ToShortDateString() + " " + gnssRawData.MsrDate.ToLongTimeString(), Properties.Resources.CommonGNSS_AntennaHeight, AppResources.ToString(gnssRawData.AntennaHeight));

                viewDetail.SelectItemData.Data = basicMeasureLap;
                viewDetail.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
                viewDetail.ViewControlType = ViewControlType.ListView;

                return viewDetail;
            }
            return null;
        }




        /// <summary>
        /// Same as SetViewList but covers every station, and it is the only path that adds
        /// standalone GNSS entries.
        /// </summary>
        public bool SetViewListAll(ref List<BaseViewObject> listViewDetail)
        {
            this.BasicMeasureList = DataEditBasicMeasureData.GetBasicMeasureList(this.DataCenter);

            return SetViewBasicMeasureListMain(this.DataCenter, this.BasicMeasureList, ref listViewDetail);
        }

        private static List<BasicMeasureLap> GetBasicMeasureList(DataCenter dataCenter)
        {
            List<BasicMeasureLap> basicMeasureList = null;
            if (dataCenter != null)
            {
                if (dataCenter.DBConnection != null)
                {
                    // Passing null to SearchDB loads basic points of all stations, matching the
                    // null stationID passed to SearchRawDataAndCoordinate below.
                    List<DbBasicMeasurePnt> basicMsrList = DbBasicMeasurePnt.SearchDB(dataCenter.DBConnection, null);
                    DataEditBasicMeasureData.AddBasicMeasure(dataCenter, basicMsrList, ref basicMeasureList);
                    DataEditBasicMeasureData.SearchRawDataAndCoordinate(dataCenter.DBConnection, null, basicMsrList, ref basicMeasureList);
                    if (basicMeasureList != null)
                    {
                        try
                        {
                            basicMeasureList.Sort(
                                (a, b) =>
                                {
                                    return DataEditBasicMeasureData.Compare(a.MsrDate, b.MsrDate);
                                }
                                );
                        }
                        catch
                        {

                        }
                    }
                }
            }

            return basicMeasureList;
        }


        /// <summary>
        /// Builds the detail rows for an entry that came from BasicMeasureList through a row's
        /// selection data.
        /// </summary>
        public bool SetViewDetail(DataEditBasicMeasureData.BasicMeasureLap basicMeasureLap, ref List<BaseViewObject> listViewDetail)
        {
            return SetViewDetailMain(this.DataCenter, basicMeasureLap, ref listViewDetail);
        }

        /// <summary>
        /// Returns false when any argument is null, when the raw record is missing, or when its
        /// PointID is not positive; otherwise it returns the result of the matching detail AddList
        /// overload.
        /// </summary>
        private static bool SetViewDetailMain(DataCenter dataCenter, DataEditBasicMeasureData.BasicMeasureLap basicMeasureLap, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter != null && basicMeasureLap != null && listViewDetail != null)
            {
                // As in the list view, the total-station ID takes precedence over the GNSS ID.
                if (basicMeasureLap.TSRawID.HasValue)
                {
                    DbTSRawData tsRaw = DbTSRawData.SearchDB(dataCenter.DBConnection, basicMeasureLap.TSRawID.Value);
                    if (tsRaw != null)
                    {
                        if (tsRaw.PointID > 0)
                        {
                            DbPointNameControl control = DbPointNameControl.SearchDB(dataCenter.DBConnection, tsRaw.PointID);
                            return DataEditBasicMeasureData.AddList(dataCenter, basicMeasureLap, tsRaw, control, ref listViewDetail);
                        }
                    }
                }
                else if (basicMeasureLap.GPSRawID.HasValue)
                {
                    DbGPSRawData gnssRaw = DbGPSRawData.SearchDB(dataCenter.DBConnection, basicMeasureLap.GPSRawID.Value);
                    if (gnssRaw != null)
                    {
                        if (gnssRaw.PointID > 0)
                        {
                            DbPointNameControl control = DbPointNameControl.SearchDB(dataCenter.DBConnection, gnssRaw.PointID);
                            return DataEditBasicMeasureData.AddList(dataCenter, basicMeasureLap, gnssRaw, control, ref listViewDetail);
                        }
                    }
                }
            }
            return false;
        }

        // get Back Sight Angle value
        public static Angle GetBSInputAngle(DataCenter instance, int stationID)
        {
            Angle retAngle = Angle.DataEmpty;
            DbStation station = DbStation.SearchDB(instance.DBConnection, stationID);
            if (station != null)
            {
                retAngle = station.BSInputAngle;
            }
            return retAngle;
        }


        /// <summary>
        /// Total-station detail: it clears listViewDetail and adds the point name, the coordinate
        /// rows when an observation coordinate exists, the attribute and note when non-empty, and
        /// then the distances, angles, target height and prism constant.
        /// </summary>
        private static bool AddList(DataCenter dataCenter, BasicMeasureLap basicMeasureLap, DbTSRawData tsRaw, DbPointNameControl control, ref List<BaseViewObject> listViewDetail)
        {
            if (tsRaw != null)
            {
                ViewDetail viewDetail = new ViewDetail();
                // The horizontal angle row below is formatted relative to this back sight angle of
                // the record's station.
                Angle bsInputAngle = DataEditBasicMeasureData.GetBSInputAngle(dataCenter, tsRaw.StationID);

                listViewDetail.Clear();
                ListTool.AddList(Properties.Resources.CommonDetail_MeasurePointName, control.PointName, ref listViewDetail);
                // lockFlag is true only when AddListCoord found an observation coordinate and
                // added its rows.
                bool lockFlag = DataEditBasicMeasureData.AddListCoord(dataCenter, tsRaw.TSRawID, ref listViewDetail);

                if (!string.IsNullOrEmpty(control.FCode))
                {
                    ListTool.AddList(Properties.Resources.CommonDetail_Attribute, control.FCode, ref listViewDetail);
                }

                if (!string.IsNullOrEmpty(basicMeasureLap.Note))
                {
                    ListTool.AddList(Properties.Resources.CommonDetail_Note, basicMeasureLap.Note, ref listViewDetail);
                }


                // With coordinate rows present, an empty row separates them from the measurement
                // values, and the date and time rows at the end are left out.
                if (lockFlag)
                {
                    ListTool.AddList(string.Empty, string.Empty, ref listViewDetail);
                }

                ListTool.AddList(Properties.Resources.CommonDistance_SD, AppResources.ToString(tsRaw.SD), ref listViewDetail);
                // HD is derived from the raw record by AppResources.ConvertHD rather than read
                // from a stored column.
                ListTool.AddList(Properties.Resources.CommonDistance_HD, AppResources.ToString(AppResources.ConvertHD(tsRaw)), ref listViewDetail);
                ListTool.AddList(Properties.Resources.CommonAngle_HA, AppResources.ToStringHA(tsRaw.HA, bsInputAngle), ref listViewDetail);

                ListTool.AddList(Properties.Resources.CommonAngle_VA, AppResources.ToStringVA(tsRaw.VA), ref listViewDetail);
                ListTool.AddList(Properties.Resources.CommonHeight_Target, AppResources.ToString(tsRaw.Ht), ref listViewDetail);
                ListTool.AddList(Properties.Resources.CommonDetail_PrismConst, AppResources.ToString_PrismConst(tsRaw.PrismConst), ref listViewDetail);

                // Measurement date and time are shown only when the record has no observation
                // coordinate.
                if (!lockFlag)
                {
                    ListTool.AddList(Properties.Resources.CommonDetail_MeasureDate, AppResources.ToStringDate(tsRaw.MsrDate), ref listViewDetail);
                    ListTool.AddList(Properties.Resources.CommonDetail_MeasureTime, AppResources.ToStringTime(tsRaw.MsrDate), ref listViewDetail);
                }

                return true;

            }

            return false;
        }


        /// <summary>
        /// GNSS detail view. The coordinate rows are skipped when the record has no coordinate ID
        /// or its coordinate row is missing.
        /// </summary>
        private static bool AddList(DataCenter dataCenter, BasicMeasureLap basicMeasureLap, DbGPSRawData gnssRaw, DbPointNameControl control, ref List<BaseViewObject> listViewDetail)
        {
            if (gnssRaw != null)
            {
                ViewDetail viewDetail = new ViewDetail();

                listViewDetail.Clear();
                ListTool.AddList(Properties.Resources.CommonDetail_MeasurePointName, control.PointName, ref listViewDetail);

                // No coordinate ID, or an ID that finds no row, gives null, and the coordinate
                // rows are then skipped.
                DbCoordinate coordBase = gnssRaw.CoordID.HasValue ? DbCoordinate.SearchDB(dataCenter.DBConnection, gnssRaw.CoordID.Value) : null;
                CoordinateResources cordResource = new CoordinateResources();
                if (coordBase != null)
                    ObveDex.Mobile.Common.ListTool.AddListVertical3D(coordBase.CoordValue, cordResource, ref listViewDetail);

                //************************************
                // gnss
                if (gnssRaw.GroundLatitude != Angle.DataEmpty)
                {
                    // Ground
                    ListTool.AddList(Properties.Resources.Items_Lat, AppResources.ToStringLatLon(gnssRaw.GroundLatitude , true), ref listViewDetail);
                    ListTool.AddList(Properties.Resources.Items_Lon, AppResources.ToStringLatLon(gnssRaw.GroundLongitude, true), ref listViewDetail);
                    ListTool.AddList(Properties.Resources.Items_WgsHgt, AppResources.ToString(gnssRaw.GroundWgsHgt), ref listViewDetail);
                }
                else
                {
                    // Antena
                    ListTool.AddList(Properties.Resources.Items_Lat, AppResources.ToStringLatLon(gnssRaw.Latitude, true), ref listViewDetail);
                    ListTool.AddList(Properties.Resources.Items_Lon, AppResources.ToStringLatLon(gnssRaw.Longitude, true), ref listViewDetail);                        
                    AntennaVM antenna = GetAntennaVM(gnssRaw.AntennaID);
                    // Worked example: WgsHgt 50.000, AntennaHeight 1.500 and an antenna offset of
                    // 0.100 give 50.000 - (1.500 + 0.100) = 48.400 shown as the WGS height.
                    Distance antenaHeight = gnssRaw.AntennaHeight + antenna.AntennaOffset;
                    ListTool.AddList(Properties.Resources.Items_WgsHgt, AppResources.ToString(gnssRaw.WgsHgt - antenaHeight), ref listViewDetail);
                }
                // The antenna height row is added in both branches.
                ListTool.AddList(Properties.Resources.CommonGNSS_AntennaHeight, AppResources.ToString(gnssRaw.AntennaHeight), ref listViewDetail);
                //************************************


                if (!string.IsNullOrEmpty(control.FCode))
                {
                    ListTool.AddList(Properties.Resources.CommonDetail_Attribute, control.FCode, ref listViewDetail);
                }

                if (!string.IsNullOrEmpty(basicMeasureLap.Note))
                {
                    ListTool.AddList(Properties.Resources.CommonDetail_Note, basicMeasureLap.Note, ref listViewDetail);
                }

                // Date and time use the culture-dependent DateTime formatting, like the GNSS list
                // row, while the total-station detail uses AppResources helpers.
                ListTool.AddList(Properties.Resources.CommonDetail_MeasureDate, gnssRaw.MsrDate.ToShortDateString(), ref listViewDetail);
                ListTool.AddList(Properties.Resources.CommonDetail_MeasureTime, gnssRaw.MsrDate.ToLongTimeString(), ref listViewDetail);

                return true;

            }

            return false;
        }
        /// <summary>
        /// Casting an int to an enum does not check it against the defined values, so any ID
        /// reaches the AntennaVM constructor as is; any exception from that constructor yields the
        /// SP80 antenna instead.
        /// </summary>
        private static AntennaVM GetAntennaVM(int antennaID)
        {
            try
            {
                return new AntennaVM((AntennaVM.Antenna_ID)antennaID);
            }
            catch
            {// default SP80
                return new AntennaVM(AntennaVM.Antenna_ID.SP80);
            }
        }

        /// <summary>
        /// Re-reads the total-station raw record by ID and, when its coordinate ID leads to an
        /// observation coordinate, appends the 3D coordinate rows and then the point-type-specific
        /// rows; it returns true only in that case, which the caller uses as lockFlag.
        /// </summary>
        private static bool AddListCoord(DataCenter dataCenter, int tsRawDataID, ref List<BaseViewObject> listViewDetail)
        {
            DbTSRawData tsRaw = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawDataID);
            if (tsRaw != null)
            {
                if (tsRaw.CoordID.HasValue)
                {
                    // Unlike the list building, check coordinates are not removed here before the
                    // OBSERVATION lookup.
                    DbCoordinate coordinate01 = Util.Find<DbCoordinate>(DbCoordinate.SearchDbByCoordID(dataCenter.DBConnection, tsRaw.CoordID.Value), PointTypeFlags.OBSERVATION);
                    if (coordinate01 != null)
                    {
                        SurveyCoordinate surveyCoord = CoordinateControl.ConvertToSurveyCoordinate(coordinate01);
                       
                        CoordinateResources resource = new CoordinateResources();
                        ListTool.AddListVertical3D(surveyCoord, resource, ref listViewDetail);

                        // Both PointType and PointTypeT are set from the same coordinate so that
                        // CoordDetailTool chooses its rows by the stored point type.
                        BaseCoordSelectListView.CoordinateAllList coordinateAllList = new BaseCoordSelectListView.CoordinateAllList();
                        
                        coordinateAllList.CoordBase = coordinate01;
                        coordinateAllList.DataSource = coordinate01.DataSource;
                        coordinateAllList.PointType = coordinate01.PointType;
                        coordinateAllList.PointTypeT = coordinate01.PointType;

                        CoordDetailTool.SetListView_ByPiontType(dataCenter, coordinateAllList, ref listViewDetail);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null both for a null input and for a BaseLogicData that is not a
        /// DataEditBasicMeasureData, since the as cast yields null for other types.
        /// </summary>
        public static DataEditBasicMeasureData GetInstance(BaseLogicData input)
        {
            if (input == null)
                return null;

            return input as DataEditBasicMeasureData;

        }


        //*************************************************************
        public class BasicMeasureLap
        {

            /// <summary>
            /// Wraps a stored basic measure point. Its date is taken from the linked total-station
            /// raw record; when the point has no TS raw ID or that record is missing,
            /// BasicMeasureMsrDate stays default(DateTime), equal to DateTime.MinValue, so the
            /// entry sorts last.
            /// </summary>
            public BasicMeasureLap(DataCenter dataCenter, DbBasicMeasurePnt input)
            {
                this.DbBasicMeasurePnt = input;
                if (input.TSRawID.HasValue)
                {
                    DbTSRawData tsRaw = DbTSRawData.SearchDB(dataCenter.DBConnection, input.TSRawID.Value);
                    if (tsRaw != null)
                    {
                        this.BasicMeasureMsrDate = tsRaw.MsrDate;
                    }
                }
                // Only the basic point is kept, so every public property below reads its values
                // through it.
                this.DbTSRawData = null;
                this.DbCoordinate = null;
            }
            /// <summary>
            /// Wraps a total-station raw record that no basic point references, together with its
            /// observation coordinate; DbGPSRawData stays null.
            /// </summary>
            public BasicMeasureLap(DbTSRawData tsRawData, DbCoordinate coordinate)
            {
                this.DbTSRawData = tsRawData;
                this.DbCoordinate = coordinate;
                this.DbBasicMeasurePnt = null;
            }

            /// <summary>
            /// Wraps an unreferenced GNSS raw record with its observation coordinate; DbTSRawData
            /// is not assigned and stays null, so TSRawID returns null for this entry.
            /// </summary>
            public BasicMeasureLap(DbGPSRawData gnssRawData, DbCoordinate coordinate)
            {
                this.DbGPSRawData = gnssRawData;
                this.DbCoordinate = coordinate;
                this.DbBasicMeasurePnt = null;
            }


            private DbBasicMeasurePnt DbBasicMeasurePnt
            {
                get;
                set;
            }

            private DateTime BasicMeasureMsrDate
            {
                get;
                set;
            }

            private DbTSRawData DbTSRawData
            {
                get;
                set;
            }

            private DbGPSRawData DbGPSRawData
            {
                get;
                set;
            }

            private DbCoordinate DbCoordinate
            {
                get;
                set;
            }






            /// <summary>
            /// The basic point's ID wins when present; otherwise the total-station record's ID is
            /// used, and a GNSS-only entry gives null.
            /// </summary>
            public int? TSRawID
            {
                get
                {
                    if (DbBasicMeasurePnt != null)
                        return this.DbBasicMeasurePnt.TSRawID;
                    else if (this.DbTSRawData != null)
                        return this.DbTSRawData.TSRawID;

                    return null;
                }
            }


            public int? GPSRawID
            {
                get
                {
                    if (DbBasicMeasurePnt != null)
                        return this.DbBasicMeasurePnt.GPSRawID;
                    else if (this.DbGPSRawData != null)
                        return this.DbGPSRawData.GPSRawID;

                    return null;
                }
            }


            /// <summary>
            /// A basic point's note takes precedence, then the coordinate's note; an entry with
            /// neither returns an empty string, which the detail views treat as no note.
            /// </summary>
            public string Note
            {
                get
                {
                    if (this.DbBasicMeasurePnt != null)
                        return this.DbBasicMeasurePnt.Note;
                    else if (this.DbCoordinate != null)
                        return this.DbCoordinate.Note;

                    return string.Empty;
                }
            }

            /// <summary>
            /// Zero means the entry did not come from a basic measure point but from an
            /// unreferenced raw record.
            /// </summary>
            public int BasicMsrPntID
            {
                get
                {
                    if (this.DbBasicMeasurePnt != null)
                        return this.DbBasicMeasurePnt.BasicMsrPntID;

                    return 0;
                }
            }

            /// <summary>
            /// Sort key for the newest-first ordering; an entry with no source record returns
            /// DateTime.MinValue and sorts after all dated entries.
            /// </summary>
            public DateTime MsrDate
            {
                get
                {
                    if (this.DbBasicMeasurePnt != null)
                        return this.BasicMeasureMsrDate;
                    else if (this.DbTSRawData != null)
                        return this.DbTSRawData.MsrDate;
                    else if (this.DbGPSRawData != null)
                        return this.DbGPSRawData.MsrDate;

                    return DateTime.MinValue;
                }
            }


        }


    }
}
