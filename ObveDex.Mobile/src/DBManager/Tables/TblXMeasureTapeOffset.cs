/*
 * Maps rows of the XMeasureTapeOffset table to objects and back through the inherited BaseTables
 * operations. Each row holds an XMeasurePntID, a ConnectionOrder and two double offsets. Setters
 * set Modified only on a real change, and OnReadFromDB fills the fields directly after clearing
 * Modified. Static methods create a throwaway instance to reach the generic base operations, while
 * the overrides supply the parameter declarations, value binding and column reads. The
 * XSTapeOffsetID key and four data columns recur in the SQL text, OnSetupParameters, OnSetupDatas,
 * OnReadFromDB and GetCreateTable, which must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// XMeasureTapeOffsetテーブル
    /// </summary>
    class TblXMeasureTapeOffset : BaseTables
    {
        #region フィールド
        /// <summary>
        /// XSTapeOffsetIDフィールド
        /// </summary>
        private int xSTapeOffsetIDField = 0;

        /// <summary>
        /// XMeasurePntIDフィールド
        /// </summary>
        private int xMeasurePntIDField = 0;

        /// <summary>
        /// ConnectionOrderフィールド
        /// </summary>
        private int connectionOrderField = 0;
        /// <summary>
        /// OffsetWフィールド
        /// </summary>
        private double offsetWField = 0;
        /// <summary>
        /// OffsetHフィールド
        /// </summary>
        private double offsetHField = 0;
        #endregion
        #region プロパティ
        /// <summary>
        /// XSTapeOffsetIDプロパティ
        /// </summary>
        public int XSTapeOffsetID
        {
            get
            {
                return xSTapeOffsetIDField;
            }
            // The key setter is internal, and it sets Modified only when the new key differs from
            // the current one.
            internal set
            {
                if (xSTapeOffsetIDField != value)
                {
                    xSTapeOffsetIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// XMeasurePntIDプロパティ
        /// </summary>
        public int XMeasurePntID
        {
            get
            {
                return xMeasurePntIDField;
            }
            // GetCreateTable passes this column to AddConstraint; the value starts at 0 until it
            // is set or read from a row.
            set
            {
                if (xMeasurePntIDField != value)
                {
                    xMeasurePntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// ConnectionOrderプロパティ
        /// </summary>
        public int ConnectionOrder
        {
            get
            {
                return connectionOrderField;
            }
            // ConnectionOrder is a plain int stored in an Int column; setting the same number
            // again leaves Modified unchanged.
            set
            {
                if (connectionOrderField != value)
                {
                    connectionOrderField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// OffsetWプロパティ
        /// </summary>
        public double OffsetW
        {
            get
            {
                return offsetWField;
            }
            // Doubles are compared with !=, and NaN never equals itself, so assigning NaN sets
            // Modified every time, even when the field already holds NaN.
            set
            {
                if (offsetWField != value)
                {
                    offsetWField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// OffsetHプロパティ
        /// </summary>
        public double OffsetH
        {
            get
            {
                return offsetHField;
            }
            // OffsetH has the same double comparison rules as OffsetW, including the NaN case.
            set
            {
                if (offsetHField != value)
                {
                    offsetHField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region インターフェース&I/Fイベントハンドラ
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblXMeasureTapeOffset() 
            : base("XMeasureTapeOffset", "XSTapeOffsetID")
        {
            // The base receives the table name and the key column name XSTapeOffsetID. Key 0 marks
            // an object that the instance DeleteFromDB treats as never saved.
            xSTapeOffsetIDField = 0;
            xMeasurePntIDField = 0;
            connectionOrderField = 0;
            // The offsets start at numeric 0, not at a Distance empty value, because these fields
            // are plain doubles.
            offsetWField = 0;
            offsetHField = 0;
        }

        /// <summary>
        /// AddToDB
        /// </summary>
        /// <param name="list">TblXMeasureTapeOffset list</param>
        /// <returns>true：succeeded</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblXMeasureTapeOffset> list)
        {
            // This instance only reaches the inherited AddToDB; the rows written come from list.
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // The key column is left out of the INSERT, so @XSTapeOffsetID is declared and bound
            // only on the update path.
            String sql = "INSERT INTO XMeasureTapeOffset (" +
                "XMeasurePntID, " +
                "ConnectionOrder, " +
                "OffsetW, " +
                "OffsetH) " +
                "VALUES (" +
                "@XMeasurePntID, " +
                "@ConnectionOrder, " +
                "@OffsetW, " +
                "@OffsetH)";

            return item.AddToDB(dbConnection, list, sql);
        }

        /// <summary>
        /// 他のアライメントＤＢから最新のデータへ統合
        /// </summary>
        /// <param name="list">TblXMeasureTapeOffset list</param>
        /// <returns>true：succeeded</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblXMeasureTapeOffset> list)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // CalcDiffID, the static list AddToDB and a DeleteFromDB overload are passed to the
            // base CopyToDB as delegates.
            return item.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// DiffID
        /// </summary>
        /// <param name="item">TblXMeasureTapeOffset</param>
        /// <param name="id">id</param>
        /// <returns>DiffID</returns>
        private static int CalcDiffID(TblXMeasureTapeOffset item, int id)
        {
            // Returns the key minus id; for example, key 12 and id 10 give 2. The subtraction is
            // unchecked, so values near the opposite int extremes wrap around.
            return item.XSTapeOffsetID - id;
        }

        /// <summary>
        /// ReadFromDB
        /// </summary>
        /// <param name="xSTapeOffsetID">XSTapeOffsetID</param>
        /// <returns>TblXMeasureTapeOffset</returns>
        public new static TblXMeasureTapeOffset ReadFromDB(DBConnection dbConnection, int xSTapeOffsetID)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // The new modifier hides the base member, so the typed result is returned.
            return item.ReadFromDB<TblXMeasureTapeOffset>(dbConnection, xSTapeOffsetID);
        }

        /// <summary>
        /// SearchDB
        /// </summary>
        /// <returns>TblXMeasureTapeOffset list</returns>
        public new static List<TblXMeasureTapeOffset> SearchDB(DBConnection dbConnection)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // No filter is given, and the ordering comes from GetOrderCommandUp.
            return item.SearchDB<TblXMeasureTapeOffset>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// SearchDB
        /// </summary>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び順条件</param>
        /// <returns>TblXMeasureTapeOffset list</returns>
        public new static List<TblXMeasureTapeOffset> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // Both condition strings are passed through unchanged.
            return item.SearchDB<TblXMeasureTapeOffset>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// Count
        /// </summary>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>数</returns>
        public new static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            return item.Count<TblXMeasureTapeOffset>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DeleteFromDB
        /// </summary>
        /// <param name="xSTapeOffsetID">XSTapeOffsetID</param>
        /// <returns>true：succeeded</returns>
        public new static bool DeleteFromDB(DBConnection dbConnection, int xSTapeOffsetID)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // This overload does not check that the key is positive, unlike the instance
            // DeleteFromDB.
            return item.DeleteFromDB<TblXMeasureTapeOffset>(dbConnection, xSTapeOffsetID);
        }

        /// <summary>
        /// DeleteFromDB
        /// </summary>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>削除行数</returns>
        public new static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            // The condition overload returns an int from the base, while the key overload returns
            // a bool.
            return item.DeleteFromDB<TblXMeasureTapeOffset>(dbConnection, searchCondition);
        }

        /// <summary>
        /// GetPrimarykeyList
        /// </summary>
        /// <param name="desc">降順の場合はtrue</param>
        /// <returns>PrimarykeyList</returns>
        public new static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblXMeasureTapeOffset item = new TblXMeasureTapeOffset();

            return item.GetPrimarykeyList<TblXMeasureTapeOffset>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// UpdateToDB
        /// </summary>
        /// <returns>true：succeeded</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // All four data columns are overwritten, and the row is chosen by @XSTapeOffsetID, so
            // the key field must hold the stored row's key.
            String sql = "UPDATE XMeasureTapeOffset " +
                "SET " +
                "XMeasurePntID = @XMeasurePntID, " +
                "ConnectionOrder = @ConnectionOrder, " +
                "OffsetW = @OffsetW, " +
                "OffsetH = @OffsetH " +
                "WHERE XSTapeOffsetID = @XSTapeOffsetID";

            return UpdateToDB(dbConnection, sql);
        }

        /// <summary>
        /// AddToDB
        /// </summary>
        /// <returns>true：succeeded</returns>
		public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false before any list is built.
            if (dbConnection != null)
            {
				// Wrapping this object in a one-element list reuses the static list insert.
				List<TblXMeasureTapeOffset> list = new List<TblXMeasureTapeOffset>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }

            return false;
        }

        /// <summary>
        /// DeleteFromDB
        /// </summary>
        /// <returns>true：succeeded</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A positive key is required; an unsaved object with key 0 returns false and runs no
            // query.
            if (dbConnection != null && xSTapeOffsetIDField > 0)
            {
                bool result = DeleteFromDB(dbConnection, xSTapeOffsetIDField);

                // Modified is set after the delete whatever the result, and the key field keeps
                // its old value.
                Modified = true;

                return result;
            }

            return false;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// パラメーター設定
        /// </summary>
        /// <param name="sqlCommand">SqlCommand</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate == true)
            {
				// This parameter exists only for the UPDATE's WHERE clause.
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSTapeOffsetID", SqlTool.DBItemType.Int);
            }

            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XMeasurePntID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ConnectionOrder", SqlTool.DBItemType.Int);
            // Both offsets are declared Double, like their columns in GetCreateTable.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@OffsetW", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@OffsetH", SqlTool.DBItemType.Double);
        }

        /// <summary>
        /// データ設定
        /// </summary>
        /// <param name="sqlCommand">SqlCommand</param>
        /// <param name="input">TblXMeasureTapeOffset</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // The generic input is converted so its private fields can be read directly.
            TblXMeasureTapeOffset item = TConverter<T, TblXMeasureTapeOffset>(input);

            if (isUpdate == true)
            {
				SqlTool.SetObject(sqlCommand, "@XSTapeOffsetID", item.xSTapeOffsetIDField);
            }

            SqlTool.SetObject(sqlCommand, "@XMeasurePntID", item.xMeasurePntIDField);
            SqlTool.SetObject(sqlCommand, "@ConnectionOrder", item.connectionOrderField);
            // The offsets are bound as raw double values.
            SqlTool.SetObject(sqlCommand, "@OffsetW", item.offsetWField);
            SqlTool.SetObject(sqlCommand, "@OffsetH", item.offsetHField);

        }

        /// <summary>
        /// ReadFromDB
        /// </summary>
        /// <param name="reader">DataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared, and the fields are then set directly, so loading a row does not
            // mark the object modified.
            Modified = false;

            xSTapeOffsetIDField = SqlTool.GetInt(reader, KeyName, "XSTapeOffsetID");
            xMeasurePntIDField = SqlTool.GetInt(reader, KeyName, "XMeasurePntID");
            connectionOrderField = SqlTool.GetInt(reader, KeyName, "ConnectionOrder");
            // The offsets are read through GetDistance and explicitly cast to double, although
            // OnSetupDatas writes them as plain doubles.
            offsetWField = (double)SqlTool.GetDistance(reader, KeyName, "OffsetW");
            offsetHField = (double)SqlTool.GetDistance(reader, KeyName, "OffsetH");
        }

        /// <summary>
        /// 追加したレコードのインデックスを取得する
        /// </summary>
        /// <param name="dbConnection">接続ＤＢ</param>
        /// <param name="input">TblXMeasureTapeOffset</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblXMeasureTapeOffset item = TConverter<T, TblXMeasureTapeOffset>(input);

            // The identity from GetLastIndentity is written straight to the converted item's key
            // field, without touching Modified.
            item.xSTapeOffsetIDField = GetLastIndentity(dbConnection);
        }
        #endregion

        #region 変更禁止
        /// <summary>
        /// CreateTable string
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            // Column definitions are collected in order, starting with the primary key, and then
            // passed with the table name to SqlCreate.GetCreateTable.
            List<SqlCreate> createItem = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref createItem, "XSTapeOffsetID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(
                ref createItem
                , "XMeasurePntID"
                , SqlTool.DBItemType.Int
                );
            SqlCreate.AddItem(
                ref createItem
                , "ConnectionOrder"
                , SqlTool.DBItemType.Int
                );
            SqlCreate.AddItem(
                ref createItem
                , "OffsetW"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "OffsetH"
                , SqlTool.DBItemType.Double
                );
            // The XMeasurePntID column is passed to AddConstraint with the table name given here
            // as its second argument.
            SqlCreate.AddConstraint(ref createItem, "XMeasurePntID", "XMeasurePnt");

            return SqlCreate.GetCreateTable("XMeasureTapeOffset", createItem);
        }
        #endregion
    }
}
