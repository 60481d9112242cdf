/*
 * Maps one row of the CrossPnt table to an object: a location type, an inner point number, an
 * optional component type and an optional code. Static methods create a throwaway instance, so the
 * base class works with the CrossPnt table and its CrossPntID key, and supply the INSERT or UPDATE
 * text or the CopyToDB callbacks. The overrides declare and fill the command parameters from a
 * row's fields, store the key from GetLastIndentity into an inserted item, and rebuild a row from
 * a reader, turning stored integers back into the two enums. Setters flag Modified only on a real
 * change, and reading a row clears it.
 */
using System.Data.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.DBManager.Tables {

    /// <summary>
    /// 横断測点テーブルの行
    /// </summary>
    internal class TblCrossPnt : BaseTables {
        /// <summary>
        /// ComponentType and CPCode are nullable here and in the table. LocationType is always set.
        /// </summary>
        private int crossPntIDField;
        private LocationType locationTypeField;
        private int innerPntNumberField;
        private ComponentType? componentTypeField;
        private string cPCodeField;

        /// <summary>
        /// A new row has key 0, so the instance DeleteFromDB refuses it. It also has
        /// LocationType.Center, inner number 0, and no component type or code.
        /// </summary>
        public TblCrossPnt()
                : base(name: "CrossPnt", keyName: "CrossPntID") {
            //constructor
            crossPntIDField = 0;
            locationTypeField = LocationType.Center;
            innerPntNumberField = 0;
            componentTypeField = null;
            cPCodeField = null;
        }

        /// <summary>
        /// 横断測点ID
        /// </summary>
        public int CrossPntID {
            get { return crossPntIDField; }
            // Only this assembly can set the key. As with every setter here, Modified changes only
            // when the value differs.
            internal set {
                if (crossPntIDField != value) {
                    crossPntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 位置種別
        /// </summary>
        public LocationType LocationType {
            get { return locationTypeField; }
            set {
                if (locationTypeField != value) {
                    locationTypeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 内部の測点番号
        /// </summary>
        public int InnerPntNumber {
            get { return innerPntNumberField; }
            set {
                if (innerPntNumberField != value) {
                    innerPntNumberField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 構成要素種別
        /// </summary>
        public ComponentType? ComponentType {
            get { return componentTypeField; }
            set {
                // Lifted enum comparison: null against a value counts as a change, and null
                // against null does not.
                if (componentTypeField != value) {
                    componentTypeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// CP
        /// </summary>
        public string CPCode {
            get { return cPCodeField; }
            set {
                // String != compares contents, so an equal string in another object is not a
                // change.
                if (cPCodeField != value) {
                    cPCodeField = value;
                    Modified = true;
                }
            }
        }

        public static bool AddToDB(DBConnection dbConnection, List<TblCrossPnt> list) {
            //参照渡しするとcsファイルのコードが肥大化するので
            TblCrossPnt dummy = new TblCrossPnt();
            // CrossPntID is not in the column list; OnSetupLastIndentity fills it in after the
            // insert.
            string sqlCommandString = "INSERT INTO CrossPnt (LocationType, InnerPntNumber, ComponentType, CPCode) VALUES (@LocationType, @InnerPntNumber, @ComponentType, @CPCode)";
            return dummy.AddToDB(dbConnection, list, sqlCommandString);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblCrossPnt> list) {
            //参照渡しするとcsファイルのコードが肥大化するので
            TblCrossPnt dummy = new TblCrossPnt();
            // Passes CalcDiffID, the batch AddToDB and the static DeleteFromDB by key to the base
            // CopyToDB, which decides how to use them.
            return dummy.CopyToDB(dbConnection, list, new OnFuncCalcDiffID<TblCrossPnt>(CalcDiffID),
                                  new OnFuncAddToDB<TblCrossPnt>(AddToDB), new OnfuncDeleteFromDB(DeleteFromDB));
        }

        //差分計算メソッド
        private static int CalcDiffID(TblCrossPnt item, int id) {
            // The item's key minus the given id. For example, CrossPntID 8 and id 8 give 0, and
            // CrossPntID 9 and id 8 give 1.
            return item.CrossPntID - id;
        }

        public static TblCrossPnt ReadFromDB(DBConnection dbConnection, int crossPntID) {
            TblCrossPnt dummy = new TblCrossPnt();
            return dummy.ReadFromDB<TblCrossPnt>(dbConnection, crossPntID);
        }

        public static List<TblCrossPnt> SearchDB(DBConnection dbConnection) {
            TblCrossPnt dummy = new TblCrossPnt();
            // No filter. The order comes from the base GetOrderCommandUp.
            return dummy.SearchDB<TblCrossPnt>(dbConnection, null, dummy.GetOrderCommandUp());
        }

        public static List<TblCrossPnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition) {
            TblCrossPnt dummy = new TblCrossPnt();
            return dummy.SearchDB<TblCrossPnt>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition) {
            TblCrossPnt dummy = new TblCrossPnt();
            return dummy.Count<TblCrossPnt>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int crossPntID) {
            TblCrossPnt dummy = new TblCrossPnt();
            return dummy.DeleteFromDB<TblCrossPnt>(dbConnection, crossPntID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition) {
            TblCrossPnt dummy = new TblCrossPnt();
            return dummy.DeleteFromDB<TblCrossPnt>(dbConnection, searchCondition);
        }

        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc) {
            TblCrossPnt dummy = new TblCrossPnt();
            return dummy.GetPrimarykeyList<TblCrossPnt>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// データベースを更新する。
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection) {
            // Writes all four non-key columns to the row found by @CrossPntID.
            string sqlCommandString = "UPDATE CrossPnt SET LocationType = @LocationType, InnerPntNumber = @InnerPntNumber, ComponentType = @ComponentType, CPCode = @CPCode WHERE CrossPntID = @CrossPntID";
            return UpdateToDB(dbConnection, sqlCommandString);
        }

        /// <summary>
        /// データベースに追加する。
        /// </summary>
        public bool AddToDB(DBConnection dbConnection) {
            // A null connection yields false. Otherwise this row is inserted as a one-element list
            // through the static batch AddToDB.
            if (dbConnection != null) {
                List<TblCrossPnt> list = new List<TblCrossPnt>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// データベースから削除する。
        /// </summary>
        public bool DeleteFromDB(DBConnection dbConnection) {
            // Needs a connection and a positive key. After the call, Modified is set to true
            // whatever the result, and the key keeps its value.
            if (dbConnection != null && crossPntIDField > 0) {
                bool ret = DeleteFromDB(dbConnection, crossPntIDField);
                Modified = true;
                return ret;
            }
            else {
                return false;
            }
        }

        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate) {
            // The key parameter exists only for UPDATE. True is passed for ComponentType and
            // CPCode, the two columns GetCreateTable also adds with true.
            if (isUpdate) {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CrossPntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LocationType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@InnerPntNumber", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ComponentType", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CPCode", SqlTool.DBItemType.String, true);
        }

        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input) {
            // Values come from the converted input rather than from this instance, and they must
            // match the parameters declared in OnSetupParameters. The enums are passed as enum
            // values, and their conversion is left to SqlTool.SetObject.
            TblCrossPnt tmp = TConverter<T, TblCrossPnt>(input);
            if (isUpdate) {
                SqlTool.SetObject(sqlCommand, "@CrossPntID", tmp.crossPntIDField); 
            }
            SqlTool.SetObject(sqlCommand, "@LocationType", tmp.locationTypeField); 
            SqlTool.SetObject(sqlCommand, "@InnerPntNumber", tmp.innerPntNumberField); 
            SqlTool.SetObject(sqlCommand, "@ComponentType", tmp.componentTypeField); 
            SqlTool.SetObject(sqlCommand, "@CPCode", tmp.cPCodeField); 
        }

        internal override void OnReadFromDB(DbDataReader reader) {
            // Modified is cleared first, and the fields are assigned directly, so a freshly read
            // row reports no changes. LocationType is cast from whatever integer is stored.
            Modified = false;
            crossPntIDField = SqlTool.GetInt(reader, KeyName, "CrossPntID");
            locationTypeField = (LocationType)SqlTool.GetInt(reader, KeyName, "LocationType");
            innerPntNumberField = SqlTool.GetInt(reader, KeyName, "InnerPntNumber");
            // A null column stays null, and any other integer is cast. For example, a stored 2
            // becomes (ComponentType)2, and no stored value becomes null.
            int? tmp = SqlTool.GetIntNull(reader, KeyName, "ComponentType");
            componentTypeField = tmp.HasValue ? (ComponentType)tmp : (ComponentType?)null;
            cPCodeField = SqlTool.GetString(reader, KeyName, "CPCode", null);
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input) {
            TblCrossPnt tmp = TConverter<T, TblCrossPnt>(input);
            // Writes GetLastIndentity's result into the converted input's key field.
            tmp.crossPntIDField = GetLastIndentity(dbConnection);
        }

        //SQLITE、MSSQLと同じにしておく
        internal static string GetCreateTable(DBConnection.DataBaseType type) {
            // Column list for the create statement: CrossPntID as the primary key, ComponentType
            // and CPCode added with true, and no constraints to other tables.
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref list, "CrossPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "LocationType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "InnerPntNumber", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "ComponentType", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "CPCode", SqlTool.DBItemType.String, true);
            return SqlCreate.GetCreateTable("CrossPnt", list);
        }
    }
}
