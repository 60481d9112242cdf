/*
 * Wraps one TblCRS row holding coordinate reference settings, and every property read and write
 * goes straight through to that row, so the wrapper keeps no data of its own. Static members turn
 * rows that TblCRS reads by ID or by a condition string into wrappers, and hand lists of wrapped
 * rows back to TblCRS for insertion. Instance members read, insert, update or delete whichever row
 * is held at the time, and ReadFromDB replaces that row only when the read finds one.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 座標参照系の設定を表すデータベースオブジェクトのクラス。
    /// </summary>
    public class DbCRS
    {
        #region メンバ変数

        /// <summary>
        /// 座標参照系の設定を表すデータベースオブジェクト。
        /// </summary>
        private TblCRS tblCRSField = null;
        #endregion

        #region [public] --------> コンストラクタ

        /// <summary>
        /// 構造体を初期化します。
        /// </summary>
        public DbCRS()
        {
            // A fresh empty row, so the properties can be filled in before AddToDB inserts it.
            tblCRSField = new TblCRS();
        }

        /// <summary>
        /// 指定された座標参照系テーブルでコンストラクタを初期化します。
        /// </summary>
        /// <param name="tblCRS">座標参照系テーブル</param>
        internal DbCRS(TblCRS tblCRS)
        {
            // Keeps the given row object itself rather than a copy, so edits made through this
            // wrapper also change the caller's row.
            tblCRSField = tblCRS;
        }
        #endregion

        #region --------> プロパティ 

        /// <summary>
        /// CRS設定IDを取得します。
        /// </summary>
        public int CrsID
        {
            get { return tblCRSField.CrsID; }
            // The setter is internal, so outside code can read the ID but only this assembly can
            // assign it.
            internal set { tblCRSField.CrsID = value; }
        }

        /// <summary>
        /// CRS名を取得・設定します。
        /// </summary>
        public string CrsName
        {
            get { return tblCRSField.CrsName; }
            set { tblCRSField.CrsName = value; }
        }

        /// <summary>
        /// 地理的参照系を取得・設定します。
        /// </summary>
        public string GeodeticDatum
        {
            get { return tblCRSField.GeodeticDatum; }
            set { tblCRSField.GeodeticDatum = value; }
        }

        /// <summary>
        /// 平面直角座標系を取得・設定します。
        /// </summary>
        public string HorizontalCoordSys
        {
            get { return tblCRSField.HorizontalCoordSys; }
            set { tblCRSField.HorizontalCoordSys = value; }
        }
        
        /// <summary>
        /// 高さの基準面を取得・設定します。
        /// </summary>
        public string VerticalDatumStdName
        {
            get { return tblCRSField.VerticalDatumStdName; }
            set { tblCRSField.VerticalDatumStdName = value; }
        }

        /// <summary>
        /// 高さの基準面への加算値を取得・設定します。
        /// </summary>
        public Distance VerticalDatumDiffer
        {
            get { return tblCRSField.VerticalDatumDiffer; }
            set { tblCRSField.VerticalDatumDiffer = value; }
        }
        
        /// <summary>
        /// 平均海水面の標高を取得・設定します。
        /// </summary>
        public string VerticalCoordSys
        {
            get { return tblCRSField.VerticalCoordSys; }
            set { tblCRSField.VerticalCoordSys = value; }
        }

        /// <summary>
        /// 注釈を取得・設定します。
        /// </summary>
        public string Remark
        {
            get { return tblCRSField.Remark; }
            set { tblCRSField.Remark = value; }
        }
        #endregion

        #region --------> 一対多の関係がある子テーブルのレコード削除および読み込み関連 

        /// <summary>
        /// 指定されたリストのレコードをテーブルに追加。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="list">追加するデータリスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbCRS> list)
        {
            // The list is presized to the input count, and a null list throws here at list.Count
            // before anything is written.
            List<TblCRS> tblList = new List<TblCRS>(list.Count);

            foreach (DbCRS dbCRS in list)
            {
                // Adds the wrapped row objects themselves, so TblCRS.AddToDB works on the same
                // instances these wrappers hold.
                tblList.Add(dbCRS.tblCRSField);
            }
            // This call is still made for an empty input list, and it then receives an empty row
            // list.
            TblCRS.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// オブジェクトを指定されたIDで指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">検索するID</param>
        /// <returns>データベース・オブジェクト</returns>
        public static DbCRS SearchDB(DBConnection dbConnection, int id)
        {
            DbCRS dbCRS = null;

            TblCRS tblCRS = TblCRS.ReadFromDB(dbConnection, id);
            // A missing ID gives null from TblCRS.ReadFromDB, and this method then returns null
            // rather than an empty wrapper.
            if (tblCRS != null)
            {
                dbCRS = new DbCRS(tblCRS);
            }
            return dbCRS;
        }

        /// <summary>
        /// 指定されたIDレコードをテーブルから削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">削除するID</param>
        /// <returns>削除できない場合はfalseを返す。</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            return TblCRS.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定されたコマンドを使用して指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索コマンド</param>
        /// <returns>検索結果のリスト</returns>
        internal static List<DbCRS> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbCRS> list = null;

            List<TblCRS> tblList = TblCRS.SearchDB(dbConnection, searchCondition, null);
            // A null result from the table search is passed on as null. Otherwise each row is
            // wrapped in the same order, so a search with no hits returns an empty list.
            if (tblList != null)
            {
                list = new List<DbCRS>(tblList.Count);

                foreach (TblCRS tblCRS in tblList)
                {
                    list.Add(new DbCRS(tblCRS));
                }
            }
            return list;
        }

        /// <summary>
        /// 全ての座標参照系リストを取得。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <returns>座標参照系リスト</returns>
        public static List<DbCRS> GetCRSListFromDB(DBConnection dbConnection)
        {
            // Passes null as the condition and leaves its meaning to TblCRS.SearchDB.
            return SearchDB(dbConnection, null);
        }

        /// <summary>
        /// 指定された名称で座標参照系リストを取得。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="name">座標参照系名</param>
        /// <returns>座標参照系リスト</returns>
        public static List<DbCRS> SearchDbByName(DBConnection dbConnection, string name)
        {
            // SqlHelper.MakeString builds the condition on the CrsName column from the given name,
            // and the string overload of SearchDB then wraps each matching row.
            string cmd = SqlHelper.MakeString("CrsName", name);
            return DbCRS.SearchDB(dbConnection, cmd);
        }
        #endregion

        #region --------> レコード単体の削除および読み込み関連 

        /// <summary>
        /// 指定されたIDをテーブルから読み込む。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">検索するID</param>
        /// <returns>読み込めたならtrue</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblCRS tblCRS = TblCRS.ReadFromDB(dbConnection, id);
            // If the read fails, the current row is kept, so a false return leaves the object's
            // data as it was.
            if (tblCRS != null)
            {
                tblCRSField = tblCRS;
                return true;
            }
            return false;
        }

        /// <summary>
        /// レコードをテーブルに追加。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // This method, UpdateToDB and DeleteFromDB all act on whichever row is held now, so
            // after a successful ReadFromDB they target the row that was read, not the one created
            // by the constructor.
            tblCRSField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 指定されたレコードを、指定テーブル更新。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblCRSField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 指定されたレコードをテーブルから削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <returns>削除できない場合はfalseを返す。</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            return tblCRSField.DeleteFromDB(dbConnection);
        }
        #endregion
    }
}
