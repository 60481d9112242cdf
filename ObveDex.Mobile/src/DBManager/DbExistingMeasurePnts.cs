/*
 * Wraps one row of a group of existing measure points: start and end point IDs, a group name
 * stored in the Name column, a pitch and a cumulative distance. DeleteRelatedDataFromDB cascades
 * the delete: it asks TblExistingMeasurePnt for the keys of the member points, deletes each member
 * through DbExistingMeasurePnt.DeleteRelatedDataFromDB, and deletes the group row last.
 * SearchDbByCompoundCondition builds its condition through AddCondition, which skips a value equal
 * to a marker string, so an unfiltered search is still possible.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbExistingMeasurePnts
    {
        /// <summary>
        /// The wrapped row behind every property and behind the instance save, update and delete
        /// calls.
        /// </summary>
        TblExistingMeasurePnts tblExistingMeasurePnts;
        public DbExistingMeasurePnts()
        {
            tblExistingMeasurePnts = new TblExistingMeasurePnts();
        }
        internal DbExistingMeasurePnts( TblExistingMeasurePnts tblExistingMeasurePnts )
        {
            this.tblExistingMeasurePnts = tblExistingMeasurePnts;
        }

        public int ExistingMeasurePntsID { get { return tblExistingMeasurePnts.ExistingMeasurePntsID; } internal set { tblExistingMeasurePnts.ExistingMeasurePntsID = value; } }
        public int StartMeasurePntID { get { return tblExistingMeasurePnts.StartMeasurePntID; } set { tblExistingMeasurePnts.StartMeasurePntID = value; } }
        public int EndMeasurePntID { get { return tblExistingMeasurePnts.EndMeasurePntID; } set { tblExistingMeasurePnts.EndMeasurePntID = value; } }
        /// <summary>
        /// Exposed as GroupName but stored in the row's Name column, which is also the column that
        /// the compound search filters on.
        /// </summary>
        public string GroupName { get { return tblExistingMeasurePnts.Name; } set { tblExistingMeasurePnts.Name = value; } }
        public Distance Pitch { get { return tblExistingMeasurePnts.Pitch; } set { tblExistingMeasurePnts.Pitch = value; } }
        public Distance CumulativeDist { get { return tblExistingMeasurePnts.CumulativeDist; } set { tblExistingMeasurePnts.CumulativeDist = value; } }


        public static void AddToDB( DBConnection dbConnection, List<DbExistingMeasurePnts> list )
        {
            List<TblExistingMeasurePnts> tablData = new List<TblExistingMeasurePnts>( list.Count );
            foreach ( var data in list ) { tablData.Add( data.tblExistingMeasurePnts ); }
            TblExistingMeasurePnts.AddToDB( dbConnection, tablData );
        }
        public static DbExistingMeasurePnts SearchDB( DBConnection dbConnection, int id )
        {
            DbExistingMeasurePnts dbData = null;
            TblExistingMeasurePnts tblData = TblExistingMeasurePnts.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { dbData = new DbExistingMeasurePnts( tblData ); }
            return dbData;
        }
        public static bool DeleteFromDB( DBConnection dbConnection, int id )
        {   return TblExistingMeasurePnts.DeleteFromDB( dbConnection, id );
        }
        /// <summary>
        /// Members are deleted before the group, and deleteRaw is passed on to each of them. Their
        /// results are not checked, so the returned value reflects only the group row's delete. If
        /// no key list comes back, the method goes straight to deleting the group.
        /// </summary>
        public static bool DeleteRelatedDataFromDB( DBConnection dbConnection, int id, bool deleteRaw )
        {
            string condition = SqlHelper.MakeID( "ExistingMeasurePntsID",id );
            List<int> primarykeyList = TblExistingMeasurePnt.GetPrimarykeyList( dbConnection, condition, true );
            if ( primarykeyList != null )
            {   foreach ( var itemID in primarykeyList ) { DbExistingMeasurePnt.DeleteRelatedDataFromDB( dbConnection, itemID, deleteRaw ); }
            }
            return DeleteFromDB( dbConnection, id );
        }
        /// <summary>
        /// An empty table result stays an empty list, while a null result stays null.
        /// </summary>
        public static List<DbExistingMeasurePnts> SearchDB( DBConnection dbConnection, string searchCondition )
        {
            List<DbExistingMeasurePnts> list = null;
            List<TblExistingMeasurePnts> tablList = TblExistingMeasurePnts.SearchDB( dbConnection, searchCondition, null );
            if ( tablList != null )
            {
                list = new List<DbExistingMeasurePnts>( tablList.Count );
                foreach ( var tblData in tablList ) { list.Add( new DbExistingMeasurePnts( tblData ) ); }
            }
            return list;
        }
        /// <summary>
        /// Passes a null condition to the table search, asking for all groups.
        /// </summary>
        public static List<DbExistingMeasurePnts> GetMeasurePntsListFromDB( DBConnection dbConnection )
        {   return SearchDB( dbConnection, (string)null );
        }

        public static List<DbExistingMeasurePnts> SearchDbByCompoundCondition( DBConnection dbConnection, string groupName )
        {
            //Gets the measure List that matches the conditions.
            string searchCondition = null;
            // When groupName equals "_ThisConditionIsIgnored", the condition stays null and the
            // search returns every group.
            AddCondition( ref searchCondition, "Name", groupName );
            return SearchDB( dbConnection, searchCondition );
        }
        /// <summary>
        /// The first accepted value starts the condition and later ones are appended after " AND ".
        /// For example, field Name with a value gives "Name" followed by ConvertWildCard's output,
        /// which has to supply the operator itself. A value equal to the marker string leaves the
        /// condition unchanged.
        /// </summary>
        static void AddCondition( ref string condition, string dbFieldName, string addCondition )
        {
            if ( addCondition != "_ThisConditionIsIgnored" )
            {
                if ( condition == null ) { condition = dbFieldName + SqlHelper.ConvertWildCard( addCondition ); }
                else { condition += " AND " + dbFieldName + SqlHelper.ConvertWildCard( addCondition ); }
            }
        }

        /// <summary>
        /// Swaps in the freshly read row only on success; a miss returns false and keeps the
        /// current values.
        /// </summary>
        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            TblExistingMeasurePnts tblData = TblExistingMeasurePnts.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { tblExistingMeasurePnts = tblData; return true; }
            else { return false; }
        }
        public void AddToDB( DBConnection dbConnection )
        {   tblExistingMeasurePnts.AddToDB( dbConnection );
        }
        public void UpdateToDB( DBConnection dbConnection )
        {   tblExistingMeasurePnts.UpdateToDB( dbConnection );
        }
        public bool DeleteFromDB( DBConnection dbConnection )
        {   return tblExistingMeasurePnts.DeleteFromDB( dbConnection );
        }
    }

}
