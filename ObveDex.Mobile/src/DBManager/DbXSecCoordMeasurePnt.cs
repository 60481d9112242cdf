/*
 * Wraps one TblXSecCoordMeasurePnt row object and forwards its columns through properties, using
 * the same wrapper pattern for ID lookups, condition searches and insert, update and delete.
 * Further lookups find a point by its TS or GPS raw-data ID, by a coordinate ID reached through
 * either raw-data table, or by station through TsRawData. The station and coordinate searches run
 * hand-written SQL through BaseTables.ReadFromDB, and its readFunction callbacks turn each reader
 * row into wrapped objects. When the connection's DBType is SQLight, the station SQL is rewritten
 * into a different join form. One station overload also returns the joined TS raw-data rows
 * alongside the points.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager
{
    public class DbXSecCoordMeasurePnt
    {
        /// <summary>
        /// The single backing row: all properties and instance database calls act on it, and
        /// ReadFromDB can swap it.
        /// </summary>
        TblXSecCoordMeasurePnt tblXSecCoordMeasurePntField;
        public DbXSecCoordMeasurePnt()
        {
            tblXSecCoordMeasurePntField = new TblXSecCoordMeasurePnt();
        }
        /// <summary>
        /// Shares the table object passed in; used when wrapping rows from searches and reader
        /// callbacks.
        /// </summary>
        internal DbXSecCoordMeasurePnt(TblXSecCoordMeasurePnt tblXSecCoordMeasurePnt)
        { 
            tblXSecCoordMeasurePntField = tblXSecCoordMeasurePnt; 
        }
        public Int32 XSecCoordMsrPntID 
        { 
			get{return tblXSecCoordMeasurePntField.XSecCoordMsrPntID;}
		    // Only assembly code can assign the ID.
		    internal set{tblXSecCoordMeasurePntField.XSecCoordMsrPntID=value;}
        } 
       /// <summary>
       /// A point can reference a TS raw-data row, a GPS raw-data row, or neither; the raw-ID
       /// searches below match on these columns.
       /// </summary>
       public Int32? TSRawID
       {
            get { return tblXSecCoordMeasurePntField.TSRawID; }
            set { tblXSecCoordMeasurePntField.TSRawID = value; }
       }
       public Int32? GPSRawID
       {
            get { return tblXSecCoordMeasurePntField.GPSRawID; }
            set { tblXSecCoordMeasurePntField.GPSRawID = value; }
       }
       public String Note
       {
            get { return tblXSecCoordMeasurePntField.Note; }
            set { tblXSecCoordMeasurePntField.Note = value; }
       }

        /// <summary>
        /// Inserts the wrapped table objects of all items in one TblXSecCoordMeasurePnt.AddToDB
        /// call.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbXSecCoordMeasurePnt> list)
        {
            List<TblXSecCoordMeasurePnt> tblList = new List<TblXSecCoordMeasurePnt>(list.Count);
            foreach (DbXSecCoordMeasurePnt item in list)
	        {
			    tblList.Add(item.tblXSecCoordMeasurePntField);
    	    }
            TblXSecCoordMeasurePnt.AddToDB(dbConnection, tblList);
        }
        /// <summary>
        /// Returns null when no row has the ID.
        /// </summary>
        public static DbXSecCoordMeasurePnt SearchDB(DBConnection dbConnection, Int32 id)
        {
            DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = null;
            TblXSecCoordMeasurePnt tbl = TblXSecCoordMeasurePnt.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                dbXSecCoordMeasurePnt = new DbXSecCoordMeasurePnt(tbl);
            }
            return dbXSecCoordMeasurePnt;
        }
        /// <summary>
        /// Returns null when the table layer returns null; otherwise it wraps each row in order,
        /// with XSecCoordMsrPntID passed as the extra argument.
        /// </summary>
        internal static List<DbXSecCoordMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbXSecCoordMeasurePnt> dbXSecCoordMeasurePntList = null;
            List<TblXSecCoordMeasurePnt> tblList = TblXSecCoordMeasurePnt.SearchDB(dbConnection, searchCondition, "XSecCoordMsrPntID");
            if (tblList != null)
            {
                dbXSecCoordMeasurePntList = new List<DbXSecCoordMeasurePnt>(tblList.Count);
                foreach (TblXSecCoordMeasurePnt item in tblList)
                {
                    dbXSecCoordMeasurePntList.Add(new DbXSecCoordMeasurePnt(item));
                }
            }
            return dbXSecCoordMeasurePntList;
        }

        public static void DeleteFromDB(DBConnection dbConnection, Int32 id)
        {
            TblXSecCoordMeasurePnt.DeleteFromDB(dbConnection, id);
        }
        /// <summary>
        /// 横断計測ポイントリストをDBから取得
        /// </summary>
        public static List<DbXSecCoordMeasurePnt> GetMeasurePntListFromDB(DBConnection dbConnection)
        {
            return SearchDB(dbConnection, null);
        }
        /// <summary>
        /// 座標ポイントを探す（TSRAWIDを使って）
        /// </summary>
        /// <param name="dbConnection">Database接続</param>
        /// <param name="tsRawID">DataTable TsRawData内のTSRAWID</param>
        /// <returns>戻り値</returns>
        public static DbXSecCoordMeasurePnt SearchDbByTSRawID(DBConnection dbConnection, Int32 tsRawID)
        {
            // Reduces the list of matches to a single point with SqlTool.GetListHead.
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("TSRawID", tsRawID)));
        }

        /// <summary>
        /// 座標ポイントを探す（GPSRawIDを使って）
        /// </summary>
        /// <param name="dbConnection">Database接続</param>
        /// <param name="gpsRawID">gpsRawID</param>
        /// <returns>DBXSecCoordMeasurePnt</returns>
        public static DbXSecCoordMeasurePnt SearchDbByGPSRawID(DBConnection dbConnection, Int32 gpsRawID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("GPSRawID", gpsRawID)));
        }

        /// <summary>
        /// Finds the point linked to a coordinate either through TSRawData.CoordID or through
        /// GPSRawData.CoordID; coordID fills both {0} slots, and UNION merges the two joins and
        /// drops duplicate rows. Example: coordID 12 matches a point whose TS raw row or GPS raw
        /// row has CoordID 12.
        /// </summary>
        public static DbXSecCoordMeasurePnt SearchDbByCoordID(DBConnection dbConnection, Int32 coordID)
        {
            //Serversideでつかえるクエリ
            string commandText = string.Format("SELECT XSecCoordMeasurePnt.* "
                    + "FROM XSecCoordMeasurePnt "
                    + "INNER JOIN TSRawData ON (XSecCoordMeasurePnt.TSRawID = TSRawData.TSRawID) AND (TSRawData.CoordID = {0}"
                    + ") UNION "
                    + "SELECT XSecCoordMeasurePnt.* "
                    + "FROM XSecCoordMeasurePnt "
                    + "INNER JOIN GPSRawData ON (XSecCoordMeasurePnt.GPSRawID = GPSRawData.GPSRawID) AND (GPSRawData.CoordID = {0}"
                +")", coordID);

            List<DbXSecCoordMeasurePnt> dbXSecList = null;
            // readFunction appends one wrapped point per row; the list stays null until it handles
            // a row.
            BaseTables.ReadFromDB(dbConnection, commandText, new BaseTables.OnRead<List<DbXSecCoordMeasurePnt>>(readFunction), ref dbXSecList);
            return SqlTool.GetListHead(dbXSecList);
        }

        /// <summary>
        /// Reads the current reader row into a new table object and appends its wrapper, creating
        /// the list on the first row so callers can start from null.
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbXSecCoordMeasurePnt> list)
        {
            TblXSecCoordMeasurePnt tbl = new TblXSecCoordMeasurePnt();
            tbl.OnReadFromDB(reader);
            //初期化ができてなかったら
            if (list == null)
            {
                list = new List<DbXSecCoordMeasurePnt>();
            }
            list.Add(new DbXSecCoordMeasurePnt(tbl));
        }

        /// <summary>
        /// Matches points through their TS raw-data row only; GPS raw data is not joined, so a
        /// point reached only through GPSRawID is not returned.
        /// </summary>
        public static List<DbXSecCoordMeasurePnt> SearchDbByStationID(DBConnection dbConnection, int stationID)
        {
            // Nested-join form, used unless DBType is SQLight; stationID is concatenated directly
            // into the join condition.
            string commandText
                    = "SELECT XSecCoordMeasurePnt.* "
                    + "FROM XSecCoordMeasurePnt "
                    + "INNER JOIN (TsRawData INNER JOIN Station ON ((Station.StationID = " + stationID
                    + ") AND (TsRawData.StationID = Station.StationID))) ON TsRawData.TsRawID = XSecCoordMeasurePnt.TsRawID "
                    + "ORDER BY XSecCoordMsrPntID";

            // On SQLight this text is discarded and replaced by the left-nested join from
            // GetCommonCommand, which selects the same columns with the same filter and order.
            commandText = GetCommandText1(dbConnection, commandText,stationID);
            
            
            List<DbXSecCoordMeasurePnt> dbXSecCoordMeasurePntList = null;
            BaseTables.ReadFromDB(dbConnection, commandText,
                new BaseTables.OnRead<List<DbXSecCoordMeasurePnt>>(readFunction),
                ref dbXSecCoordMeasurePntList);
            return dbXSecCoordMeasurePntList;
        }
        /// <summary>
        /// SQLite用のコマンドを作る。
        /// </summary>
        private static string GetCommandText1(DBConnection dbConnection, string commandText,int stationID)
        {
            // Returns commandText unchanged for any other DBType.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return "SELECT XSecCoordMeasurePnt.* " + GetCommonCommand(stationID);

            }
            else return commandText;
            
        }
        /// <summary>
        /// Builds the FROM, JOIN and ORDER BY part shared by both SQLight commands; {0:d} writes
        /// the station ID as a plain decimal integer, so stationID 5 gives Station.StationID = 5.
        /// </summary>
        private static string GetCommonCommand(int stationID)
        {
            string formatString = "FROM (XSecCoordMeasurePnt "
                   + "INNER JOIN TsRawData ON TsRawData.TsRawID = XSecCoordMeasurePnt.TsRawID) "
                   + "INNER JOIN Station ON ((Station.StationID = {0:d}) AND (TsRawData.StationID = Station.StationID)) "
                   + "ORDER BY XSecCoordMsrPntID";
            return string.Format(formatString, stationID);

        }

        /// <summary>
        /// Same search as the other overload, but it also selects the TSRawData columns and fills
        /// tsList with one raw-data row per returned point in the same order, so tsList[i] belongs
        /// to element i of the returned list.
        /// </summary>
        public static List<DbXSecCoordMeasurePnt> SearchDbByStationID(DBConnection dbConnection, int stationID, out List<DbTSRawData> tsList)
        {
            string commandText
                    = "SELECT XSecCoordMeasurePnt.*, TSRawData.* "
                    + "FROM XSecCoordMeasurePnt "
                    + "INNER JOIN (TsRawData INNER JOIN Station ON ((Station.StationID = " + stationID
                    + ") AND (TsRawData.StationID = Station.StationID))) ON TsRawData.TsRawID = XSecCoordMeasurePnt.TsRawID "
                    + "ORDER BY XSecCoordMsrPntID";

            commandText = GetCommandText2(dbConnection, commandText, stationID);

            

            List<DbXSecCoordMeasurePnt> dbXSecCoordMeasurePntList = null;
            // tsList is created here, so the out parameter is assigned before the read, unlike the
            // returned point list, which starts null.
            tsList = new List<DbTSRawData>();
            BaseTables.ReadFromDB(dbConnection, commandText,
                new BaseTables.OnRead<List<DbXSecCoordMeasurePnt>, List<DbTSRawData>>(readFunction),
                ref dbXSecCoordMeasurePntList,
                ref tsList);
            return dbXSecCoordMeasurePntList;
        }

        /// <summary>
        /// SQLite用のコマンドを作る。
        /// </summary>
        private static string GetCommandText2(DBConnection dbConnection, string commandText, int stationID)
        {
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                // Same replacement as GetCommandText1, but the TSRawData columns stay in the
                // select list.
                return "SELECT XSecCoordMeasurePnt.*, TSRawData.* " + GetCommonCommand(stationID);

            }
            else return commandText;

        }

        /// <summary>
        /// Reads the same reader row twice, once as a point and once as TS raw data, so both column
        /// sets must be in the select; the two lists grow in step.
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbXSecCoordMeasurePnt> xsecList, ref List<DbTSRawData> tsList)
        {
            // XSecCoordMeasurePnt
            TblXSecCoordMeasurePnt tbl = new TblXSecCoordMeasurePnt();
            tbl.OnReadFromDB(reader);
            //初期化ができてなかったら
            if (xsecList == null)
            {
                xsecList = new List<DbXSecCoordMeasurePnt>();
            }
            xsecList.Add(new DbXSecCoordMeasurePnt(tbl));

            // TSRawData
            TblTSRawData tblTs = new TblTSRawData();
            tblTs.OnReadFromDB(reader);
            //初期化ができてなかったら
            if (tsList == null)
            {
                tsList = new List<DbTSRawData>();
            }
            tsList.Add(new DbTSRawData(tblTs));
        }
        /// <summary>
        /// Swaps in the row that was read only when it is found; otherwise returns false and keeps
        /// the current values.
        /// </summary>
        public bool ReadFromDB(DBConnection dbConnection, Int32 id)
        {
            TblXSecCoordMeasurePnt tbl = TblXSecCoordMeasurePnt.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblXSecCoordMeasurePntField = tbl;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Changes made through properties reach the database only through these delegating calls.
        /// </summary>
        public void AddToDB(DBConnection dbConnection)
        {
            tblXSecCoordMeasurePntField.AddToDB(dbConnection);
        }
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblXSecCoordMeasurePntField.UpdateToDB(dbConnection);
        }
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblXSecCoordMeasurePntField.DeleteFromDB(dbConnection);
        }
    }
}
