using ObveDex.Mobile.DBManager.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
#if ! FIELDGENIUS
using ObveDex.Mobile.Common;
#endif

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 測点を表すクラスです
    /// </summary>
    public class DbStation
    {
        /// <summary>データベーステーブル</summary>
        private TblStation tblStationField;

        /// <summary>
        /// 測点のインスタンスを初期化します
        /// </summary>
        public DbStation()
        {
            tblStationField = new TblStation();
        }

        /// <summary>
        /// 測点のインスタンスを初期化します
        /// </summary>
        /// <param name="tblStation">測点のデータベーステーブル</param>
        internal DbStation(TblStation tblStation)
        {
            this.tblStationField = tblStation;
        }

        ///<summary>ID</summary>
        ///<value>ID</value>
        public int StationID
        {
            get
            {
                return tblStationField.StationID;
            }
            internal set
            {
                tblStationField.StationID = value;
            }
        }

        /// <summary>測点名ID</summary>
        /// <value>測点名ID</value>
        public int? StnPointID
        {
            get
            {
                return tblStationField.StnPointID;
            }
            set
            {
                tblStationField.StnPointID = value;
            }
        }

        ///<summary>北(Y)</summary>
        ///<value>北(Y)</value>
        public Distance Ni
        {
            get
            {
                return tblStationField.Ni;
            }
            set
            {
                tblStationField.Ni = value;
            }
        }

        ///<summary>東(X)</summary>
        ///<value>東(X)</value>
        public Distance Ei
        {
            get
            {
                return tblStationField.Ei;
            }
            set
            {
                tblStationField.Ei = value;
            }
        }

        ///<summary>Z値</summary>
        ///<value>Z値</value>
        public Distance Zi
        {
            get
            {
                return tblStationField.Zi;
            }
            set
            {
                tblStationField.Zi = value;
            }
        }

        ///<summary>機械高</summary>
        ///<value>機械高</value>
        public Distance Hi
        {
            get
            {
                return tblStationField.Hi;
            }
            set
            {
                tblStationField.Hi = value;
            }
        }

        ///<summary>局座標系フラグ</summary>
        ///<value>局座標系フラグ</value>
        public bool LocalCoordSys
        {
            get
            {
                return tblStationField.LocalCoordSys;
            }
            set
            {
                tblStationField.LocalCoordSys = value;
            }
        }

        ///<summary>備考</summary>
        ///<value>備考</value>
        public string Note
        {
            get { return tblStationField.Note; }
            set { tblStationField.Note = value; }
        }

        ///<summary>方向角</summary>
        ///<value>方向角</value>
        public ObveDex.Mobile.Common.Angle BSInputAngle
        {
            get
            {
                return tblStationField.BSInputAngle;
            }
            set
            {
                tblStationField.BSInputAngle = value;
            }
        }

        ///<summary>標定誤差</summary>
        ///<value>標定誤差</value>
        public ObveDex.Mobile.Common.Angle DeltaF1F2
        {
            get
            {
                return tblStationField.DeltaF1F2;
            }
            set
            {
                tblStationField.DeltaF1F2 = value;
            }
        }

        ///<summary>据付データ参照座標ID</summary>
        ///<value>据付データ参照座標ID</value>
        public int? CoordID
        {
            get
            {
                return tblStationField.CoordID;
            }
            set
            {
                tblStationField.CoordID = value;
            }
        }

        /// <summary>
        /// 據付方法
        /// </summary>
        /// <value>據付方法</value>
        public SetupWay? SetupWay
        {
            get
            {
                return tblStationField.SetupWay;
            }
            set
            {
                tblStationField.SetupWay = value;
            }
        }

        /// <summary>
        /// 測機
        /// </summary>
        /// <value>測機</value>
        public EquipmentType? EquipmentType
        {
            get
            {
                return tblStationField.EquipmentType;
            }
            set
            {
                tblStationField.EquipmentType = value;
            }
        }

        /// <summary>
        /// 据付日付
        /// </summary>
        /// <value>据付日付</value>
        public DateTime? SetupDate
        {
            get
            {
                return tblStationField.SetupDate;
            }
            set
            {
                tblStationField.SetupDate = value;
            }
        }

        /// <summary>
        /// リストをDBに追加します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="list">リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbStation> list)
        {
            List<TblStation> tblList = new List<TblStation>(list.Count);
            foreach (DbStation item in list)
            {
                tblList.Add(item.tblStationField);
            }
            TblStation.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// 指定IDの測点をDBから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>取得結果のインスタンス</returns>
        public static DbStation SearchDB(DBConnection dbConnection, int id)
        {
            DbStation dbStation = null;
            TblStation tblStation = TblStation.ReadFromDB(dbConnection, id);
            if (tblStation != null)
            {
                dbStation = new DbStation(tblStation);
            }
            return dbStation;
        }

        /// <summary>
        /// 指定した条件で測点を検索します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>取得結果のリスト</returns>
        internal static List<DbStation> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbStation> dbList = null;
            List<TblStation> tblList = TblStation.SearchDB(dbConnection, searchCondition, "StationID");
            if (tblList != null)
            {
                dbList = new List<DbStation>(tblList.Count);
                foreach (TblStation tbl in tblList)
                {
                    dbList.Add(new DbStation(tbl));
                }
            }
            return dbList;
        }

        /// <summary>
        /// 指定した条件で測点名とともに測点を検索します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>取得結果のリスト（該当データが存在しなければnull、エラーの場合は例外）</returns>
        internal static List<DbStation> SearchDb(DBConnection dbConnection, string searchCondition)
        {
            string commandText = 
                 "SELECT Station.StationID, "
                    + "Station.StnPointID, "
                    + "Station.Ni, "
                    + "Station.Ei, "
                    + "Station.Zi, "
                    + "Station.Hi, "
                    + "Station.LocalCoordSys, "
                    + "Station.Note, "
                    + "Station.BSInputAngle, "
                    + "Station.DeltaF1F2, "
                    + "Station.CoordID, "
                    + "Station.SetupWay, "
                    + "Station.EquipmentType, "
                    + "Station.SetupDate, "
                    + "PointNameControl.PointName, "
                    + "PointNameControl.FCode "
                 + "FROM Station "
                 + "INNER JOIN PointNameControl ON PointNameControl.PointID = Station.StnPointID";

            commandText = SqlTool.AddSearchCondition(commandText, searchCondition, null);

            List<DbStation> dbList = null;
            List<TblStation> tblList = TblStation.SearchDB(dbConnection, commandText);
            if (tblList != null)
            {
                dbList = new List<DbStation>(tblList.Count);

                foreach (TblStation tbl in tblList)
                {
                    dbList.Add(new DbStation(tbl));
                }
            }
            return dbList;
        }

        /// <summary>
        /// 測点名IDを使用して設置データ情報を取得する
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="pointID">測点名ID</param>
        /// <returns>設置データ情報</returns>
        public static List<DbStation> SearchDbByPointID(DBConnection dbConnection, int? pointID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("StnPointID", pointID));
        }

        /// <summary>
        /// 測点名を使用して設置データ情報を取得する
        /// （测量前计算功能で使用する）
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="name">測点名</param>
        /// <returns>設置データ情報</returns>
        public static List<DbStation> SearchDbByName(DBConnection dbConnection, string name)
        {
            return SearchDb(dbConnection, SqlHelper.CommandPointName(name));
        }

        /// <summary>
        /// データベースから測点を削除します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            DbStation dbStation = SearchDB(dbConnection, id);
            if (dbStation != null)
            {
                dbStation.DeleteFromDB(dbConnection);
            }
        }

        /// <summary>
        /// データベースから測点リストを取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <returns>取得結果のリスト</returns>
        public static List<DbStation> GetStationListFromDB(DBConnection dbConnection)
        {
            return SearchDB(dbConnection, null);
        }

        /// <summary>
        /// 指定した測点IDを使用している測量生観測データのレコード数をしらべます
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="stationID">測点ID</param>
        /// <returns></returns>
        public static int CountRawData(DBConnection dbConnection, int stationID)
        {
            return TblTSRawData.Count(dbConnection, SqlHelper.MakeID("StationID", stationID));
        }

        /// <summary>
        /// 測点IDをもとにデータベースを検索し、条件に合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>は、正常終了ならtrue、それ以外はfalse</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblStation tbl = TblStation.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblStationField = tbl;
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
            tblStationField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データベースに自身を更新します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblStationField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// データベースから自身を削除します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            try
            {
                dbConnection.BeginTransaction();

                if (tblStationField.DeleteFromDB(dbConnection))
                {
                    if (tblStationField.StnPointID.HasValue)
                    {
                        DbPointNameControl.DeleteFromDbIfNoRef(dbConnection, tblStationField.StnPointID.Value);
                    }
                }

                dbConnection.CommitTransaction();
            }
            catch
            {
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// 指定した測点IDを使用している測量生観測データのレコード数をしらべます
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <returns></returns>
        public int CountRawData(DBConnection dbConnection)
        {
            return CountRawData(dbConnection, tblStationField.StationID);
        }
    }
}
