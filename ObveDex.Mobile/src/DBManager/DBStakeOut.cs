using ObveDex.Mobile.DBManager.Tables;
using System;
using System.Collections.Generic;
using System.Data.Common;
#if ! FIELDGENIUS
using ObveDex.Mobile.Common;
#endif

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 放樣備註を表すクラスです
    /// </summary>
    public class DbStakeOut
    {
        /// <summary>データベーステーブル</summary>
        private TblStakeOut tblStakeOutField;

        /// <summary>
        /// 放樣備註のインスタンスを初期化します
        /// </summary>
        public DbStakeOut()
        {
            tblStakeOutField = new TblStakeOut();
        }

        /// <summary>
        /// 放樣備註のインスタンスを初期化します
        /// </summary>
        /// <param name="tblStakeOut">放樣備註のデータベーステーブル</param>
        internal DbStakeOut(TblStakeOut tblStakeOut)
        {
            this.tblStakeOutField = tblStakeOut;
        }

        ///<summary>ID</summary>
        ///<value>ID</value>
        public int SO_ID
        {
            get
            {
                return tblStakeOutField.SO_ID;
            }
            internal set
            {
                tblStakeOutField.SO_ID = value;
            }
        }

        /// <summary>TSRawID</summary>
        /// <value>TSRawID</value>
        public int? TSRawID
        {
            get
            {
                return tblStakeOutField.TSRawID;
            }
            set
            {
                tblStakeOutField.TSRawID = value;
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
                return tblStakeOutField.GPSRawID;
            }
            set
            {
                tblStakeOutField.GPSRawID = value;
            }
        }

        ///<summary>備註</summary>
        ///<value>備註</value>
        public string Note
        {
            get { return tblStakeOutField.Note; }
            set { tblStakeOutField.Note = value; }
        }

        /// <summary>
        /// リストをDBに追加します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="list">リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbStakeOut> list)
        {
            List<TblStakeOut> tblList = new List<TblStakeOut>(list.Count);
            if (tblList != null)
            {
                foreach (DbStakeOut item in list)
                {
                    tblList.Add(item.tblStakeOutField);
                }
                TblStakeOut.AddToDB(dbConnection, tblList);
            }
        }

        /// <summary>
        /// データをデータベースから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>放樣備註</returns>
        public static DbStakeOut SearchDB(DBConnection dbConnection, int id)
        {
            DbStakeOut dbStakeOut = null;
            TblStakeOut tblStakeOut = TblStakeOut.ReadFromDB(dbConnection, id);
            if (tblStakeOut != null)
            {
                dbStakeOut = new DbStakeOut(tblStakeOut);
            }
            return dbStakeOut;
        }


        /// <summary>
        /// 検索条件を指定してデータベースから放樣備註を取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        internal static List<DbStakeOut> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbStakeOut> dbList = null;
            List<TblStakeOut> tblList = TblStakeOut.SearchDB(dbConnection, searchCondition, null);
            if (tblList != null)
            {
                dbList = new List<DbStakeOut>(tblList.Count);
                foreach (TblStakeOut tbl in tblList)
                {
                    dbList.Add(new DbStakeOut(tbl));
                }
            }
            return dbList;
        }

        /// <summary>
        /// TSRawIDでデータベースを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="tsRawID">TSRawID</param>
        /// <returns></returns>
        public static DbStakeOut SearchDbByTSRawID(DBConnection dbConnection, int tsRawID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("TSRawID", tsRawID)));
        }

        /// <summary>
        /// GPSRawIDでデータベースを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="gpsRawID">GPSRawID</param>
        /// <returns></returns>
        public static DbStakeOut SearchDbByGPSRawID(DBConnection dbConnection, int gpsRawID)
        {
            return SqlTool.GetListHead(SearchDB(dbConnection, SqlHelper.MakeID("GPSRawID", gpsRawID)));
        }

        /// <summary>
        /// 座標IDを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="coordID">座標ID</param>
        public static DbStakeOut SearchDbByCoordID(DBConnection dbConnection, int coordID)
        {
            string commandText = string.Format(
                "SELECT StakeOut.* "
              + "FROM StakeOut "
              + "INNER JOIN TSRawData "
              + "ON StakeOut.TSRawID = TSRawData.TSRawID "
              + "AND TSRawData.CoordID = {0} "
              + "UNION "
              + "SELECT StakeOut.* "
              + "FROM StakeOut "
              + "INNER JOIN GPSRawData "
              + "ON StakeOut.GPSRawID = GPSRawData.GPSRawID "
              + "AND GPSRawData.CoordID = {0}"
            , coordID);

            return SqlTool.GetListHead(SearchDb(dbConnection, commandText));
        }

        private static List<DbStakeOut> SearchDb(DBConnection dbConnection, string commandText)
        {
            List<DbStakeOut> dbList = null;
            List<TblStakeOut> tblList = TblStakeOut.SearchDB(dbConnection, commandText);
            if (tblList != null)
            {
                dbList = new List<DbStakeOut>(tblList.Count);
                foreach (TblStakeOut tbl in tblList)
                {
                    dbList.Add(new DbStakeOut(tbl));
                }
            }
            return dbList;
        }

        /// <summary>
        /// 測点IDを使用して放樣備考情報を取得する
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="stationID">測点ID</param>
        /// <returns>放樣備考情報</returns>
        public static List<DbStakeOut> SearchDbByStationID(DBConnection dbConnection, int stationID)
        {
            string commandText = "SELECT StakeOut.* FROM StakeOut INNER JOIN (TsRawData INNER JOIN Station ON Station.StationID = " + stationID + " AND TsRawData.StationID = Station.StationID) ON TsRawData.TsRawID = StakeOut.TsRawID ORDER BY SO_ID";
            commandText = GetCommandText1(dbConnection, commandText, stationID);

            return SearchDb(dbConnection, commandText);
        }

        /// <summary>
        /// データベースの種類に応じた放樣備考取得用のコマンドを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="commandText">既定のコマンド</param>
        /// <param name="stationID">測点ID</param>
        /// <returns>コマンド</returns>
        private static string GetCommandText1(DBConnection dbConnection, string commandText, int stationID)
        {
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return "SELECT StakeOut.* " + GetCommonCommand(stationID);
            }
            return commandText;
        }

        /// <summary>
        /// 測点IDで絞り込むコマンドのFROM句以降を返します
        /// </summary>
        /// <param name="stationID">測点ID</param>
        /// <returns>コマンド</returns>
        private static string GetCommonCommand(int stationID)
        {
            string fromText = "FROM (StakeOut INNER JOIN TsRawData ON TsRawData.TsRawID = StakeOut.TsRawID) ";
            string joinText = "INNER JOIN Station ON Station.StationID = {0:d} AND TsRawData.StationID = Station.StationID ";
            string orderText = "ORDER BY SO_ID";
            return string.Format(fromText + joinText + orderText, stationID);
        }

        /// <summary>
        /// 測点IDを使用して放樣備考情報と該当する観測データを取得する
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="stationID">測点ID</param>
        /// <param name="tsList">観測データ</param>
        /// <returns>放樣備考情報</returns>
        public static List<DbStakeOut> SearchDbByStationID(DBConnection dbConnection, int stationID, out List<DbTSRawData> tsList)
        {
            string commandText = "SELECT StakeOut.*, TSRawData.* "
                               + "FROM StakeOut "
                               + "INNER JOIN (TsRawData "
                               + "INNER JOIN Station "
                               + "ON Station.StationID = " + stationID + " "
                               + "AND TsRawData.StationID = Station.StationID) "
                               + "ON TsRawData.TsRawID = StakeOut.TsRawID "
                               + "ORDER BY SO_ID";

            commandText = GetCommandText2(dbConnection, commandText, stationID);

            List<DbStakeOut> dbList = new List<DbStakeOut>();
            tsList = new List<DbTSRawData>();
            if (BaseTables.ReadFromDB(dbConnection, commandText, readFunction, ref dbList, ref tsList))
            {
                return dbList;
            }
            return null;
        }

        /// <summary>
        /// データベースの種類に応じた放樣備考と観測データ取得用のコマンドを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="commandText">既定のコマンド</param>
        /// <param name="stationID">測点ID</param>
        /// <returns>コマンド</returns>
        private static string GetCommandText2(DBConnection dbConnection, string commandText, int stationID)
        {
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return "SELECT StakeOut.*, TSRawData.* " + GetCommonCommand(stationID);
            }
            return commandText;
        }

        private static void readFunction(DbDataReader reader, ref List<DbStakeOut> soList, ref List<DbTSRawData> tsList)
        {
            TblStakeOut tbl = new TblStakeOut();
            tbl.OnReadFromDB(reader);
            soList.Add(new DbStakeOut(tbl));
            
            TblTSRawData tblT = new TblTSRawData();
            tblT.OnReadFromDB(reader);
            tsList.Add(new DbTSRawData(tblT));
        }

        /// <summary>
        /// データベースから放樣備註リストを取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <returns>取得結果のリスト</returns>
        public static List<DbStakeOut> GetStakeOutListFromDB(DBConnection dbConnection)
        {
            return SearchDB(dbConnection, null);
        }

        /// <summary>
        /// データをデータベースから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>は、正常終了ならtrue、それ以外はfalse</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblStakeOut tbl = TblStakeOut.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblStakeOutField = tbl;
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
            tblStakeOutField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データベースに自身を更新します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblStakeOutField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// データベースから自身を削除します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            DeleteFromDB(dbConnection, this.SO_ID);
        }

        /// <summary>
        /// 測点IDで削除する
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            try
            {
                dbConnection.BeginTransaction();

                List<DbSoItemInfo> list = DbSoItemInfo.SearchDbBySO_ID(dbConnection, id);
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        item.SO_ID = null;
                        item.UpdateToDB(dbConnection);
                    }

                    TblStakeOut.DeleteFromDB(dbConnection, id);
                }
                
                dbConnection.CommitTransaction();
            }
            catch
            {
                dbConnection.RollBackTransaction();
                throw;
            }
        }
    }
}
