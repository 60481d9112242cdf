/*
 * Wraps one existing-composed-point row, a named point of a build form given by a centerline
 * offset and a height, and forwards its fields to TblExistingComposedPnt. List searches do not use
 * the table search: they build their own SELECT, read rows through BaseTables.ReadFromDB with a
 * row callback, and sort the result by position. The by-name lookup joins a build-form condition
 * and a name condition with SqlHelper.CommandLink and takes the head of that sorted list. The
 * static delete first looks the row up and deletes only what it finds.
 */
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbExistingComposedPnt
    {
        /// <summary>
        /// The wrapped row behind every property and behind the instance save, update and delete
        /// calls.
        /// </summary>
        TblExistingComposedPnt tblExistingComposedPnt;
        public DbExistingComposedPnt()
        {
            tblExistingComposedPnt = new TblExistingComposedPnt();
        }
        internal DbExistingComposedPnt( TblExistingComposedPnt tblExistingComposedPnt )
        {
            this.tblExistingComposedPnt = tblExistingComposedPnt;
        }

        public int ExistingComposedPntID { get { return tblExistingComposedPnt.ExistingComposedPntID; } internal set { tblExistingComposedPnt.ExistingComposedPntID = value; } }
        /// <summary>
        /// The owning build form's ID, the name and the key can only be set inside this assembly,
        /// while the offset and the height are open to callers.
        /// </summary>
        public int ExistingBuildFormID { get { return tblExistingComposedPnt.ExistingBuildFormID; } internal set { tblExistingComposedPnt.ExistingBuildFormID = value; } }
        public Distance CLOffset { get { return tblExistingComposedPnt.CLOffset; } set { tblExistingComposedPnt.CLOffset = value; } }
        public Distance H { get { return tblExistingComposedPnt.H; } set { tblExistingComposedPnt.H = value; } }
        public string Name { get { return tblExistingComposedPnt.Name; } internal set { tblExistingComposedPnt.Name = value; } }

        public static void AddToDB( DBConnection dbConnection, List<DbExistingComposedPnt> list )
        {
            List<TblExistingComposedPnt> tablData = new List<TblExistingComposedPnt>( list.Count );
            foreach ( var data in list ) { tablData.Add( data.tblExistingComposedPnt ); }
            TblExistingComposedPnt.AddToDB( dbConnection, tablData );
        }
        public static DbExistingComposedPnt SearchDB( DBConnection dbConnection, int id )
        {
            DbExistingComposedPnt dbData = null;
            TblExistingComposedPnt tblData = TblExistingComposedPnt.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { dbData = new DbExistingComposedPnt( tblData ); }
            return dbData;
        }
        /// <summary>
        /// Looks the row up first, so a missing ID results in no delete call at all; no result is
        /// reported either way.
        /// </summary>
        public static void DeleteFromDB( DBConnection dbConnection, int id )
        {
            DbExistingComposedPnt composedPnt = SearchDB( dbConnection, id );
            if ( composedPnt != null )
            {   composedPnt.DeleteFromDB( dbConnection );
            }
        }

        public static List<DbExistingComposedPnt> GetExistingComposedPntListFromDB( DBConnection dbConnection, int existingBuildFormID )
        {
            string condition = SqlHelper.MakeID( "ExistingBuildFormID", existingBuildFormID );
            return SearchDB( dbConnection, condition );
        }
        /// <summary>
        /// The list is already sorted by CompareByPosition when SqlTool.GetListHead sees it, so if
        /// several points share the name, the head is the one with the smallest centerline offset,
        /// and then the lowest ID.
        /// </summary>
        public static DbExistingComposedPnt SearchDbByName(DBConnection dbConnection, int existingBuildFormID, string name)
        {
            string conditionID = SqlHelper.MakeID( "ExistingBuildFormID", existingBuildFormID );
            string conditionName = SqlHelper.MakeString( "Name", name );
            string condition = SqlHelper.CommandLink( conditionID, conditionName, true );
            return SqlTool.GetListHead( SearchDB( dbConnection, condition ) );
        }
        
        /// <summary>
        /// Orders points by centerline offset and breaks ties by ID. For example, offsets 1.5 and
        /// 2.0 give -1, while equal offsets with IDs 7 and 3 give 7 - 3 = 4, which puts ID 3 first.
        /// </summary>
        public static int CompareByPosition( DbExistingComposedPnt lhs, DbExistingComposedPnt rhs )
        {
            if ( lhs.CLOffset != rhs.CLOffset )
            {
                if ( lhs.CLOffset < rhs.CLOffset ) { return -1; } else { return 1; }
            }
            return ( lhs.ExistingComposedPntID - rhs.ExistingComposedPntID );
        }
#region Private

        /// <summary>
        /// The list is sorted and returned only when BaseTables.ReadFromDB reports success;
        /// otherwise null is returned and any rows read are dropped.
        /// </summary>
        public static List<DbExistingComposedPnt> SearchDB( DBConnection dbConnection, string searchCondition )
        {
            string commandText = GetSqlCommand( dbConnection, searchCondition );
            List<DbExistingComposedPnt> list = null;
            if ( BaseTables.ReadFromDB<List<DbExistingComposedPnt>>( dbConnection, commandText, readFunction, ref list ) )
            {
                list.Sort( CompareByPosition );
                return list;
            }
            else
            {   return null;
            }
        }

        /// <summary>
        /// Row callback: loads the current reader row into a new table object and wraps it,
        /// creating the list on first use, so the list stays null if no row is ever handed over.
        /// </summary>
        private static void readFunction( DbDataReader reader, ref List<DbExistingComposedPnt> list )
        {
            TblExistingComposedPnt tablData = new TblExistingComposedPnt();
            tablData.OnReadFromDB( reader );
            if ( list == null ) { list = new List<DbExistingComposedPnt>(); }
            list.Add( new DbExistingComposedPnt( tablData ) );
        }

        /// <summary>
        /// A null condition selects the whole table; any other condition is appended verbatim after
        /// WHERE, so it must already be a complete SQL fragment, such as the ones SqlHelper builds.
        /// </summary>
        private static string GetSqlCommand( DBConnection dbConnection, string searchCondition )
        {
            if ( searchCondition == null ) { return "SELECT * FROM ExistingComposedPnt"; }
            else { return "SELECT * FROM ExistingComposedPnt WHERE " + searchCondition; }
        }
#endregion

        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            TblExistingComposedPnt tblData = TblExistingComposedPnt.ReadFromDB( dbConnection, id );
            if (tblData != null ) { tblExistingComposedPnt = tblData; return true; }
            else { return false; }
        }
        public void AddToDB( DBConnection dbConnection )
        {   tblExistingComposedPnt.AddToDB( dbConnection );
        }
        public void UpdateToDB( DBConnection dbConnection )
        {   tblExistingComposedPnt.UpdateToDB( dbConnection );
        }
        /// <summary>
        /// Unlike the other wrappers, this delete returns nothing, so the table layer's result is
        /// discarded.
        /// </summary>
        public void DeleteFromDB( DBConnection dbConnection )
        {   tblExistingComposedPnt.DeleteFromDB( dbConnection );
        }
    }
}
