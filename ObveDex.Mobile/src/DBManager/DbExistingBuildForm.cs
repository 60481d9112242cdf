/*
 * Wraps one existing-build-form table row (ID, cross-section ID and name) and hands all database
 * work to TblExistingBuildForm. GetExistingBuildFormListFromDB turns a cross-section ID into a
 * condition string with SqlHelper.MakeID and passes it through SearchDB(string) to the table
 * search. SearchDB(string) then wraps each row it returns.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbExistingBuildForm
    {
        /// <summary>
        /// The wrapped row that every property reads and writes and that the instance save, update
        /// and delete methods act on.
        /// </summary>
        TblExistingBuildForm tblExistingBuildForm;
        public DbExistingBuildForm()
        {
            tblExistingBuildForm = new TblExistingBuildForm();
        }
        /// <summary>
        /// Shares the given row rather than copying it, which lets the search methods wrap rows
        /// straight from the table layer.
        /// </summary>
        internal DbExistingBuildForm( TblExistingBuildForm tblExistingBuildForm )
        {
            this.tblExistingBuildForm = tblExistingBuildForm;
        }

        /// <summary>
        /// Only this assembly may set the key, which keeps callers from repointing a wrapper at
        /// another row.
        /// </summary>
        public int ExistingBuildFormID { get { return tblExistingBuildForm.ExistingBuildFormID; } internal set { tblExistingBuildForm.ExistingBuildFormID = value; } }
        public int XSectionID { get { return tblExistingBuildForm.XSectionID; } set { tblExistingBuildForm.XSectionID = value; } }
        public string Name { get { return tblExistingBuildForm.Name; } set { tblExistingBuildForm.Name = value; } }

        /// <summary>
        /// The table layer receives the wrappers' own row objects, so what it does to them during
        /// the insert shows through these wrappers.
        /// </summary>
        public static void AddToDB( DBConnection dbConnection, List<DbExistingBuildForm> list )
        {
            List<TblExistingBuildForm> tablData = new List<TblExistingBuildForm>( list.Count );
            foreach ( var data in list ) { tablData.Add( data.tblExistingBuildForm ); }
            TblExistingBuildForm.AddToDB( dbConnection, tablData );
        }
        public static DbExistingBuildForm SearchDB( DBConnection dbConnection, int id )
        {
            DbExistingBuildForm dbData = null;
            TblExistingBuildForm tblData = TblExistingBuildForm.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { dbData = new DbExistingBuildForm( tblData ); }
            return dbData;
        }
        /// <summary>
        /// Returns an empty list when the table search returns an empty one, and null only when it
        /// returns null; this differs from the design-file list method, which turns an empty result
        /// into null.
        /// </summary>
        internal static List<DbExistingBuildForm> SearchDB( DBConnection dbConnection, string searchCondition )
        {
            List<DbExistingBuildForm> list = null;
            List<TblExistingBuildForm> tablList = TblExistingBuildForm.SearchDB( dbConnection, searchCondition, null );
            if ( tablList != null )
            {
                list = new List<DbExistingBuildForm>( tablList.Count );
                foreach ( var tblData in tablList ) { list.Add( new DbExistingBuildForm( tblData ) ); }
            }
            return list;
        }
        public static bool DeleteFromDB( DBConnection dbConnection, int id )
        {   return TblExistingBuildForm.DeleteFromDB( dbConnection, id );
        }

        /// <summary>
        /// Selects every build form of one cross-section; the MakeID output becomes the search
        /// condition for the table query.
        /// </summary>
        public static List<DbExistingBuildForm> GetExistingBuildFormListFromDB( DBConnection dbConnection, int xsectionID )
        {
            string condition = SqlHelper.MakeID( "XSectionID", xsectionID );
            return SearchDB( dbConnection, condition );
        }

        /// <summary>
        /// On failure the wrapped row is left as it was and false is returned, so a failed read
        /// never clears the wrapper.
        /// </summary>
        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            TblExistingBuildForm tblData = TblExistingBuildForm.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { tblExistingBuildForm = tblData; return true; }
            else { return false; }
        }
        public void AddToDB( DBConnection dbConnection )
        {   tblExistingBuildForm.AddToDB( dbConnection );
        }
        public void UpdateToDB( DBConnection dbConnection )
        {   tblExistingBuildForm.UpdateToDB( dbConnection );
        }
        public bool DeleteFromDB( DBConnection dbConnection )
        {   return tblExistingBuildForm.DeleteFromDB( dbConnection );
        }
    }
}
