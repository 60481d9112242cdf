/*
 * Wraps one TblBasicMeasurePnt record and exposes its ID links and note, passing add, update, read
 * and delete calls on to that record. Static searches run a condition or a full SQL command
 * through TblBasicMeasurePnt and wrap each returned record in a new DbBasicMeasurePnt.
 * Single-result searches return the list head from SqlTool.GetListHead. Station searches use a
 * nested-join SQL text unless the connection's DBType is SQLight, which gets a flattened join
 * instead. One overload reads basic points and their TSRawData rows from the same result rows into
 * two parallel lists through a row callback.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
   public class DbBasicMeasurePnt
   {
      /// <summary>
      /// The wrapped record; every property and instance database call goes through it, and
      /// ReadFromDB can replace it.
      /// </summary>
      private TblBasicMeasurePnt tblBasicMeasurePntField;
      
      /// <summary>
      /// Starts from a fresh record, so the properties hold what TblBasicMeasurePnt sets up until
      /// assigned or read from the database.
      /// </summary>
      public DbBasicMeasurePnt()
      {
         tblBasicMeasurePntField = new TblBasicMeasurePnt();
      }

      /// <summary>
      /// Used by the search methods so each result wraps the record the table layer returned.
      /// </summary>
      internal DbBasicMeasurePnt(TblBasicMeasurePnt tblBasicMeasurePnt)
      {  
         tblBasicMeasurePntField = tblBasicMeasurePnt;
      }

      /// <summary>
      /// The setter is internal, so code outside this assembly can only read the ID.
      /// </summary>
      public int BasicMsrPntID
      {
         get
         {  
            return tblBasicMeasurePntField.BasicMsrPntID;
         }
         internal set
         {
            tblBasicMeasurePntField.BasicMsrPntID = value;
         }
      }

      /// <summary>
      /// Nullable link to a TS raw row; SearchDbByTSRawID, SearchDbByCoordID and the station
      /// searches match on this column.
      /// </summary>
      public int? TSRawID
      {
         get
         {
            return tblBasicMeasurePntField.TSRawID;
         }
         set
         {
            tblBasicMeasurePntField.TSRawID = value;
         }
      }

      /// <summary>
      /// Nullable link to a GPS raw row; SearchDbByGPSRawID and SearchDbByCoordID match on this
      /// column.
      /// </summary>
      public int? GPSRawID
      {
         get
         {
            return tblBasicMeasurePntField.GPSRawID;
         }
         set
         {
            tblBasicMeasurePntField.GPSRawID = value;
         }
      }

      public String Note
      {
         get
         {
            return tblBasicMeasurePntField.Note;
         }
         set
         {
            tblBasicMeasurePntField.Note = value;
         }
      }

      /// <summary>
      /// Unwraps the records in list order and hands them to the table layer in a single call; an
      /// empty list passes on an empty list.
      /// </summary>
      public static void AddToDB(DBConnection dbConnection, List<DbBasicMeasurePnt> list)
      {  
         List<TblBasicMeasurePnt> tbls = new List<TblBasicMeasurePnt>(list.Count);
         foreach (DbBasicMeasurePnt dbBP in list)
         {
            tbls.Add(dbBP.tblBasicMeasurePntField);
         }
         TblBasicMeasurePnt.AddToDB(dbConnection, tbls);
      }

      /// <summary>
      /// Returns null when no record comes back for the ID, not an empty wrapper.
      /// </summary>
      public static DbBasicMeasurePnt SearchDB(DBConnection dbConnection, int id)
      {
         DbBasicMeasurePnt dbBasicMeasurePnt = null;
         TblBasicMeasurePnt tblBasicMeasurePnt = TblBasicMeasurePnt.ReadFromDB(dbConnection, id);
         if (tblBasicMeasurePnt != null)
         {
            dbBasicMeasurePnt = new DbBasicMeasurePnt(tblBasicMeasurePnt);
         }
         return dbBasicMeasurePnt;
      }

      /// <summary>
      /// Passes the condition together with the column name "BasicMsrPntID" to the table layer; if
      /// that returns null, null is returned rather than an empty list.
      /// </summary>
      internal static List<DbBasicMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition)
      {
         List<DbBasicMeasurePnt> dbBasicMeasurePntList = null ;
         List<TblBasicMeasurePnt> tblBasicMeasurePntList = TblBasicMeasurePnt.SearchDB(dbConnection, searchCondition, "BasicMsrPntID");

         if (tblBasicMeasurePntList != null)
         {
            dbBasicMeasurePntList = new List<DbBasicMeasurePnt>(tblBasicMeasurePntList.Count);
            foreach (TblBasicMeasurePnt tblBasicMessurePnt in tblBasicMeasurePntList)
            {
               dbBasicMeasurePntList.Add(new DbBasicMeasurePnt(tblBasicMessurePnt));
            }
         }
         return dbBasicMeasurePntList;
      }

      public static DbBasicMeasurePnt SearchDbByTSRawID(DBConnection dbConnection, int tsRawID)
      {
         // SqlHelper.MakeID builds the condition from the column name and value, and the list head
         // of the matches is returned.
         return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("TSRawID", tsRawID)));
      }

      public static DbBasicMeasurePnt SearchDbByGPSRawID(DBConnection dbConnection, int gpsRawID)
      {
         // Same as the TS search, but matched on the GPSRawID column.
         return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("GPSRawID", gpsRawID)));
      }

      public static DbBasicMeasurePnt SearchDbByCoordID(DBConnection dbConnection, int coordID)
      {
         // Joins the points to TSRawData and to GPSRawData and combines both with UNION, so a
         // point is found through either raw link; with coordID 7 both {0} placeholders become 7.
         string commandText =
         string.Format("SELECT BasicMeasurePnt.* "
                     + "FROM BasicMeasurePnt "
                     + "INNER JOIN TSRawData "
                     + "ON BasicMeasurePnt.TSRawID = TSRawData.TSRawID AND TSRawData.CoordID = {0} "
                     + "UNION "
                     + "SELECT BasicMeasurePnt.* "
                     + "FROM BasicMeasurePnt "
                     + "INNER JOIN GPSRawData "
                     + "ON BasicMeasurePnt.GPSRawID = GPSRawData.GPSRawID AND GPSRawData.CoordID = {0}",
                     coordID);
         return SqlTool.GetListHead(SearchDb(dbConnection, commandText));
      }

      /// <summary>
      /// Unlike the SearchDB overload, this takes a complete SQL command and calls the table
      /// layer's two-argument search.
      /// </summary>
      private static List<DbBasicMeasurePnt> SearchDb(DBConnection dbConnection, string commandText)
      {
         List<DbBasicMeasurePnt> dbBasicMeasurePntList = null;
         List<TblBasicMeasurePnt> tblBasicMeasurePntList = TblBasicMeasurePnt.SearchDB(dbConnection, commandText);
         if (tblBasicMeasurePntList != null)
         {
            dbBasicMeasurePntList = new List<DbBasicMeasurePnt>(tblBasicMeasurePntList.Count);
            foreach (TblBasicMeasurePnt tblBasicMessurePnt in tblBasicMeasurePntList)
            {
               dbBasicMeasurePntList.Add(new DbBasicMeasurePnt(tblBasicMessurePnt));
            }
         }
         return dbBasicMeasurePntList;
      }

      public static List<DbBasicMeasurePnt> SearchDbByStationID(DBConnection dbConnection, int stationID)
      {
         // Nested-join text for connections other than SQLight; GetCommandText1 replaces it
         // entirely for SQLight.
         string commandText = "SELECT BasicMeasurePnt.* "
                            + "FROM BasicMeasurePnt "
                            + "INNER JOIN "
                            + "(TsRawData "
                            + "INNER JOIN Station "
                            + "ON Station.StationID = " + stationID.ToString() + " AND TsRawData.StationID = Station.StationID) "
                            + "ON TsRawData.TsRawID = BasicMeasurePnt.TsRawID "
                            + "ORDER BY BasicMsrPntID";
         commandText = GetCommandText1(dbConnection, commandText, stationID);
         return SearchDb(dbConnection, commandText);
      }

      /// <summary>
      /// 使用する SQL 文の取得
      /// </summary>
      /// <param name="dbConnection">データベース接続</param>
      /// <param name="commandText">オリジナルのコマンド</param>
      /// <param name="stationID">観測セットID</param>
      /// <returns>使用する SQL 文</returns>
      private static string GetCommandText1(DBConnection dbConnection, string commandText, int stationID)
      {
         // Only SQLight gets the rebuilt query; every other DBType keeps commandText unchanged.
         if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
         {
            return "SELECT BasicMeasurePnt.* " + GetCommonCommand(stationID);
         }
         else
         {
            return commandText;
         }
      }

      /// <summary>
      /// SQL 文の共通部分を取得
      /// </summary>
      /// <param name="stationID">観測セットID</param>
      /// <returns>SQL 文の共通部分</returns>
      private static string GetCommonCommand(int stationID)
      {
         //共通部分１：SQLight では、１行だと、INNER JOIN しているもの間に不等号が入っていると、クエリでエラーが発生する。
         string commonCommand0 =
                "FROM (BasicMeasurePnt "
              + "INNER JOIN TsRawData "
              + "ON TsRawData.TsRawID = BasicMeasurePnt.TsRawID) ";

         //共通部分２
         string commonCommand1 =
                "INNER JOIN Station "
              + "ON Station.StationID = {0:d} AND TsRawData.StationID = Station.StationID ";

         //共通部分３
         string commonCommand2 =
                "ORDER BY BasicMsrPntID";
         // The three parts are joined before formatting so the {0:d} in the second part receives
         // stationID; with 12 it becomes "Station.StationID = 12".
         return string.Format(commonCommand0 + commonCommand1 + commonCommand2, stationID);
      }

      public static List<DbBasicMeasurePnt> SearchDbByStationID(DBConnection dbConnection, int stationID, out List<DbTSRawData> tsList)
      {
         // Selects the columns of both tables, so readFunction can fill a basic point and a TS raw
         // record from the same row.
         string commandText = "SELECT BasicMeasurePnt.*, TSRawData.* "
                            + "FROM BasicMeasurePnt "
                            + "INNER JOIN "
                            + "(TsRawData "
                            + "INNER JOIN Station "
                            + "ON Station.StationID = " + stationID.ToString() + " AND TsRawData.StationID = Station.StationID) "
                            + "ON TsRawData.TsRawID = BasicMeasurePnt.TsRawID "
                            + "ORDER BY BasicMsrPntID";
         commandText = GetCommandText2(dbConnection, commandText, stationID);

         // tsList is assigned before the read, so the out parameter is always set, even when null
         // is returned.
         List<DbBasicMeasurePnt> basList = new List<DbBasicMeasurePnt>();
         tsList = new List<DbTSRawData>();
         // readFunction is passed as the row callback that fills both lists; on a false result
         // only null is returned, while tsList keeps whatever was added to it.
         if (BaseTables.ReadFromDB(dbConnection, commandText, readFunction, ref basList, ref tsList))
         {
            return basList;
         }
         else
         {
            return null ;
         }
      }

      /// <summary>
      /// 使用する SQL 文の取得
      /// </summary>
      /// <param name="dbConnection">データベース接続</param>
      /// <param name="commandText">オリジナルのコマンド</param>
      /// <param name="stationID">観測セットID</param>
      /// <returns>使用する SQL 文</returns>
      private static string GetCommandText2(DBConnection dbConnection, string commandText, int stationID)
      {
         // Same choice as GetCommandText1, but the SQLight text also selects the TSRawData
         // columns.
         if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
         {
            return "SELECT BasicMeasurePnt.*, TSRawData.* " + GetCommonCommand(stationID);
         }
         else
         {
            return commandText;
         }
      }

      /// <summary>
      /// Each call adds one entry to each list, so the same index in basList and tsList comes from
      /// the same row; both records read from one reader, so the query must supply both column
      /// sets.
      /// </summary>
      private static void readFunction(DbDataReader reader, ref List<DbBasicMeasurePnt> basList, ref List<DbTSRawData> tsList)
      {
         TblBasicMeasurePnt tblBasic = new TblBasicMeasurePnt();
         tblBasic.OnReadFromDB(reader);
         basList.Add(new DbBasicMeasurePnt(tblBasic)) ;

         TblTSRawData tblTS = new TblTSRawData();
         tblTS.OnReadFromDB(reader);
         tsList.Add(new DbTSRawData(tblTS));
      }

      public static void DeleteFromDB(DBConnection dbConnection, int id)
      {
         TblBasicMeasurePnt.DeleteFromDB(dbConnection, id);
      }

      /// <summary>
      /// Passes a null search condition; what that selects is left to TblBasicMeasurePnt.SearchDB.
      /// </summary>
      public static List<DbBasicMeasurePnt> GetMeasurePntListFromDB(DBConnection dbConnection)
      {
         return SearchDB(dbConnection, null);
      }
      
      /// <summary>
      /// On a miss it returns false and keeps the current record, so earlier values stay in place.
      /// </summary>
      public bool ReadFromDB(DBConnection dbConnection, int id)
      {
         TblBasicMeasurePnt tblBasicMeasurePnt = TblBasicMeasurePnt.ReadFromDB(dbConnection, id);
         if (tblBasicMeasurePnt != null)
         {
            tblBasicMeasurePntField = tblBasicMeasurePnt;
            return true;
         }
         return false;
      }

      public void AddToDB(DBConnection dbConnection)
      {
         // Adds the wrapped record; whether BasicMsrPntID is filled in afterwards depends on the
         // table layer.
         tblBasicMeasurePntField.AddToDB(dbConnection);
      }

      public void UpdateToDB(DBConnection dbConnection)
      {
         // Writes the wrapped record's current values back through the table layer.
         tblBasicMeasurePntField.UpdateToDB(dbConnection);
      }

      public void DeleteFromDB(DBConnection dbConnection)
      {
         // Deletes through the wrapped record, unlike the static overload, which deletes by ID
         // alone.
         tblBasicMeasurePntField.DeleteFromDB(dbConnection);
      }
   }
}
