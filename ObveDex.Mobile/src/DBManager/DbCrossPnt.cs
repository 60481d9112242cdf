/*
 * Wraps one TblCrossPnt row and passes every property straight through to it. DbComposedPnt builds
 * these wrappers from joined query rows or by ID through SearchDB, and it deletes the cross point
 * row by ID when a composed point holding a CrossPntID is deleted. Static members turn rows into
 * wrappers and hand lists of rows back to TblCrossPnt. Instance members read, insert, update or
 * delete the row held now, and ReadFromDB replaces that row only on success.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 交差点を表すデータベースオブジェクトのクラス。
    /// <para>3DCAD基線にからみる出来形計測図形の交差点。</para>
    /// </summary>
    public class DbCrossPnt
    {
        #region メンバ変数

        /// <summary>
        /// 交差点を表すデータベースオブジェクト。
        /// </summary>
        private TblCrossPnt tblCrossPntField = null;

        #endregion

        #region [public] --------> コンストラクタ

        /// <summary>
        /// 構造体を初期化します。
        /// </summary>
        public DbCrossPnt()
        {
            // A new empty row, which DbComposedPnt.Copy fills in through the properties.
            tblCrossPntField = new TblCrossPnt();
        }

        /// <summary>
        /// 指定された交差点テーブルでコンストラクタを初期化します。
        /// </summary>
        /// <param name="tblCrossPnt">交差点テーブル</param>
        internal DbCrossPnt(TblCrossPnt tblCrossPnt)
        {
            // Holds the given row itself, not a copy, as when DbComposedPnt's read function passes
            // in a row it has just filled from the reader.
            tblCrossPntField = tblCrossPnt;
        }
        #endregion

        #region --------> プロパティ 

        /// <summary>
        /// 交差点IDを取得します。
        /// </summary>
        public int CrossPntID
        {
            get { return tblCrossPntField.CrossPntID; }
            // The setter is internal, and DbComposedPnt.Copy uses it to carry the source ID over
            // to the copy.
            internal set { tblCrossPntField.CrossPntID = value; }
        }

        /// <summary>
        /// 図面上の位置情報を取得・設定します。
        /// </summary>
        public LocationType LocationType
        {
            get { return tblCrossPntField.LocationType; }
            set { tblCrossPntField.LocationType = value; }
        }

        /// <summary>
        /// 補助点番号を取得・設定します。
        /// </summary>
        public int InnerPntNumber
        {
            get { return tblCrossPntField.InnerPntNumber; }
            set { tblCrossPntField.InnerPntNumber = value; }
        }

        /// <summary>
        /// コンポーネント種別を取得・設定します。
        /// </summary>
        public ComponentType? ComponentType
        {
            get { return tblCrossPntField.ComponentType; }
            set {tblCrossPntField.ComponentType = value; }
        }

        /// <summary>
        /// CPコードを取得・設定します。
        /// </summary>
        public string CPCode
        {
            get { return tblCrossPntField.CPCode; }
            set { tblCrossPntField.CPCode = value; }
        }
        #endregion

        #region --------> 一対多の関係がある子テーブルのレコード削除および読み込み関連 

        /// <summary>
        /// 指定されたリストのレコードをテーブルに追加。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="list">追加するデータリスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbCrossPnt> list)
        {
            // A null list throws here at list.Count. The wrappers' own row objects are passed on,
            // not copies.
            List<TblCrossPnt> tblList = new List<TblCrossPnt>(list.Count);

            foreach (DbCrossPnt dbCrossPnt in list)
            {
                tblList.Add(dbCrossPnt.tblCrossPntField);
            }
            TblCrossPnt.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// オブジェクトを指定されたIDで指定テーブルを検索。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">検索するID</param>
        /// <returns>DBオブジェクト</returns>
        public static DbCrossPnt SearchDB(DBConnection dbConnection, int id)
        {
            DbCrossPnt crosspnt = null;

            // A missing row gives null, and DbComposedPnt then keeps the point without a cross
            // point object.
            TblCrossPnt tblCrossPnt = TblCrossPnt.ReadFromDB(dbConnection, id);
            if (tblCrossPnt != null)
            {
                crosspnt = new DbCrossPnt(tblCrossPnt);
            }
            return crosspnt;
        }

        /// <summary>
        /// 指定されたIDレコードをテーブルから削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">削除するID</param>
        /// <returns>削除できない場合はfalseを返す。</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes by ID without loading the row first. DbComposedPnt.DeleteFromDB calls this
            // with the ID stored on its own row.
            return TblCrossPnt.DeleteFromDB(dbConnection, id);
        }
        #endregion

        #region --------> レコード単体の削除および読み込み関連 

        /// <summary>
        /// 指定されたIDをテーブルから読み込む。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="id">検索するID</param>
        /// <returns>読み込めた場合、true</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblCrossPnt tblCrossPnt = TblCrossPnt.ReadFromDB(dbConnection, id);
            // If the read fails, the held row is kept unchanged, so a false return leaves the
            // object's data as it was.
            if (tblCrossPnt != null)
            {
                tblCrossPntField = tblCrossPnt;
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
            // Acts on the row held now, which a successful ReadFromDB may have replaced.
            tblCrossPntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 指定されたレコードを、指定テーブル更新。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblCrossPntField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 指定されたレコードをテーブルから削除。
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <returns>削除できない場合はfalseを返す。</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            return tblCrossPntField.DeleteFromDB(dbConnection);
        }
        #endregion
    }
}
