/*
 * Maps one row of the Coordinate table to an object and back. The property setters raise the
 * inherited Modified flag on a real change. The static helpers each create a throwaway
 * TblCoordinate only to reach the generic BaseTables routines for insert, copy, read, search,
 * count and delete. Those routines rely on the overrides here: OnSetupParameters declares the SQL
 * parameters, OnSetupDatas fills them from an item, OnReadFromDB loads the fields from a reader,
 * and OnSetupLastIndentity stores GetLastIndentity in CoordID. The SQL text, the parameter list
 * and GetCreateTable all name the same ten columns, so a column change must touch all of them
 * together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// Table: Coordinate
    /// 
    /// Storrage of the Coordinates, the latitude and longitude corresponds to the PointID of the table Point.
    /// </summary>
    internal class TblCoordinate : BaseTables
    {
        #region 列名
        /// <summary>
        /// Table and column names as constants. Each str-prefixed constant below equals its
        /// FieldName counterpart, so code using either form produces the same SQL text.
        /// </summary>
        internal const string TableName = "Coordinate";
        internal const string CoordIDFieldName = "CoordID";
        internal const string PointIDFieldName = "PointID";
        internal const string NFieldName = "N";
        internal const string EFieldName = "E";
        internal const string ZFieldName = "Z";
        internal const string PointTypeFieldName = "PointType";
        internal const string DataSourceFieldName = "DataSource";
        internal const string RecordedFunctionFieldName = "RecordedFunction";
        internal const string NoteFieldName = "Note";
        internal const string RecDateFieldName = "RecDate";
        internal const string strTableName = TableName;
        internal const string strCoordID = CoordIDFieldName;
        internal const string strPointID = PointIDFieldName;
        internal const string strN = NFieldName;
        internal const string strE = EFieldName;
        internal const string strZ = ZFieldName;
        internal const string strPointType = PointTypeFieldName;
        internal const string strDataSource = DataSourceFieldName;
        internal const string strRecordedFunction = RecordedFunctionFieldName;
        internal const string strNote = NoteFieldName;
        internal const string strRecDate = RecDateFieldName;
        #endregion


        /// <summary>
        /// Backing fields. The override methods read and write them directly, bypassing the
        /// setters, so loading from a reader or storing a new key never goes through the Modified
        /// checks.
        /// </summary>
        private int coordIDField;
        private int pointIDField;
        private Distance nField;
        private Distance eField;
        private Distance zField;
        private int pointTypeField;
        private DataSource dataSourceField;
        private string noteField;
        private RecordedFunction functionField;
        private DateTime? recDateField;

        /// <summary>
        /// Constructor
        /// </summary>
        public TblCoordinate()
            : base("Coordinate", "CoordID")
        {
            // A new object starts with key 0 and empty Distance values for N, E and Z. Instance
            // DeleteFromDB rejects key 0 because it needs a key above 0. The DataSource and
            // RecordedFunction enums start Undefined, and Note and RecDate start null.
            coordIDField = 0;
            pointIDField = 0;
            nField = Distance.DataEmpty;
            eField = Distance.DataEmpty;
            zField = Distance.DataEmpty;
            pointTypeField = 0;
            dataSourceField = DataSource.Undefined;
            noteField = null;
            functionField = RecordedFunction.Undefined;
            recDateField = null;
        }

        // プロパティ

        /// <summary>
        /// データベースのCoordID項目
        /// 
        /// ※主キー
        /// </summary>
        public int CoordID
        {
            // Only code in this assembly can assign the key through the property; OnReadFromDB and
            // OnSetupLastIndentity write the field itself.
            internal set
            {
                // Every setter in this class follows the same pattern: Modified turns true only on
                // a real change, so assigning 5 over 5 leaves the flag as it was.
                if (coordIDField != value)
                {
                    coordIDField = value;
                    Modified = true;
                }
            }
            get { return coordIDField; }
        }

        /// <summary>
        /// データベースのPointID項目
        /// </summary>
        public int PointID
        {
            set
            {
                if (pointIDField != value)
                {
                    pointIDField = value;
                    Modified = true;
                }
            }
            get { return pointIDField; }
        }

        /// <summary>
        /// データベースのN項目
        /// 
        /// 単位：m
        /// </summary>
        public Distance N
        {
            set
            {
                if (nField != value)
                {
                    nField = value;
                    Modified = true;
                }
            }
            get { return nField; }
        }

        /// <summary>
        /// データベースのE項目
        /// 
        /// 単位：m
        /// </summary>
        public Distance E
        {
            set
            {
                if (eField != value)
                {
                    eField = value;
                    Modified = true;
                }
            }
            get { return eField; }
        }

        /// <summary>
        /// データベースのZ項目
        /// 
        /// 単位：m
        /// </summary>
        public Distance Z
        {
            set
            {
                if (zField != value)
                {
                    zField = value;
                    Modified = true;
                }
            }
            get { return zField; }
        }

        /// <summary>
        /// データベースのPointType項目
        /// </summary>
        /// <remarks>
        /// 
        /// 0：Tie Point
        /// 1：Reference point (基準点)
        /// 2：Known on grid
        ///
        /// </remarks>
        public int PointType
        {
            set
            {
                // Any int is accepted; the value is not checked against the three point types
                // listed in the remarks.
                if (pointTypeField != value)
                {
                    pointTypeField = value;
                    Modified = true;
                }
            }
            get { return pointTypeField; }
        }

        /// <summary>
        /// データベースのDataSource項目
        /// </summary>
        public DataSource DataSource
        {
            set
            {
                if (dataSourceField != value)
                {
                    dataSourceField = value;
                    Modified = true;
                }
            }
            get { return dataSourceField; }
        }

        /// <summary>
        /// データベースのNote項目
        /// </summary>
        public string Note
        {
            set
            {
                // String != compares by value, so replacing null with null, or text with equal
                // text, does not mark the row modified.
                if (noteField != value)
                {
                    noteField = value;
                    Modified = true;
                }
            }
            get { return noteField; }
        }

        /// <summary>
        /// データベースのRecordedFunction項目
        /// </summary>
        public RecordedFunction RecordedFunction
        {
            get { return functionField; }
            set
            {
                if (functionField != value)
                {
                    functionField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// データベースのRecDate項目
        /// </summary>
        public DateTime? RecDate
        {
            set
            {
                // Nullable comparison: null to a date or a date to null counts as a change, null
                // to null does not.
                if (recDateField != value)
                {
                    recDateField = value;
                    Modified = true;
                }
            }
            get { return recDateField; }
        }


        // ====================================================



        // 静的メソッド

        /// <summary>
        /// Table: Coordinate
        /// 
        /// Coordinateテーブルへ全レコードを追加する
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="list">追加するデータBOX List</param>
        /// <returns>成功したらtrue</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblCoordinate> list)
        {
            // The INSERT leaves out CoordID, so the database supplies the key and
            // OnSetupLastIndentity copies it into the item afterwards. The parameter names here
            // must match those OnSetupParameters declares when isUpdate is false.
            TblCoordinate table = new TblCoordinate();
            string command = "INSERT INTO Coordinate (PointID, N, E, Z, PointType, DataSource, RecordedFunction, Note, RecDate)" +
                                            " VALUES (@PointID, @N, @E, @Z, @PointType, @DataSource, @RecordedFunction, @Note, @RecDate)";

            return table.AddToDB(dbConnection, list, command);
        }

        /// <summary>
        /// Table: Coordinate
        /// 
        /// Coordinateテーブルからバックアップデータベースへコピー。
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="list">コピーするデータBOX List</param>
        /// <returns>成功したらtrue</returns>
        static public bool CopyToDB(DBConnection dbConnection, List<TblCoordinate> list)
        {
            TblCoordinate table = new TblCoordinate();

            // Passes the base copy routine three callbacks: the key-difference function, plus the
            // AddToDB and DeleteFromDB overloads that match the delegate types it expects.
            return table.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// CoordIDの微差
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static int CalcDiffID(TblCoordinate item, int id)
        {
            // Returns the item's key minus the given id. For example, CoordID 12 with id 10 gives
            // 2, and CoordID 7 with id 10 gives -3.
            return item.CoordID - id;
        }

        /// <summary>
        /// Table: Coordinate
        /// 
        /// DBからCoordIDで検索してデータを読み込む
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="coordID">KEY値</param>
        /// <returns>データ・モデル（見つからない場合はnulをかえす）</returns>
        static public TblCoordinate ReadFromDB(DBConnection dbConnection, int coordID)
        {
            TblCoordinate table = new TblCoordinate();

            // The helper instance only supplies the table and key names; the returned object is a
            // different instance, or null when no row has that CoordID.
            return table.ReadFromDB<TblCoordinate>(dbConnection, coordID);
        }

        /// <summary>
        /// Table: Coordinate
        ///                 
        /// DBをすべて読み込む
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <returns>List of[TblCoordinate]</returns>
        new static public List<TblCoordinate> SearchDB(DBConnection dbConnection)
        {
            TblCoordinate table = new TblCoordinate();

            // Reads every row with no filter, ordered by the clause that GetOrderCommandUp returns
            // for this table.
            return table.SearchDB<TblCoordinate>(dbConnection, null, table.GetOrderCommandUp());
        }

        /// <summary>
        /// DB検索
        /// 
        /// 条件に合うレコードを取得する。
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="searchCondition">SQL検索条件</param>
        /// <param name="orderCondition">SQLオーダー条件</param>
        /// <returns>List of[TblCoordinate]</returns>
        new static public List<TblCoordinate> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblCoordinate table = new TblCoordinate();

            // searchCondition and orderCondition are handed on as SQL text, so they must be valid
            // fragments that use this table's column names, such as the constants above.
            return table.SearchDB<TblCoordinate>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// 数を調べる
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="searchCondition">SQL検索条件</param>
        /// <returns>数（-1はエラー）</returns>
        new static public int Count(DBConnection dbConnection, string searchCondition)
        {
            TblCoordinate table = new TblCoordinate();

            // The helper instance only tells the generic Count which table to query. Per the
            // summary, -1 signals an error, so callers must not treat the result as a plain row
            // count without checking.
            return table.Count<TblCoordinate>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Table: Coordinate
        /// 
        /// DBからデータを削除する
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="coordID">KEY値</param>
        /// <returns>成功したらtrue</returns>
        new static public bool DeleteFromDB(DBConnection dbConnection, int coordID)
        {
            TblCoordinate table = new TblCoordinate();

            return table.DeleteFromDB<TblCoordinate>(dbConnection, coordID);
        }

        /// <summary>
        /// Table: Coordinate
        /// 
        /// 条件に合ったデータを削除する
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="searchCondition">SQL検索条件</param>
        /// <returns>削除数（-1は失敗）</returns>
        new static public int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblCoordinate table = new TblCoordinate();

            return table.DeleteFromDB<TblCoordinate>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Pointに属する全CoordIDのリストを取得する
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="searchCondition">SQL検索条件</param>
        /// <param name="desc">大から、の場合はtrue</param>
        /// <returns>成功したらtrue</returns>
        new static public List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblCoordinate table = new TblCoordinate();

            // Returns only the CoordID values of rows matching searchCondition, in descending
            // order when desc is true and ascending otherwise.
            return table.GetPrimarykeyList<TblCoordinate>(dbConnection, searchCondition, desc);
        }

        #region インスタンスメソッド

        /// <summary>
        /// Table: Coordinate
        /// 
        /// Coordinateテーブルへ全列を更新する.
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <returns>成功したらtrue</returns>
        new public bool UpdateToDB(DBConnection dbConnection)
        {
            // Updates every column of the row chosen by CoordID, so the object must hold a stored
            // key. The @CoordID parameter exists only when OnSetupParameters and OnSetupDatas run
            // with isUpdate true.
            string command = "UPDATE Coordinate SET PointID = @PointID, N = @N, E = @E, Z = @Z, PointType = @PointType, DataSource = @DataSource, RecordedFunction = @RecordedFunction, Note = @Note, RecDate = @RecDate"
                    + " WHERE CoordID = @CoordID";

            return UpdateToDB(dbConnection, command);
        }

        /// <summary>
        /// Table: Coordinate
        /// 
        /// Coordinateテーブルへ全列を追加する.
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <returns>成功したらtrue</returns>
        new public bool AddToDB(DBConnection dbConnection)
        {
            // Wraps this object in a one-item list and reuses the static bulk insert, so single
            // and bulk inserts share one SQL text. A null connection returns false without
            // touching the database.
            if (dbConnection != null)
            {
                List<TblCoordinate> list = new List<TblCoordinate>(1);
                list.Add(this);

                return AddToDB(dbConnection, list);
            }
            return false;
        }



        /// <summary>
        /// Table: Coordinate
        /// 
        /// Coordinateテーブルからデータを削除。
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <returns>成功したらtrue</returns>
        new public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Requires a positive key, so an object never stored or read (CoordID 0) returns
            // false.
            if (dbConnection != null && coordIDField > 0)
            {
                bool rst = DeleteFromDB(dbConnection, coordIDField);

                // Modified is set to true after the delete, whatever its result, so the object
                // reports itself as changed afterwards.
                Modified = true;

                return rst;
            }

            return false;
        }
        #endregion

        #region オーバーライドメソッド

        /// <summary>
        /// Create parameters of SQL
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="sqlCommand">SQL command</param>
        /// <param name="isUpdate">True is in updating</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate)
        {
            // The parameter set must match the SQL text. @CoordID is added only for UPDATE, whose
            // WHERE clause needs it, because the INSERT names no key column. N, E, Z, Note and
            // RecDate carry the extra true argument, as they do in GetCreateTable.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CoordID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@N", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@E", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Z", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DataSource", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RecordedFunction", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RecDate", SqlTool.DBItemType.DateTime, true);

        }

        /// <summary>
        /// データをセットする
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="sqlCommand">SQL command</param>
        /// <param name="isUpdate">True is in updateing</param>
        /// <param name="input">update or insert data</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Converts the generic input to this type, so the values come from the item being
            // saved and not from the helper instance that runs this method.
            TblCoordinate table = TConverter<T, TblCoordinate>(input);

            if (isUpdate)
            {
                // Mirrors OnSetupParameters: the key value is set only when the @CoordID parameter
                // was declared for an update.
                SqlTool.SetObject(sqlCommand, "@CoordID", table.coordIDField);
            }

            SqlTool.SetObject(sqlCommand, "@PointID", table.pointIDField);
            // The three Distance fields use SetDistance and RecDate uses SetDateTime. The ints and
            // enums go through SetObject.
            SqlTool.SetDistance(sqlCommand, "@N", table.nField);
            SqlTool.SetDistance(sqlCommand, "@E", table.eField);
            SqlTool.SetDistance(sqlCommand, "@Z", table.zField);
            SqlTool.SetObject(sqlCommand, "@PointType", table.pointTypeField);
            SqlTool.SetObject(sqlCommand, "@DataSource", table.dataSourceField);
            SqlTool.SetObject(sqlCommand, "@RecordedFunction", table.functionField);
            SqlTool.SetObject(sqlCommand, "@Note", table.noteField);
            SqlTool.SetDateTime(sqlCommand, "@RecDate", table.recDateField);

        }

        #region Read From DB

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first and the fields are then written directly, so a freshly
            // read object reports no changes.
            Modified = false;

            coordIDField = SqlTool.GetInt(reader, KeyName, "CoordID");
            pointIDField = SqlTool.GetInt(reader, KeyName, "PointID");
            nField = SqlTool.GetDistance(reader, KeyName, "N");
            eField = SqlTool.GetDistance(reader, KeyName, "E");
            zField = SqlTool.GetDistance(reader, KeyName, "Z");
            pointTypeField = SqlTool.GetInt(reader, KeyName, "PointType");
            // Enums are read as int and cast. Casting an int to an enum does not throw, so a
            // stored number with no named member becomes an unnamed enum value.
            dataSourceField = (DataSource)SqlTool.GetInt(reader, KeyName, "DataSource");
            functionField = (RecordedFunction)SqlTool.GetInt(reader, KeyName, "RecordedFunction");
            recDateField = SqlTool.GetDateTimeNull(reader, KeyName, "RecDate");
            noteField = SqlTool.GetString(reader, KeyName, "Note", null);
        }

        #endregion

        /// <summary>
        /// Setup last indentity
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Writes GetLastIndentity into the converted item's key field, not into the helper
            // instance that runs this method.
            TblCoordinate table = TConverter<T, TblCoordinate>(input);

            table.coordIDField = GetLastIndentity(dbConnection);
        }

        #endregion

        #region for Create Table

        /// <summary>
        /// Get create table command of SQLite
        /// </summary>
        /// <param name="type">Database type</param>
        /// <returns>SQL order string</returns>
        static internal string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();

            // CoordID is the only column added as a primary key. The other columns follow the same
            // order and types as OnSetupParameters.
            SqlCreate.AddPrimaryKey(ref list, "CoordID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "PointID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "N", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref list, "E", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref list, "Z", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref list, "PointType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "DataSource", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "RecordedFunction", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Note", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref list, "RecDate", SqlTool.DBItemType.DateTime, true);
            // Ties PointID to PointNameControl through a constraint entry.
            SqlCreate.AddConstraint(ref list, "PointID", "PointNameControl");

            return SqlCreate.GetCreateTable("Coordinate", list);
        }

        #endregion

    }
}
