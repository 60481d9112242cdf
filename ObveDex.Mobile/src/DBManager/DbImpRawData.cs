/*
 * Wraps one ImpRawData record (TblImpRawData), which holds an uploaded observation: point,
 * measurement date, coordinate ID and quality figures such as satellite count and RMS. It passes
 * reads, inserts, updates and deletes to that record. Properties read and write the wrapped record
 * directly; StationID is the only one that translates, turning a missing value into 0. The class
 * implements IDbRawBaseProp, so instances can be passed wherever that interface is expected. The
 * string-condition SearchDB is internal, which leaves SearchDbByCoordID as the only public
 * filtered query.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    ///<summary>
    ///<para>観測値管理(観測値のアップロードが完了したデータ)</para>
    ///</summary>
    public class DbImpRawData : IDbRawBaseProp
    {
        #region フィールド

        /// <summary>
        /// テーブルの基底クラス
        /// </summary>
        private TblImpRawData tblImpRawDataField;

        #endregion

        #region プロパティ

        /// <summary>
        /// ImpRawIDを取得
        /// </summary>
        public int ImpRawID
        {
            get { return tblImpRawDataField.ImpRawID; }

            // The setter is internal, so only this assembly can change the key.
            internal set
            {
                tblImpRawDataField.ImpRawID = value;
            }
        }

        /// <summary>
        /// PointIDを取得、設定
        /// </summary>
        public int PointID
        {
            get
            {
                return tblImpRawDataField.PointID;
            }

            set
            {
                tblImpRawDataField.PointID = value;
            }
        }

        /// <summary>
        /// MsrDateを取得、設定
        /// </summary>
        public DateTime MsrDate
        {
            get
            {
                return tblImpRawDataField.MsrDate;
            }
            set
            {
                tblImpRawDataField.MsrDate = value;
            }
        }

        /// <summary>
        /// CoordID を取得、設定
        /// </summary>
        public Nullable<int> CoordID
        {
            get
            {
                return tblImpRawDataField.CoordID;
            }
            set
            {
                tblImpRawDataField.CoordID = value;
            }
        }

        /// <summary>
        /// TargetType を取得、設定
        /// </summary>
        public Nullable<int> TargetType
        {
            get
            {
                return tblImpRawDataField.TargetType;
            }
            set
            {
                tblImpRawDataField.TargetType = value;
            }
        }

        /// <summary>
        /// NumSatellite を取得、設定
        /// </summary>
        public Nullable<int> NumSatellite
        {
            get
            {
                return tblImpRawDataField.NumSatellite;
            }
            set
            {
                tblImpRawDataField.NumSatellite = value;
            }
        }

        /// <summary>
        /// RMS を取得、設定
        /// </summary>
        public Nullable<double> RMS
        {
            get
            {
                return tblImpRawDataField.RMS;
            }
            set
            {
                tblImpRawDataField.RMS = value;
            }
        }

        /// <summary>
        /// EpocNum を取得、設定
        /// </summary>
        public Nullable<int> EpocNum
        {
            get
            {
                return tblImpRawDataField.EpocNum;
            }
            set
            {
                tblImpRawDataField.EpocNum = value;
            }
        }

        /// <summary>
        /// StationID を取得、設定(未設定時は0)
        /// </summary>
        public int StationID
        {
            get
            {
                // The stored StationID is nullable. A missing value reads as 0, so through this
                // property an unset station cannot be told apart from a station whose ID is 0. For
                // example, null reads as 0 and 5 reads as 5.
                if (tblImpRawDataField.StationID != null)
                {
                    return tblImpRawDataField.StationID.Value;
                }

                return 0;
            }

            // Because value is an int, this setter always stores a non-null value. Setting 0
            // stores 0, so the column cannot be cleared back to null through this property.
            set
            {
                tblImpRawDataField.StationID = value;
            }
        }


        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbImpRawData()
        {
            // Starts from a fresh empty record, so the properties can be set before AddToDB.
            tblImpRawDataField = new TblImpRawData();
        }

        /// <summary>
        /// publicにしないコンストラクタ
        /// </summary>
        /// <param name="tblImpRawData"></param>
        internal DbImpRawData(TblImpRawData tblImpRawData)
        {
            // Keeps the given record without copying it. The argument must not be null, because
            // every member dereferences the field.
            tblImpRawDataField = tblImpRawData;
        }

      	#endregion

        #region その他のメソッド

        /// <summary>
        /// リスト内データの一括追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbImpRawData> list)
        {
            // Gathers the wrapped record objects themselves, in list order, for one bulk insert. A
            // null list throws at list.Count, and an empty list is still passed on.
            List<TblImpRawData> tblList = new List<TblImpRawData>(list.Count);
            foreach (DbImpRawData dbImpRawData in list)
            {
                tblList.Add(dbImpRawData.tblImpRawDataField);
            }
            TblImpRawData.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">　検索id</param>
        /// <returns></returns>
        public static DbImpRawData SearchDB(DBConnection dbConnection, int id)
        {
            DbImpRawData dbImpRawData = null;
            // Returns null when no row has this id.
            TblImpRawData tblImpRawData = TblImpRawData.ReadFromDB(dbConnection, id);
            if (tblImpRawData != null)
            {
                dbImpRawData = new DbImpRawData(tblImpRawData);
            }
            return dbImpRawData;
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件(SQLのWhere句に書く文)</param>
        /// <returns></returns>
        internal static List<DbImpRawData> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbImpRawData> dbImpRawDataList = null;
            // Internal, so code outside this assembly must use SearchDbByCoordID. A null table
            // result is returned as null.
            List<TblImpRawData> tblImpRawDataList = TblImpRawData.SearchDB(dbConnection, searchCondition);
            if (tblImpRawDataList != null)
            {
                dbImpRawDataList = new List<DbImpRawData>(tblImpRawDataList.Count);
                foreach (TblImpRawData tblImpRawData in tblImpRawDataList)
                {
                    // Each record is wrapped without copying, and the result order is kept.
                    dbImpRawDataList.Add(new DbImpRawData(tblImpRawData));
                }
            }
            return dbImpRawDataList;
        }

        /// <summary>
        /// データの検索(CoordIDから)
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="coordID">検索id</param>
        /// <returns></returns>
        public static List<DbImpRawData> SearchDbByCoordID(DBConnection dbConnection, Nullable<int> coordID)
        {
            // coordID is nullable and is passed to SqlHelper.MakeID unchanged. Like the string
            // SearchDB, this lookup can return null.
            return DbImpRawData.SearchDB(dbConnection, SqlHelper.MakeID("CoordID", coordID));
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes by primary key alone. No instance needs to be loaded first.
            return TblImpRawData.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Id探して見つけたらtblにいれる
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // On a miss, the current record is kept and false is returned.
            TblImpRawData tbl = TblImpRawData.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblImpRawDataField = tbl;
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
            tblImpRawDataField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Passes the wrapped record, with any property changes, to the table update.
            tblImpRawDataField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the row for the wrapped record and returns the table class's result.
            return tblImpRawDataField.DeleteFromDB(dbConnection);
        }

        #endregion
    }
}
