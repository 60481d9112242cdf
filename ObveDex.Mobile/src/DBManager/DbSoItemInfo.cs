/*
 * Wraps one output-coordinate item record, with a composed point id, check and measured flags, an
 * optional SO_ID and a display order, around a TblSoItemInfo object that the properties read and
 * write directly. Static methods search by id, by condition string or by SO_ID and wrap each table
 * object returned, or unwrap a wrapper list for one batch insert. Instance methods hand the held
 * object to the table layer, and deletes open no transaction and touch no related records.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    ///  出力座標情報情報
    /// </summary>
    public class DbSoItemInfo
    {
        /// <summary>
        /// TBL_SOItemInfoへの参照
        /// </summary>
        private TblSoItemInfo tblSoItemInfoField;

        /// <summary>
        /// 標準コンストラクタ
        /// </summary>
        public DbSoItemInfo()
        {
            // A fresh table object lets the properties be used at once; ReadFromDB may later
            // replace it.
            this.tblSoItemInfoField = new TblSoItemInfo();
        }

        /// <summary>
        /// DBマネージャで使用するコンストラクタ
        /// </summary>
        /// <param name="tblSoItemInfo">TblSoItemInfoへの参照</param>
        internal DbSoItemInfo(TblSoItemInfo tblSoItemInfo)
        {
            // Shares the given table object rather than copying it; a null argument makes every
            // later property access throw.
            this.tblSoItemInfoField = tblSoItemInfo;
        }

        /// <summary>
        /// 出力座標情報ID
        /// </summary>
        public int ComposedPntID
        {
            get
            {
                return this.tblSoItemInfoField.ComposedPntID;
            }

            set
            {
                // The setter is public, so any caller can change the composed point id before an
                // update.
                this.tblSoItemInfoField.ComposedPntID = value;
            }
        }

        /// <summary>
        /// チェック指示
        /// </summary>
        public bool Checked
        {
            get
            {
                return this.tblSoItemInfoField.Checked;
            }

            set
            {
                this.tblSoItemInfoField.Checked = value;
            }
        }

        /// <summary>
        /// 測定完了チェック
        /// </summary>
        public bool Measured
        {
            get
            {
                return this.tblSoItemInfoField.Measured;
            }

            set
            {
                this.tblSoItemInfoField.Measured = value;
            }
        }

        /// <summary>
        /// 出力座標情報ID
        /// </summary>
        public int? SO_ID
        {
            get
            {
                // Nullable and passed through unchanged, so an item can exist without an SO_ID.
                return this.tblSoItemInfoField.SO_ID;
            }

            set
            {
                this.tblSoItemInfoField.SO_ID = value;
            }
        }

        /// <summary>
        /// 表示順序
        /// </summary>
        public int Attributes
        {
            get
            {
                return this.tblSoItemInfoField.Attributes;
            }

            set
            {
                this.tblSoItemInfoField.Attributes = value;
            }
        }

        /// <summary>
        /// レコードを追加する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="list">レコード一覧</param>
        public static void AddToDB(DBConnection dbConnection, List<DbSoItemInfo> list)
        {
            // Unwraps in list order into one batch for TblSoItemInfo.AddToDB; a null list throws
            // at list.Count, and an empty list still reaches the table layer.
            List<TblSoItemInfo> tblList = new List<TblSoItemInfo>(list.Count);
            foreach (DbSoItemInfo i in list)
            {
                tblList.Add(i.tblSoItemInfoField);
            }

            TblSoItemInfo.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// レコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">出力座標情報ID</param>
        /// <returns>検索結果</returns>
        public static DbSoItemInfo SearchDB(DBConnection dbConnection, int id)
        {
            DbSoItemInfo res = null;
            // Yields null when no record exists for the id.
            TblSoItemInfo tbl = TblSoItemInfo.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                res = new DbSoItemInfo(tbl);
            }

            return res;
        }

        /// <summary>
        /// レコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>レコード一覧</returns>
        public static List<DbSoItemInfo> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbSoItemInfo> res = null;
            // A null from the table layer stays null, while an empty result becomes an empty list.
            List<TblSoItemInfo> tbl = TblSoItemInfo.SearchDB(dbConnection, searchCondition, null);
            if (null != tbl)
            {
                res = new List<DbSoItemInfo>(tbl.Count);
                foreach (TblSoItemInfo i in tbl)
                {
                    res.Add(new DbSoItemInfo(i));
                }
            }

            return res;
        }

        /// <summary>
        /// 出力座標情報IDでレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="soID">出力座標情報ID</param>
        /// <returns>レコード一覧</returns>
        public static List<DbSoItemInfo> SearchDbBySO_ID(DBConnection dbConnection, int soID)
        {
            // Builds the condition on the SO_ID column with SqlHelper.MakeID and reuses the string
            // search above.
            return SearchDB(dbConnection, SqlHelper.MakeID("SO_ID", soID));
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">出力座標情報ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes by id straight through the table layer, with no lookup first and no
            // exception handling.
            TblSoItemInfo.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// レコードを読み込む。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">出力座標情報ID</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblSoItemInfo tbl = TblSoItemInfo.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                // On success the held object is replaced and earlier values are dropped; on
                // failure nothing changes and false is returned.
                this.tblSoItemInfoField = tbl;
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
            this.tblSoItemInfoField.AddToDB(dbConnection);
        }

        /// <summary>
        /// レコードを更新する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblSoItemInfoField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes only the held record, with no transaction and no cleanup of related records.
            this.tblSoItemInfoField.DeleteFromDB(dbConnection);
        }
    }
}
