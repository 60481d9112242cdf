/*
 * Wraps one correction-value selection record, tying a CoordID to an optional SO_ID together with
 * check, measured, display-order and spare fields, around a TblSoCoordItemInfo object that the
 * properties read and write directly. Static methods search by id, by condition string, by CoordID
 * or by SO_ID and wrap each table object returned, or unwrap a wrapper list for one batch insert.
 * Instance methods hand the held object to the table layer. No delete here opens a transaction or
 * touches related records.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 補正値選択情報 情報
    /// </summary>
    public class DbSoCoordItemInfo
    {
        /// <summary>
        /// TBL_SOCoordItemInfo
        /// </summary>
        private TblSoCoordItemInfo tblSoCoordItemInfoField;

        /// <summary>
        /// 標準コンストラクタ
        /// </summary>
        public DbSoCoordItemInfo()
        {
            // A fresh table object lets the properties be read or set at once; ReadFromDB may
            // later replace it.
            this.tblSoCoordItemInfoField = new TblSoCoordItemInfo();
        }

        /// <summary>
        /// DBマネージャで使用するコンストラクタ
        /// </summary>
        /// <param name="tblSoCoordItemInfo">TblSoCoordItemInfoへの参照</param>
        internal DbSoCoordItemInfo(TblSoCoordItemInfo tblSoCoordItemInfo)
        {
            // Shares the given table object rather than copying it, so the wrapper and the caller
            // see the same record; a null argument makes every later property access throw.
            this.tblSoCoordItemInfoField = tblSoCoordItemInfo;
        }

        /// <summary>
        /// 補正値ID
        /// </summary>
        public int CoordID
        {
            get
            {
                // CoordID has a public setter here, unlike the internal id setters of DbGPSRawData
                // and DbPointNameControl, so any caller can change which correction value the
                // record refers to.
                return this.tblSoCoordItemInfoField.CoordID;
            }

            set
            {
                this.tblSoCoordItemInfoField.CoordID = value;
            }
        }

        /// <summary>
        /// チェック指示
        /// </summary>
        public bool Checked
        {
            get
            {
                return this.tblSoCoordItemInfoField.Checked;
            }

            set
            {
                this.tblSoCoordItemInfoField.Checked = value;
            }
        }

        /// <summary>
        /// 測定完了チェック
        /// </summary>
        public bool Measured
        {
            get
            {
                return this.tblSoCoordItemInfoField.Measured;
            }

            set
            {
                this.tblSoCoordItemInfoField.Measured = value;
            }
        }

        /// <summary>
        /// 出力座標情報ID
        /// </summary>
        public int? SO_ID
        {
            get
            {
                // Nullable, so a selection need not be tied to an output-coordinate record; null
                // passes through unchanged.
                return this.tblSoCoordItemInfoField.SO_ID;
            }

            set
            {
                this.tblSoCoordItemInfoField.SO_ID = value;
            }
        }

        /// <summary>
        /// 表示順序
        /// </summary>
        public int Attributes
        {
            get
            {
                // Stored as a plain int; no ordering or uniqueness among records is enforced by
                // this class.
                return this.tblSoCoordItemInfoField.Attributes;
            }

            set
            {
                this.tblSoCoordItemInfoField.Attributes = value;
            }
        }

        /// <summary>
        /// 予備
        /// </summary>
        public int UserDef
        {
            get
            {
                return this.tblSoCoordItemInfoField.UserDef;
            }

            set
            {
                this.tblSoCoordItemInfoField.UserDef = value;
            }
        }

        /// <summary>
        /// レコードを追加する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="list">レコード一覧</param>
        public static void AddToDB(DBConnection dbConnection, List<DbSoCoordItemInfo> list)
        {
            // Unwraps in list order into one batch for TblSoCoordItemInfo.AddToDB; a null list
            // throws at list.Count, and an empty list still reaches the table layer.
            List<TblSoCoordItemInfo> tblList = new List<TblSoCoordItemInfo>(list.Count);
            foreach (DbSoCoordItemInfo i in list)
            {
                tblList.Add(i.tblSoCoordItemInfoField);
            }

            TblSoCoordItemInfo.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// レコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">id</param>
        /// <returns>検索結果</returns>
        public static DbSoCoordItemInfo SearchDB(DBConnection dbConnection, int id)
        {
            DbSoCoordItemInfo res = null;
            // Yields null when no record exists for the id.
            TblSoCoordItemInfo tbl = TblSoCoordItemInfo.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                res = new DbSoCoordItemInfo(tbl);
            }

            return res;
        }

        /// <summary>
        /// レコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>レコード一覧</returns>
        public static List<DbSoCoordItemInfo> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbSoCoordItemInfo> res = null;
            // A null from the table layer stays null, while an empty result becomes an empty list,
            // so callers must check for both.
            List<TblSoCoordItemInfo> tbl = TblSoCoordItemInfo.SearchDB(dbConnection, searchCondition, null);
            if (null != tbl)
            {
                res = new List<DbSoCoordItemInfo>(tbl.Count);
                foreach (TblSoCoordItemInfo i in tbl)
                {
                    res.Add(new DbSoCoordItemInfo(i));
                }
            }

            return res;
        }

        /// <summary>
        /// 補正値IDでレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="coordID">補正値ID</param>
        /// <returns>レコード一覧</returns>
        public static List<DbSoCoordItemInfo> SearchDbByCoordID(DBConnection dbConnection, int coordID)
        {
            // Filters on the CoordID column through SqlHelper.MakeID and reuses the string search,
            // so its null and empty rules apply here too.
            return SearchDB(dbConnection, SqlHelper.MakeID("CoordID", coordID));
        }

        /// <summary>
        /// 出力座標情報IDでレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="soID">出力座標情報ID</param>
        /// <returns>レコード一覧</returns>
        public static List<DbSoCoordItemInfo> SearchDbBySO_ID(DBConnection dbConnection, int soID)
        {
            // Same pattern as SearchDbByCoordID, with the condition built on the SO_ID column.
            return SearchDB(dbConnection, SqlHelper.MakeID("SO_ID", soID));
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">id</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes by id straight through the table layer without looking the record up first,
            // and passes on any exception.
            TblSoCoordItemInfo.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// レコードを読み込む。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">id</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblSoCoordItemInfo tbl = TblSoCoordItemInfo.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                // On success the held object is replaced and earlier values are dropped; on
                // failure the old object stays and false is returned.
                this.tblSoCoordItemInfoField = tbl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// レコードを追加する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void AddToDB(DBConnection dbConnection)
        {
            this.tblSoCoordItemInfoField.AddToDB(dbConnection);
        }

        /// <summary>
        /// レコードを更新する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblSoCoordItemInfoField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the held record only; no transaction is opened and no related record is
            // touched.
            this.tblSoCoordItemInfoField.DeleteFromDB(dbConnection);
        }
    }
}
