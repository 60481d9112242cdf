/*
 * Wraps one design-file-info table row so callers read and write its ID, creation date, optional
 * change date and note through forwarding properties, while every database operation is handed to
 * TblDesignFileInfo. The static methods convert between wrapper lists and row lists at the
 * boundary. The instance methods act on the wrapped row, and ReadFromDB can swap that row for a
 * freshly read one.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbDesignFileInfo
    {
        /// <summary>
        /// The single row object behind every property, so setting a property changes the row that
        /// the instance AddToDB, UpdateToDB and DeleteFromDB later write.
        /// </summary>
        TblDesignFileInfo tblDesignFileInfo;
        public DbDesignFileInfo()
        {
            tblDesignFileInfo = new TblDesignFileInfo();
        }
        /// <summary>
        /// Adopts the given row by reference, so edits through this wrapper land on that same row
        /// object.
        /// </summary>
        internal DbDesignFileInfo( TblDesignFileInfo tblDesignFileInfo )
        {
            this.tblDesignFileInfo = tblDesignFileInfo;
        }

        /// <summary>
        /// The setter is internal, so only this assembly can change the key that identifies the
        /// row.
        /// </summary>
        public int DesignFileInfoID { get { return tblDesignFileInfo.DesignFileInfoID; } internal set { tblDesignFileInfo.DesignFileInfoID = value; } }
        public System.DateTime CreateDate { get { return tblDesignFileInfo.CreateDate; } set { tblDesignFileInfo.CreateDate = value; } }
        public System.DateTime? ChangeDate { get { return tblDesignFileInfo.ChangeDate; } set { tblDesignFileInfo.ChangeDate = value; } }
        public string Note { get { return tblDesignFileInfo.Note; } set { tblDesignFileInfo.Note = value; } }

        /// <summary>
        /// Hands the table layer the wrappers' own row objects, not copies, so whatever it does to
        /// them during the batch insert is visible through these wrappers.
        /// </summary>
        public static void AddToDB( DBConnection dbConnection, List<DbDesignFileInfo> list )
        {
            List<TblDesignFileInfo> tablData = new List<TblDesignFileInfo>( list.Count );
            foreach ( var data in list ) { tablData.Add( data.tblDesignFileInfo ); }
            TblDesignFileInfo.AddToDB( dbConnection, tablData );
        }
        public static DbDesignFileInfo SearchDB( DBConnection dbConnection, int id )
        {
            DbDesignFileInfo dbData = null;
            TblDesignFileInfo tblData = TblDesignFileInfo.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { dbData = new DbDesignFileInfo( tblData ); }
            return dbData;
        }
        public static List<DbDesignFileInfo> GetDesignFileInfoListFromDB( DBConnection dbConnection )
        {
            // Stays null unless the table search returns at least one row, so callers get null,
            // never an empty list, when nothing is stored.
            List<DbDesignFileInfo> list = null;
            List<TblDesignFileInfo> tablList = TblDesignFileInfo.SearchDB( dbConnection, null, null );
            if ( tablList != null && tablList.Count > 0 )
            {
                list = new List<DbDesignFileInfo>( tablList.Count );
                foreach ( var tblData in tablList ) { list.Add( new DbDesignFileInfo( tblData ) ); }
            }
            return list;
        }
        public static bool DeleteFromDB( DBConnection dbConnection, int id )
        {   return TblDesignFileInfo.DeleteFromDB( dbConnection, id );
        }

        /// <summary>
        /// Replaces the wrapped row only when the read finds one; otherwise the current field
        /// values are kept and false is returned.
        /// </summary>
        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            TblDesignFileInfo tblData = TblDesignFileInfo.ReadFromDB( dbConnection, id );
            if ( tblData != null ) { tblDesignFileInfo = tblData; return true; }
            else { return false; }
        }
        public void AddToDB( DBConnection dbConnection )
        {   tblDesignFileInfo.AddToDB( dbConnection );
        }
        public void UpdateToDB( DBConnection dbConnection )
        {   tblDesignFileInfo.UpdateToDB( dbConnection );
        }
        public bool DeleteFromDB( DBConnection dbConnection )
        {   return tblDesignFileInfo.DeleteFromDB( dbConnection );
        }
    }

}
