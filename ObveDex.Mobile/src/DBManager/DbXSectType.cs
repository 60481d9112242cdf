/*
 * Holds one cross-section type record as a TblXSectType object, with ID, XSectionsID, name and
 * number properties passed straight through to it. Static methods wrap and unwrap lists for batch
 * insert and condition search. The name lookup and the template lookup each return a single item
 * or null. Instance methods hand add, update and delete to the held table object, and ReadFromDB
 * swaps that object only when a row was found.
 */
using ObveDex.Mobile.DBManager.Tables;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    ///　横断種別情報
    /// </summary>
    public class DbXSectType
    {
        /// <summary>
        /// DB横断種別インスタンスを初期化する
        /// </summary>
        public DbXSectType()
        {
            // An empty table object, so the properties work before any load.
            this.tblXSectTypeField = new TblXSectType();
        }

        /// <summary>
        /// DB横断データからのインスタンスを初期化する
        /// </summary>
        /// <param name="tblXSectType">　横断モデル</param>
        internal DbXSectType(TblXSectType tblXSectType)
        {
            // Keeps the reference passed in. The searches use this to wrap rows they have already
            // loaded.
            this.tblXSectTypeField = tblXSectType;
        }

        /// <summary>
        /// DB横断種別データを格納するDB横断種別Modelのインスタンス
        /// </summary>
        private TblXSectType tblXSectTypeField;

        #region Properties

        /// <summary>
        /// IDを取得・設定
        /// </summary>
        public int XSectTypeID
        {
            get
            {
                return tblXSectTypeField.XSectTypeID;
            }
            // Only code in this assembly can set the ID. Outside callers get it from the database.
            internal set
            {
                tblXSectTypeField.XSectTypeID = value;
            }
        }

        /// <summary>
        /// 横断IDを取得・設定 
        /// </summary>
        public int XSectionsID
        {
            get
            {
                return tblXSectTypeField.XSectionsID;
            }
            set
            {
                tblXSectTypeField.XSectionsID = value;
            }
        }

        /// <summary>
        /// 横断種別名を取得・設定
        /// </summary>
        public string Name
        {
            get
            {
                return tblXSectTypeField.Name;
            }
            set
            {
                tblXSectTypeField.Name = value;
            }
        }

        /// <summary>
        /// 横断ナンバーを取得・設定
        /// </summary>
        public int Number
        {
            get
            { return tblXSectTypeField.Number; }
            set
            { tblXSectTypeField.Number = value; }
        }

        #endregion


        #region 横断種別情報のデータベース処理

        #region static functions

        /// <summary>
        /// 横断種別情報を横断種別データベースへ登録を行う
        /// </summary>
        /// <param name="dbConnection"></param>     DB接続クラス
        /// <param name="list"></param>             DB横断種別情報リスト
        public static void AddToDB(DBConnection dbConnection, List<DbXSectType> list)
        {
            // TblXSectTypeリストを生成
            List<TblXSectType> tblList = new List<TblXSectType>(list.Count);
            if (tblList != null)
            {
                // DBXSectTypeリストをforeachで全回しシ
                foreach (DbXSectType dbXSectType in list)
                {                    
                    // TblXSectTypeリストに格納
                    tblList.Add(dbXSectType.tblXSectTypeField);
                }
                // TblXSectTypeリストをDBに格納
                TblXSectType.AddToDB(dbConnection, tblList);
            }
        }

        /// <summary>
        /// 横断種別情報を横断種別データベースから取得を行う
        /// </summary>
        /// <param name="dbConnection">     DB接続クラス</param>
        /// <param name="id">               横断種別ID</param>
        /// <returns>DB横断種別クラスのインスタンス</returns>
        public static DbXSectType SearchDB(DBConnection dbConnection, int id)
        {
            // Stays null when no row has the given ID.
            DbXSectType dbXSectType = null;

            // TblXSectTypeから横断種別情報を読み込む
            TblXSectType xsectType = TblXSectType.ReadFromDB(dbConnection, id);
            if (xsectType != null)
            {
                // DB横断種別を作成
                dbXSectType = new DbXSectType(xsectType);
            }

            return dbXSectType;
        }

        /// <summary>
        /// 検索条件にあった横断種別情報データを横断種別データベースから取得を行う
        /// </summary>
        /// <param name="dbConnection">     DB接続クラス</param>
        /// <param name="searchCondition">  検索条件</param>
        /// <returns>DB横断種別リストのインスタンス</returns>
        internal static List<DbXSectType> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // If the table search returns null, null is passed on. An empty table result gives an
            // empty list.
            List<DbXSectType> dbXSectTypeList = null;

            List<TblXSectType> tblList = TblXSectType.SearchDB(dbConnection, searchCondition, null);
            if (tblList != null)
            {
                // DB横断リストを作成
                dbXSectTypeList = new List<DbXSectType>(tblList.Count);
                // One wrapper is made for each table object, in the order returned.
                foreach (TblXSectType xsectType in tblList)
                {
                    // DB横断種別リストに格納
                    dbXSectTypeList.Add(new DbXSectType(xsectType));
                }
            }

            return dbXSectTypeList;
        }

        /// <summary>
        /// 横断図番号で検索
        /// </summary>
        public static DbXSectType SearchDbByName(DBConnection dbConnection, int xsectionsID, string name)
        {
            // Reads every cross-section type using a null condition and filters in memory. It
            // returns the first item whose XSectionsID and Name both match, with Name compared by
            // ordinal string ==, or null.
            List<DbXSectType> list = SearchDB(dbConnection, null);
            if (list != null)
            {
                return list.Find(delegate (DbXSectType xsectType) { return (xsectType.XSectionsID == xsectionsID && xsectType.Name == name); });
            }
            return null;
        }

        /// <summary>
        /// テンプレートを横断図種別から取得
        /// </summary>
        public static DbXSectType SearchDbByTemplateID(DBConnection dbConnection, int templateID)
        {
            DbXSectType retXSectType = null;

            string strWhere;
            // strWhere holds a complete SELECT rather than a condition, and it goes to the
            // two-argument TblXSectType.SearchDB. The query joins XSectType to BuildForm on
            // XSectTypeID and filters on TemplateID.
            strWhere = "SELECT * FROM XSectType " +
                       "INNER JOIN BuildForm ON XSectType.XSectTypeID = BuildForm.XSectTypeID " +
                       "WHERE TemplateID = " + templateID;

            List<TblXSectType> list = TblXSectType.SearchDB(dbConnection, strWhere);
            if (list != null)
            {
                List<DbXSectType> retDbXSectType = null;
                foreach (TblXSectType xsectType in list)
                {
                    // The wrapper list is created only once the first row arrives.
                    if (retDbXSectType == null)
                    {
                        retDbXSectType = new List<DbXSectType>();
                    }
                    retDbXSectType.Add(new DbXSectType(xsectType));
                }

                // When several rows match, only the first one returned is kept. No match gives
                // null.
                if (retDbXSectType != null && retDbXSectType.Count > 0)
                {
                    retXSectType = retDbXSectType[0];
                }
            }

            return retXSectType;
        }

        /// <summary>
        /// 横断種別情報を横断種別データベースから削除を行う
        /// </summary>
        /// <param name="dbConnection">DB接続クラス</param>
        /// <param name="id">削除する横断対象のID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes only this one type row, by its ID.
            TblXSectType.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 現場横断図ごとの横断対象データを横断種別データベースから取得を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        /// <param name="xsectionsID">  現場横断図対象のID</param>
        /// <returns>横断種別リスト</returns>
        public static List<DbXSectType> GetXSectTypeListFromDB(DBConnection dbConnection, int xsectionsID)
        {
            // Filters on XSectionsID, so only the types of one cross-section drawing come back, or
            // null.
            return SearchDB(dbConnection, SqlHelper.MakeID("XSectionsID", xsectionsID));
        }

        /// <summary>
        /// すべて横断対象データを横断種別データベースから取得を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        /// <returns>横断対象リスト</returns>
        public static List<DbXSectType> GetAllXSectTypeFromDB(DBConnection dbConnection, int xsectionsID)
        {
            // Gives the same result as GetXSectTypeListFromDB: only the types with the given
            // xsectionsID.
            return GetXSectTypeListFromDB(dbConnection, xsectionsID);
        }
        #endregion

        #region object functions

        /// <summary>
        /// 横断図データを横断図データベースから読み込みを行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        /// <param name="id">           読み込みを行う対象横断図のID</param>
        /// <returns>判定結果：true（読み込み成功）、false（読み込み失敗）</returns>        
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblXSectType xsectType = TblXSectType.ReadFromDB(dbConnection, id);
            // When no row is found, the held object stays as it was and false is returned.
            if (xsectType != null)
            {
                this.tblXSectTypeField = xsectType;
                return true;
            }
            return false;
        }



        /// <summary>
        /// 横断図データを横断図データベースから追加を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public void AddToDB(DBConnection dbConnection)
        {
            tblXSectTypeField.AddToDB(dbConnection);
        }


        /// <summary>
        /// 横断図データを横断図データベースから更新を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblXSectTypeField.UpdateToDB(dbConnection);
        }


        /// <summary>
        /// 横断図データを横断図データベースから削除を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblXSectTypeField.DeleteFromDB(dbConnection);
        }
        #endregion
        #endregion
    }
}
