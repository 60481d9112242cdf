/*
 * Maps the SoCoordItemInfo table: one row per coordinate, keyed by CoordID, holding Checked and
 * Measured flags, an optional SO_ID, and Attributes and UserDef integers. The static methods build
 * a throwaway instance that hands the table name and key to the BaseTables generics, and the
 * instance AddToDB, UpdateToDB and DeleteFromDB go through them. OnSetupParameters and
 * OnSetupDatas bind the same six columns for inserts and updates, and OnReadFromDB refills the
 * fields directly while clearing Modified. The schema ties CoordID to the Coordinate table with
 * cascading delete and SO_ID to the StakeOut table.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.SQLite;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// 座標ステーキング詳細
    /// </summary>
    class TblSoCoordItemInfo : BaseTables
    {
        #region メンバー
        /// <summary>
        /// Primary key, supplied by the caller rather than generated; it is also the row's link to
        /// the Coordinate table.
        /// </summary>
        private int coordIDField;
        private bool checkedField;
        private bool measuredField;
        /// <summary>
        /// Null leaves the row unlinked. A non-null value must match a StakeOut row because of the
        /// constraint added in GetCreateTable.
        /// </summary>
        private int? sO_IDField;
        private int attributesField;
        /// <summary>
        /// Not set in the constructor, so it starts at the language default of 0, the same value
        /// OnReadFromDB stores for a NULL column.
        /// </summary>
        private int userDefField;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblSoCoordItemInfo()
            : base(SqlConstString.Table_SoCoordItemInfo, SqlConstString.Key_CoordID)
        {
            this.coordIDField = 0;
            this.checkedField = false;
            this.measuredField = false;
            this.sO_IDField = null;
            this.attributesField = 0;
        }
        #endregion

        #region プロパティ

        /// <summary>座標識別子</summary>
        public int CoordID
        {
            get
            {
                return coordIDField;
            }
            set
            {
                // As in every setter here, Modified changes only when the value differs, and no
                // setter ever clears it.
                if (coordIDField != value)
                {
                    coordIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Checked
        /// </summary>
        public bool Checked
        {
            get
            {
                return checkedField;
            }
            set
            {
                if (checkedField != value)
                {
                    checkedField = value;
                    Modified = true;
                }
            }
        }
        public bool Measured
        {
            get
            {
                return measuredField;
            }
            set
            {
                if (measuredField != value)
                {
                    measuredField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// ステーキング識別子
        /// </summary>
        public int? SO_ID
        {
            get
            {
                return sO_IDField;
            }
            set
            {
                // int? comparison counts null-to-value and value-to-null as changes, while
                // null-to-null is no change.
                if (sO_IDField != value)
                {
                    sO_IDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 属性
        /// 
        /// SO_ID含めたPOINTテーブル内の有無
        /// </summary>
        public int Attributes
        {
            get
            {
                return attributesField;
            }
            set
            {
                if (attributesField != value)
                {
                    attributesField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// ユーザー定義
        /// 設計点 or 既知点
        /// </summary>
        public int UserDef
        {
            get
            {
                return userDefField;
            }
            set
            {
                if (userDefField != value)
                {
                    userDefField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region public
        #region public static

        /// <summary>
        /// DBに接続しL テーブルに追加
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <param name="list" >  テーブルへの書き込みデータ</param>
        /// <returns>true 成功, false 失敗</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblSoCoordItemInfo> list)
        {
            TblSoCoordItemInfo tbl = new TblSoCoordItemInfo();
            // CoordID is written explicitly because the key is not generated; it must name an
            // existing coordinate or the foreign key fails. UserDef is among the inserted
            // columns.
            string sqlCmd = "INSERT INTO SoCoordItemInfo (CoordID, Checked, Measured, SO_ID, Attributes, UserDef) VALUES (@CoordID, @Checked, @Measured, @SO_ID, @Attributes, @UserDef)";
            return tbl.AddToDB<TblSoCoordItemInfo>(dbConnection, list, sqlCmd);
        }

        /// <summary>
        /// テーブルから読み込み
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <param name="coordID">座標識別子</param>
        public static TblSoCoordItemInfo ReadFromDB(DBConnection dbConnection, int coordID)
        {
            TblSoCoordItemInfo item = new TblSoCoordItemInfo();
            return item.ReadFromDB<TblSoCoordItemInfo>(dbConnection, coordID);
        }
        /// <summary>
        /// DBに接続
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        public static List<TblSoCoordItemInfo> SearchDB(DBConnection dbConnection)
        {
            TblSoCoordItemInfo tbl = new TblSoCoordItemInfo();
            // Passes a null condition with the ordering from GetOrderCommandUp; the overload below
            // lets the caller choose both.
            return tbl.SearchDB<TblSoCoordItemInfo>(dbConnection, null, tbl.GetOrderCommandUp());
        }
        /// <summary>
        /// DBに接続
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <param name="searchCondition">検索条件(SQLのWHERE句相当 引数無）</param>
        /// <param name="orderCondition">並び替え条件(SQLのORDER BY句相当　引数無)</param>
        /// <returns>検索の結果、見つかったTblSoCoordItemInfoのリスト</returns>
        public static List<TblSoCoordItemInfo> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblSoCoordItemInfo tbl = new TblSoCoordItemInfo();
            return tbl.SearchDB<TblSoCoordItemInfo>(dbConnection, searchCondition, orderCondition);
        }
        /// <summary>
        /// DBに接続
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <param name="searchCondition">検索条件(SQLのWHERE句相当 引数無）</param>
        /// <returns>検索でHITした件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblSoCoordItemInfo item = new TblSoCoordItemInfo();
            return item.Count<TblSoCoordItemInfo>(dbConnection, searchCondition);
        }
        /// <summary>
        /// 指定のデータを削除
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <param name="coordID">削除対象のデータ</param>
        /// <returns>true 成功, false 失敗</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int coordID)
        {
            TblSoCoordItemInfo item = new TblSoCoordItemInfo();
            // Deletes by key value and returns a bool. The string overload below takes a condition
            // instead and returns a row count.
            return item.DeleteFromDB<TblSoCoordItemInfo>(dbConnection, coordID);
        }
        /// <summary>
        /// 指定のデータを削除
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <param name="searchCondition">検索条件(SQLのWHERE句相当 引数無）</param>
        /// <returns>削除した行数</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblSoCoordItemInfo item = new TblSoCoordItemInfo();
            // Unlike TblJobInfo.DeleteFromDB, the condition is passed through without the key
            // column name added in front of it.
            return item.DeleteFromDB<TblSoCoordItemInfo>(dbConnection, searchCondition);
        }

        /// <summary>
        /// IDのリストを取得する（キーの検索あり）
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <param name="searchCondition">検索条件(SQLのWHERE句相当 引数無）</param>
        /// <param name="desc">true 降順で検索, false 昇順で検索（"OrderID"で指定）</param>
        /// <returns>IDのリスト</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblSoCoordItemInfo item = new TblSoCoordItemInfo();
            return item.GetPrimarykeyList<TblSoCoordItemInfo>(dbConnection, searchCondition, desc);
        }

        #endregion
        #region public
        /// <summary>
        /// データベース更新
        /// </summary>
        /// <param name="dbConnection">データベース接続</param>
        /// <returns>true 成功, false 失敗</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // CoordID is only the WHERE key; UserDef is among the updated columns.
            string sqlCommand = "UPDATE SoCoordItemInfo SET Checked = @Checked, Measured = @Measured, SO_ID = @SO_ID, Attributes = @Attributes, UserDef = @UserDef WHERE CoordID = @CoordID";
            // Binds this instance's own fields through OnSetupDatas; if no row has this CoordID,
            // nothing in the table changes.
            return this.UpdateToDB(dbConnection, sqlCommand);
        }
        /// <summary>
        /// テーブルに追記
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <returns>true 成功, false 失敗</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false; otherwise this row is inserted as a one-element
            // list.
            if (dbConnection != null)
            {
                List<TblSoCoordItemInfo> list = new List<TblSoCoordItemInfo>(1);
                list.Add(this);
                return TblSoCoordItemInfo.AddToDB(dbConnection, list);
            }
            return false;
        }
        /// <summary>
        /// DBに接続しL テーブルから削除
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <returns>true 成功, false 失敗</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A CoordID of 0 or less is refused, so a freshly constructed instance, whose CoordID
            // is 0, never deletes anything.
            if (dbConnection != null && this.coordIDField > 0)
            {
                bool result = TblSoCoordItemInfo.DeleteFromDB(dbConnection, this.coordIDField);
                // Modified is set after the delete whatever the result was.
                Modified = true;
                return result;
            }
            return false;
        }
        #endregion

        #endregion

        #region BaseTablesの実装

        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // CoordID, Checked and Measured carry no nullable flag, matching their columns in
            // GetCreateTable; the other three carry the same true flag as their columns there.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaCoordID, SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaChecked, SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaMeasured, SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaSO_ID, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaAttributes, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaUserDef, SqlTool.DBItemType.Int, true);
        }
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblSoCoordItemInfo item = this.TConverter<T, TblSoCoordItemInfo>(input);
            // Fields of the converted item are bound, not this instance's, so one instance binds
            // every row in a list. The update statement uses CoordID only in its WHERE clause.
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaCoordID, item.coordIDField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaChecked, item.checkedField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaMeasured, item.measuredField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaSO_ID, item.sO_IDField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaAttributes, item.attributesField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaUserDef, item.userDefField);
        }

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared and the fields are written directly, bypassing the setters, so a
            // row that has just been read is not marked modified.
            this.Modified = false;
            this.coordIDField = SqlTool.GetInt(reader, this.KeyName, SqlConstString.Field_CoordID);
            this.checkedField = SqlTool.GetBool(reader, this.KeyName, SqlConstString.Field_Checked);
            this.measuredField = SqlTool.GetBool(reader, this.KeyName, SqlConstString.Field_Measured);
            this.sO_IDField = SqlTool.GetIntNull(reader, this.KeyName, SqlConstString.Field_SO_ID);
            int? ret_attribute = SqlTool.GetIntNull(reader, this.KeyName, SqlConstString.Field_Attributes);
            // A NULL Attributes column is stored as 0, so after a read NULL cannot be told apart
            // from a stored 0. SO_ID, by contrast, keeps null.
            this.attributesField = (ret_attribute == null ? 0 : ret_attribute.Value);
            // A NULL UserDef column is read as 0.
            int? ret_userDef = SqlTool.GetIntNull(reader, this.KeyName, SqlConstString.Field_UserDef);
            this.userDefField = (ret_userDef == null ? 0 : ret_userDef.Value);
        }

        /// <summary>
        /// Left empty because CoordID is supplied by the caller, so there is no generated identity
        /// to copy back.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
        }
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();
            // CoordID is both the primary key and a foreign key, so there is at most one row per
            // coordinate.
            SqlCreate.AddPrimaryKey(ref list, SqlConstString.Field_CoordID, SqlTool.DBItemType.Int, false);
            SqlCreate.AddItem(ref list, SqlConstString.Field_Checked, SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref list, SqlConstString.Field_Measured, SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref list, SqlConstString.Field_SO_ID, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, SqlConstString.Field_Attributes, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, SqlConstString.Field_UserDef, SqlTool.DBItemType.Int, true);
            // Deleting a coordinate removes its row here through ON DELETE CASCADE. The SO_ID
            // constraint names no action, so the database's default applies when a referenced
            // StakeOut row is deleted.
            SqlCreate.AddConstraint(ref list, SqlConstString.Field_CoordID, SqlConstString.Table_Coordinate, SqlConstString.Field_CoordID, "ON DELETE CASCADE");
            SqlCreate.AddConstraint(ref list, SqlConstString.Field_SO_ID, SqlConstString.Table_StakeOut, SqlConstString.Field_SO_ID);
            return SqlCreate.GetCreateTable(SqlConstString.Table_SoCoordItemInfo, list);
        }
        #endregion
    }
}
