/*
 * Maps one row of the BuildFormTemplate table to an object and carries its insert, update, copy,
 * read, search, count and delete calls. Each static method builds a throwaway instance, so that
 * the base class's instance methods see the table name and key column given to the constructor,
 * and passes on either the SQL text or the delegates the base needs. The overrides at the end
 * declare the command parameters (OnSetupParameters), copy a row's fields into them
 * (OnSetupDatas), store the key from GetLastIndentity into an inserted item (OnSetupLastIndentity)
 * and load the fields from a reader (OnReadFromDB). Property setters raise Modified only on a real
 * change, and reading a row clears it.
 */
using System.Data.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.DBManager.Tables {

    /// <summary>
    /// 標如図のテンプレートテーブルの行
    /// </summary>
    internal class TblBuildFormTemplate : BaseTables {
        #region 列名
        /// <summary>
        /// Column names of the table. They match the literals in the constructor, the SQL strings,
        /// the parameter names and GetCreateTable, so a renamed column has to be changed in every
        /// one of those places.
        /// </summary>
        internal const string TableName = "BuildFormTemplate";
        internal const string FieldName_TemplateID = "TemplateID";
        internal const string FieldName_XSectionsID = "XSectionsID";
        internal const string FieldName_Number = "Number";
        internal const string FieldName_Name = "Name";
        #endregion

        /// <summary>
        /// Backing fields. The overrides below read and write them directly, which skips the
        /// Modified bookkeeping that the properties do.
        /// </summary>
        private int templateIDField;
        private int xSectionsIDField;
        private int numberField;
        private string nameField;

        /// <summary>
        /// Starts in an unsaved state: key 0, which the instance DeleteFromDB treats as no stored
        /// row, and a null name. The base receives the table name and key column used by its
        /// generic queries.
        /// </summary>
        public TblBuildFormTemplate()
              : base(name: "BuildFormTemplate", keyName: "TemplateID") {
            //constructor
            templateIDField = 0;
            xSectionsIDField = 0;
            numberField = 0;
            nameField = null;
        }

        /// <summary>
        /// テンプレートID
        /// </summary>
        public int TemplateID {
            get { return templateIDField; }
            // Only this assembly can change the key. Like the other setters, it raises Modified
            // only when the value differs, so assigning the same value again leaves the flag as it
            // was.
            internal set {
                if (templateIDField != value) {
                    templateIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 横断図ID
        /// </summary>
        public int XSectionsID {
            get { return xSectionsIDField; }
            set {
                if (xSectionsIDField != value) {
                    xSectionsIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 番号
        /// </summary>
        public int Number {
            get { return numberField; }
            set {
                if (numberField != value) {
                    numberField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// テンプレート名
        /// </summary>
        public string Name {
            get { return nameField; }
            set {
                // String != compares contents, so an equal string held in a different object is
                // not a change. Null against any string is a change.
                if (nameField != value) {
                    nameField = value;
                    Modified = true;
                }
            }
        }

        public static bool AddToDB(DBConnection dbConnection, List<TblBuildFormTemplate> list) {
            //参照渡しするとcsファイルのコードが肥大化するので
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            // TemplateID is not in the column list. The item's key is set afterwards by
            // OnSetupLastIndentity from GetLastIndentity.
            string sqlCommandString = "INSERT INTO BuildFormTemplate (XSectionsID, Number, Name) VALUES (@XSectionsID, @Number, @Name)";
            return dummy.AddToDB(dbConnection, list, sqlCommandString);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblBuildFormTemplate> list) {
            //参照渡しするとcsファイルのコードが肥大化するので
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            // Hands the base three callbacks: CalcDiffID, the batch AddToDB above and the static
            // DeleteFromDB by key. How they are combined is up to the base CopyToDB.
            return dummy.CopyToDB(dbConnection, list, new OnFuncCalcDiffID<TblBuildFormTemplate>(CalcDiffID),
                                  new OnFuncAddToDB<TblBuildFormTemplate>(AddToDB), new OnfuncDeleteFromDB(DeleteFromDB));
        }

        //差分計算メソッド
        private static int CalcDiffID(TblBuildFormTemplate item, int id) {
            // The item's key minus the given id. For example, TemplateID 12 and id 10 give 2, and
            // TemplateID 10 and id 12 give -2.
            return item.TemplateID - id;
        }

        public static TblBuildFormTemplate ReadFromDB(DBConnection dbConnection, int templateID) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            return dummy.ReadFromDB<TblBuildFormTemplate>(dbConnection, templateID);
        }

        public static List<TblBuildFormTemplate> SearchDB(DBConnection dbConnection) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            // No filter. The sort order comes from the base GetOrderCommandUp.
            return dummy.SearchDB<TblBuildFormTemplate>(dbConnection, null, dummy.GetOrderCommandUp());
        }

        public static List<TblBuildFormTemplate> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            return dummy.SearchDB<TblBuildFormTemplate>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            return dummy.Count<TblBuildFormTemplate>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int templateID) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            return dummy.DeleteFromDB<TblBuildFormTemplate>(dbConnection, templateID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            return dummy.DeleteFromDB<TblBuildFormTemplate>(dbConnection, searchCondition);
        }

        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc) {
            TblBuildFormTemplate dummy = new TblBuildFormTemplate();
            return dummy.GetPrimarykeyList<TblBuildFormTemplate>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// データベースを更新する。
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection) {
            // Every non-key column is written, whether it changed or not. The row is found by
            // @TemplateID, which OnSetupParameters declares only for updates.
            string sqlCommandString = "UPDATE BuildFormTemplate SET XSectionsID = @XSectionsID, Number = @Number, Name = @Name WHERE TemplateID = @TemplateID";
            return UpdateToDB(dbConnection, sqlCommandString);
        }

        /// <summary>
        /// データベースに追加する。
        /// </summary>
        public bool AddToDB(DBConnection dbConnection) {
            // A null connection returns false without touching the database. Otherwise the row
            // goes through the static batch insert as a one-element list, so single and batch
            // inserts share one INSERT text.
            if (dbConnection != null) {
                List<TblBuildFormTemplate> list = new List<TblBuildFormTemplate>(1);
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
            // Only a row with a positive key can delete itself; a new item with key 0, or a null
            // connection, returns false. After the call, Modified is set to true whatever the
            // result, and the key field keeps its value.
            if (dbConnection != null && templateIDField > 0) {
                bool ret = DeleteFromDB(dbConnection, templateIDField);
                Modified = true;
                return ret;
            }
            else {
                return false;
            }
        }

        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate) {
            // The key parameter is declared only for UPDATE, whose WHERE clause needs it; the
            // INSERT text has no @TemplateID. The trailing true on @Name is passed for the same
            // column that GetCreateTable creates with true.
            if (isUpdate) {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TemplateID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionsID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Number", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String, true);
        }

        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input) {
            // Values come from the converted input, not from this instance. This matters because
            // the static methods run on a throwaway object. The parameters set here mirror
            // OnSetupParameters, with @TemplateID filled only when isUpdate is true.
            TblBuildFormTemplate tmp = TConverter<T, TblBuildFormTemplate>(input);
            if (isUpdate) {
                SqlTool.SetObject(sqlCommand, "@TemplateID", tmp.templateIDField); 
            }
            SqlTool.SetObject(sqlCommand, "@XSectionsID", tmp.xSectionsIDField); 
            SqlTool.SetObject(sqlCommand, "@Number", tmp.numberField); 
            SqlTool.SetObject(sqlCommand, "@Name", tmp.nameField); 
        }

        internal override void OnReadFromDB(DbDataReader reader) {
            // Modified is cleared first, and the fields are assigned directly instead of through
            // the setters, so a freshly read row reports no changes. Name is read with null as the
            // last argument to GetString.
            Modified = false;
            templateIDField = SqlTool.GetInt(reader, KeyName, "TemplateID");
            xSectionsIDField = SqlTool.GetInt(reader, KeyName, "XSectionsID");
            numberField = SqlTool.GetInt(reader, KeyName, "Number");
            nameField = SqlTool.GetString(reader, KeyName, "Name", null);
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input) {
            TblBuildFormTemplate tmp = TConverter<T, TblBuildFormTemplate>(input);
            // Writes GetLastIndentity's result into the key field of the converted input, not into
            // this throwaway instance.
            tmp.templateIDField = GetLastIndentity(dbConnection);
        }

        //SQLITE、MSSQLと同じにしておく
        internal static string GetCreateTable(DBConnection.DataBaseType type) {
            // Column list for the create statement. TemplateID is the primary key, Name is added
            // with true like its parameter, and a constraint ties XSectionsID to the XSections
            // table.
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref list, "TemplateID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "XSectionsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Number", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Name", SqlTool.DBItemType.String, true);
            SqlCreate.AddConstraint(ref list, "XSectionsID", "XSections");
            return SqlCreate.GetCreateTable("BuildFormTemplate", list);
        }
    }
}
