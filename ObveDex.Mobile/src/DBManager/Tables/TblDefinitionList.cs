/*
 * Keeps term entries in the DefinitionList table, each holding a string, an int and a double. The
 * properties are plain accessors with no Modified tracking, and the table has no generated key:
 * Term is the key name passed to the base, and OnSetupLastIndentity does nothing. CopyToDB writes
 * rows with an INSERT through the inherited AddToDB. SearchDB and Count read rows, with
 * OnReadFromDB filling the fields. FloatData goes through the Distance conversions in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// Definition list Table
    /// </summary>
    internal class TblDefinitionList : BaseTables
    {
        private string termField;
        private string strDataField;
        private int intDataField;
        private double floatDataField;

        /// <summary>
        /// Constructor
        /// </summary>
        public TblDefinitionList()
            : base("DefinitionList", "Term")
        {

        }

        /// <summary>
        /// Unlike TblCoordinate, these setters assign without touching Modified.
        /// </summary>
        public string Term
        {
            get { return termField; }
            set { termField = value; }
        }

        public string StrData
        {
            get { return strDataField; }
            set { strDataField = value; }
        }

        public int IntData
        {
            get { return intDataField; }
            set { intDataField = value; }
        }

        public double FloatData
        {
            get { return floatDataField; }
            set { floatDataField = value; }
        }

        // ====================================================



        // 静的メソッド
        /// <summary>
        /// 数を調べる
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="searchCondition">SQL検索条件</param>
        /// <returns>数（-1はエラー）</returns>
        new static public int Count(DBConnection dbConnection, string searchCondition)
        {
            TblDefinitionList table = new TblDefinitionList();

            return table.Count<TblDefinitionList>(dbConnection, searchCondition);
        }


        /// <summary>
        /// Table: DefinissionList
        ///                 
        /// DBをすべて読み込む
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <returns>List of[TblDefinitionList]</returns>
        new static public List<TblDefinitionList> SearchDB(DBConnection dbConnection)
        {
            TblDefinitionList table = new TblDefinitionList();

            // Both conditions are null: no filter and no order condition are passed, so every row
            // is returned.
            return table.SearchDB<TblDefinitionList>(dbConnection, null, null);
        }


        /// <summary>
        /// Table: DefinissionList
        /// 
        /// Definitionテーブルから全レコードをバックアップデータベースへコピー。
        /// </summary>
        /// <param name="dbConnection">DB Connection object</param>
        /// <param name="list">コピーするデータBOX List</param>
        /// <returns>成功したらtrue</returns>
        static public bool CopyToDB(DBConnection dbConnection, List<TblDefinitionList> list)
        {
            TblDefinitionList table = new TblDefinitionList();
            // Inserts each item with its Term given explicitly, because no identity column
            // supplies a key. Existing rows are not deleted or compared first.
            string command = "INSERT INTO DefinitionList (Term, StrData, IntData, FloatData)" +
                                            " VALUES (@Term, @StrData, @IntData, @FloatData)";

            return table.AddToDB(dbConnection, list, command);
        }




        /// <summary>
        /// The same four parameters are declared whether or not isUpdate is set, matching the
        /// INSERT in CopyToDB.
        /// </summary>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Term", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StrData", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@IntData", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FloatData", SqlTool.DBItemType.Double, true);
        }

        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblDefinitionList table = TConverter<T, TblDefinitionList>(input);

            SqlTool.SetObject(sqlCommand, "@Term", table.termField);
            SqlTool.SetObject(sqlCommand, "@StrData", table.strDataField);
            SqlTool.SetObject(sqlCommand, "@IntData", table.intDataField);
            // FloatData is cast to Distance for SetDistance, and is read back through GetDistance
            // and a double cast. The column therefore uses the same conversions as the Distance
            // columns of TblCoordinate.
            SqlTool.SetDistance(sqlCommand, "@FloatData", (Distance)table.floatDataField);
        }


        #region Read From DB

        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;

            // Term and StrData use the three-argument GetString, without the explicit null default
            // that TblCoordinate passes for Note.
            termField = SqlTool.GetString(reader, KeyName, "Term");
            strDataField = SqlTool.GetString(reader, KeyName, "StrData");
            intDataField = SqlTool.GetInt(reader, KeyName, "IntData");
            floatDataField = (double)SqlTool.GetDistance(reader, KeyName, "FloatData");
        }

        #endregion

        /// <summary>
        /// No identity value is copied back, because Term is supplied by the caller.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Nothing to do
        }

        #region for Create Table

        /// <summary>
        /// Get create table command of SQLite
        /// </summary>
        /// <param name="type">Database type</param>
        /// <returns>SQL order string</returns>
        static internal string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();

            // Term is added with AddItem, so this list has no AddPrimaryKey entry, even though
            // Term is the key name given to the base constructor.
            SqlCreate.AddItem(ref list, "Term", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "StrData", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref list, "IntData", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "FloatData", SqlTool.DBItemType.Double, true);

            return SqlCreate.GetCreateTable("DefinitionList", list);
        }

        #endregion
    }

}
