/*
 * Base for row classes that each map to one database table named by KeyName, with an integer key
 * column named by KeyNameID. Saving runs through AddToDB and UpdateToDB: a command is given the
 * connection's transaction, its text and prepared parameters once, then each row is bound through
 * OnSetupDatas and executed, with Modified cleared on success. Reads build SELECT text from the
 * two names and create one new T per row, filled by OnReadFromDB. CopyToDB sequences
 * caller-supplied add and delete delegates around gaps reported by a diff delegate. Static helpers
 * run raw command text on the DBConnection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;
namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>各テーブルの基本クラス</summary>
    /// <remarks>各テーブルのデータ構造のインタフェース定義的にこのクラスを使用する。</remarks>
    abstract class BaseTables
    {
        #region 公開プロパティ

        /// <summary>修正フラグ</summary>
        /// <remarks>DB内容を変更した際には修正フラグを立てる。DB保存時は修正フラグが立っているものを対象とする。</remarks>
        public Boolean Modified
        {
            // The flag lives in modifiedField, which UpdateToDB reads and clears directly instead
            // of going through this property.
            get { return modifiedField; }
            set { modifiedField = value; }
        }

        /// <summary>テーブル名称</summary>
        protected string KeyName { get; private set; }

        /// <summary>インデックスキー名称</summary>
        protected string KeyNameID { get; private set; }
        #endregion

        private Boolean modifiedField;

        #region 仮想メソッド
        /// <summary>コマンドパラメータ作成（追加・更新用）</summary>
        protected abstract void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, Boolean isUpdate);

        /// <summary>コマンドパラメータにデータセット（追加・更新用）</summary>
        protected abstract void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, Boolean isUpdate, T input) where T : BaseTables;

        /// <summary>データ読み込み</summary>
        internal abstract void OnReadFromDB(DbDataReader reader);

        /// <summary>最終インデックスキー情報取得</summary>
        protected abstract void OnSetupLastIndentity<T>(DBConnection dbConnection, T input) where T : BaseTables;
        #endregion 仮想メソッド   

        #region コンストラクタ

        /// <summary>
        /// New instances start with Modified set, so an object that was never saved counts as
        /// pending.
        /// </summary>
        public BaseTables(string name, string keyName)
        {
            Modified = true;
            KeyName = name;
            KeyNameID = keyName;
        }

        #endregion コンストラクタ

        #region DB保存処理

        /// <summary>DBにデータを保存する</summary>
        /// <typeparam name="T">リストのクラスタイプ</typeparam>
        /// <param name="list">保存するデータ</param>
        /// <param name="commandText">追加SQLコマンド</param>
        protected bool AddToDB<T>(DBConnection dbConnection, List<T> list, string commandText) where T : BaseTables, new()
        {
            // Returns true whenever the connection and list are non-null, even if some or all rows
            // fail; per-row success shows only in each item's Modified flag.
            if (dbConnection != null && list != null)
            {
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    // Parameters are declared and the command prepared once; the loop below
                    // rebinds only the values for each item.
                    if (SetupParameters(dbConnection, myCommand, commandText, false))
                    {
                        foreach (T item in list)
                        {
                            SetupDatas<T>(dbConnection, myCommand, false, item);
                            int updateCounts = SQLCommandTool.ExecuteNonQuery(myCommand);

                            // A result other than -1 counts as success; only then is the generated
                            // key fetched into the item and its Modified flag cleared.
                            if (updateCounts != -1)
                            {
                                // 処理成功したら、最終インデックスキーを取得する。
                                OnSetupLastIndentity<T>(dbConnection, item);
                                item.Modified = false;
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>コマンドパラメータ作成（追加・更新用）</summary>
        private bool SetupParameters(DBConnection dbConnection, DbCommand sqlCommand, string commandText, bool isUpdate)
        {
            // Order matters: the transaction and text must be set and parameters declared before
            // Prepare is called.
            if (dbConnection != null && sqlCommand != null && !string.IsNullOrEmpty(commandText))
            {
                SqlTool.SetTransaction(dbConnection, sqlCommand);
                sqlCommand.CommandText = commandText;
                // Clearing first keeps OnSetupParameters from adding to parameters already present
                // on the command.
                sqlCommand.Parameters.Clear();

                // 各テーブルのパラメータセットをしてもらう
                OnSetupParameters(dbConnection, ref sqlCommand, isUpdate);

                // 実行
                sqlCommand.Prepare();
                return true;
            }
            return false;
        }

        /// <summary>コマンドパラメータにデータセット（追加・更新用）</summary>
        private bool SetupDatas<T>(DBConnection dbConnection, DbCommand sqlCommand, Boolean isUpdate, T data) where T : BaseTables
        {
            if (sqlCommand != null && data != null)
            {
                // 各テーブルのイベントでパラメータにデータをセットしてもらう
                OnSetupDatas<T>(dbConnection, ref sqlCommand, isUpdate, data);
                return true;
            }
            return false;
        }
        #endregion

        #region 差分取り込み処理
        /// <summary>
        /// <para>差分取り込み処理</para>
        /// <para>差分が取れた場合は、差分分のAddToDBを行い、その後差分分だけDeleteFromDBを行う。</para>
        /// <para>ただし、差分が取れるところが飛び飛びで起こったり、差分が取れた後、取り込む情報がだぶった場合は、AddToDB実行後、出力Queueに登録して最後にまとめてAddToDBする。</para>
        /// <para>差分が取れないところは通常のAddToDBで取り込みPush処理を実施している。</para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbTable">DBテーブル</param>
        /// <param name="list">差分取り込みリスト</param>
        /// <param name="funcCalcDiffID">差分を取得する関数ポインタ</param>
        /// <param name="funcAddToDB">DbAddの関数ポインタ</param>
        /// <param name="funcDeleteFromDB">DBDeleteの関数ポインタ</param>
        /// <returns></returns>
        protected bool CopyToDB<T>(DBConnection dbConnection, List<T> list, OnFuncCalcDiffID<T> funcCalcDiffID, OnFuncAddToDB<T> funcAddToDB, OnfuncDeleteFromDB funcDeleteFromDB) where T : BaseTables, new()
        {
            // funcCalcDiffID(item, index) returning zero means the item matches the position
            // expected from its list index plus the running offset, and such items are batched. A
            // nonzero result flushes the batch, resets the offset from funcCalcDiffID(item, 0),
            // and runs diffID rounds of a single-item add followed by a delete of the id reported
            // for the item. The item is then also queued for the next batch. A negative diffID
            // runs no rounds but still flushes and resets the offset.
            if (dbConnection != null && list != null)
            {
                List<T> addList = new List<T>();
                Int32 addOfffset = 0;
                for (Int32 i = 0; i < list.Count; i++)
                {
                    // Expected position is 1-based; with i=2 and offset 0 the item is checked
                    // against 3.
                    Int32 index = i + 1 + addOfffset;
                    T item = list[i];
                    Int32 diffID = funcCalcDiffID(item, index);
                    if (diffID != 0)
                    {
                        // 飛び（差分）を検出したので、
                        // 差分追加

                        AddToDBList<T>(dbConnection, funcAddToDB, addList);
                        addList.Clear();
                        // Example: if funcCalcDiffID(item, 0) returns 7 for the item at i=2, the
                        // offset becomes 7-3=4, so the item at i=3 is checked against 3+1+4=8.
                        addOfffset = funcCalcDiffID(item, 0) - (i + 1);

                        for (Int32 j = 0; j < diffID; j++)
                        {
                            // DB保存し、
                            AddToDBItem<T>(dbConnection, funcAddToDB, item);

                            // DB削除
                            Int32 deleteDbIndex = funcCalcDiffID(item, 0); // 差分を再取得
                            funcDeleteFromDB(dbConnection, deleteDbIndex);
                        }
                        addList.Add(item);
                    }
                    else
                    {
                        // 通常の追加
                        addList.Add(item);
                    }
                }
                // Flushes whatever is still queued after the last gap, or the whole list when no
                // gap was found.
                AddToDBList<T>(dbConnection, funcAddToDB, addList);
                return true;
            }
            return false;
        }


        /// <summary>
        /// CopyToDB対応のAdd系の実行を行う
        /// <para>格納するItemは1つのみ。</para>
        /// </summary>
        private static void AddToDBItem<T>(DBConnection dbConnection, OnFuncAddToDB<T> funcAddToDB, T item) where T : BaseTables, new()
        {
            List<T> _list = new List<T>();
            _list.Add(item);
            AddToDBList<T>(dbConnection, funcAddToDB, _list);
        }

        /// <summary>
        /// CopyToDB対応のAdd系の実行を行う
        /// <para>引き渡しのList型クラスを実行する。</para>
        /// <para>引き渡しのListのCountが0の場合はSQLを実施しない。</para>
        /// </summary>
        /// <typeparam name="T">ListクラスのT定義</typeparam>
        /// <param name="funcAddToDB">DB保存の関数ポインタ</param>
        /// <param name="addList">引き渡しList型クラス</param>
        private static void AddToDBList<T>(DBConnection dbConnection, OnFuncAddToDB<T> funcAddToDB, List<T> addList) where T : BaseTables, new()
        {
            // Empty batches and a null delegate are skipped silently, so the delegate is never
            // called with no rows.
            if (addList != null && addList.Count > 0)
            {
                if (funcAddToDB != null)
                {
                    funcAddToDB(dbConnection, addList);
                }
            }
        }

        #endregion 差分取り込み処理

        #region 更新処理

        /// <summary>
        /// 子クラスのデータをDBに更新します。
        /// </summary>
        /// <param name="commandText">コマンド</param>
        /// <returns>更新の成功可否を返します。</returns>
        protected bool UpdateToDB(DBConnection dbConnection, string commandText)
        {
            // Rows not marked as modified are skipped and reported as false, the same result as a
            // failed update.
            if (dbConnection != null && modifiedField == true)
            {
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    if (SetupParameters(dbConnection, myCommand, commandText, true))
                    {
                        SetupDatas<BaseTables>(dbConnection, myCommand, true, this);
                        int updateCounts = SQLCommandTool.ExecuteNonQuery(myCommand);
                        // The flag is cleared only when at least one row was affected, so an
                        // update that matched nothing stays pending.
                        if (updateCounts > 0)
                        {
                            modifiedField = false;
                        }
                        return updateCounts > 0;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 子クラスのデータをDBに更新します。
        /// </summary>
        /// <param name="commandText">コマンド</param>
        /// <param name="list">子クラスリストの内容</param>
        /// <returns>更新の成功可否を返します。</returns>
        protected bool UpdateToDB<T>(DBConnection dbConnection, string commandText, List<T> list) where T : BaseTables, new()
        {
            // The Modified check and the flag cleared here belong to this instance, not to the
            // list items, and list is enumerated without a null check.
            if (dbConnection != null && modifiedField == true)
            {
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    if (SetupParameters(dbConnection, myCommand, commandText, true))
                    {
                        bool result = false;
                        foreach (T item in list)
                        {
                            SetupDatas<T>(dbConnection, myCommand, true, item);
                            // Returns true if any single item updated at least one row; items that
                            // matched nothing do not make the result false.
                            if (SQLCommandTool.ExecuteNonQuery(myCommand) > 0)
                            {
                                modifiedField = false;
                                result = true;
                            }
                        }
                        return result;
                    }
                }
            }
            return false;
        }
        #endregion 更新処理

        #region 読取

        /// <summary>DBからデータを取り出す（インデックスキー指定）</summary>
        /// <param name="id">取得したいインデックスキー</param>
        /// <returns>DBクラスを返す。</returns>
        protected internal T ReadFromDB<T>(DBConnection dbConnection, int id) where T : BaseTables, new()
        {
            // Ids of zero or below return null without querying.
            if (dbConnection != null && id > 0)
            {
                // The id is formatted straight into the SQL text; the table and key names come
                // from the constructor.
                string commandText = string.Format("SELECT * FROM {0} WHERE {1} = {2}", KeyName, KeyNameID, id.ToString());
                return ReadFromDBMain<T>(dbConnection, commandText);
            }
            return null;
        }

        /// <summary>DBからデータを取り出す（インデックスキー指定）</summary>
        /// <param name="commandText">コマンド</param>
        /// <returns>DBクラスを返す。</returns>
        private static T ReadFromDBMain<T>(DBConnection dbConnection, string commandText) where T : BaseTables, new()
        {
            // The search yields null when no row matches; SqlTool.GetListHead picks the single
            // result from that list.
            List<T> list = SearchFromDBMain<T>(dbConnection, commandText);
            return SqlTool.GetListHead<T>(list);
        }

        /// <summary>DBからデータを取得</summary>
        /// <typeparam name="T">取り出し時のクラスタイプ</typeparam>
        /// <returns>先頭のデータ</returns>
        protected internal T ReadFromDB<T>(DBConnection dbConnection) where T : BaseTables, new()
        {
            if (dbConnection != null)
            {
                // Has no WHERE clause, so the row returned depends on the order the database
                // returns rows in.
                string commandText = string.Format("SELECT * FROM {0}", KeyName);
                return ReadFromDBMain<T>(dbConnection, commandText);
            }
            return null;
        }

        /// <summary>検索データを取得します。</summary>
        /// <typeparam name="T">取り出し時のクラスタイプ</typeparam>
        /// <param name="searchCondition">SQLのWHERE句引数</param>
        /// <param name="orderCondition">SQLのORDER句引数</param>
        /// <returns>検索結果のリスト</returns>
        protected internal List<T> SearchDB<T>(DBConnection dbConnection, string searchCondition, string orderCondition) where T : BaseTables, new()
        {
            string commandText = string.Format("SELECT * FROM {0}", KeyName);
            // The condition and order text are passed through SqlTool.AddSearchCondition as given.
            commandText = SqlTool.AddSearchCondition(commandText, searchCondition, orderCondition);
            return SearchFromDBMain<T>(dbConnection, commandText);
        }

        /// <summary>検索データを取得します。</summary>
        /// <typeparam name="T">取り出し時のクラスタイプ</typeparam>
        /// <param name="commandText">SQLコマンドの引数</param>
        /// <returns>検索結果のリスト</returns>
        protected List<T> SearchDB<T>(DBConnection dbConnection, string commandText) where T : BaseTables, new()
        {
            return SearchFromDBMain<T>(dbConnection, commandText);
        }

        /// <summary>
        /// 指定されたコマンドを使用してDBから検索します。
        /// <para>失敗した場合、または件数が0の場合はnullが返ります。</para>
        /// </summary>
        /// <typeparam name="T">取り出し時のクラスタイプ</typeparam>
        /// <param name="commandText">sqliteコマンドのタイプ</param>
        /// <returns>データ紐解き後のクラスのリスト</returns>
        private static List<T> SearchFromDBMain<T>(DBConnection dbConnection, string commandText) where T : BaseTables, new()
        {
            if (dbConnection != null)
            {
                // Stays null until the first row is read, so zero matches return null rather than
                // an empty list.
                List<T> list = null;
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, myCommand);
                    myCommand.CommandText = commandText;
                    using (DbDataReader myReader = SQLCommandTool.ExecuteReader(myCommand))
                    {
                        while (myReader.Read())
                        {
                            // SQLで取得したレコードのデータから、各指定の型にあわせるRead（型定義）する必要がある。
                            T item = new T();
                            item.OnReadFromDB(myReader);

                            if (list == null)
                            {
                                list = new List<T>();
                            }
                            list.Add(item);
                        }
                    }
                }
                return list;
            }
            return null;
        }


        /// <summary>
        /// 指定されたコマンドを使用してDBから検索します。
        /// </summary>
        /// <param name="commandText">sqliteコマンドのタイプ</param>
        /// <returns>データ紐解き後の装値。一致数が０ならnull,エラー場合は そんまま　エラー復帰</returns>
        private static object GetObjectMain(DBConnection dbConnection, string commandText)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, myCommand);
                    myCommand.CommandText = commandText;

                    object returnValue = myCommand.ExecuteScalar();
                    // A database NULL result comes back as null, so callers test one value for "no
                    // result".
                    return returnValue == DBNull.Value ? null : returnValue;
                }
            }
            return null;

        }

        /// <summary>
        /// DBからデータの数検索します。
        /// </summary>
        /// <typeparam name="T">検索Type条件</typeparam>
        /// <param name="searchCondition">検索Wher句条件</param>
        /// <returns>件数。取得できない場合は0</returns>
        protected internal int Count<T>(DBConnection dbConnection, string searchCondition) where T : BaseTables, new()
        {
            string commandText = string.Format("SELECT COUNT(*) FROM {0}", KeyName);
            commandText = SqlTool.AddSearchCondition(commandText, searchCondition, null);
            object ret = GetObjectMain(dbConnection, commandText);

            // The SQLite provider returns COUNT(*) as a long, which is narrowed to int; an int
            // result is also accepted, and any other type or null gives 0.
            if (ret is long)
            {
                return ret != null ? (int)(long)ret : 0;
            }

            if (ret is int)
            {
                return ret != null ? (int)ret : 0;
            }

            return 0;
        }

        /// <summary>インデックスキーからデータベースを削除する</summary>
        /// <param name="id">インデックスキー</param>
        /// <returns>1件以上削除された場合にtrueを返します。</returns>
        protected internal bool DeleteFromDB<T>(DBConnection dbConnection, int id) where T : BaseTables, new()
        {
            string commandText = string.Format("DELETE FROM {0} WHERE {1} = {2}", KeyName, KeyNameID, id.ToString());
            // True only when at least one row was deleted.
            return DeleteFromDB(dbConnection, commandText) > 0;
        }

        /// <summary>検索でデータベースを削除する</summary>
        /// <typeparam name="T">削除するクラス</typeparam>
        /// <param name="searchCondition">SQLのWHERE句引数</param>
        /// <returns>削除件数を返します。</returns>
        protected internal int DeleteFromDB<T>(DBConnection dbConnection, string searchCondition) where T : BaseTables, new()
        {
            // The row count comes from SQLCommandTool.ExecuteNonQuery via the static DeleteFromDB.
            string commandText = string.Format("DELETE FROM {0}", KeyName);
            commandText = SqlTool.AddSearchCondition(commandText, searchCondition, null);
            return DeleteFromDB(dbConnection, commandText);
        }

        /// <summary>
        /// Returns the key column values sorted by key, descending when desc is true, skipping
        /// NULLs; no matches give an empty list and only a null connection gives null.
        /// </summary>
        protected internal List<int> GetPrimarykeyList<T>(DBConnection dbConnection, string searchCondition, bool desc) where T : BaseTables, new()
        {
            if (dbConnection != null)
            {
                List<int> ret = new List<int>();
                string commandText = string.Format("SELECT {1} FROM {0}", KeyName, KeyNameID);

                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, myCommand);
                    myCommand.CommandText = commandText;

                    // The filter is added before ORDER BY is appended, which keeps the clauses in
                    // valid SQL order.
                    myCommand.CommandText = SqlTool.AddSearchCondition(myCommand.CommandText, searchCondition, null);
                    myCommand.CommandText += string.Format(" ORDER BY {0}", KeyNameID);

                    if (desc)
                    {
                        myCommand.CommandText += " DESC";
                    }


                    using (DbDataReader myReader = SQLCommandTool.ExecuteReader(myCommand))
                    {
                        while (myReader.Read())
                        {
                            if (myReader[0] != DBNull.Value)
                            {
                                ret.Add(Convert.ToInt32(myReader[0]));
                            }
                        }
                    }
                }
                return ret;
            }
            return null;
        }
        #endregion

        #region テーブル操作
        /// <summary>テーブルの項目数(Column)数を取得します。</summary>
        /// <returns>テーブルの項目数</returns>
        public static int GetColumnCounts(DBConnection dbConnection, string tableName)
        {
            // The connection is used without a null check, so a null connection is not accepted
            // here.
            int tableColumnsNum = 0;
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                using (SqliteCommand command = dbConnection.SqlConnection.CreateCommand())
                {
                    command.CommandText = string.Format("PRAGMA table_info({0})", tableName);
                    tableColumnsNum = 0;

                    using (System.Data.Common.DbDataReader myReader = SQLCommandTool.ExecuteReader(command))
                    {
                        while (myReader.Read())
                        {
                            tableColumnsNum++;
                        }
                    }
                }
            }
            else
            {
                //テーブルの項目数(Column)数を取得
                using (SqliteCommand command = dbConnection.SqlConnection.CreateCommand())
                {
                    // Other database types count columns through the information schema, with the
                    // table name bound as a parameter.
                    command.CommandText = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tableName";
                    command.Parameters.AddWithValue("@tableName", tableName);
                    tableColumnsNum = (int)command.ExecuteScalar();
                }
            }
            return tableColumnsNum;
        }

        #endregion
        /// <summary>DBテーブルにカラムを追加する</summary>
        /// <param name="tableName">テーブル名称</param>
        /// <param name="columnName">カラム名称</param>
        /// <param name="type">追加するカラムタイプ</param>
        /// <returns>true==実行成功、false==実行失敗</returns>
        public static bool AddColumn(DBConnection dbConnection, string tableName, string columnName, SqlTool.DBItemType type)
        {
            // Returns true once the command has run; errors from execution are not caught here, so
            // they reach the caller.
            if (dbConnection != null && !string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(columnName))
            {
                using (SqliteCommand command = dbConnection.SqlConnection.CreateCommand())
                {
                    command.CommandText = SqlCreate.AddColumn(tableName, columnName, type);
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// リスト表示時に昇順で表示するためのArrayListのソートを行う。　（インデックスキー）
        /// </summary>       
        public string GetOrderCommandUp()
        {
            // Produces an ORDER BY fragment such as "ItemID ASC" for a key column named ItemID.
            return string.Format("{0} ASC", KeyNameID);
        }

        #region 子クラス用のリード関数ポインター定義
        /// <summary>
        /// Read callbacks receive the current reader row and accumulate results into ref arguments
        /// that the caller owns.
        /// </summary>
        public delegate void OnRead<T>(DbDataReader reader, ref T t);
        public delegate void OnRead<T2, T3>(DbDataReader reader, ref T2 t2, ref T3 t3);
        public delegate void OnCommand<T>(DBConnection dbConnection, DbCommand sqlCommand, ref List<T> t);



        /// <summary>
        /// The callback runs once per row with the same ref targets; true means the query was
        /// issued, not that any row was read.
        /// </summary>
        internal static bool ReadFromDB<T2, T3>(DBConnection dbConnection, string commandText, OnRead<T2, T3> readFunction, ref T2 t2, ref T3 t3)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand cmd = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, cmd);
                    cmd.CommandText = commandText;
                    using (DbDataReader reader = SQLCommandTool.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            if (readFunction != null)
                            {
                                readFunction(reader, ref t2, ref t3);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Single-target version of the reader loop above; with a null callback the rows are read
        /// and discarded.
        /// </summary>
        internal static bool ReadFromDB<T>(DBConnection dbConnection, string commandText, OnRead<T> readFunction, ref T t)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand cmd = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, cmd);
                    cmd.CommandText = commandText;
                    using (DbDataReader reader = SQLCommandTool.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            if (readFunction != null)
                            {
                                readFunction(reader, ref t);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }



        /// <summary>
        /// The callback receives a command that already has its transaction and text and decides
        /// how to execute it; the command is disposed once the callback returns.
        /// </summary>
        internal static void CreateCommand<T>(DBConnection dbConnection, string commandText, OnCommand<T> readFunction, ref List<T> t) where T : BaseTables, new()
        {
            if (dbConnection != null)
            {
                using (SqliteCommand cmd = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, cmd);
                    cmd.CommandText = commandText;

                    if (readFunction != null)
                    {
                        readFunction(dbConnection, cmd, ref t);
                    }
                }
            }

        }
        #endregion

        #region 一般用
        internal static object GetObject(DBConnection dbConnection, string commandText)
        {
            return GetObjectMain(dbConnection, commandText);
        }

        /// <summary>
        /// Each row must expose the given key column plus PointID and PointType, which become one
        /// DeleteParams; no rows, or invalid arguments, return null.
        /// </summary>
        internal static List<DbCoordBase.DeleteParams> GetCoordDeleteParams(DBConnection dbConnection, string commandText, string keyName, string keyNameID)
        {
            List<DbCoordBase.DeleteParams> ret = null;
            string DBItemKeyNameID = keyNameID;
            if (dbConnection != null && !string.IsNullOrEmpty(commandText) && !string.IsNullOrEmpty(DBItemKeyNameID))
            {
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, myCommand);
                    myCommand.CommandText = commandText;
                    using (DbDataReader myReader = SQLCommandTool.ExecuteReader(myCommand))
                    {
                        while (myReader.Read())
                        {
                            if (ret == null)
                            {
                                ret = new List<DbCoordBase.DeleteParams>();
                            }
                            int id = SqlTool.GetInt(myReader, string.Empty, DBItemKeyNameID);
                            int pId = SqlTool.GetInt(myReader, string.Empty, "PointID");
                            int pType = SqlTool.GetInt(myReader, string.Empty, "PointType");
                            ret.Add(new DbCoordBase.DeleteParams(id, pId, pType));
                        }
                    }
                }
            }
            return ret;
        }

        public static int DeleteFromDB(DBConnection dbConnection, string commandText)
        {
            // A null connection returns 0, the same as a command that affected nothing.
            int ret = 0;
            if (dbConnection != null)
            {
                using (SqliteCommand myCommand = dbConnection.SqlConnection.CreateCommand())
                {
                    SqlTool.SetTransaction(dbConnection, myCommand);
                    myCommand.CommandText = commandText;
                    ret = SQLCommandTool.ExecuteNonQuery(myCommand);
                }
            }
            return ret;
        }
        #endregion
        #region 検索破棄メソッド


        /// <summary>強引に型変更を実施（取り出し値の型変更）</summary>
        protected T2 TConverter<T1, T2>(T1 input)
        {
            // Casting through object unboxes or reference-casts, so T1 and T2 must be compatible
            // at runtime or an InvalidCastException is thrown; null input returns default(T2).
            if (input != null)
            {
                return (T2)(object)input;
            }
            return default(T2);
        }

        /// <summary>データベース内に保存された値を取得する</summary>
        internal static int GetLastIndentity(DBConnection dbConnection)
        {
            int ret = 0;
            // The connection is used without a null check, so callers must pass a live connection.
            using (DbCommand cmd = dbConnection.SqlConnection.CreateCommand())
            {
                // The query joins the connection's open transaction, if any, so it runs in the
                // same transaction as the insert it follows.
                if (dbConnection.Transaction != null)
                {
                    cmd.Transaction = (DbTransaction)dbConnection.Transaction;
                }

                if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
                {
                    // last_insert_rowid() reports the rowid of the latest insert on this
                    // connection, which is why AddToDB asks for it straight after each successful
                    // row.
                    cmd.CommandText = "SELECT last_insert_rowid()";
                }
                else
                {
                    cmd.CommandText = "SELECT @@IDENTITY";
                }
                // Convert.ToInt32 narrows the provider's long result to int.
                ret = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return ret;
        }
        #endregion
        #region CopyToDB

        #region 関数デリゲート
        /// <summary>
        /// id is the expected 1-based position; a return of zero means no gap, and calling with 0
        /// asks for the item's own id, as CopyToDB does.
        /// </summary>
        public delegate Int32 OnFuncCalcDiffID<T>(T item, Int32 id);
        public delegate Boolean OnFuncAddToDB<T>(DBConnection dbConnection, List<T> list);
        public delegate Boolean OnfuncDeleteFromDB(DBConnection dbConnection, Int32 id);

        #endregion 関数デリゲート

        #endregion CopyToDB
    }
}
