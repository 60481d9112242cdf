/*
 * Wraps a StructureInfo record (TblStructureInfo), which holds structure type, work name, company
 * name and station type, and passes reads, inserts, updates and deletes to it. Properties read and
 * write the wrapped record directly, so changes reach the database only via AddToDB or UpdateToDB.
 * Besides the lookup by key, a key-less SearchDB reads a record through
 * TblStructureInfo.ReadFromDB(dbConnection), which lets callers fetch it without knowing its ID.
 * Both delete methods return void.
 */
using System;
using ObveDex.Mobile.DBManager.Tables;


namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 対象情報
    /// </summary>
    public class DbStructureInfo
    {

        #region フィールド

        /// <summary>
        /// テーブルの基底クラス
        /// </summary>
        private TblStructureInfo tblStructureInfoField;

        #endregion

        #region プロパティ

        /// <summary>
        /// StructureInfoIDを取得
        /// </summary>
        public int StructureInfoID
        {
            get { return tblStructureInfoField.StructureInfoID; }

            // The setter is internal, so code outside this assembly cannot reassign the key.
            internal set
            {
                tblStructureInfoField.StructureInfoID = value;
            }
        }

        /// <summary>
        /// StructureType を取得、設定
        /// </summary>
        public string StructureType
        {
            get
            {
                return tblStructureInfoField.StructureType;
            }
            set
            {
                tblStructureInfoField.StructureType = value;
            }
        }

        /// <summary>
        /// WorkName を取得、設定
        /// </summary>
        public string WorkName
        {
            get
            {
                return tblStructureInfoField.WorkName;
            }
            set
            {
                tblStructureInfoField.WorkName = value;
            }
        }

        /// <summary>
        /// CompanyName を取得、設定
        /// </summary>
        public string CompanyName
        {
            get
            {
                return tblStructureInfoField.CompanyName;
            }
            set
            {
                tblStructureInfoField.CompanyName = value;
            }
        }

        /// <summary>
        /// StationType を取得、設定
        /// </summary>
        public StationType StationType
        {
            get
            {
                // The enum value is stored and returned as the StationType type, with no
                // conversion here.
                return tblStructureInfoField.StationType;
            }
            set
            {
                tblStructureInfoField.StationType = value;
            }
        }


        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbStructureInfo()
        {
            // Starts from a fresh empty record, so the properties can be set before AddToDB.
            tblStructureInfoField = new TblStructureInfo();
        }

        /// <summary>
        /// publicにしないコンストラクタ
        /// </summary>
        /// <param name="tblStructureInfo"></param>
        internal DbStructureInfo(TblStructureInfo tblStructureInfo)
        {
            // Keeps the given record without copying it. The argument must not be null, because
            // every member dereferences the field.
            tblStructureInfoField = tblStructureInfo;
        }

      	#endregion

        #region その他のメソッド

        /// <summary>
        /// リスト内データの一括追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, System.Collections.Generic.List<DbStructureInfo> list)
        {
            // Collects the wrapped record objects themselves, in list order, for one bulk insert.
            // A null list throws at list.Count.
            System.Collections.Generic.List<TblStructureInfo> tblList = new System.Collections.Generic.List<TblStructureInfo>(list.Count);
            foreach (DbStructureInfo dbStructureInfo in list)
            {
                tblList.Add(dbStructureInfo.tblStructureInfoField);
            }
            TblStructureInfo.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">　検索id</param>
        /// <returns></returns>
        public static DbStructureInfo SearchDB(DBConnection dbConnection, int id)
        {
            DbStructureInfo dbStructureInfo = null;
            // Returns null when no row has this id.
            TblStructureInfo tblStructureInfo = TblStructureInfo.ReadFromDB(dbConnection, id);
            if (tblStructureInfo != null)
            {
                dbStructureInfo = new DbStructureInfo(tblStructureInfo);
            }
            return dbStructureInfo;
        }

        /// <summary>
        /// データベースから情報を取得。
        /// 初期設定では1カラムしかないテーブルにデフォルトのデータを入れているので引数不用
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <returns>データベースの情報</returns>
        public static DbStructureInfo SearchDB(DBConnection dbConnection)
        {
            DbStructureInfo dbStructureInfo = null;
            // Uses the ReadFromDB overload that takes no key. When that overload yields nothing,
            // this method returns null instead of a wrapper.
            TblStructureInfo tblStructureInfo = TblStructureInfo.ReadFromDB(dbConnection);
            if (tblStructureInfo != null)
            {
                dbStructureInfo = new DbStructureInfo(tblStructureInfo);
            }
            return dbStructureInfo;
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Any result from TblStructureInfo.DeleteFromDB is discarded.
            TblStructureInfo.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Id探して見つけたらtblにいれる
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // On a miss, the current record is kept and false is returned.
            TblStructureInfo tbl = TblStructureInfo.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblStructureInfoField = tbl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// DataRow追加
        /// </summary>
        /// <param name="dbConnection"></param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Inserts the wrapped record with the values currently set through the properties.
            tblStructureInfoField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Passes the wrapped record, with any property changes, to the table update.
            tblStructureInfoField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection"></param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the row for the wrapped record; no result is returned.
            tblStructureInfoField.DeleteFromDB(dbConnection);
        }

        #endregion
	}
}
