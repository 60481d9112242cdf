/*
 * Wraps one existing-measure-point row: its group ID, type, number, length, optional links to
 * total-station and GPS raw records, and a note. Simple filters go through SearchDB(string), which
 * passes an SqlHelper condition to TblExistingMeasurePnt.SearchDB together with the ID column.
 * Lookups by coordinate or point name need joins, so they build full SQL and run it through the
 * private SearchDb. That method reads rows with BaseTables.ReadFromDB and a row callback.
 * DeleteRelatedDataFromDB removes a point and, on request, the raw records it points to, in an
 * order that first reads the links and only then deletes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbExistingMeasurePnt
    {
        /// <summary>
        /// The wrapped row behind every property and behind the instance save, update and delete
        /// calls.
        /// </summary>
        TblExistingMeasurePnt tblExistingMeasurePnt;
        public DbExistingMeasurePnt()
        {
            tblExistingMeasurePnt = new TblExistingMeasurePnt();
        }
        internal DbExistingMeasurePnt( TblExistingMeasurePnt tblExistingMeasurePnt )
        {
            this.tblExistingMeasurePnt = tblExistingMeasurePnt;
        }

        public int ExistingMeasurePntID { get { return tblExistingMeasurePnt.ExistingMeasurePntID; } internal set { tblExistingMeasurePnt.ExistingMeasurePntID = value; } }
        public int ExistingMeasurePntsID { get { return tblExistingMeasurePnt.ExistingMeasurePntsID; } set { tblExistingMeasurePnt.ExistingMeasurePntsID = value; } }
        public int Type { get { return tblExistingMeasurePnt.Type; } set { tblExistingMeasurePnt.Type = value; } }
        public int Number { get { return tblExistingMeasurePnt.Number; } set { tblExistingMeasurePnt.Number = value; } }
        public Distance Length { get { return tblExistingMeasurePnt.Length; } set { tblExistingMeasurePnt.Length = value; } }
        /// <summary>
        /// Nullable links to the raw records; the coordinate and name searches follow them into
        /// TSRawData and GPSRawData, and the related-data delete uses them to find the raw records
        /// to remove.
        /// </summary>
        public int? TSRawID { get { return tblExistingMeasurePnt.TSRawID; } set { tblExistingMeasurePnt.TSRawID = value; } }
        public int? GPSRawID { get { return tblExistingMeasurePnt.GPSRawID; } set { tblExistingMeasurePnt.GPSRawID = value; } }
        public string Note { get { return tblExistingMeasurePnt.Note; } set { tblExistingMeasurePnt.Note = value; } }

        public static void AddToDB( DBConnection dbConnection, List<DbExistingMeasurePnt> list )
        {
            List<TblExistingMeasurePnt> tablData = new List<TblExistingMeasurePnt>( list.Count );
            foreach ( var data in list ) { tablData.Add( data.tblExistingMeasurePnt ); }
            TblExistingMeasurePnt.AddToDB( dbConnection, tablData );
        }
        public static DbExistingMeasurePnt SearchDB( DBConnection dbConnection, int id )
        {
            DbExistingMeasurePnt dbData = null;
            TblExistingMeasurePnt tblData = TblExistingMeasurePnt.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { dbData = new DbExistingMeasurePnt( tblData ); }
            return dbData;
        }
        /// <summary>
        /// Unlike the other table searches in these wrappers, this one passes the column name
        /// ExistingMeasurePntID to the table search where they pass null; an empty result stays an
        /// empty list, and null comes back only as null.
        /// </summary>
        internal static List<DbExistingMeasurePnt> SearchDB( DBConnection dbConnection, string searchCondition )
        {
            List<DbExistingMeasurePnt> list = null;
            List<TblExistingMeasurePnt> tablList = TblExistingMeasurePnt.SearchDB( dbConnection, searchCondition, "ExistingMeasurePntID" );
            if ( tablList != null )
            {
                list = new List<DbExistingMeasurePnt>( tablList.Count );
                foreach ( var tblData in tablList ) { list.Add( new DbExistingMeasurePnt( tblData ) ); }
            }
            return list;
        }
        /// <summary>
        /// Joins the group condition and the type condition with SqlHelper.CommandLink, passing
        /// true, and sends the joined string to the table search.
        /// </summary>
        public static List<DbExistingMeasurePnt> SearchDbByType( DBConnection dbConnection, int measurePntsID, int type )
        {
            string conditionID = SqlHelper.MakeID( "ExistingMeasurePntsID", measurePntsID );
            string conditionType = SqlHelper.MakeID( "Type", type );
            string condition = SqlHelper.CommandLink( conditionID, conditionType, true );
            return SearchDB( dbConnection, condition );
        }
        /// <summary>
        /// Filters on type alone, across every group.
        /// </summary>
        public static List<DbExistingMeasurePnt> SearchDbByType( DBConnection dbConnection, int type )
        {   return SearchDB( dbConnection, SqlHelper.MakeID( "Type", type ) );
        }
        /// <summary>
        /// Takes the head of the ID-ordered search result, so when several points share the raw ID,
        /// the one returned is the first in that order.
        /// </summary>
        public static DbExistingMeasurePnt SearchDbByTSRawID( DBConnection dbConnection, int tsRawID )
        {
            return SqlTool.GetListHead( SearchDB( dbConnection, SqlHelper.MakeID( "TSRawID", tsRawID ) ) );
        }
        public static DbExistingMeasurePnt SearchDbByGPSRawID( DBConnection dbConnection, int gpsRawID )
        {
            return SqlTool.GetListHead( SearchDB( dbConnection, SqlHelper.MakeID( "GPSRawID", gpsRawID ) ) );
        }
        /// <summary>
        /// A point qualifies when its total-station record or its GPS record carries the coordinate
        /// ID; both halves of the UNION reuse placeholder {0}, so coordID 12 puts 12 into both join
        /// clauses, and UNION keeps one copy of any row matched twice. The query has no ORDER BY,
        /// so which match comes first depends on the database.
        /// </summary>
        public static DbExistingMeasurePnt SearchDbByCoordID( DBConnection dbConnection, int coordID )
        {
            string command = string.Format(
            "SELECT ExistingMeasurePnt.* FROM ExistingMeasurePnt INNER JOIN TSRawData "
            + "ON ExistingMeasurePnt.TSRawID = TSRawData.TSRawID AND TSRawData.CoordID = {0} "
            + "UNION "
            + "SELECT ExistingMeasurePnt.* FROM ExistingMeasurePnt INNER JOIN GPSRawData "
            + "ON ExistingMeasurePnt.GPSRawID = GPSRawData.GPSRawID AND GPSRawData.CoordID = {0}"
            , coordID );
            return SqlTool.GetListHead( SearchDb( dbConnection, command ) );
        }
        /// <summary>
        /// Runs a complete SQL statement rather than a condition and ignores the success flag of
        /// BaseTables.ReadFromDB, so it returns whatever list the callback built, which is null
        /// when no row was handed over.
        /// </summary>
        private static List<DbExistingMeasurePnt> SearchDb( DBConnection dbConnection, string commandText )
        {
            List<DbExistingMeasurePnt> list = null;
            BaseTables.ReadFromDB<List<DbExistingMeasurePnt>>( dbConnection, commandText, readFunction, ref list );
            return list;
        }
        /// <summary>
        /// Row callback: reads the current row into a new table object, creates the list on first
        /// use and appends the wrapper.
        /// </summary>
        private static void readFunction( DbDataReader reader, ref List<DbExistingMeasurePnt> list )
        {
            TblExistingMeasurePnt tablData = new TblExistingMeasurePnt();
            tablData.OnReadFromDB( reader );
            if ( list == null ) { list = new List<DbExistingMeasurePnt>(); }
            list.Add( new DbExistingMeasurePnt( tablData ) );
        }

        /// <summary>
        /// The converted name is placed right after the PointName column with no operator between
        /// them, so SqlHelper.ConvertWildCard must supply the comparison as well as the value;
        /// placeholder {0} limits both the total-station half and the GPS half to one group, and
        /// the union is ordered by point ID.
        /// </summary>
        public static List<DbExistingMeasurePnt> SearchDbByName( DBConnection dbConnection, int measurePntsID, string name )
        {
            string command = string.Format(
                "SELECT ExistingMeasurePnt.* FROM ExistingMeasurePnt"
                + " INNER JOIN (TSRawData INNER JOIN PointNameControl ON TSRawData.PointID = PointNameControl.PointID)"
                + " ON ExistingMeasurePnt.TSRawID = TSRawData.TSRawID WHERE ExistingMeasurePnt.ExistingMeasurePntsID = {0}"
                + " AND PointNameControl.PointName{1} UNION SELECT ExistingMeasurePnt.* FROM ExistingMeasurePnt"
                + " INNER JOIN (GPSRawData INNER JOIN PointNameControl ON GPSRawData.PointID = PointNameControl.PointID)"
                + " ON ExistingMeasurePnt.GPSRawID = GPSRawData.GPSRawID WHERE ExistingMeasurePnt.ExistingMeasurePntsID = {0}"
                + " AND PointNameControl.PointName{1} ORDER BY ExistingMeasurePntID"
                , measurePntsID, SqlHelper.ConvertWildCard( name ) );
            return SearchDb( dbConnection, command );
        }
        /// <summary>
        /// Same two-way join by point name as the group version, without the group filter, so
        /// matches from every group come back ordered by point ID.
        /// </summary>
        public static List<DbExistingMeasurePnt> SearchDbByName( DBConnection dbConnection, string name )
        {
            string command = string.Format(
                "SELECT ExistingMeasurePnt.* FROM ExistingMeasurePnt "
                + "INNER JOIN (TSRawData INNER JOIN PointNameControl ON TSRawData.PointID = PointNameControl.PointID) "
                + "ON ExistingMeasurePnt.TSRawID = TSRawData.TSRawID WHERE PointNameControl.PointName{0} "
                + "UNION SELECT ExistingMeasurePnt.* FROM ExistingMeasurePnt "
                + "INNER JOIN (GPSRawData INNER JOIN PointNameControl ON GPSRawData.PointID = PointNameControl.PointID) "
                + "ON ExistingMeasurePnt.GPSRawID = GPSRawData.GPSRawID WHERE PointNameControl.PointName{0} "
                + "ORDER BY ExistingMeasurePntID"
                , SqlHelper.ConvertWildCard( name ) );
            return SearchDb( dbConnection, command );
        }
        /// <summary>
        /// The result of the table delete is discarded here, unlike in the instance DeleteFromDB.
        /// </summary>
        public static void DeleteFromDB( DBConnection dbConnection, int id )
        {   TblExistingMeasurePnt.DeleteFromDB( dbConnection, id );
        }
        /// <summary>
        /// The raw IDs are read before the point row is deleted, because they are stored only on
        /// that row. When deleteRaw is false, no read happens and only the point row is removed. If
        /// the point is not found, no raw IDs are known, so no raw records are deleted.
        /// </summary>
        public static void DeleteRelatedDataFromDB( DBConnection dbConnection, int id, bool deleteRaw )
        {
            int? tsRawID = null;
            int? gpsRawID = null;
            int? impRawID = null;
            if ( deleteRaw )
            {   TblExistingMeasurePnt tblData = TblExistingMeasurePnt.ReadFromDB( dbConnection, id );
                if ( tblData != null )
                {   tsRawID = tblData.TSRawID;
                    gpsRawID = tblData.GPSRawID;
                }
            }
            // The point row goes first and the raw records after it, using the IDs saved above.
            TblExistingMeasurePnt.DeleteFromDB( dbConnection, id );
            if ( deleteRaw )
            {
                if ( tsRawID != null ) { DbTSRawData.DeleteFromDB( dbConnection, tsRawID.Value ); }
                if ( gpsRawID != null ) { DbGPSRawData.DeleteFromDB( dbConnection, gpsRawID.Value ); }
                if ( impRawID != null ) { DbImpRawData.DeleteFromDB( dbConnection, impRawID.Value ); }
            }
        }
        /// <summary>
        /// Returns all points of one group through SearchDB(string), so they come back in the order
        /// that the ID column argument gives.
        /// </summary>
        public static List<DbExistingMeasurePnt> GetMeasurePntListFromDB( DBConnection dbConnection, int measurePntsID )
        {   return SearchDB( dbConnection, SqlHelper.MakeID( "ExistingMeasurePntsID",measurePntsID ) );
        }

        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            TblExistingMeasurePnt tblData = TblExistingMeasurePnt.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { tblExistingMeasurePnt = tblData; return true; }
            else { return false; }
        }
        public void AddToDB( DBConnection dbConnection )
        {   tblExistingMeasurePnt.AddToDB( dbConnection );
        }
        /// <summary>
        /// Writes the wrapped row's current values, including any property edits made since it was
        /// read.
        /// </summary>
        public void UpdateToDB( DBConnection dbConnection )
        {   tblExistingMeasurePnt.UpdateToDB( dbConnection );
        }
        public bool DeleteFromDB( DBConnection dbConnection )
        {   return tblExistingMeasurePnt.DeleteFromDB( dbConnection );
        }
    }
}
