/*
 * Wraps one TblXRadialMeasurePole row object and exposes its columns as properties that read and
 * write straight through to it, so a DbXRadialMeasurePole holds no column values of its own.
 * Static members look rows up by ID, by search condition or by XRadialMeasurePntID, and wrap each
 * table object they get back. Instance members hand insert, update and delete to the wrapped table
 * object. DeleteRelatedDataFromDB deletes the pole row and can also remove the TS and GPS raw-data
 * rows it references, along with the coordinates those rows point to.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbXRadialMeasurePole
    {
        /// <summary>
        /// The single backing row: every property and instance database call works on this object,
        /// and ReadFromDB can replace it.
        /// </summary>
        TblXRadialMeasurePole tblXRadialMeasurePoleField;
        /// <summary>
        /// Starts with a fresh table object, so values set through properties before AddToDB go
        /// into a new row.
        /// </summary>
        public DbXRadialMeasurePole()
        {
            tblXRadialMeasurePoleField = new TblXRadialMeasurePole();
        }
        /// <summary>
        /// Used by the search methods to wrap a table object read from the database; the wrapper
        /// shares that object rather than copying it.
        /// </summary>
        internal DbXRadialMeasurePole(TblXRadialMeasurePole tblXRadialMeasurePole)
        { tblXRadialMeasurePoleField = tblXRadialMeasurePole; }

        public Int32 XRadialMeasurePoleID 
        { 
			get{return tblXRadialMeasurePoleField.XRadialMeasurePoleID;}
		    // Only code in this assembly can assign the ID.
		    internal set{tblXRadialMeasurePoleField.XRadialMeasurePoleID=value;}
        } 
       public Int32 XRadialMeasurePntID
       {
            get { return tblXRadialMeasurePoleField.XRadialMeasurePntID; }
            set { tblXRadialMeasurePoleField.XRadialMeasurePntID = value; }
       }
       /// <summary>
       /// Null when the pole has no TS raw-data row; DeleteRelatedDataFromDB relies on that to skip
       /// the TS cleanup.
       /// </summary>
       public Int32? TSRawID
       {
            get { return tblXRadialMeasurePoleField.TSRawID; }
            set { tblXRadialMeasurePoleField.TSRawID = value; }
       }
       public Int32? GPSRawID
       {
            get { return tblXRadialMeasurePoleField.GPSRawID; }
            set { tblXRadialMeasurePoleField.GPSRawID = value; }
       }
       public Double OffsetW
       {
            get { return tblXRadialMeasurePoleField.OffsetW; }
            set { tblXRadialMeasurePoleField.OffsetW = value; }
       }
       public Double OffsetH
       {
            get { return tblXRadialMeasurePoleField.OffsetH; }
            set { tblXRadialMeasurePoleField.OffsetH = value; }
       }
       public Double CLOffset
       {
            get { return tblXRadialMeasurePoleField.CLOffset; }
            set { tblXRadialMeasurePoleField.CLOffset = value; }
       }
       public Double Height
       {
            get { return tblXRadialMeasurePoleField.Height; }
            set { tblXRadialMeasurePoleField.Height = value; }
       }
        public Int32 Attributes
        {
            get { return tblXRadialMeasurePoleField.Attributes; }
            set { tblXRadialMeasurePoleField.Attributes = value; }
        }
        
        /// <summary>
        /// Collects the wrapped table objects themselves into a list sized to the input and inserts
        /// them with one TblXRadialMeasurePole.AddToDB call.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbXRadialMeasurePole> list)
        {
            List<TblXRadialMeasurePole> tblList = new List<TblXRadialMeasurePole>(list.Count);
            foreach (DbXRadialMeasurePole item in list)
	        {
			    tblList.Add(item.tblXRadialMeasurePoleField);
    	    }
            TblXRadialMeasurePole.AddToDB(dbConnection, tblList);
        }
        /// <summary>
        /// Returns null when no row has the given ID, otherwise a wrapper around the row that was
        /// read.
        /// </summary>
        public static DbXRadialMeasurePole SearchDB(DBConnection dbConnection, Int32 id)
        {
            DbXRadialMeasurePole dbXRadialMeasurePole = null;
            TblXRadialMeasurePole tbl = TblXRadialMeasurePole.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                dbXRadialMeasurePole = new DbXRadialMeasurePole(tbl);
            }
            return dbXRadialMeasurePole;
        }
        /// <summary>
        /// Passes the condition through with XRadialMeasurePoleID as the extra argument; a null
        /// from the table layer is returned as null, otherwise each row is wrapped in the same
        /// order.
        /// </summary>
        internal static List<DbXRadialMeasurePole> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbXRadialMeasurePole> dbXRadialMeasurePoleList = null;
            List<TblXRadialMeasurePole> tblList = TblXRadialMeasurePole.SearchDB(dbConnection, searchCondition, "XRadialMeasurePoleID");
            if (tblList != null)
            {
                dbXRadialMeasurePoleList = new List<DbXRadialMeasurePole>(tblList.Count);
                foreach (TblXRadialMeasurePole item in tblList)
                {
                    dbXRadialMeasurePoleList.Add(new DbXRadialMeasurePole(item));
                }
            }
            return dbXRadialMeasurePoleList;
        }

        public static void DeleteFromDB(DBConnection dbConnection, Int32 id)
        {
            TblXRadialMeasurePole.DeleteFromDB(dbConnection, id);
        }
        /// <summary>
        /// 輻射計測極の削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除するDB</param>
        /// <param name="deleteRelation">外部キーを削除するかどうか</param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, Int32 id, bool deleteRelation)
        {
            //ID退避変数の初期化（nullでは代入できない構造体なので）
            Int32? nullableTSRawID = new Nullable<int>();
            // Both IDs stay without a value unless deleteRelation is set, which keeps the cleanup
            // below from running.
            Int32? nullableGPSRawID = new Nullable<int>();

            // The IDs must be read before the pole row is deleted, because afterwards ReadFromDB
            // can no longer find it.
            if (deleteRelation)
            {
                //関連データを消す場合はID退避
                TblXRadialMeasurePole dataBeforeDeletion = TblXRadialMeasurePole.ReadFromDB(dbConnection, id);
                nullableTSRawID = dataBeforeDeletion.TSRawID;
                nullableGPSRawID = dataBeforeDeletion.GPSRawID;
            }
            
            
            //削除
            DeleteFromDB(dbConnection, id);

            // For each raw-data row, CoordID is looked up before the raw row is deleted, since the
            // lookup fails once the row is gone; if the raw row is not found, ?. yields null and
            // only the raw-data delete runs.
            if (deleteRelation)
            {
                //関連データも消す場合は関連データの削除
                if (nullableTSRawID.HasValue)
                {
                    //TS計測生データとそれに紐付く座標値の削除
                    Int32? CoordID = DbTSRawData.SearchDB(dbConnection, nullableTSRawID.Value)?.CoordID;
                    //計測生データの削除
                    DbTSRawData.DeleteFromDB(dbConnection, nullableTSRawID.Value);
                    //CoordIDがnullの場合があるかもしれないので確認
                    if (CoordID.HasValue)
                    {
                        // The coordinate is deleted last, after the raw-data row that referred to
                        // it.
                        DbCoordinate.DeleteFromDB(dbConnection, (Int32)CoordID);
                    }
                }
                // Same order as the TS branch: read CoordID, delete the GPS raw row, then delete
                // its coordinate.
                if (nullableGPSRawID.HasValue)
                {
                    //GPS計測生データとそれに紐付く座標値の削除
                    Int32? CoordID = DbGPSRawData.SearchDB(dbConnection, nullableGPSRawID.Value)?.CoordID;
                    //計測生データの削除
                    DbGPSRawData.DeleteFromDB(dbConnection, nullableGPSRawID.Value);
                    //CoordIDがnullの場合があるかもしれないので確認
                    if (CoordID.HasValue)
                    {
                        DbCoordinate.DeleteFromDB(dbConnection, (Int32)CoordID);
                    }
                }
            }
        }
        /// <summary>
        /// 指定した輻射計測ポイントに属する輻射計測極を取得する
        /// </summary>
        public static List<DbXRadialMeasurePole> GetXRadialMeasurePoleListFromDB(DBConnection dbConnection, Int32 xRadialMeasurePntID)
        {
            // Builds the condition on the XRadialMeasurePntID column with SqlHelper.MakeID, so the
            // result follows the string SearchDB and can be null.
            return SearchDB(dbConnection, SqlHelper.MakeID("XRadialMeasurePntID", xRadialMeasurePntID));
        }
        /// <summary>
        /// Replaces the wrapped row only on success; when no row has that ID it returns false and
        /// leaves the current values untouched.
        /// </summary>
        public bool ReadFromDB(DBConnection dbConnection, Int32 id)
        {
            TblXRadialMeasurePole tbl = TblXRadialMeasurePole.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblXRadialMeasurePoleField = tbl;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Instance operations delegate to the wrapped table object, so property changes reach the
        /// database only when AddToDB or UpdateToDB is called.
        /// </summary>
        public void AddToDB(DBConnection dbConnection)
        {
            tblXRadialMeasurePoleField.AddToDB(dbConnection);
        }
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblXRadialMeasurePoleField.UpdateToDB(dbConnection);
        }
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblXRadialMeasurePoleField.DeleteFromDB(dbConnection);
        }
    }
}
