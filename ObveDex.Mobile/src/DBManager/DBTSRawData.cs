using ObveDex.Mobile.DBManager.Tables;
using System;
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
    /// 測量生観測データを表すクラスです
    /// </summary>
    public class DbTSRawData : IDbRawBaseProp, ITSMsrDistDetail
    {
        /// <summary>データベーステーブル</summary>
        private TblTSRawData tblTSRawDataField;

        /// <summary>
        /// 測量生観測データのインスタンスを初期化します
        /// </summary>
        public DbTSRawData()
        {
            tblTSRawDataField = new TblTSRawData();
        }

        /// <summary>
        /// 測量生観測データのインスタンスを初期化します
        /// </summary>
        /// <param name="tblTSRawData">測量生観測データのデータベーステーブル</param>
        internal DbTSRawData(TblTSRawData tblTSRawData)
        {
            this.tblTSRawDataField = tblTSRawData;
        }

        ///<summary>ID</summary>
        ///<value>ID</value>
        public int TSRawID
        {
            get
            {
                return tblTSRawDataField.TSRawID;
            }
            internal set
            {
                tblTSRawDataField.TSRawID = value;
            }
        }

        /// <summary>任意点名ID</summary>
        /// <value>任意点名ID</value>
        public int PointID
        {
            get
            {
                return tblTSRawDataField.PointID;
            }
            set
            {
                tblTSRawDataField.PointID = value;
            }
        }

        ///<summary>測点ID</summary>
        ///<value>測点ID</value>
        public int StationID
        {
            get
            {
                return tblTSRawDataField.StationID;
            }
            set
            {
                tblTSRawDataField.StationID = value;
            }
        }

        /// <summary>
        /// 斜距
        /// </summary>
        /// <value>斜距</value>
        public Distance SD
        {
            get
            {
                return tblTSRawDataField.SD;
            }
            set
            {
                tblTSRawDataField.SD = value;
            }
        }

        ///<summary>水平角</summary>
        ///<value>水平角</value>
        public Angle HA
        {
            get
            {
                return tblTSRawDataField.HA;
            }
            set
            {
                tblTSRawDataField.HA = value;
            }
        }

        /// <summary>
        /// 鉛直角
        /// </summary>
        /// <value>鉛直角</value>
        public Angle VA
        {
            get
            {
                return tblTSRawDataField.VA;
            }
            set
            {
                tblTSRawDataField.VA = value;
            }
        }

        /// <summary>反射鏡の高さ</summary>
        /// <value>反射鏡の高さ</value>
        public Distance Ht
        {
            get
            {
                return tblTSRawDataField.Ht;
            }
            set
            {
                tblTSRawDataField.Ht = value;
            }
        }

        /// <summary>プリズム定数</summary>
        /// <value>プリズム定数</value>
        public Distance PrismConst
        {
            get
            {
                return tblTSRawDataField.PrismConst;
            }
            set
            {
                tblTSRawDataField.PrismConst = value;
            }
        }

        ///<summary>温度</summary>
        ///<value>温度</value>
        public Temperature Temperature
        {
            get
            {
                return tblTSRawDataField.Temperature;
            }
            set
            {
                tblTSRawDataField.Temperature = value;
            }
        }

        ///<summary>気圧</summary>
        ///<value>気圧</value>
        public Pressure Pressure
        {
            get
            {
                return tblTSRawDataField.Pressure;
            }
            set
            {
                tblTSRawDataField.Pressure = value;
            }
        }

        /// <summary>
        /// PPMKEISU
        /// </summary>
        /// <value>PPMKEISU</value>
        public double? PPM
        {
            get
            {
                return tblTSRawDataField.PPM;
            }
            set
            {
                tblTSRawDataField.PPM = value;
            }
        }

        ///<summary>測定日時</summary>
        ///<value>測定日時</value>
        public DateTime MsrDate
        {
            get
            {
                return tblTSRawDataField.MsrDate;
            }
            set
            {
                tblTSRawDataField.MsrDate = value;
            }
        }

        /// <summary>観測に使用された測点の座標値を示す。
        /// </summary>
        public int? CoordID
        {
            get
            {
                return tblTSRawDataField.CoordID;
            }
            set
            {
                tblTSRawDataField.CoordID = value;
            }
        }

        /// <summary>
        /// 精度
        /// </summary>
        public int Accuracy
        {
            get
            {
                return tblTSRawDataField.Accuracy;
            }
            set
            {
                tblTSRawDataField.Accuracy = value;
            }
        }

        /// <summary>
        /// ターゲットタイプ
        /// </summary>
        public int TargetType
        {
            get
            {
                return tblTSRawDataField.TargetType;
            }
            set
            {
                tblTSRawDataField.TargetType = value;
            }
        }

        /// <summary>
        /// ポイントタイプ
        /// </summary>
        public int PointType
        {
            get
            {
                return tblTSRawDataField.PointType;
            }
            set
            {
                tblTSRawDataField.PointType = value;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        public int Attributes
        {
            get
            {
                return tblTSRawDataField.Attributes;
            }
            set
            {
                tblTSRawDataField.Attributes = value;
            }
        }

        /// <summary>
        /// リストをDBに追加します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="list">リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbTSRawData> list)
        {
            List<TblTSRawData> tblList = new List<TblTSRawData>(list.Count);
            foreach (DbTSRawData item in list)
            {
                tblList.Add(item.tblTSRawDataField);
            }
            TblTSRawData.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データをデータベースから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>測量生観測データ</returns>
        public static DbTSRawData SearchDB(DBConnection dbConnection, int id)
        {
            DbTSRawData dbTSRawData = null;
            TblTSRawData tblTSRawData = TblTSRawData.ReadFromDB(dbConnection, id);
            if (tblTSRawData != null)
            {
                dbTSRawData = new DbTSRawData(tblTSRawData);
            }
            return dbTSRawData;
        }

        /// <summary>
        /// 検索条件を指定してデータベースから測量生観測データを取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        internal static List<DbTSRawData> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbTSRawData> dbList = null;
            List<TblTSRawData> tblList = TblTSRawData.SearchDB(dbConnection, searchCondition, null);
            if (tblList != null)
            {
                dbList = new List<DbTSRawData>(tblList.Count);
                foreach (TblTSRawData tbl in tblList)
                {
                    dbList.Add(new DbTSRawData(tbl));
                }
            }
            return dbList;
        }

        /// <summary>
        /// 測点IDを検索し、条件すべてのに合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="stationID">ID</param>
        public static List<DbTSRawData> SearchDbByStationID(DBConnection dbConnection, int stationID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("StationID", stationID));
        }

        /// <summary>
        /// 座標IDを検索し、条件すべてのに合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public static List<DbTSRawData> SearchDbByCoordID(DBConnection dbConnection, int? coordID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("CoordID", coordID));
        }

        /// <summary>
        /// 点名IDを検索し、条件すべてのに合致する本クラスのインスタンスを返します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public static List<DbTSRawData> SearchDbByPointID(DBConnection dbConnection, int pointID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("PointID", pointID));
        }

        /// <summary>
        /// 指定したIDの測量生観測データをDBから削除する
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            DbTSRawData dbTSRawData = SearchDB(dbConnection, id);
            if (dbTSRawData != null)
            {
                dbTSRawData.DeleteFromDB(dbConnection, false);
            }
        }

        /// <summary>
        /// データをデータベースから取得します
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">ID</param>
        /// <returns>は、正常終了ならtrue、それ以外はfalse</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblTSRawData tbl = TblTSRawData.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblTSRawDataField = tbl;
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
            tblTSRawDataField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データベースに自身を更新します。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblTSRawDataField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// データベースから自身を削除します。
        /// ・このメソッドで削除を行った場合、明示的に指定した場合を除いて計算された各値は削除されません
        /// ・さらに、再計算も行われませんので予め他の観測データからの再計算が必要であった場合、改めて呼び出してください。特にFlyingFixから本データに対して参照している場合、計算結果がおかしくなる可能性があります。
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="delEmptyStation">データの測定開始で測点作成した場合、削除実施するか</param>
        public void DeleteFromDB(DBConnection dbConnection, bool delEmptyStation)
        {
            try
            {
                dbConnection.BeginTransaction();
                if (tblTSRawDataField.DeleteFromDB(dbConnection))
                {
                    // 任意点名リストからこの観測点への参照がなくなることを判定。なくなれば任意点名削除する。

                    DbPointNameControl.DeleteFromDbIfNoRef(dbConnection, tblTSRawDataField.PointID);

                    if (delEmptyStation && (DbStation.CountRawData(dbConnection, tblTSRawDataField.StationID) == 0))
                    {
                        //後方/BS観測や後視/RL設定で該当測点ID使用しているか関係なしに直接用で問題ない。ただしそれなりに重くなるかも
                        string sCommand = SqlHelper.MakeID("StationID", tblTSRawDataField.StationID);

                        List<DbBSRawData> bsList = DbBSRawData.SearchDB(dbConnection, sCommand);
                        if (bsList != null)
                        {
                            foreach (DbBSRawData item in bsList)
                            {
                                item.DeleteFromDB(dbConnection);
                            }
                        }
                        

                        // 測量生観測データの測点IDのStationを削除する。
                        DbStation.DeleteFromDB(dbConnection, tblTSRawDataField.StationID);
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

    }
}
