/*
 * Wraps one FormCtrlTargetPnt record (TblFormCtrlTargetPnt), which ties a FormCtrlTarget to a
 * composed point and a build form, and passes reads, inserts, updates and deletes to it.
 * Properties read and write the wrapped record directly, so changes reach the database only
 * through AddToDB or UpdateToDB. Static lookups return wrappers by key, by FormCtrlTargetID or by
 * BuildFormID; all except the key lookup go through the string-condition SearchDB. There are two
 * Count overloads: one hands a WHERE condition to the table class, and the other runs its own join
 * against FormCtrlTarget to count points per cross-section.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ObveDex.Mobile.DBManager.Tables;


namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 計測(出来形計測)の管理ポイントの出来形計測用合成点データ
    /// </summary>
    public class DbFormCtrlTargetPnt
	{

        #region フィールド
 
        /// <summary>
        /// テーブルの基底クラス
        /// </summary>
        private TblFormCtrlTargetPnt tblFormCtrlTargetPntField;

        #endregion

		#region プロパティ

        /// <summary>
        /// FormCtrlTargetPntIDを取得
        /// </summary>
        public int FormCtrlTargetPntID
        {
            get { return tblFormCtrlTargetPntField.FormCtrlTargetPntID; }

            // The setter is internal, so code outside this assembly can read the key but cannot
            // assign it.
            internal set
            {
                tblFormCtrlTargetPntField.FormCtrlTargetPntID = value;
            }
        }

        /// <summary>
        /// FormCtrlTargetIDを取得、設定
        /// </summary>
		public int FormCtrlTargetID
		{
			get 
			{
                return tblFormCtrlTargetPntField.FormCtrlTargetID;
			}

			set 
            {
                tblFormCtrlTargetPntField.FormCtrlTargetID = value;
			}
        }

        /// <summary>
        /// BuildFormIDを取得、設定
        /// </summary>
        public int BuildFormID
        {
            get
            {
                return tblFormCtrlTargetPntField.BuildFormID;
            }

            set
            {
                tblFormCtrlTargetPntField.BuildFormID = value;
            }
        }

        /// <summary>
        /// ComposedPntIDを取得、設定
        /// </summary>
        public int ComposedPntID
        {
            get
            {
                return tblFormCtrlTargetPntField.ComposedPntID;
            }
            set
            {
                tblFormCtrlTargetPntField.ComposedPntID = value;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbFormCtrlTargetPnt()
        {
            // Starts from a fresh empty record, so the fields can be filled before AddToDB. The
            // field is never null after this constructor.
            tblFormCtrlTargetPntField = new TblFormCtrlTargetPnt();
        }

        /// <summary>
        /// publicにしないコンストラクタ
        /// </summary>
        /// <param name="tblFormCtrlTargetPnt"></param>
        internal DbFormCtrlTargetPnt(TblFormCtrlTargetPnt tblFormCtrlTargetPnt)
        {
            // Keeps the caller's record instead of a copy. The argument must not be null, because
            // every member dereferences the field.
            tblFormCtrlTargetPntField = tblFormCtrlTargetPnt;
        }

      	#endregion

        #region その他のメソッド

        /// <summary>
        /// リスト内データの一括追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbFormCtrlTargetPnt> list)
        {
            // Passes the wrapped record objects themselves, in list order, so anything the table
            // insert writes onto them is visible through these wrappers. A null list throws at
            // list.Count.
            List<TblFormCtrlTargetPnt> tblList = new List<TblFormCtrlTargetPnt>(list.Count);
            foreach (DbFormCtrlTargetPnt dbFormCtrlTargetPnt in list)
            {
                tblList.Add(dbFormCtrlTargetPnt.tblFormCtrlTargetPntField);
            }
            TblFormCtrlTargetPnt.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">　検索id</param>
        /// <returns></returns>
        public static DbFormCtrlTargetPnt SearchDB(DBConnection dbConnection, int id)
        {
            DbFormCtrlTargetPnt dbFormCtrlTargetPnt = null;
            // Returns null when no row has this id.
            TblFormCtrlTargetPnt tblFormCtrlTargetPnt = TblFormCtrlTargetPnt.ReadFromDB(dbConnection, id);
            if (tblFormCtrlTargetPnt != null)
            {
                dbFormCtrlTargetPnt = new DbFormCtrlTargetPnt(tblFormCtrlTargetPnt);
            }
            return dbFormCtrlTargetPnt;
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件(SQLのWhere句に書く文)</param>
        /// <returns></returns>
        public static List<DbFormCtrlTargetPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbFormCtrlTargetPnt> dbFormCtrlTargetPntList = null;
            // A null result from the table search is returned as null, not as an empty list.
            List<TblFormCtrlTargetPnt> tblFormCtrlTargetPntList = TblFormCtrlTargetPnt.SearchDB(dbConnection, searchCondition);
            if (tblFormCtrlTargetPntList != null)
            {
                dbFormCtrlTargetPntList = new List<DbFormCtrlTargetPnt>(tblFormCtrlTargetPntList.Count);
                foreach (TblFormCtrlTargetPnt tblFormCtrlTargetPnt in tblFormCtrlTargetPntList)
                {
                    // Wraps each record without copying and keeps the table's result order.
                    dbFormCtrlTargetPntList.Add(new DbFormCtrlTargetPnt(tblFormCtrlTargetPnt));
                }
            }
            return dbFormCtrlTargetPntList;
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes one point row by key. DbFormCtrlTarget.DeleteRelatedDataFromDB deletes point
            // rows through TblFormCtrlTargetPnt directly, not through this method.
            return TblFormCtrlTargetPnt.DeleteFromDB(dbConnection, id);
 	    }

        /// <summary> 
        /// 計測(出来形計測)の管理ポイントの出来形計測用合成点データ一覧をDBから取得
        /// </summary>
		/// <param name="formCntrlTargetID">計測(出来形計測)の管理ポイントデータ(対象ベース種類のマッチング)番号</param>
        /// <returns>計測(出来形計測)の管理ポイントの出来形計測用合成点データ番号の一覧</returns>
        public static List<DbFormCtrlTargetPnt> GetFormCtrlTargetPntListFromDB(DBConnection dbConnection, int formCntrlTargetID)
        {
            // Returns every point row of one target. DbFormCtrlTarget.DeleteRelatedDataFromDB
            // selects the same rows with the same FormCtrlTargetID condition when it deletes a
            // target.
            return SearchDB(dbConnection, SqlHelper.MakeID("FormCtrlTargetID", formCntrlTargetID));
        }

        /// <summary> 
        /// 計測(出来形計測)の管理ポイントの出来形計測用合成点データ一覧をDBから取得
        /// </summary>
		/// <param name="buildFormID">BuildFormIDから取得</param>
        /// <returns>計測(出来形計測)の管理ポイントの出来形計測用合成点データ番号の一覧</returns>
        public static List<DbFormCtrlTargetPnt> GetFormCtrlTargetPntListBuildFormIDFromDB(DBConnection dbConnection, int buildFormID)
        {
            // Same path as the FormCtrlTargetID lookup, but filtered on the BuildFormID column.
            // The result may be null.
            return SearchDB(dbConnection, SqlHelper.MakeID("BuildFormID", buildFormID));
        }

        /// <summary>
        /// 総数を調べる
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns>該当数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            // Overload resolution picks this version for a string argument and the join-based
            // version for an int.
            return TblFormCtrlTargetPnt.Count(dbConnection, searchCondition);
        }

        /// <summary>
        /// 総数を調べる(XSectionsIDから取得)
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xsectionsID">XSectionsID</param>
        /// <returns>該当数</returns>
        public static int Count(DBConnection dbConnection, int xsectionsID)
        {
            // An inner join on FormCtrlTargetID counts the point rows whose target has the given
            // XSectionsID. Targets whose XSectionsID is NULL or different contribute nothing. For
            // example, cross-section 7 with two targets holding 3 and 2 points gives 5.
            string command = string.Format(@"SELECT COUNT(*) FROM FormCtrlTargetPnt INNER JOIN FormCtrlTarget ON FormCtrlTargetPnt.FormCtrlTargetID = FormCtrlTarget.FormCtrlTargetID AND FormCtrlTarget.XSectionsID = {0}",
                xsectionsID);
            object result = BaseTables.GetObject(dbConnection, command);
            // A null from GetObject becomes 0. Any other value goes through Convert.ToInt32, which
            // accepts a boxed long or decimal as well as an int.
            if (result == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(result);
            }
        }


        /// <summary>
        /// Id探して見つけたらtblにいれる
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // On a miss, the current record is kept and false is returned.
            TblFormCtrlTargetPnt tbl = TblFormCtrlTargetPnt.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblFormCtrlTargetPntField = tbl;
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
            tblFormCtrlTargetPntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Passes the wrapped record, with any property changes, to the table update.
            tblFormCtrlTargetPntField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the row for the wrapped record through the table class and returns its
            // result.
            return tblFormCtrlTargetPntField.DeleteFromDB(dbConnection);
        }

        #endregion
	}
}
