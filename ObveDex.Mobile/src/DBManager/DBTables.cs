/*
 * Pairs each stored record type (Tbl classes) with a wrapper class that the rest of the app works
 * with. Each wrapper keeps one record object in a private field and exposes its columns as
 * properties that read and write that object directly. Read, add, update and delete calls are
 * passed on to the record class. Static search methods build a filter string, get the matching
 * records and wrap each in a new instance. The DeleteRelatedDataFromDB methods remove child rows
 * before the parent: a station removes its measuring conditions, which remove their direction
 * points, and a cross-section point removes its whole subtree, its tape offsets and, on request,
 * its raw TS/GPS records.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Wraps one TblTkMeasuringCondition. Setting a property only changes the wrapped object in
    /// memory, so nothing reaches the database until UpdateToDB or AddToDB is called.
    /// </summary>
    public class DbTkMeasuringCondition
    {
        /// <summary>
        /// The wrapped record. ReadFromDB replaces it with a newly read object, and the internal
        /// constructor stores the object it is given rather than building a new one.
        /// </summary>
        TblTkMeasuringCondition tblTkMeasuringConditionField;
        #region プロパティ
        /// <summary>
        /// The setter is internal, so code outside this assembly can read the key but cannot change
        /// it.
        /// </summary>
        public int MsrCndID
        {
            get { return tblTkMeasuringConditionField.MsrCndID; }
            internal set { tblTkMeasuringConditionField.MsrCndID = value; }
        }

        public int StationID
        {
            get { return tblTkMeasuringConditionField.StationID; }
            set { tblTkMeasuringConditionField.StationID = value; }
        }

        public TkSurveyType SurveyType
        {
            get { return tblTkMeasuringConditionField.SurveyType; }
            set { tblTkMeasuringConditionField.SurveyType = value; }
        }

        public int HTsuikai
        {
            get { return tblTkMeasuringConditionField.HTsuikai; }
            set { tblTkMeasuringConditionField.HTsuikai = value; }
        }

        public int VTsuikai
        {
            get { return tblTkMeasuringConditionField.VTsuikai; }
            set { tblTkMeasuringConditionField.VTsuikai = value; }
        }

        public int MsrSet
        {
            get { return tblTkMeasuringConditionField.MsrSet; }
            set { tblTkMeasuringConditionField.MsrSet = value; }
        }

        public int Dokutei
        {
            get { return tblTkMeasuringConditionField.Dokutei; }
            set { tblTkMeasuringConditionField.Dokutei = value; }
        }

        /// <summary>
        /// StatusFlags and ExSettingsFlags are plain ints, and this class does not interpret their
        /// bits. Callers must combine and test them themselves.
        /// </summary>
        public int StatusFlags
        {
            get { return tblTkMeasuringConditionField.StatusFlags; }
            set { tblTkMeasuringConditionField.StatusFlags = value; }
        }

        public Angle MaxBaikakusa
        {
            get { return tblTkMeasuringConditionField.MaxBaikakusa; }
            set { tblTkMeasuringConditionField.MaxBaikakusa = value; }
        }

        public Angle MaxKansokusa
        {
            get { return tblTkMeasuringConditionField.MaxKansokusa; }
            set { tblTkMeasuringConditionField.MaxKansokusa = value; }
        }

        public Angle MaxJousuusa
        {
            get { return tblTkMeasuringConditionField.MaxJousuusa; }
            set { tblTkMeasuringConditionField.MaxJousuusa = value; }
        }

        public Angle MaxHKakusa
        {
            get { return tblTkMeasuringConditionField.MaxHKakusa; }
            set { tblTkMeasuringConditionField.MaxHKakusa = value; }
        }

        public Distance MaxSetnaiKakusa
        {
            get { return tblTkMeasuringConditionField.MaxSetnaiKakusa; }
            set { tblTkMeasuringConditionField.MaxSetnaiKakusa = value; }
        }

        public Distance MaxSetkanKakusa
        {
            get { return tblTkMeasuringConditionField.MaxSetkanKakusa; }
            set { tblTkMeasuringConditionField.MaxSetkanKakusa = value; }
        }

        public int ExSettingsFlags
        {
            get { return tblTkMeasuringConditionField.ExSettingsFlags; }
            set { tblTkMeasuringConditionField.ExSettingsFlags = value; }
        }
        #endregion

        /// <summary>
        /// Starts from a new, empty record, which is the usual way to build a condition for
        /// AddToDB.
        /// </summary>
        public DbTkMeasuringCondition()
        {
            this.tblTkMeasuringConditionField = new TblTkMeasuringCondition();
        }

        /// <summary>
        /// Used by the search methods to wrap records that were already read from the database.
        /// </summary>
        internal DbTkMeasuringCondition(TblTkMeasuringCondition tblTkMeasuringCondition)
        {
            this.tblTkMeasuringConditionField = tblTkMeasuringCondition;
        }

        /// <summary>
        /// On success the wrapped record is replaced, so any property changes not yet saved are
        /// discarded, and the method returns true. If no row has this id it returns false and
        /// leaves the current values as they were.
        /// </summary>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblTkMeasuringCondition tblTkMeasuringCondition = TblTkMeasuringCondition.ReadFromDB(dbConnection, id);

            if (tblTkMeasuringCondition != null)
            {
                this.tblTkMeasuringConditionField = tblTkMeasuringCondition;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does the same lookup as ReadFromDB but returns a new wrapper, or null when no row has
        /// this id.
        /// </summary>
        public static DbTkMeasuringCondition SearchDB(DBConnection dbConnection, int id)
        {
            DbTkMeasuringCondition dbTkMeasuringCondition = null;
            TblTkMeasuringCondition tblTkMeasuringCondition = TblTkMeasuringCondition.ReadFromDB(dbConnection, id);

            if (tblTkMeasuringCondition != null)
            {
                dbTkMeasuringCondition = new DbTkMeasuringCondition(tblTkMeasuringCondition);
            }

            return dbTkMeasuringCondition;
        }

        public void AddToDB(DBConnection dbConnection)
        {
            this.tblTkMeasuringConditionField.AddToDB(dbConnection);
        }

        /// <summary>
        /// Unwraps every item into a list sized to the input and passes it to the record class in
        /// one call. A null list, or a null entry in it, throws a NullReferenceException before
        /// anything is written.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbTkMeasuringCondition> list)
        {
            List<TblTkMeasuringCondition> _list = new List<TblTkMeasuringCondition>(list.Count);

            foreach (var item in list)
            {
                _list.Add(item.tblTkMeasuringConditionField);
            }

            TblTkMeasuringCondition.AddToDB(dbConnection, _list);
        }

        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblTkMeasuringConditionField.UpdateToDB(dbConnection);
        }

        public void DeleteFromDB(DBConnection dbConnection)
        {
            this.tblTkMeasuringConditionField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// Removes only the condition row. Use DeleteRelatedDataFromDB to also remove the direction
        /// points under it.
        /// </summary>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblTkMeasuringCondition.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Children go first: every direction point whose MsrCndID matches is deleted along with
        /// its own related data, and only then is the condition row removed. This way no direction
        /// point is left pointing to a condition that no longer exists.
        /// </summary>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id)
        {
            // The filter is built by formatting, so an id of 12 gives "MsrCndID=12".
            List<int> list = TblTkDirectionPoint.GetPrimarykeyList(dbConnection, string.Format("MsrCndID={0}", id), true);

            foreach (var item in list)
            {
                DbTkDirectionPoint.DeleteRelatedDataFromDB(dbConnection, item);
            }

            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Counts the conditions of one station. For example, station 5 gives the filter "StationID
        /// = 5".
        /// </summary>
        public static int Count(DBConnection dbConnection, int stationID)
        {
            return TblTkMeasuringCondition.Count(dbConnection, string.Format("StationID = {0}", stationID));
        }

        /// <summary>
        /// Returns null when the record class returns null. Otherwise it returns one wrapper per
        /// record in the order received, so a search with no matches gives an empty list rather
        /// than null.
        /// </summary>
        public static List<DbTkMeasuringCondition> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<TblTkMeasuringCondition> list = TblTkMeasuringCondition.SearchDB(dbConnection, searchCondition, "MsrCndID");

            if (list != null)
            {
                List<DbTkMeasuringCondition> dbTkStationList = new List<DbTkMeasuringCondition>(list.Count);

                if (dbTkStationList != null)
                {
                    foreach (var tblTkStation in list)
                    {
                        dbTkStationList.Add(new DbTkMeasuringCondition(tblTkStation));
                    }

                    return dbTkStationList;
                }
            }

            return null;
        }

        /// <summary>
        /// For example, station 7 gives the filter "StationID=7".
        /// </summary>
        public static List<DbTkMeasuringCondition> SearchDbByStationID(DBConnection dbConnection, int stationID)
        {
            return DbTkMeasuringCondition.SearchDB(dbConnection, string.Format("StationID={0}", stationID)); ;
        }

        /// <summary>
        /// Filters on both the station and the survey type, cast to its int value. For example,
        /// station 3 with a type whose value is 1 gives "StationID=3  AND SurveyType=1". The
        /// resulting list and index 0 are passed to Util.Find, which picks the single result.
        /// </summary>
        public static DbTkMeasuringCondition SearchDbBySurveyType(DBConnection dbConnection, int stationID, TkSurveyType surveyType)
        {
            return Util.Find<DbTkMeasuringCondition>(
                DbTkMeasuringCondition.SearchDB(dbConnection, string.Format("StationID={0}  AND SurveyType={1}", stationID, (int)surveyType)), 0);
        }
    }

    /// <summary>
    /// Wraps one TblTkStation in the same pass-through way. It is the top of the station hierarchy
    /// and also counts and lists the conditions, direction points and measure data stored under the
    /// station's StationID.
    /// </summary>
    public class DbTkStation
    {
        /// <summary>
        /// The wrapped station record. ReadFromDB replaces it, and the internal constructor stores
        /// the object it is given.
        /// </summary>
        TblTkStation tblTkStationField;
        #region プロパティ
        /// <summary>
        /// Key column. The setter is internal, so outside code can only read it.
        /// </summary>
        public int StationID
        {
            get { return tblTkStationField.StationID; }
            internal set { tblTkStationField.StationID = value; }
        }

        public string StationName
        {
            get { return tblTkStationField.StationName; }
            set { tblTkStationField.StationName = value; }
        }

        public Distance Hi
        {
            get { return tblTkStationField.Hi; }
            set { tblTkStationField.Hi = value; }
        }

        public string ModelName
        {
            get { return tblTkStationField.ModelName; }
            set { tblTkStationField.ModelName = value; }
        }

        public string SerialNo
        {
            get { return tblTkStationField.SerialNo; }
            set { tblTkStationField.SerialNo = value; }
        }

        public string Observer
        {
            get { return tblTkStationField.Observer; }
            set { tblTkStationField.Observer = value; }
        }

        public bool EccentricPnt
        {
            get { return tblTkStationField.EccentricPnt; }
            set { tblTkStationField.EccentricPnt = value; }
        }

        public WeatherCode WeatherCode
        {
            get { return tblTkStationField.WeatherCode; }
            set { tblTkStationField.WeatherCode = value; }
        }

        public int WindScale
        {
            get { return tblTkStationField.WindScale; }
            set { tblTkStationField.WindScale = value; }
        }

        public Temperature Temperature
        {
            get { return tblTkStationField.Temperature; }
            set { tblTkStationField.Temperature = value; }
        }

        public Pressure Pressure
        {
            get { return tblTkStationField.Pressure; }
            set { tblTkStationField.Pressure = value; }
        }

        /// <summary>
        /// Nullable, so this property can hold no value at all, unlike the other numeric properties
        /// of the station.
        /// </summary>
        public double? PPM
        {
            get { return tblTkStationField.PPM; }
            set { tblTkStationField.PPM = value; }
        }

        public bool AtmosphericCorrection
        {
            get { return tblTkStationField.AtmosphericCorrection; }
            set { tblTkStationField.AtmosphericCorrection = value; }
        }
        #endregion

        public DbTkStation()
        {
            this.tblTkStationField = new TblTkStation();
        }

        internal DbTkStation(TblTkStation tblTkStation)
        {
            this.tblTkStationField = tblTkStation;
        }

        /// <summary>
        /// Returns true and replaces the wrapped record, discarding unsaved changes, when a row
        /// with this id exists. Otherwise it returns false and leaves the current values unchanged.
        /// </summary>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblTkStation tblTkStation = TblTkStation.ReadFromDB(dbConnection, id);

            if (tblTkStation != null)
            {
                this.tblTkStationField = tblTkStation;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a new wrapper for the row, or null when no row has this id.
        /// </summary>
        public static DbTkStation SearchDB(DBConnection dbConnection, int id)
        {
            DbTkStation dbTkStation = null;
            TblTkStation tblTkStation = TblTkStation.ReadFromDB(dbConnection, id);

            if (tblTkStation != null)
            {
                dbTkStation = new DbTkStation(tblTkStation);
            }

            return dbTkStation;
        }

        public void AddToDB(DBConnection dbConnection)
        {
            this.tblTkStationField.AddToDB(dbConnection);
        }

        /// <summary>
        /// Unwraps each station and adds them all in one call. A null list or a null entry throws
        /// before anything is written.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbTkStation> list)
        {
            List<TblTkStation> _list = new List<TblTkStation>(list.Count);

            foreach (var item in list)
            {
                _list.Add(item.tblTkStationField);
            }

            TblTkStation.AddToDB(dbConnection, _list);
        }

        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblTkStationField.UpdateToDB(dbConnection);
        }

        public void DeleteFromDB(DBConnection dbConnection)
        {
            this.tblTkStationField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// Removes only the station row. Its conditions, direction points and measure data stay
        /// unless DeleteRelatedDataFromDB is used.
        /// </summary>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblTkStation.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Cascades downward. Each measuring condition with this StationID is deleted through its
        /// own cascade, which removes its direction points, and then the station row is removed.
        /// For example, id 4 first looks up the keys matching "StationID=4".
        /// </summary>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id)
        {
            List<int> list = TblTkMeasuringCondition.GetPrimarykeyList(dbConnection, string.Format("StationID={0}", id), true);

            foreach (var item in list)
            {
                DbTkMeasuringCondition.DeleteRelatedDataFromDB(dbConnection, item);
            }

            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Passes a null filter, so the record class is asked to count without restriction.
        /// </summary>
        public static int Count(DBConnection dbConnection)
        {
            return TblTkStation.Count(dbConnection, null);
        }

        /// <summary>
        /// The three count methods use this instance's StationID. On a new instance that has not
        /// been read or saved, they query for whatever key the empty record holds.
        /// </summary>
        public int CountMeasuringCondition(DBConnection dbConnection)
        {
            return DbTkMeasuringCondition.Count(dbConnection, this.StationID);
        }

        public int CountDirectionPoint(DBConnection dbConnection)
        {
            return DbTkDirectionPoint.Count(dbConnection, this.StationID);
        }

        public int CountMeasureData(DBConnection dbConnection)
        {
            return DbTkMeasureData.Count(dbConnection, this.StationID);
        }

        /// <summary>
        /// Returns null when the record class returns null. Otherwise it returns one wrapper per
        /// station, and an empty match gives an empty list.
        /// </summary>
        internal static List<DbTkStation> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<TblTkStation> list = TblTkStation.SearchDB(dbConnection, searchCondition, "StationID");

            if (list != null)
            {
                List<DbTkStation> dbTkStationList = new List<DbTkStation>(list.Count);

                foreach (var tblTkStation in list)
                {
                    dbTkStationList.Add(new DbTkStation(tblTkStation));
                }

                return dbTkStationList;
            }

            return null;
        }

        /// <summary>
        /// Passes a null filter to the string overload, the same way Count does, to get the
        /// stations without a name or key restriction.
        /// </summary>
        public static List<DbTkStation> GetStationListFromDB(DBConnection dbConnection)
        {
            return SearchDB(dbConnection, (string)null);
        }

        /// <summary>
        /// SqlHelper.MakeString builds the condition on the StationName column from the given name.
        /// </summary>
        public static List<DbTkStation> SearchDbByName(DBConnection dbConnection, string name)
        {
            return SearchDB(dbConnection, SqlHelper.MakeString("StationName", name));
        }

        /// <summary>
        /// Each of these child lookups filters by this station's StationID, so the station must
        /// already hold its stored key.
        /// </summary>
        public List<DbTkMeasuringCondition> GetMeasuringConditionListFromDB(DBConnection dbConnection)
        {
            return DbTkMeasuringCondition.SearchDbByStationID(dbConnection, this.StationID);
        }

        public List<DbTkDirectionPoint> GetDirectionPointListFromDB(DBConnection dbConnection)
        {
            return DbTkDirectionPoint.SearchDbByStationID(dbConnection, this.StationID);
        }

        /// <summary>
        /// Passes this station's key to DbTkDirectionPoint, which chooses the backsight point.
        /// </summary>
        public DbTkDirectionPoint GetBackSightFromDB(DBConnection dbConnection)
        {
            return DbTkDirectionPoint.GetBackSightFromDB(dbConnection, this.StationID);
        }

        public List<DbTkMeasureData> GetMeasureDataListFromDB(DBConnection dbConnection)
        {
            return DbTkMeasureData.SearchDbByStationID(dbConnection, this.StationID);
        }

    }
    /// <summary>
    /// Wraps one TblXMeasurePnt, a cross-section measurement point. Points are grouped by
    /// XMeasurePntsID and form a tree through ParentID. They may also link to one raw TS record and
    /// one raw GPS record.
    /// </summary>
    public class DbXMeasurePnt
    {
        /// <summary>
        /// PointType values as the SIMA cross-section export names them. Ground surface, tie point and
        /// height BM are the cross-section screens' MP, TP and BM (XMeasureControl.PointType); the
        /// screens record no under-surface, obstruction or instrument-height point, so those take the
        /// next bits that no stored point uses.
        /// </summary>
        public const int TYPE_GROUND_SURFACE = (int)App.XMeasureControl.PointType.MP;
        public const int TYPE_TIEPOINT = (int)App.XMeasureControl.PointType.TP;
        public const int TYPE_HEIGHT_BM = (int)App.XMeasureControl.PointType.BM;
        /// <summary>
        /// These constants are single bits: 1 &lt;&lt; 7 is 128, 1 &lt;&lt; 8 is 256 and 1 &lt;&lt;
        /// 9 is 512.
        /// </summary>
        public const int TYPE_UNDER_SURFACE = (1 << 7);
        public const int TYPE_OBSTRUCTION = (1 << 8);
        public const int TYPE_DEVICE_HEIGHT = (1 << 9);

        /// <summary>
        /// MsrState: a prism sighted, or angles only (XSecWidthCalc.MeasuringState).
        /// </summary>
        public const int VALUE_MEASURE_NORMAL = (int)App.XSecWidthCalc.MeasuringState.Prism;
        public const int VALUE_MEASURE_PRISM_LOST = (int)App.XSecWidthCalc.MeasuringState.AngleHV;

        /// <summary>
        /// LeftSide (XSecWidthCalc.RightLeft): a side worked out from the angles, the side the user
        /// chose for the first point, and -1 for a backsight or benchmark sighting, which has none.
        /// </summary>
        public const int VALUE_LEFT = (int)App.XSecWidthCalc.RightLeft.Normal_Left;
        public const int VALUE_RIGHT = (int)App.XSecWidthCalc.RightLeft.Normal_Right;
        public const int VALUE_OUTRANGE = (int)App.XSecWidthCalc.RightLeft.First_Left;
        public const int VALUE_OUTRANGE_RIGHT = (int)App.XSecWidthCalc.RightLeft.First_Right;
        public const int VALUE_EMPTY = -1;

        /// <summary>
        /// The wrapped point record, which every property below reads and writes directly.
        /// </summary>
        TblXMeasurePnt tblXMeasurePntField;
        
        public DbXMeasurePnt() 
        {
            tblXMeasurePntField = new TblXMeasurePnt();
        }
        
        internal DbXMeasurePnt(TblXMeasurePnt tblXMeasurePnt)
        {
            tblXMeasurePntField = tblXMeasurePnt;
        }

        /// <summary>
        /// Key column. The setter is internal, so outside code can only read it.
        /// </summary>
        public int XMeasurePntID
        {
            get { return tblXMeasurePntField.XMeasurePntID; }
            internal set { tblXMeasurePntField.XMeasurePntID = value; }
        }

        public int XMeasurePntsID
        {
            get { return tblXMeasurePntField.XMeasurePntsID; }
            set { tblXMeasurePntField.XMeasurePntsID = value; }
        }

        /// <summary>
        /// Holds the XMeasurePntID of the parent point, or null when there is none.
        /// GetChildrenFromDB and the recursive delete find child points through this column.
        /// </summary>
        public int? ParentID
        {
            get { return tblXMeasurePntField.ParentID; }
            set { tblXMeasurePntField.ParentID = value; }
        }

        /// <summary>
        /// TSRawID and GPSRawID link the point to raw measurement records. DeleteRelatedDataFromDB
        /// removes those records only when deleteRaw is true.
        /// </summary>
        public int? TSRawID
        {
            get { return tblXMeasurePntField.TSRawID; }
            set { tblXMeasurePntField.TSRawID = value; }
        }

        public int? GPSRawID
        {
            get { return tblXMeasurePntField.GPSRawID; }
            set { tblXMeasurePntField.GPSRawID = value; }
        }

        public double StakeLen
        {
            get { return tblXMeasurePntField.StakeLen; }
            set { tblXMeasurePntField.StakeLen = value; }
        }

        public int MsrState
        {
            get { return tblXMeasurePntField.MsrState; }
            set { tblXMeasurePntField.MsrState = value;}
        }

        public bool BackSight
        {
            get { return tblXMeasurePntField.BackSight; }
            set { tblXMeasurePntField.BackSight = value; }
        }

        public int PointType
        {
            get { return tblXMeasurePntField.PointType; }
            set { tblXMeasurePntField.PointType = value; }
        }

        public int TPNumber
        {
            get { return tblXMeasurePntField.TPNumber; }
            set { tblXMeasurePntField.TPNumber = value; }
        }

        public bool NoSortFlag
        {
            get { return tblXMeasurePntField.NoSortFlag; }
            set { tblXMeasurePntField.NoSortFlag = value; }
        }

        public int LeftSide
        {
            get { return tblXMeasurePntField.LeftSide; }
            set { tblXMeasurePntField.LeftSide = value; }
        }

        /// <summary>
        /// Unwraps every point and hands them to the record class in one call. A null list or a
        /// null entry throws before anything is written.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbXMeasurePnt> list)
        {
            List<TblXMeasurePnt> _list = new List<TblXMeasurePnt>(list.Count);

            foreach (var item in list)
            {
                _list.Add(item.tblXMeasurePntField);
            }

            TblXMeasurePnt.AddToDB(dbConnection, _list);
        }

        /// <summary>
        /// Returns a wrapper for the row with this id, or null when there is none.
        /// </summary>
        public static DbXMeasurePnt SearchDB(DBConnection dbConnection, int id)
        {
            DbXMeasurePnt result = null;
            TblXMeasurePnt tblXMeasurePnt = TblXMeasurePnt.ReadFromDB(dbConnection, id);

            if (tblXMeasurePnt != null)
            {
                result = new DbXMeasurePnt(tblXMeasurePnt);
            }

            return result;
        }

        /// <summary>
        /// Returns null if the record class returns null. Otherwise it returns one wrapper per
        /// record, and an empty match gives an empty list.
        /// </summary>
        internal static List<DbXMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbXMeasurePnt> result = null;
            List<TblXMeasurePnt> tblXMeasurePnts = TblXMeasurePnt.SearchDB(dbConnection, searchCondition, "XMeasurePntID");
            if (tblXMeasurePnts != null)
            {
                result = new List<DbXMeasurePnt>(tblXMeasurePnts.Count);

                foreach (var item in tblXMeasurePnts)
                {
                    result.Add(new DbXMeasurePnt(item));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one condition for the group and one for the parent, then joins them with
        /// SqlHelper.CommandLink. Only the direct children of that parent within the group match.
        /// </summary>
        public static List<DbXMeasurePnt> SearchDbByParentID(DBConnection dbConnection, int xMeasurePntsID, int? parentID)
        {
            string C1 = SqlHelper.MakeID("XMeasurePntsID", xMeasurePntsID);
            string C2 = SqlHelper.MakeID("ParentID", parentID);
            string C = SqlHelper.CommandLink(C1, C2, true);
            return DbXMeasurePnt.SearchDB(dbConnection, C);
        }

        /// <summary>
        /// Restricts to one group and to the point-type condition that SqlHelper.MakeTypeCondition
        /// builds from pointType.
        /// </summary>
        public static List<DbXMeasurePnt> SearchDbByNameAndType(DBConnection dbConnection, int xMeasurePntsID, int pointType)
        {

            string C1 = SqlHelper.MakeID("XMeasurePntsID", xMeasurePntsID);
            string C2 = SqlHelper.MakeTypeCondition(pointType);
            string C = SqlHelper.CommandLink(C1, C2, true);

            return DbXMeasurePnt.SearchDB(dbConnection, C);
        }

        /// <summary>
        /// Combines three conditions: the group, a type condition built from 16, and a TPNumber
        /// range. The range includes startNo but excludes endNo, so start 3 and end 6 match
        /// TPNumber 3, 4 and 5.
        /// </summary>
        public static List<DbXMeasurePnt> SearchDbByNameAndType(DBConnection dbConnection,int xMeasurePntsID, int startNo, int endNo)
        {
            string C1 = SqlHelper.MakeID("XMeasurePntsID", xMeasurePntsID);
            string C2 = SqlHelper.MakeTypeCondition(16);
            string C12 = SqlHelper.CommandLink(C1, C2, true);
            string C3 = string.Format("TPNumber >= {0} AND TPNumber < {1}", startNo.ToString(), endNo.ToString());

            string C = SqlHelper.CommandLink(C12, C3, true);

            return DbXMeasurePnt.SearchDB(dbConnection, C);
        }


        /// <summary>
        /// Takes the head of the matching list through SqlTool.GetListHead, so the caller gets one
        /// point for the raw TS record.
        /// </summary>
        public static DbXMeasurePnt SearchDbByTSRawID(DBConnection dbConnection, int tsRawID)
        {
            return SqlTool.GetListHead<DbXMeasurePnt>(
                DbXMeasurePnt.SearchDB(dbConnection, SqlHelper.MakeID("TSRawID", tsRawID)));
        }

        /// <summary>
        /// Same as the TS lookup, but matches on the GPSRawID column.
        /// </summary>
        public static DbXMeasurePnt SearchDbByGPSRawID(DBConnection dbConnection, int gpsRawID)
        {
            return SqlTool.GetListHead<DbXMeasurePnt>(
                DbXMeasurePnt.SearchDB(dbConnection, SqlHelper.MakeID("GPSRawID", gpsRawID)));
        }

        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblXMeasurePnt.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Deletes the subtree depth first. Every child found through ParentID is deleted by a
        /// recursive call with the same deleteRaw, so its own children, offsets and raw records go
        /// before it does. Then this point's tape offsets are removed, and finally the point
        /// itself.
        /// </summary>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            string C = SqlHelper.MakeID("ParentID", id);

            List<int> list = TblXMeasurePnt.GetPrimarykeyList(dbConnection, C, true);

            foreach (var item in list)
            {
                DbXMeasurePnt.DeleteRelatedDataFromDB(dbConnection, item, deleteRaw);
            }

            // Tape offsets refer to the point through their own XMeasurePntID column. They are
            // removed before the point so that none is left pointing to a deleted point.
            C = SqlHelper.MakeID("XMeasurePntID", id);

            List<int> list2 = TblXMeasureTapeOffset.GetPrimarykeyList(dbConnection, C, true);

            foreach (var item in list2)
            {
                DbXMeasureTapeOffset.DeleteFromDB(dbConnection, item);
            }

            // The raw IDs are read before the point row is deleted, because once the row is gone
            // there is nothing left to read them from. If the row is already missing, both stay
            // null and no raw record is deleted.
            int? tsRawID = null;
            int? gpsRawID = null;

            if (deleteRaw == true)
            {
                TblXMeasurePnt tblXMeasurePnt = TblXMeasurePnt.ReadFromDB(dbConnection, id);

                if (tblXMeasurePnt != null)
                {
                    tsRawID = tblXMeasurePnt.TSRawID;
                    gpsRawID = tblXMeasurePnt.GPSRawID;
                }
            }

            DbXMeasurePnt.DeleteFromDB(dbConnection, id);

            // Each raw record is deleted only if the point actually held a link to it, so a point
            // measured by GPS alone leaves the TS table untouched.
            if (deleteRaw == true)
            {
                if (tsRawID.HasValue == true)
                {
                    DbTSRawData.DeleteFromDB(dbConnection, tsRawID.Value);
                }

                if (gpsRawID.HasValue == true)
                {
                    DbGPSRawData.DeleteFromDB(dbConnection, gpsRawID.Value);
                }
            }

        }

        /// <summary>
        /// Returns every point in the group, whatever its parent or type.
        /// </summary>
        public static List<DbXMeasurePnt> GetXMeasurePntListFromDB(DBConnection dbConnection, int xMeasurePntsID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("XMeasurePntsID", xMeasurePntsID));
        }

        /// <summary>
        /// Returns true and replaces the wrapped record, discarding unsaved changes, when a row
        /// with this id exists. Otherwise it returns false and keeps the current values.
        /// </summary>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblXMeasurePnt tblXMeasurePnt = TblXMeasurePnt.ReadFromDB(dbConnection, id);

            if (tblXMeasurePnt != null)
            {
                this.tblXMeasurePntField = tblXMeasurePnt;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void AddToDB(DBConnection dbConnection)
        {
            this.tblXMeasurePntField.AddToDB(dbConnection);
        }

        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblXMeasurePntField.UpdateToDB(dbConnection);
        }

        public void DeleteFromDB(DBConnection dbConnection)
        {
            this.tblXMeasurePntField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// Finds only the direct children, matched by this point's group and its own key as
        /// ParentID. Getting grandchildren needs a further call on each child.
        /// </summary>
        public List<DbXMeasurePnt> GetChildrenFromDB(DBConnection dbConnection)
        {

            return DbXMeasurePnt.SearchDbByParentID(dbConnection, this.XMeasurePntsID, this.XMeasurePntID);
        }
    }

}
