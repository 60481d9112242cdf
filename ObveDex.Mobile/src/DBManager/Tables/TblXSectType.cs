/*
 * Maps rows of the XSectType table to an object. Each row has an integer key, the XSectionsID it
 * is tied to, a Name and a Number, and property setters raise Modified only on real value changes.
 * Each static helper builds a throwaway instance so the table and key names from the constructor
 * steer the generic code in BaseTables. Besides the usual condition-and-order search, one overload
 * passes a whole command text straight through. For writes, OnSetupParameters declares and
 * OnSetupDatas fills the placeholders of the INSERT and UPDATE text, and OnSetupLastIndentity
 * stores a new row's key.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    class TblXSectType : BaseTables
    {
        /// <summary>
        /// Zero is the unsaved state. The instance DeleteFromDB does nothing unless this is above
        /// zero, and inserts never send it.
        /// </summary>
        int xsectTypeIDField;       //key
        /// <summary>
        /// This holds the id of the Xsections row. Like the key, its setter is internal, so only
        /// code in this assembly can reassign it.
        /// </summary>
        int xsectionsIDField;   //Xsections 
        string nameField;       //name
        int numberField;        //number

        //constructor
        public TblXSectType() :
            base("XSectType", "XSectTypeID")
        {
            xsectTypeIDField = 0;
            xsectionsIDField = 0;
            // Name starts as an empty string rather than null, and OnReadFromDB reads it without a
            // null default.
            nameField = "";
            numberField = 0;
        }

        #region public property
        public int XSectTypeID
        {
            get { return xsectTypeIDField; }
            internal set
            {
                // Assigning an equal value leaves Modified untouched, so rewriting an unchanged
                // value does not flag the row.
                if (xsectTypeIDField != value)
                {
                    xsectTypeIDField = value;
                    Modified = true;
                }
            }
        }

        public int XSectionsID
        {
            get { return xsectionsIDField; }
            internal set
            {
                if (xsectionsIDField != value)
                {
                    xsectionsIDField = value;
                    Modified = true;
                }
            }
        }

        public string Name
        {
            get { return nameField; }
            set
            {
                if (nameField != value)
                {
                    nameField = value;
                    Modified = true;
                }
            }
        }

        public int Number
        {
            get { return numberField; }
            set
            {
                if (numberField != value)
                {
                    numberField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region public method - static
        public static bool AddToDB(DBConnection dbConnection, List<TblXSectType> list)
        {
            TblXSectType obj = new TblXSectType();
            // XSectTypeID is omitted, so these three placeholders must match exactly the
            // parameters OnSetupParameters adds when isUpdate is false.
            string commandText = "INSERT INTO XSectType " +
                "(XSectionsID, Name, Number) " +
                "VALUES (@XSectionsID, @Name, @Number)";

            return obj.AddToDB<TblXSectType>(dbConnection, list, commandText);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblXSectType> list)
        {
            TblXSectType obj = new TblXSectType();

            // Hands this class's key arithmetic, list insert and delete-by-key to the base
            // CopyToDB as delegates, so the shared code uses XSectType's own SQL and key.
            return obj.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// 計算差分的主鍵Id
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static int CalcDiffID(TblXSectType item, int id)
        {
            // Returns the XSectTypeID value minus the given id. For example, 7 minus 4 gives 3.
            return (item.XSectTypeID - id);
        }

        public static TblXSectType ReadFromDB(DBConnection dbConnection, int xsectTypeID)
        {
            TblXSectType obj = new TblXSectType();
            // The key is handed to the generic ReadFromDB, which works from the table and key
            // names set in the constructor.
            return obj.ReadFromDB<TblXSectType>(dbConnection, xsectTypeID);
        }

        public static List<TblXSectType> SearchDB(DBConnection dbConnection)
        {
            TblXSectType obj = new TblXSectType();
            // Passes no search condition and takes its ordering from GetOrderCommandUp. The other
            // overloads let the caller supply the text.
            return obj.SearchDB<TblXSectType>(dbConnection, null, obj.GetOrderCommandUp());
        }

        public static List<TblXSectType> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblXSectType obj = new TblXSectType();

            return obj.SearchDB<TblXSectType>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// Unlike the overload above, this one takes a complete command text instead of a condition
        /// and an order, and gives it unchanged to the base SearchDB.
        /// </summary>
        public static List<TblXSectType> SearchDB(DBConnection dbConnection, string commandText)
        {
            TblXSectType obj = new TblXSectType();

            return obj.SearchDB<TblXSectType>(dbConnection, commandText);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblXSectType obj = new TblXSectType();

            return obj.Count<TblXSectType>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int xsectTypeID)
        {
            TblXSectType obj = new TblXSectType();

            return obj.DeleteFromDB<TblXSectType>(dbConnection, xsectTypeID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblXSectType obj = new TblXSectType();
            return obj.DeleteFromDB<TblXSectType>(dbConnection, searchCondition);
        }

        /// <summary>
        /// 取得組成的各個Key
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblXSectType obj = new TblXSectType();

            return obj.GetPrimarykeyList<TblXSectType>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region public method - non-static
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // All three data columns are rewritten, and the row is chosen by @XSectTypeID, the
            // extra parameter added only when isUpdate is true.
            string commandText = "UPDATE XSectType SET XSectionsID = @XSectionsID, Name = @Name, Number = @Number WHERE XSectTypeID = @XSectTypeID";
            return base.UpdateToDB(dbConnection, commandText);
        }

        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false at once. Otherwise the object is wrapped in a
            // one-item list so that a single insert reuses the batch INSERT text.
            if (dbConnection != null)
            {
                List<TblXSectType> list = new List<TblXSectType>(1);
                list.Add(this);

                return AddToDB(dbConnection, list);
            }
            return false;
        }

        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of zero or less, as the constructor leaves it, returns false without running
            // any query.
            if ((dbConnection != null) && (xsectTypeIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, xsectTypeIDField);

                // Modified is set to true whether or not the delete succeeded, and the key field
                // keeps its old value.
                Modified = true;
                return result;
            }
            return false;
        }
        #endregion

        #region other method - override 
        /// <summary>
        /// 從Class轉變到資料表格式
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand">傳入的sql命令</param>
        /// <param name="isUpdate">是否為更新</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // Names added here must match the placeholders in the INSERT and UPDATE text. No
            // parameter takes the trailing true flag, and likewise no column gets it in
            // GetCreateTable.
            if (isUpdate)
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectTypeID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionsID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Number", SqlTool.DBItemType.Int);
        }

        /// <summary>
        /// 將class的內容填到csCommand
        /// </summary>
        /// <typeparam name="T">小於TblXSectType</typeparam>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand">傳入的sql命令</param>
        /// <param name="isUpdate">是否為更新(需要搜尋的關鍵值)</param>
        /// <param name="input">小於TblXSectType</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter yields the input as a TblXSectType, so its private fields can be read
            // directly instead of through the properties.
            TblXSectType tbl = TConverter<T, TblXSectType>(input);

            if (isUpdate)
                SqlTool.SetObject(sqlCommand, "@XSectTypeID", tbl.xsectTypeIDField);
            SqlTool.SetObject(sqlCommand, "@XSectionsID", tbl.xsectionsIDField);
            SqlTool.SetObject(sqlCommand, "@Name", tbl.nameField);
            SqlTool.SetObject(sqlCommand, "@Number", tbl.numberField);
        }

        /// <summary>
        /// 從資料表格式轉變到Class
        /// </summary>
        /// <param name="reader"></param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first, and the fields are then assigned directly, bypassing the
            // setters, so a freshly read row is not flagged as changed.
            Modified = false;
            xsectTypeIDField = SqlTool.GetInt(reader, KeyName, "XSectTypeID");
            xsectionsIDField = SqlTool.GetInt(reader, KeyName, "XSectionsID");
            nameField = SqlTool.GetString(reader, KeyName, "Name");
            numberField = SqlTool.GetInt(reader, KeyName, "Number");
        }

        /// <summary>
        /// 設定最近新增其的PrimaryKey
        /// </summary>
        /// <typeparam name="T">小於TblXSectType</typeparam>
        /// <param name="dbConnection">資料庫</param>
        /// <param name="input">輸入資料</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblXSectType tbl = TConverter<T, TblXSectType>(input);
            // The field is written directly, so storing the new key does not raise Modified on the
            // item.
            tbl.xsectTypeIDField = BaseTables.GetLastIndentity(dbConnection);
        }
        #endregion

        #region static method
        /// <summary>
        /// 建立資料表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> listItem = new List<SqlCreate>();
            // The key comes first, and the other columns follow the order of the INSERT text
            // before the list is turned into the CREATE text.
            SqlCreate.AddPrimaryKey(ref listItem, "XSectTypeID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listItem, "XSectionsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listItem, "Name", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref listItem, "Number", SqlTool.DBItemType.Int);

            return SqlCreate.GetCreateTable("XSectType", listItem);
        }
        #endregion

    }
}
