/*
 * Maps one row of the ComposedPnt table to an object. Each row belongs to a BuildForm row and can
 * point to a TemplatePnt row and a CrossPnt row. Static methods build a throwaway instance and
 * pass on to the base class either the SQL text or the CalcDiffID, AddToDB and DeleteFromDB
 * delegates. The overrides declare and fill the command parameters from a row's fields, write the
 * key from GetLastIndentity back into an inserted item, and load a row from a reader. Four columns
 * are nullable and carried as nullable fields; the slope type is an enum kept as an integer, and
 * the two distances are stored as doubles.
 */
using System.Data.Common;
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables {

    /// <summary>
    /// 標如図の合成点テーブルの行
    /// </summary>
    internal class TblComposedPnt : BaseTables {
        /// <summary>
        /// The nullable fields (TemplatePntID, CrossPntID, Existence, Controled) match the columns
        /// that GetCreateTable and OnSetupParameters mark with true. The two Distance fields go to
        /// Double columns.
        /// </summary>
        private int composedPntIDField;
        private int buildFormIDField;
        private int? templatePntIDField;
        private int? crossPntIDField;
        private bool? existenceField;
        private SlopeType slopeTypeField;
        private Distance cLOffsetField;
        private Distance hField;
        private bool? controledField;

        /// <summary>
        /// Defaults for an unsaved row: key 0, so the instance DeleteFromDB refuses it; no template
        /// point, cross point, existence or control flag; PercentWidth as the slope type; and
        /// Distance.DataEmpty for both distances.
        /// </summary>
        public TblComposedPnt()
                : base(name: "ComposedPnt", keyName: "ComposedPntID") {
            //constructor
            composedPntIDField = 0;
            buildFormIDField = 0;
            templatePntIDField = null;
            crossPntIDField = null;
            existenceField = null;
            slopeTypeField = SlopeType.PercentWidth;
            cLOffsetField = Distance.DataEmpty;
            hField = Distance.DataEmpty;
            controledField = null;
        }

        /// <summary>
        /// 合成点ID
        /// </summary>
        public int ComposedPntID {
            get { return composedPntIDField; }
            // Only this assembly can change the key. Each setter raises Modified only when the new
            // value differs, so assigning an equal value leaves the flag alone.
            internal set {
                if (composedPntIDField != value) {
                    composedPntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 標準図ID
        /// </summary>
        public int BuildFormID {
            get { return buildFormIDField; }
            set {
                if (buildFormIDField != value) {
                    buildFormIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// ﾃﾝﾌﾟﾚｰﾄ点ID
        /// </summary>
        public int? TemplatePntID {
            get { return templatePntIDField; }
            set {
                // Nullable comparison: null against 5 is a change, while null against null and 5
                // against 5 are not.
                if (templatePntIDField != value) {
                    templatePntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 横断点ID
        /// </summary>
        public int? CrossPntID {
            get { return crossPntIDField; }
            set {
                if (crossPntIDField != value) {
                    crossPntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 存在
        /// </summary>
        public bool? Existence {
            get { return existenceField; }
            set {
                if (existenceField != value) {
                    existenceField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 定規方法
        /// </summary>
        public SlopeType SlopeType {
            get { return slopeTypeField; }
            set {
                if (slopeTypeField != value) {
                    slopeTypeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// CLからのオフセット
        /// </summary>
        public Distance CLOffset {
            get { return cLOffsetField; }
            set {
                // CLOffset is stored in a Double column and read back with SqlTool.GetDistance.
                if (cLOffsetField != value) {
                    cLOffsetField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// H
        /// </summary>
        public Distance H {
            get { return hField; }
            set {
                if (hField != value) {
                    hField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 2 Point ControledかどうかのFlag.
        /// </summary>
        public bool? Controled {
            get { return controledField; }
            set {
                if (controledField != value) {
                    controledField = value;
                    Modified = true;
                }
            }
        }

        public static bool AddToDB(DBConnection dbConnection, List<TblComposedPnt> list) {
            //参照渡しするとcsファイルのコードが肥大化するので
            TblComposedPnt dummy = new TblComposedPnt();
            // ComposedPntID is not in the column list; OnSetupLastIndentity sets it afterwards.
            // The Reserve column that GetCreateTable creates is neither written here nor in the
            // UPDATE.
            string sqlCommandString = "INSERT INTO ComposedPnt (BuildFormID, TemplatePntID, CrossPntID, Existence, SlopeType, CLOffset, H, Controled) VALUES (@BuildFormID, @TemplatePntID, @CrossPntID, @Existence, @SlopeType, @CLOffset, @H, @Controled)";
            return dummy.AddToDB(dbConnection, list, sqlCommandString);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblComposedPnt> list) {
            //参照渡しするとcsファイルのコードが肥大化するので
            TblComposedPnt dummy = new TblComposedPnt();
            // Same pattern as the other tables: the base CopyToDB receives CalcDiffID, the batch
            // AddToDB and the static DeleteFromDB by key as callbacks.
            return dummy.CopyToDB(dbConnection, list, new OnFuncCalcDiffID<TblComposedPnt>(CalcDiffID),
                                  new OnFuncAddToDB<TblComposedPnt>(AddToDB), new OnfuncDeleteFromDB(DeleteFromDB));
        }

        //差分計算メソッド
        private static int CalcDiffID(TblComposedPnt item, int id) {
            // The item's key minus the given id. For example, ComposedPntID 40 and id 35 give 5.
            return item.ComposedPntID - id;
        }

        public static TblComposedPnt ReadFromDB(DBConnection dbConnection, int buildFormID) {
            TblComposedPnt dummy = new TblComposedPnt();
            return dummy.ReadFromDB<TblComposedPnt>(dbConnection, buildFormID);
        }

        public static List<TblComposedPnt> SearchDB(DBConnection dbConnection) {
            TblComposedPnt dummy = new TblComposedPnt();
            // No filter. The sort order comes from the base GetOrderCommandUp.
            return dummy.SearchDB<TblComposedPnt>(dbConnection, null, dummy.GetOrderCommandUp());
        }

        public static List<TblComposedPnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition) {
            TblComposedPnt dummy = new TblComposedPnt();
            return dummy.SearchDB<TblComposedPnt>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition) {
            TblComposedPnt dummy = new TblComposedPnt();
            return dummy.Count<TblComposedPnt>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int buildFormID) {
            TblComposedPnt dummy = new TblComposedPnt();
            return dummy.DeleteFromDB<TblComposedPnt>(dbConnection, buildFormID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition) {
            TblComposedPnt dummy = new TblComposedPnt();
            return dummy.DeleteFromDB<TblComposedPnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Here desc defaults to false, so callers may leave it out. The other two tables require
        /// it.
        /// </summary>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc = false) {
            TblComposedPnt dummy = new TblComposedPnt();
            return dummy.GetPrimarykeyList<TblComposedPnt>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// データベースを更新する。
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection) {
            // Writes all eight non-key columns, whether changed or not, to the row whose
            // ComposedPntID matches @ComposedPntID.
            string sqlCommandString = "UPDATE ComposedPnt SET BuildFormID = @BuildFormID, TemplatePntID = @TemplatePntID, CrossPntID = @CrossPntID, Existence = @Existence, SlopeType = @SlopeType, CLOffset = @CLOffset, H = @H, Controled = @Controled WHERE ComposedPntID = @ComposedPntID";
            return UpdateToDB(dbConnection, sqlCommandString);
        }

        /// <summary>
        /// データベースに追加する。
        /// </summary>
        public bool AddToDB(DBConnection dbConnection) {
            // A null connection returns false. Otherwise the row is inserted as a one-element list
            // through the static batch AddToDB, which keeps a single INSERT text.
            if (dbConnection != null) {
                List<TblComposedPnt> list = new List<TblComposedPnt>(1);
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
            // Refuses a null connection or a key that is not positive, such as the 0 a new
            // instance starts with. After the delete call, Modified is set to true whatever the
            // outcome, and the key field is left unchanged.
            if (dbConnection != null && composedPntIDField > 0) {
                bool ret = DeleteFromDB(dbConnection, composedPntIDField);
                Modified = true;
                return ret;
            }
            else {
                return false;
            }
        }

        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate) {
            // @ComposedPntID is declared only for UPDATE, because the INSERT text has no such
            // placeholder. True is passed for the four nullable columns, matching their
            // GetCreateTable entries.
            if (isUpdate) {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ComposedPntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BuildFormID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TemplatePntID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CrossPntID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Existence", SqlTool.DBItemType.Bit, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SlopeType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CLOffset", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@H", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Controled", SqlTool.DBItemType.Bit, true);
        }

        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input) {
            // Fills from the converted input, not from this instance, so the throwaway object used
            // by the static methods can set values for any list item. The order and names must
            // stay in step with OnSetupParameters and the SQL strings.
            TblComposedPnt tmp = TConverter<T, TblComposedPnt>(input);
            if (isUpdate) {
                SqlTool.SetObject(sqlCommand, "@ComposedPntID", tmp.composedPntIDField); 
            }
            SqlTool.SetObject(sqlCommand, "@BuildFormID", tmp.buildFormIDField); 
            SqlTool.SetObject(sqlCommand, "@TemplatePntID", tmp.templatePntIDField); 
            SqlTool.SetObject(sqlCommand, "@CrossPntID", tmp.crossPntIDField); 
            SqlTool.SetObject(sqlCommand, "@Existence", tmp.existenceField); 
            // The enum and the two Distance values are passed as they are. Turning them into the
            // declared Int and Double values is left to SqlTool.SetObject.
            SqlTool.SetObject(sqlCommand, "@SlopeType", tmp.slopeTypeField); 
            SqlTool.SetObject(sqlCommand, "@CLOffset", tmp.cLOffsetField); 
            SqlTool.SetObject(sqlCommand, "@H", tmp.hField); 
            SqlTool.SetObject(sqlCommand, "@Controled", tmp.controledField); 
        }

        internal override void OnReadFromDB(DbDataReader reader) {
            // Modified is cleared before the fields are assigned directly, bypassing the setters,
            // so a row just read reports no changes.
            Modified = false;
            composedPntIDField = SqlTool.GetInt(reader, KeyName, "ComposedPntID");
            buildFormIDField = SqlTool.GetInt(reader, KeyName, "BuildFormID");
            // The nullable reads keep a database null as null instead of a default value.
            templatePntIDField = SqlTool.GetIntNull(reader, KeyName, "TemplatePntID");
            crossPntIDField = SqlTool.GetIntNull(reader, KeyName, "CrossPntID");
            existenceField = SqlTool.GetBoolNull(reader, KeyName, "Existence");
            // The cast accepts any stored integer, including one with no named SlopeType member;
            // such a value is kept as is.
            slopeTypeField = (SlopeType)SqlTool.GetInt(reader, KeyName, "SlopeType");
            // Both distances are read through GetDistance from Double columns.
            cLOffsetField = SqlTool.GetDistance(reader, KeyName, "CLOffset");
            hField = SqlTool.GetDistance(reader, KeyName, "H");
            // Only this column is guarded: any exception while reading Controled leaves it null,
            // and the fields already read are kept.
            try {
                controledField = SqlTool.GetBoolNull(reader, KeyName, "Controled"); 
            } catch {
                controledField = null;
            }
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input) {
            TblComposedPnt tmp = TConverter<T, TblComposedPnt>(input);
            // Writes the key from GetLastIndentity into the converted input, not into this
            // instance.
            tmp.composedPntIDField = GetLastIndentity(dbConnection);
        }

        //SQLITE、MSSQLと同じにしておく
        internal static string GetCreateTable(DBConnection.DataBaseType type) {
            // Column list for the create statement. Reserve is created as a nullable Int that this
            // class never reads or writes. Constraints tie BuildFormID, TemplatePntID and
            // CrossPntID to the BuildForm, TemplatePnt and CrossPnt tables.
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref list, "ComposedPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "BuildFormID", SqlTool.DBItemType.Int, false);
            SqlCreate.AddItem(ref list, "TemplatePntID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "CrossPntID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "Existence", SqlTool.DBItemType.Bit, true);
            SqlCreate.AddItem(ref list, "SlopeType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "CLOffset", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "H", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "Controled", SqlTool.DBItemType.Bit, true);
            SqlCreate.AddItem(ref list, "Reserve", SqlTool.DBItemType.Int, true);
            SqlCreate.AddConstraint(ref list, "BuildFormID", "BuildForm");
            SqlCreate.AddConstraint(ref list, "TemplatePntID", "TemplatePnt");
            SqlCreate.AddConstraint(ref list, "CrossPntID", "CrossPnt");
            return SqlCreate.GetCreateTable("ComposedPnt", list);
        }
    }
}
