/*
 * Wraps one Road record (TblRoad), which holds route name, classification, design speed, traffic
 * volume and CRS ID, and passes reads, inserts, updates and deletes to it. Properties read and
 * write the wrapped record directly, so changes reach the database only via AddToDB or UpdateToDB.
 * Rows are fetched only by key; there is no condition-based search. Both delete methods return
 * void, so callers get no indication of whether a row was removed.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 道路情報
    /// </summary>
    public class DbRoad
    {
        #region フィールド

        /// <summary>
        /// テーブルの基底クラス
        /// </summary>
        private TblRoad tblRoadField;

        #endregion

        #region プロパティ

        /// <summary>
        /// RoadIDを取得
        /// </summary>
        public int RoadID
        {
            get { return tblRoadField.RoadID; }

            // The setter is internal, so code outside this assembly cannot reassign the key.
            internal set
            {
                tblRoadField.RoadID = value;
            }
        }

        /// <summary>
        /// RouteName を取得、設定
        /// </summary>
        public string RouteName
        {
            get
            {
                return tblRoadField.RouteName;
            }
            set
            {
                tblRoadField.RouteName = value;
            }
        }

        /// <summary>
        /// Classification を取得、設定
        /// </summary>
        public string Classification
        {
            get
            {
                return tblRoadField.Classification;
            }
            set
            {
                tblRoadField.Classification = value;
            }
        }

        /// <summary>
        /// DesignSpeed を取得、設定
        /// </summary>
        public int? DesignSpeed
        {
            // DesignSpeed, TrafficVolume and CrsID are nullable, and null passes through unchanged
            // in both directions.
            get
            {
                return tblRoadField.DesignSpeed;
            }
            set
            {
                tblRoadField.DesignSpeed = value;
            }
        }

        /// <summary>
        /// TrafficVolume を取得、設定
        /// </summary>
        public int? TrafficVolume
        {
            get
            {
                return tblRoadField.TrafficVolume;
            }
            set
            {
                tblRoadField.TrafficVolume = value;
            }
        }

        /// <summary>
        /// CrsID を取得、設定
        /// </summary>
        public int? CrsID
        {
            get
            {
                return tblRoadField.CrsID;
            }
            set
            {
                tblRoadField.CrsID = value;
            }
        }


        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbRoad()
        {
            // Starts from a fresh empty record, so the properties can be set before AddToDB.
            tblRoadField = new TblRoad();
        }

        /// <summary>
        /// publicにしないコンストラクタ
        /// </summary>
        /// <param name="tblRoad"></param>
        internal DbRoad(TblRoad tblRoad)
        {
            // Keeps the given record without copying it. The argument must not be null, because
            // every member dereferences the field.
            tblRoadField = tblRoad;
        }

      	#endregion

        #region その他のメソッド

        /// <summary>
        /// リスト内データの一括追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbRoad> list)
        {
            // Collects the wrapped record objects themselves, in list order, for one bulk insert.
            // A null list throws at list.Count.
            List<TblRoad> tblList = new List<TblRoad>(list.Count);
            foreach (DbRoad dbRoad in list)
            {
                tblList.Add(dbRoad.tblRoadField);
            }
            if (tblList != null)
            {
                TblRoad.AddToDB(dbConnection, tblList);
            }
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">　検索id</param>
        /// <returns></returns>
        public static DbRoad SearchDB(DBConnection dbConnection, int id)
        {
            DbRoad dbRoad = null;
            // Returns null when no road has this id.
            TblRoad tblRoad = TblRoad.ReadFromDB(dbConnection, id);
            if (tblRoad != null)
            {
                dbRoad = new DbRoad(tblRoad);
            }
            return dbRoad;
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Discards whatever TblRoad.DeleteFromDB reports, so a missing id goes unnoticed by
            // the caller.
            TblRoad.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Id探して見つけたらtblにいれる
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // On a miss, the current record is kept and false is returned.
            TblRoad tbl = TblRoad.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblRoadField = tbl;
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
            tblRoadField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Passes the wrapped record, with any property changes, to the table update.
            tblRoadField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection"></param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the row for the wrapped record; as with the static delete, no result is
            // returned.
            tblRoadField.DeleteFromDB(dbConnection);
        }

        #endregion
    }
}
