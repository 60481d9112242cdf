/*
 * Maps rows of the TemplatePnt table to an object. Each row is linked to a BuildFormTemplate
 * through TemplateID and carries a location type, a location number, an optional component type
 * and an optional CPCode. Property setters raise Modified only on real value changes. Each static
 * helper builds a throwaway instance so the table and key names from the constructor drive the
 * generic code in BaseTables. For writes, OnSetupParameters declares and OnSetupDatas fills the
 * same placeholders used by the INSERT and UPDATE text, and the key is added only for updates.
 * OnReadFromDB turns integer columns back into the two enum types, and OnSetupLastIndentity stores
 * a new row's key.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// table-layer TemplatePnt
    /// </summary>
    class TblTemplatePnt : BaseTables
    {
        /// <summary>
        /// Zero is the unsaved state. The instance DeleteFromDB does nothing unless this is above
        /// zero, and inserts never send it.
        /// </summary>
        int templatePntIDField;     //key
        int templateIDField;    //BuildFormTemplate
        /// <summary>
        /// This is stored as an integer column. The constructor defaults it to LocationType.Center
        /// because the enum field cannot be null.
        /// </summary>
        LocationType locationTypeField;
        int locationNumberField;
        /// <summary>
        /// This is nullable so a row can have no component type. Null is written to a column
        /// created with the trailing true flag and read back through GetIntNull.
        /// </summary>
        ComponentType? componentTypeField;
        string cPCodeField;

        //constructor
        public TblTemplatePnt() :
            base("TemplatePnt", "TemplatePntID")
        {
            templatePntIDField = 0;
            templateIDField = 0;
            locationTypeField = LocationType.Center;
            locationNumberField = 0;
            componentTypeField = null;
            // CPCode starts as null, the same value OnReadFromDB falls back to for the CPCode
            // column.
            cPCodeField = null;
        }

        #region public property
        public int TemplatePntID
        {
            get { return templatePntIDField; }
            // The setter is internal, so only code in this assembly can reassign the key.
            internal set
            {
                if (templatePntIDField != value)
                {
                    templatePntIDField = value;
                    Modified = true;
                }
            }
        }

        public int TemplateID
        {
            get { return templateIDField; }
            set
            {
                // Assigning an equal value leaves Modified untouched, so rewriting an unchanged
                // value does not flag the row.
                if (templateIDField != value)
                {
                    templateIDField = value;
                    Modified = true;
                }
            }
        }

        public LocationType LocationType
        {
            get { return locationTypeField; }
            set
            {
                if (locationTypeField != value)
                {
                    locationTypeField = value;
                    Modified = true;
                }
            }
        }

        public int LocationNumber
        {
            get { return locationNumberField; }
            set
            {
                if (locationNumberField != value)
                {
                    locationNumberField = value;
                    Modified = true;
                }
            }
        }

        public ComponentType? ComponentType
        {
            get { return componentTypeField; }
            set
            {
                // The lifted != on ComponentType? treats two nulls as equal, and null against any
                // value as different. Going from null to a value, or back, therefore raises
                // Modified.
                if (componentTypeField != value)
                {
                    componentTypeField = value;
                    Modified = true;
                }
            }
        }

        public string CPCode
        {
            get { return cPCodeField; }
            set
            {
                if (cPCodeField != value)
                {
                    cPCodeField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region public method - static
        public static bool AddToDB(DBConnection dbConnection, List<TblTemplatePnt> list)
        {
            TblTemplatePnt obj = new TblTemplatePnt();
            // TemplatePntID is omitted, so these five placeholders must match exactly the
            // parameters OnSetupParameters adds when isUpdate is false.
            string commandText = "INSERT INTO TemplatePnt " +
                "(TemplateID, LocationType, LocationNumber, ComponentType, CPCode) " +
                "VALUES (@TemplateID, @LocationType, @LocationNumber, @ComponentType, @CPCode)";

            return obj.AddToDB<TblTemplatePnt>(dbConnection, list, commandText);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblTemplatePnt> list)
        {
            TblTemplatePnt obj = new TblTemplatePnt();

            // Hands this class's key arithmetic, list insert and delete-by-key to the base
            // CopyToDB as delegates, so the shared code uses TemplatePnt's own SQL and key.
            return obj.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// 計算差分的主鍵Id
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static int CalcDiffID(TblTemplatePnt item, int id)
        {
            // The result is zero when the item's key equals id and negative when smaller. For key
            // 20 and id 18 it gives 2.
            return (item.TemplatePntID - id);
        }

        public static TblTemplatePnt ReadFromDB(DBConnection dbConnection, int templatePntID)
        {
            TblTemplatePnt obj = new TblTemplatePnt();
            return obj.ReadFromDB<TblTemplatePnt>(dbConnection, templatePntID);
        }

        public static List<TblTemplatePnt> SearchDB(DBConnection dbConnection)
        {
            TblTemplatePnt obj = new TblTemplatePnt();
            // Passes no search condition and takes its ordering from GetOrderCommandUp. The
            // three-argument overload lets the caller supply both.
            return obj.SearchDB<TblTemplatePnt>(dbConnection, null, obj.GetOrderCommandUp());
        }

        public static List<TblTemplatePnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblTemplatePnt obj = new TblTemplatePnt();

            return obj.SearchDB<TblTemplatePnt>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblTemplatePnt obj = new TblTemplatePnt();

            return obj.Count<TblTemplatePnt>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int templatePntID)
        {
            TblTemplatePnt obj = new TblTemplatePnt();

            return obj.DeleteFromDB<TblTemplatePnt>(dbConnection, templatePntID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblTemplatePnt obj = new TblTemplatePnt();
            return obj.DeleteFromDB<TblTemplatePnt>(dbConnection, searchCondition);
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
            TblTemplatePnt obj = new TblTemplatePnt();

            return obj.GetPrimarykeyList<TblTemplatePnt>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region public method - non-static
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // All five data columns are rewritten, and the row is chosen by @TemplatePntID, the
            // sixth parameter that is added only when isUpdate is true.
            string commandText = "UPDATE TemplatePnt SET TemplateID = @TemplateID, " +
                "LocationType = @LocationType, LocationNumber = @LocationNumber, ComponentType = @ComponentType, CPCode = @CPCode WHERE TemplatePntID = @TemplatePntID";
            return base.UpdateToDB(dbConnection, commandText);
        }

        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false at once. Otherwise the object is wrapped in a
            // one-item list so that a single insert reuses the batch INSERT text.
            if (dbConnection != null)
            {
                List<TblTemplatePnt> list = new List<TblTemplatePnt>(1);
                list.Add(this);

                return AddToDB(dbConnection, list);
            }
            return false;
        }

        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of zero or less, as the constructor leaves it, returns false without running
            // any query.
            if ((dbConnection != null) && (templatePntIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, templatePntIDField);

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
            // Parameter names here must match the placeholders in the INSERT and UPDATE text.
            // LocationType is declared as Int because the enum is kept in an integer column.
            if (isUpdate)
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TemplatePntID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TemplateID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LocationType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LocationNumber", SqlTool.DBItemType.Int);
            // Only ComponentType and CPCode pass the trailing true, and they are the two fields
            // that can hold null.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ComponentType", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CPCode", SqlTool.DBItemType.String, true);
        }

        /// <summary>
        /// 將class的內容填到csCommand
        /// </summary>
        /// <typeparam name="T">小於TblTemplatePnt</typeparam>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand">傳入的sql命令</param>
        /// <param name="isUpdate">是否為更新(需要搜尋的關鍵值)</param>
        /// <param name="input">小於TblTemplatePnt</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter yields the input as a TblTemplatePnt, so its private fields can be read
            // directly instead of through the properties.
            TblTemplatePnt tbl = TConverter<T, TblTemplatePnt>(input);

            if (isUpdate)
                SqlTool.SetObject(sqlCommand, "@TemplatePntID", tbl.templatePntIDField);
            SqlTool.SetObject(sqlCommand, "@TemplateID", tbl.templateIDField);
            // The enum fields are handed to SetObject as they are, and SqlTool fits them to the
            // Int parameters declared in OnSetupParameters.
            SqlTool.SetObject(sqlCommand, "@LocationType", tbl.locationTypeField);
            SqlTool.SetObject(sqlCommand, "@LocationNumber", tbl.locationNumberField);
            SqlTool.SetObject(sqlCommand, "@ComponentType", tbl.componentTypeField);
            SqlTool.SetObject(sqlCommand, "@CPCode", tbl.cPCodeField);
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
            templatePntIDField = SqlTool.GetInt(reader, KeyName, "TemplatePntID");
            templateIDField = SqlTool.GetInt(reader, KeyName, "TemplateID");
            // The cast accepts any integer, so a stored number with no matching LocationType
            // member still loads as that raw value.
            locationTypeField = (LocationType)SqlTool.GetInt(reader, KeyName, "LocationType");
            locationNumberField = SqlTool.GetInt(reader, KeyName, "LocationNumber");
            {
                // GetIntNull keeps a database null apart from zero. The conditional below keeps
                // null as null, and any other value, such as 3, becomes (ComponentType)3.
                int? componentType = SqlTool.GetIntNull(reader, KeyName, "ComponentType");
                componentTypeField = (ComponentType?)((componentType == null) ? null : componentType);
            }
            // CPCode passes null as its default, matching the field's starting value in the
            // constructor.
            cPCodeField = SqlTool.GetString(reader, KeyName, "CPCode", null);
        }

        /// <summary>
        /// 設定最近新增其的PrimaryKey
        /// </summary>
        /// <typeparam name="T">小於TblTemplatePnt</typeparam>
        /// <param name="dbConnection">資料庫</param>
        /// <param name="input">輸入資料</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblTemplatePnt tbl = TConverter<T, TblTemplatePnt>(input);
            // The field is written directly, so storing the new key does not raise Modified on the
            // item.
            tbl.templatePntIDField = BaseTables.GetLastIndentity(dbConnection);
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
            // Columns follow the same order as the INSERT text. The trailing true marks the two
            // columns whose fields can be null.
            SqlCreate.AddPrimaryKey(ref listItem, "TemplatePntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listItem, "TemplateID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listItem, "LocationType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listItem, "LocationNumber", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listItem, "ComponentType", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref listItem, "CPCode", SqlTool.DBItemType.String, true);

            // The constraint entry links TemplateID to BuildFormTemplate. It is added after every
            // column and before the list is turned into the CREATE text.
            SqlCreate.AddConstraint(ref listItem, "TemplateID", "BuildFormTemplate");
            return SqlCreate.GetCreateTable("TemplatePnt", listItem);
        }
        #endregion

    }
}
