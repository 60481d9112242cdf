/*
 * Maps rows of the Alignment table (an integer key AlignmentID, a Name and a Note that may be
 * null) to an object whose property setters raise the Modified flag only when a value actually
 * changes. Each static helper builds a throwaway instance, so the table and key names passed to
 * the base constructor steer the shared generic code in BaseTables. For writes, OnSetupParameters
 * declares the command parameters and OnSetupDatas fills them from an instance. Both must name the
 * same placeholders as the INSERT and UPDATE text. OnReadFromDB rebuilds an object from a reader,
 * and OnSetupLastIndentity writes a new row's key back into the item.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    class TblAlignment : BaseTables
    {
        /// <summary>
        /// Zero is the unsaved state set by the constructor, and the instance DeleteFromDB does
        /// nothing unless this is above zero.
        /// </summary>
        int alignmentIDField;   //key
        string nameField;       //Name
        string noteField;       //Note

        //construtor
        public TblAlignment() :
            base("Alignment", "AlignmentID")
        {
            alignmentIDField = 0;
            nameField = string.Empty;
            // Note starts as null rather than empty, the same value OnReadFromDB falls back to
            // when reading the Note column.
            noteField = null;
        }

        #region public property
        public int AlignmentID
        {
            get { return alignmentIDField; }
            // The setter is internal, so only code in this assembly can reassign the key.
            internal set
            {
                // Assigning an equal value leaves Modified untouched, so rewriting an unchanged
                // value does not flag the row.
                if (alignmentIDField != value)
                {
                    alignmentIDField = value;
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

        public string Note
        {
            get { return noteField; }
            set
            {
                if (noteField != value)
                {
                    noteField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region public method - static
        public static bool AddToDB(DBConnection dbConnection, List<TblAlignment> list)
        {
            TblAlignment obj = new TblAlignment();
            // AlignmentID is left out of the insert, so the key never comes from the object.
            // OnSetupLastIndentity is the hook that copies the last identity value back into the
            // item.
            string commandText = "INSERT INTO Alignment " +
                "(Name, Note) " +
                "VALUES (@Name, @Note)";

            return obj.AddToDB<TblAlignment>(dbConnection, list, commandText);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblAlignment> list)
        {
            TblAlignment obj = new TblAlignment();

            // Hands this class's key arithmetic, list insert and delete-by-key to the base
            // CopyToDB as delegates, so the shared code works with Alignment's own SQL and key.
            return obj.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// 計算差分的主鍵Id
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static int CalcDiffID(TblAlignment item, int id)
        {
            // The result is zero when the item's key equals id, positive when it is larger and
            // negative when smaller. For key 12 and id 15 it gives -3.
            return (item.AlignmentID - id);
        }

        public static TblAlignment ReadFromDB(DBConnection dbConnection, int alignmentID)
        {
            TblAlignment obj = new TblAlignment();
            return obj.ReadFromDB<TblAlignment>(dbConnection, alignmentID);
        }

        public static List<TblAlignment> SearchDB(DBConnection dbConnection)
        {
            TblAlignment obj = new TblAlignment();
            // Passes no search condition and takes its ordering text from GetOrderCommandUp. The
            // next overload lets the caller supply both strings.
            return obj.SearchDB<TblAlignment>(dbConnection, null, obj.GetOrderCommandUp());
        }

        public static List<TblAlignment> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblAlignment obj = new TblAlignment();

            return obj.SearchDB<TblAlignment>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblAlignment obj = new TblAlignment();

            return obj.Count<TblAlignment>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int alignmentID)
        {
            TblAlignment obj = new TblAlignment();

            return obj.DeleteFromDB<TblAlignment>(dbConnection, alignmentID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblAlignment obj = new TblAlignment();
            return obj.DeleteFromDB<TblAlignment>(dbConnection, searchCondition);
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
            TblAlignment obj = new TblAlignment();

            return obj.GetPrimarykeyList<TblAlignment>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region public method - non-static
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // The @AlignmentID placeholder in WHERE is why the two parameter overrides add the key
            // only when isUpdate is true. The INSERT text has no such placeholder.
            string commandText = "UPDATE Alignment SET Name = @Name, Note = @Note WHERE AlignmentID = @AlignmentID";
            return base.UpdateToDB(dbConnection, commandText);
        }

        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false at once. Otherwise the object is wrapped in a
            // one-item list so that a single insert reuses the batch INSERT text.
            if (dbConnection != null)
            {
                List<TblAlignment> list = new List<TblAlignment>(1);
                list.Add(this);

                return AddToDB(dbConnection, list);
            }
            return false;
        }

        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of zero or less, as the constructor leaves it, returns false without running
            // any query.
            if ((dbConnection != null) && (alignmentIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, alignmentIDField);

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
            // The trailing true is passed only for @Note, the one column whose field may hold
            // null.
            if (isUpdate)
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
        }

        /// <summary>
        /// 將class的內容填到csCommand
        /// </summary>
        /// <typeparam name="T">小於TblAlignment</typeparam>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand">傳入的sql命令</param>
        /// <param name="isUpdate">是否為更新(需要搜尋的關鍵值)</param>
        /// <param name="input">小於TblAlignment</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter yields the input as a TblAlignment, so its private fields can be read
            // directly instead of through the properties.
            TblAlignment tbl = TConverter<T, TblAlignment>(input);

            if (isUpdate)
                SqlTool.SetObject(sqlCommand, "@AlignmentID", tbl.alignmentIDField);
            SqlTool.SetObject(sqlCommand, "@Name", tbl.nameField);
            SqlTool.SetObject(sqlCommand, "@Note", tbl.noteField);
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
            alignmentIDField = SqlTool.GetInt(reader, KeyName, "AlignmentID");
            nameField = SqlTool.GetString(reader, KeyName, "Name");
            // Note passes null as its default, while Name relies on GetString's own default.
            noteField = SqlTool.GetString(reader, KeyName, "Note", null);
        }

        /// <summary>
        /// 設定最近新增其的PrimaryKey
        /// </summary>
        /// <typeparam name="T">小於TblAlignment</typeparam>
        /// <param name="dbConnection">資料庫</param>
        /// <param name="input">輸入資料</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblAlignment tbl = TConverter<T, TblAlignment>(input);
            // The field is written directly, so storing the new key does not raise Modified on the
            // item.
            tbl.alignmentIDField = BaseTables.GetLastIndentity(dbConnection);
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
            SqlCreate.AddPrimaryKey(ref listItem, "AlignmentID", SqlTool.DBItemType.Int);
            // Name is the only column given the extra false and true flags. Note takes just the
            // trailing true that also marks it in OnSetupParameters.
            SqlCreate.AddItem(ref listItem, "Name", SqlTool.DBItemType.String, false, true);
            SqlCreate.AddItem(ref listItem, "Note", SqlTool.DBItemType.String, true);

            return SqlCreate.GetCreateTable("Alignment", listItem);
        }
        #endregion

    }
}
