using ObveDex.Mobile.DBManager.Tables;
using System.Collections.Generic;
#if ! FIELDGENIUS
using ObveDex.Mobile.Common;
#endif
#if FIELDGENIUS
using ObveDex.Mobile.Common;
#endif

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 測点参照点に関する情報を示す構造体です。
    /// 後方交会法の参照点情報として使われます。
    /// </summary>
    public class DbStationRefPnt
    {
        /// <summary>データベーステーブル</summary>
        private TblStationRefPnt tblStationRefPntField;

        /// <summary>
        /// 参照点のインスタンスを初期化します
        /// </summary>
        public DbStationRefPnt()
        {
            tblStationRefPntField = new TblStationRefPnt();
        }

        /// <summary>
        /// 参照点のインスタンスを初期化します
        /// </summary>
        /// <param name="tblRefPnt">参照点のデータベーステーブル</param>
        internal DbStationRefPnt(TblStationRefPnt tblRefPnt)
        {
            this.tblStationRefPntField = tblRefPnt;
        }

        ///<summary>ID</summary>
        ///<value>ID</value>
        public int StationRefPntID
        {
            get
            {
                return tblStationRefPntField.StationRefPntID;
            }
            internal set
            {
                tblStationRefPntField.StationRefPntID = value;
            }
        }

        ///<summary>測点ID</summary>
        ///<value>測点ID</value>
        public int StationID
        {
            get
            {
                return tblStationRefPntField.StationID;
            }
            set
            {
                tblStationRefPntField.StationID = value;
            }
        }

        ///<summary>座標ID</summary>
        ///<value>座標ID</value>
        public int? CoordID
        {
            get
            {
                return tblStationRefPntField.CoordID;
            }
            set
            {
                tblStationRefPntField.CoordID = value;
            }
        }

        ///<summary>BSRawID</summary>
        ///<value>BSRawID</value>
        public int? BSRawID
        {
            get
            {
                return tblStationRefPntField.BSRawID;
            }
            set
            {
                tblStationRefPntField.BSRawID = value;
            }
        }

        ///<summary>参照方向データ種類</summary>
        ///<value>参照方向データ種類</value>
        public RefType RefType
        {
            get
            {
                return tblStationRefPntField.RefType;
            }
            set
            {
                tblStationRefPntField.RefType = value;
            }
        }

        ///<summary>TSRawID</summary>
        ///<value>TSRawID</value>
        public int? TSRawID
        {
            get
            {
                return tblStationRefPntField.TSRawID;
            }
            set
            {
                tblStationRefPntField.TSRawID = value;
            }
        }
        /// <summary>
        /// GPSRawID
        /// </summary>
        /// <value>GPSRawID</value>
        public int? GPSRawID
        {
            get
            {
                return tblStationRefPntField.GPSRawID;
            }
            set
            {
                tblStationRefPntField.GPSRawID = value;
            }
        }

        /// <summary>
        /// リストをDBに追加します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="list">リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbStationRefPnt> list)
        {
            List<TblStationRefPnt> tblList = new List<TblStationRefPnt>(list.Count);
            foreach (var item in list)
            {
                tblList.Add(item.tblStationRefPntField);
            }
            TblStationRefPnt.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データをデータベースから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>参照点</returns>
        public static DbStationRefPnt SearchDB(DBConnection dbConnection, int id)
        {
            DbStationRefPnt dbStationRefPnt = null;
            TblStationRefPnt tblStationRefPnt = TblStationRefPnt.ReadFromDB(dbConnection, id);
            if (tblStationRefPnt != null)
            {
                dbStationRefPnt = new DbStationRefPnt(tblStationRefPnt);
            }
            return dbStationRefPnt;
        }

        /// <summary>
        /// 検索条件を指定してデータベースから参照点を取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>取得結果のリスト</returns>
        internal static List<DbStationRefPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbStationRefPnt> dbList = null;
            List<TblStationRefPnt> tblList = TblStationRefPnt.SearchDB(dbConnection, searchCondition, "StationRefPntID");
            if (tblList != null)
            {
                dbList = new List<DbStationRefPnt>(tblList.Count);
                foreach (TblStationRefPnt tbl in tblList)
                {
                    dbList.Add(new DbStationRefPnt(tbl));
                }
            }
            return dbList;
        }

        /// <summary>
        /// TSRawIDでデータベースを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="tsRawID">TSRawID</param>
        public static DbStationRefPnt SearchDbByTSRawID(DBConnection dbConnection, int tsRawID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("TSRawID", tsRawID)));
        }

        /// <summary>
        /// GPSRawIDでデータベースを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="gpsRawID">GPSRawID</param>
        public static DbStationRefPnt SearchDbByGPSRawID(DBConnection dbConnection, int gpsRawID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("GPSRawID", gpsRawID)));
        }

        /// <summary>
        /// BSRawIDでデータベースを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="bsRawID">BSRawID</param>
        public static DbStationRefPnt SearchDbByBSRawID(DBConnection dbConnection, int bsRawID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("BSRawID", bsRawID)));
        }

        /// <summary>
        /// 座標IDを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="coordID">座標ID</param>
        public static DbStationRefPnt SearchDbByCoordID(DBConnection dbConnection, int coordID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("CoordID", coordID)));
        }

        /// <summary>
        /// 測点IDを検索し、条件すべてのに合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public static List<DbStationRefPnt> SearchDbByStationID(DBConnection dbConnection, int stationID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("StationID", stationID));
        }

        /// <summary>
        /// データベースから参照点リストを取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <returns>取得結果のリスト</returns>
        public static List<DbStationRefPnt> GetRefPnListFromDB(DBConnection dbConnection)
        {
            return SearchDB(dbConnection, null);
        }

        /// <summary>
        /// データベースから削除します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblStationRefPnt.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// データをデータベースから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>は、正常終了ならtrue、それ以外はfalse</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblStationRefPnt tbl = TblStationRefPnt.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblStationRefPntField = tbl;
                return true;
            }
            return false;
        }

        /// <summary>
        /// データベースに自身を追加します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void AddToDB(DBConnection dbConnection)
        {
            tblStationRefPntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データベースに自身を更新します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblStationRefPntField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// データベースから自身を削除します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblStationRefPntField.DeleteFromDB(dbConnection);
        }
    }
}
