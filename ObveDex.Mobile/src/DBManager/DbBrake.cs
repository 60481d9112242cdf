/*
 * Holds one vertical grade point as a TblBrake object. Its properties pass straight through: a
 * before-station number and add distance, a cumulative distance, and an after-station number and
 * add distance. Static methods wrap and unwrap lists for batch insert and condition search, and
 * GetBrakeListFromDB returns the points of one HorizontalID. CompareByCumulativeDist orders points
 * by cumulative distance, sorts nulls first and breaks ties with BrakeID. Instance methods hand
 * add, update and delete to the held table object, and ReadFromDB swaps that object only when a
 * row was found.
 */
using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 【内部用】縦断勾配点クラス
    /// </summary>
    public class DbBrake
    {
        /// <summary>
        /// 勾配点を初期化
        /// </summary>
        public DbBrake()
        {
            // An empty table object, so the properties work before any load.
            tblBrakeField = new TblBrake();
        }

        /// <summary>
        /// 勾配点を初期化する
        /// </summary>
        internal DbBrake(TblBrake tblBrake)
        {
            // Keeps the reference passed in. The search methods use this to wrap rows they have
            // already loaded.
            tblBrakeField = tblBrake;
        }

        /// <summary>
        /// 勾配点をロードする
        /// </summary>
        private TblBrake tblBrakeField;

        #region Properties

        /// <summary>
        /// 勾配点ID
        /// </summary>
        public int BrakeID
        {
            get
            {
                return tblBrakeField.BrakeID;
            }
            // Only code in this assembly can set the ID. Outside callers get it from the database.
            internal set
            {
                tblBrakeField.BrakeID = value;
            }
        }

        /// <summary>
        /// 縦断図ID
        /// </summary>
        public int HorizontalID
        {
            get
            {
                return tblBrakeField.HorizontalID;
            }
            set
            {
                tblBrakeField.HorizontalID = value;
            }
        }

        /// <summary>
        /// 測点
        /// </summary>
        public int? BeforStationNO
        {
            // Unlike AfterStationNO, the before-station number is nullable, so a grade point can
            // exist without a before station.
            get
            {
                return tblBrakeField.BeforStationNO;
            }
            set
            {
                tblBrakeField.BeforStationNO = value;
            }
        }

        /// <summary>
        /// 単距離
        /// </summary>
        public Distance BeforAddDist
        {
            get
            {
                return tblBrakeField.BeforAddDist;
            }
            set
            {
                tblBrakeField.BeforAddDist = value;
            }
        }

        /// <summary>
        /// 累距
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                return tblBrakeField.CumulativeDist;
            }
            set
            {
                tblBrakeField.CumulativeDist = value;
            }
        }

        /// <summary>
        /// 測点
        /// </summary>
        public int AfterStationNO
        {
            get
            {
                return tblBrakeField.AfterStationNO;
            }
            set
            {
                tblBrakeField.AfterStationNO = value;
            }
        }

        /// <summary>
        /// 単距離
        /// </summary>
        public Distance AfterAddDist
        {
            get
            {
                return tblBrakeField.AfterAddDist;
            }
            set
            {
                tblBrakeField.AfterAddDist = value;
            }
        }

        #endregion


        #region 縦断勾配点のデータベース処理

        #region static functions

        /// <summary>
        /// 勾配点をデータベースに追加する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="list">　勾配リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbBrake> list)
        {
            // DB勾配リストのTbl勾配リストを生成
            List<TblBrake> tblList = new List<TblBrake>(list.Count);

            // DB勾配リスト分ループする
            foreach (DbBrake item in list)
            {
                // ループするリストの中身をTbl縦断リストに追加する
                tblList.Add(item.tblBrakeField);
            }
            
            // 勾配リストをTbl勾配に変換して勾配リストからDBに格納
            TblBrake.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// 勾配点をデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="id">　勾配点ID</param>
        public static DbBrake SearchDB(DBConnection dbConnection, int id)
        {
            // Stays null when no row has the given ID.
            DbBrake dbBrake = null;

            // DBから勾配点情報を探して勾配点情報に代入
            TblBrake tblBrake = TblBrake.ReadFromDB(dbConnection, id);
            if (tblBrake != null)
            {
                // 勾配点情報をDB勾配点に格納
                dbBrake = new DbBrake(tblBrake);
            }
            return dbBrake;
        }

        /// <summary>
        /// 勾配点を、条件を絞って読み込み
        /// </summary>
        internal static List<DbBrake> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // If the table search returns null, null is passed on. The table search below gets
            // "CumulativeDist" as its third argument, which is the same field
            // CompareByCumulativeDist orders by.
            List<DbBrake> dbBrakeList = null;

            // DBから、条件に会う縦断を全て探して縦断情報に代入
            List<TblBrake> tblBrakeList = TblBrake.SearchDB(dbConnection, searchCondition, "CumulativeDist");
            if (tblBrakeList != null)
            {
                // One wrapper is made for each table object, in the order the table search
                // returned them.
                dbBrakeList = new List<DbBrake>(tblBrakeList.Count);

                // DB縦断リスト分ループする
                foreach (TblBrake tblBrake in tblBrakeList)
                {
                    // 縦断設定
                    dbBrakeList.Add(new DbBrake(tblBrake));
                }
            }

            return dbBrakeList;
        }

        /// <summary>
        /// 勾配点をデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">  接続DB</param>
        /// <param name="id">            勾配点ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes a single grade-point row by its ID.
            TblBrake.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 勾配点リストをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public static List<DbBrake> GetBrakeListFromDB(DBConnection dbConnection, int horizontalID)
        {
            // Filters on the HorizontalID column, so only the grade points with that one ID come
            // back, or null.
            return SearchDB(dbConnection, SqlHelper.MakeID("HorizontalID", horizontalID));
        }

        /// <summary>
        /// 勾配点クラスの累距で比較を行う
        /// </summary>
        /// <param name="lhs">    比較する勾配点データ</param>
        /// <param name="rhs">    比較する勾配点データ</param>
        /// <returns>比較結果</returns>
        public static int CompareByCumulativeDist(DbBrake lhs, DbBrake rhs)
        {
            // Null sorts before any point, and two nulls count as equal. The signature matches
            // Comparison<DbBrake>, so the method can be passed to List.Sort even when the list
            // holds nulls.
            if (lhs == null)
            {
                // 双方がnullならlhs == rhs
                if (rhs == null)
                {
                    return 0;
                }
                //  lhsがnullならlhs < rhs
                return -1;
            }
            
            // A real point on the left and null on the right returns 1, the mirror of the case
            // above.
            if (rhs == null)
            {
                //  rhsがnullならlhs > rhs
                return 1;
            }
            // 比較する勾配点データの累距比較
            if (lhs.CumulativeDist < rhs.CumulativeDist)
            {
                // lhs < rhs
                return -1;
            }

            // Equal cumulative distances fall through to the BrakeID difference. For example,
            // distances 10 and 10 with IDs 4 and 7 give 4 - 7 = -3, so ID 4 sorts first. The same
            // ID gives 0.
            if (lhs.CumulativeDist > rhs.CumulativeDist)
            {
                //  lhs > rhs
                return 1;
            }

            // 等しいので、ブレークID同士の比較
            return lhs.BrakeID - rhs.BrakeID;
        }
        #endregion

        #region object functions

        /// <summary>
        /// 勾配点をデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="id">　勾配点ID</param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // 縦断情報に縦断情報をいれる
            TblBrake tblBrake = TblBrake.ReadFromDB(dbConnection, id);
            // When no row is found, the held object stays as it was and false is returned.
            if (tblBrake != null)
            {
                // 勾配点を設定
                this.tblBrakeField = tblBrake;
                return true;
            }
            return false;
        }


        /// <summary>
        /// 勾配点をデータベースに追加する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // 勾配点を追加
            tblBrakeField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 勾配点をデータベースを更新する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // 勾配点情報をアップデート
            tblBrakeField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 勾配点をデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // 勾配点情報を削除
            tblBrakeField.DeleteFromDB(dbConnection);
        }
        #endregion
        #endregion
    }
}
