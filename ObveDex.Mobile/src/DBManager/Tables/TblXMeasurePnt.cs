/*
 * Maps one row of the measure-point table to an object and moves it between that object and the
 * database through the BaseTables helpers. Each static method creates a throwaway worker instance
 * and hands the base class the SQL text, delegates or conditions, and the overrides supply the
 * per-column work: declaring parameters, binding field values, filling fields from a reader and
 * storing the key generated on insert. Property setters raise Modified only when a value actually
 * changes, while a read from the database clears it. An insert is refused unless exactly one of
 * the total-station and GNSS observation IDs is set, and GetCreateTable builds the matching
 * schema, including a self-reference through ParentID.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// 計測点情報テーブル管理クラス
    /// </summary>
    class TblXMeasurePnt : BaseTables
    {
        /// <summary>
        /// 計測点情報ID
        /// </summary>
        private int xMeasurePntIDField;

        /// <summary>
        /// 計測点ID
        /// </summary>
        private int xMeasurePntsIDField;

        /// <summary>
        /// 親ID
        /// </summary>
        private int? parentIDField;

        /// <summary>
        /// トータルステーション観測値ID
        /// </summary>
        private int? tSRawIDField;

        /// <summary>
        /// ＧＮＳＳ観測値ID
        /// </summary>
        private int? gPSRawIDField;

        /// <summary>
        /// 補正後測設距離
        /// </summary>
        private double stakeLenField;

        /// <summary>
        /// 測設状態
        /// </summary>
        private int msrStateField;

        /// <summary>
        /// 後視フラグ
        /// </summary>
        private bool backSightField;

        /// <summary>
        /// 点タイプ
        /// </summary>
        private int pointTypeField;

        /// <summary>
        /// 前視番号
        /// </summary>
        private int tPNumberField;

        /// <summary>
        /// ソート無しフラグ
        /// </summary>
        private bool noSortFlagField;

        /// <summary>
        /// 左右
        /// </summary>
        private int leftSideField;

        /// <summary>
        /// Passes the base class the table name and key column name that KeyName and KeyNameID
        /// expose to the SQL built below.
        /// </summary>
        public TblXMeasurePnt()
            : base("XMeasurePnt", "XMeasurePntID")
        {
            // An ID of 0 marks an object not yet stored, which the instance DeleteFromDB relies on
            // by requiring an ID greater than 0; the three nullable IDs start as null.
            this.xMeasurePntIDField = 0;
            this.xMeasurePntsIDField = 0;
            this.parentIDField = null;
            this.tSRawIDField = null;
            this.gPSRawIDField = null;
            this.stakeLenField = 0.0;
            this.msrStateField = 0;
            this.backSightField = false;
            this.pointTypeField = 0;
            this.tPNumberField = 0;
            this.noSortFlagField = false;
            this.leftSideField = 0;
        }

        /// <summary>
        /// 計測点情報ID
        /// </summary>
        public int XMeasurePntID
        {
            get
            {
                return xMeasurePntIDField;
            }
            // The setter is internal because the key is normally filled from the database, either
            // by OnReadFromDB or by OnSetupLastIndentity after an insert.
            internal set
            {
                // Assigning the same value leaves Modified untouched, so only real changes flag
                // the object; every setter below follows the same rule.
                if (xMeasurePntIDField != value)
                {
                    xMeasurePntIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 計測点ID
        /// </summary>
        public int XMeasurePntsID
        {
            get
            {
                return xMeasurePntsIDField;
            }
            set
            {
                if (xMeasurePntsIDField != value)
                {
                    xMeasurePntsIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 親ID
        /// </summary>
        public int? ParentID
        {
            get
            {
                return parentIDField;
            }
            set
            {
                // Lifted comparison on int? treats null against 5 as different and null against
                // null as equal, so clearing an already-null ID does not mark the object modified.
                if (parentIDField != value)
                {
                    parentIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// トータルステーション観測値ID
        /// </summary>
        public int? TSRawID
        {
            get
            {
                return tSRawIDField;
            }
            set
            {
                if (tSRawIDField != value)
                {
                    tSRawIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// ＧＮＳＳ観測値ID
        /// </summary>
        public int? GPSRawID
        {
            get
            {
                return gPSRawIDField;
            }
            set
            {
                // Setting both this and TSRawID, or leaving both null, is accepted here but makes
                // a later insert throw in OnSetupDatas.
                if (gPSRawIDField != value)
                {
                    gPSRawIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 補正後測設距離
        /// </summary>
        public double StakeLen
        {
            get
            {
                return stakeLenField;
            }
            set
            {
                if (stakeLenField != value)
                {
                    stakeLenField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 測設状態
        /// </summary>
        public int MsrState
        {
            get
            {
                return msrStateField;
            }
            set
            {
                if (msrStateField != value)
                {
                    msrStateField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 後視フラグ
        /// </summary>
        public bool BackSight
        {
            get
            {
                return backSightField;
            }
            set
            {
                if (backSightField != value)
                {
                    backSightField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 点タイプ
        /// </summary>
        public int PointType
        {
            get
            {
                return pointTypeField;
            }
            set
            {
                if (pointTypeField != value)
                {
                    pointTypeField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 前視番号
        /// </summary>
        public int TPNumber
        {
            get
            {
                return tPNumberField;
            }
            set
            {
                if (tPNumberField != value)
                {
                    tPNumberField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// ソート無しフラグ
        /// </summary>
        public bool NoSortFlag
        {
            get
            {
                return noSortFlagField;
            }
            set
            {
                if (noSortFlagField != value)
                {
                    noSortFlagField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// 左右
        /// </summary>
        public int LeftSide
        {
            get
            {
                return leftSideField;
            }
            set
            {
                if (leftSideField != value)
                {
                    leftSideField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// The column list omits XMeasurePntID because the database assigns it, and every @
        /// placeholder must match a name declared in OnSetupParameters.
        /// </summary>
        public static bool AddToDB(DBConnection dbConnection, List<TblXMeasurePnt> list)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            string commandText = "INSERT INTO " + worker.KeyName + " (XMeasurePntsID, ParentID, TSRawID, GPSRawID, StakeLen, MsrState, BackSight, PointType, TPNumber, NoSortFlag, LeftSide) VALUES (@XMeasurePntsID, @ParentID, @TSRawID, @GPSRawID, @StakeLen, @MsrState, @BackSight, @PointType, @TPNumber, @NoSortFlag, @LeftSide)";
            return worker.AddToDB<TblXMeasurePnt>(dbConnection, list, commandText);
        }

        /// <summary>
        /// CopyToDB receives the key-difference function plus this class's add and delete methods
        /// as delegates, so the base class can insert and remove rows of this table without knowing
        /// its columns.
        /// </summary>
        public static bool CopyToDB(DBConnection dbConnection, List<TblXMeasurePnt> list)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.CopyToDB<TblXMeasurePnt>(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// Returns the signed offset of the item's key from the given ID, for example 12 against 10
        /// gives 2 and 10 against 12 gives -2.
        /// </summary>
        private static int CalcDiffID(TblXMeasurePnt item, int id)
        {
            return item.XMeasurePntID - id;
        }

        public static TblXMeasurePnt ReadFromDB(DBConnection dbConnection, int xMeasurePntID)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.ReadFromDB<TblXMeasurePnt>(dbConnection, xMeasurePntID);
        }

        /// <summary>
        /// Passes a null search condition and the ascending order command from the base class.
        /// </summary>
        public static List<TblXMeasurePnt> SearchDB(DBConnection dbConnection)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.SearchDB<TblXMeasurePnt>(dbConnection, null, worker.GetOrderCommandUp());
        }

        /// <summary>
        /// Both condition strings are handed to the base class as they are, so callers must supply
        /// valid SQL fragments.
        /// </summary>
        public static List<TblXMeasurePnt> SearchDB(DBConnection dbConnection, String searchCondition, String orderCondition)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.SearchDB<TblXMeasurePnt>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.Count<TblXMeasurePnt>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int xMeasurePntID)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.DeleteFromDB<TblXMeasurePnt>(dbConnection, xMeasurePntID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.DeleteFromDB<TblXMeasurePnt>(dbConnection, searchCondition);
        }

        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblXMeasurePnt worker = new TblXMeasurePnt();
            return worker.GetPrimarykeyList<TblXMeasurePnt>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// Writes every non-key column, including ones that did not change, for the row whose key
        /// equals this object's XMeasurePntID.
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            string commandText = "UPDATE " + this.KeyName + " SET XMeasurePntsID = @XMeasurePntsID, ParentID = @ParentID, TSRawID = @TSRawID, GPSRawID = @GPSRawID, StakeLen = @StakeLen, MsrState = @MsrState, BackSight = @BackSight, PointType = @PointType, TPNumber = @TPNumber, NoSortFlag = @NoSortFlag, LeftSide = @LeftSide WHERE " + this.KeyNameID + " = @" + this.KeyNameID;
            return this.UpdateToDB(dbConnection, commandText);
        }

        /// <summary>
        /// Wraps this object in a one-element list so the single insert goes through the same path,
        /// and the same ID check, as a batch insert; a null connection returns false without
        /// touching the database.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblXMeasurePnt> list = new List<TblXMeasurePnt>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }

        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Objects never stored or read keep an ID of 0 and are rejected here, as is a null
            // connection.
            if ((dbConnection != null) && (this.xMeasurePntIDField > 0))
            {
                // The key field is not reset after deleting, so the object keeps its old ID.
                bool ret = DeleteFromDB(dbConnection, this.xMeasurePntIDField);
                ((BaseTables)this).Modified = true;
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Parameters are only declared here; their values are bound per item in OnSetupDatas, so
        /// both methods must list the same names.
        /// </summary>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate)
            {
                // The key parameter is needed only by the UPDATE statement's WHERE clause, so an
                // insert never declares it.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, $"@{KeyNameID}", SqlTool.DBItemType.Int);
            }

            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XMeasurePntsID", SqlTool.DBItemType.Int);
            // The trailing true on ParentID, TSRawID and GPSRawID lines up with their nullable
            // int? fields, the only columns that can hold no value.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ParentID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StakeLen", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrState", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BackSight", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TPNumber", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@NoSortFlag", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LeftSide", SqlTool.DBItemType.Int);
        }

        /// <summary>
        /// Binds one item's field values to the parameters declared in OnSetupParameters.
        /// </summary>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter turns the generic input into this class so its private fields can be read
            // directly.
            TblXMeasurePnt item = TConverter<T, TblXMeasurePnt>(input);

            if (isUpdate)
            {
                // The key parameter name is written out literally here, while OnSetupParameters
                // builds it from KeyNameID, so the two must stay equal.
                SqlTool.SetObject(sqlCommand, "@XMeasurePntID", item.xMeasurePntIDField);
            }
            else
            {
                // On insert exactly one observation source must be set: TSRawID 5 with GPSRawID
                // null gives true against false and passes, while both null or both set give equal
                // HasValue results and throw. Updates skip this check.
                if (item.tSRawIDField.HasValue == item.gPSRawIDField.HasValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            SqlTool.SetObject(sqlCommand, "@XMeasurePntsID", item.xMeasurePntsIDField);
            SqlTool.SetObject(sqlCommand, "@ParentID", item.parentIDField);
            SqlTool.SetObject(sqlCommand, "@TSRawID", item.tSRawIDField);
            SqlTool.SetObject(sqlCommand, "@GPSRawID", item.gPSRawIDField);
            SqlTool.SetObject(sqlCommand, "@StakeLen", item.stakeLenField);
            SqlTool.SetObject(sqlCommand, "@MsrState", item.msrStateField);
            SqlTool.SetObject(sqlCommand, "@BackSight", item.backSightField);
            SqlTool.SetObject(sqlCommand, "@PointType", item.pointTypeField);
            SqlTool.SetObject(sqlCommand, "@TPNumber", item.tPNumberField);
            SqlTool.SetObject(sqlCommand, "@NoSortFlag", item.noSortFlagField);
            SqlTool.SetObject(sqlCommand, "@LeftSide", item.leftSideField);
        }

        /// <summary>
        /// Fills fields from the current reader row, looking each column up by table and column
        /// name.
        /// </summary>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // The fields are assigned directly rather than through the setters, so Modified stays
            // false and a freshly read object counts as unchanged.
            this.Modified = false;

            xMeasurePntIDField = SqlTool.GetInt(reader, KeyName, "XMeasurePntID");
            xMeasurePntsIDField = SqlTool.GetInt(reader, KeyName, "XMeasurePntsID");
            parentIDField = SqlTool.GetIntNull(reader, KeyName, "ParentID");
            tSRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
            gPSRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
            // StakeLen is read through GetDistance and cast to double, while it is written as a
            // plain double parameter.
            stakeLenField = (double)SqlTool.GetDistance(reader, KeyName, "StakeLen");
            msrStateField = SqlTool.GetInt(reader, KeyName, "MsrState");
            backSightField = SqlTool.GetBool(reader, KeyName, "BackSight");
            pointTypeField = SqlTool.GetInt(reader, KeyName, "PointType");
            tPNumberField = SqlTool.GetInt(reader, KeyName, "TPNumber");
            noSortFlagField = SqlTool.GetBool(reader, KeyName, "NoSortFlag");
            leftSideField = SqlTool.GetInt(reader, KeyName, "LeftSide");
        }

        /// <summary>
        /// Runs after an insert so the in-memory object receives the key the database generated,
        /// which UpdateToDB and DeleteFromDB later need.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblXMeasurePnt item = TConverter<T, TblXMeasurePnt>(input);
            item.xMeasurePntIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// Builds the table definition from the column list; the database type argument is not used
        /// by this method.
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> listCreate = new List<SqlCreate>();

            // The primary key is declared first, and it is the only column whose value the class
            // never writes itself.
            SqlCreate.AddPrimaryKey(ref listCreate, "XMeasurePntID", SqlTool.DBItemType.Int);

            SqlCreate.AddItem(ref listCreate, "XMeasurePntsID", SqlTool.DBItemType.Int);
            // True marks these columns as nullable, matching the int? fields.
            SqlCreate.AddItem(ref listCreate, "ParentID", SqlTool.DBItemType.Int, true);
            // TSRawID and GPSRawID carry one more true flag than ParentID, the only difference
            // between their definitions.
            SqlCreate.AddItem(ref listCreate, "TSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref listCreate, "GPSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref listCreate, "StakeLen", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref listCreate, "MsrState", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listCreate, "BackSight", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref listCreate, "PointType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listCreate, "TPNumber", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref listCreate, "NoSortFlag", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref listCreate, "LeftSide", SqlTool.DBItemType.Int);

            // ParentID points back at XMeasurePntID in this same table, so points can form a
            // parent-child tree; a parent row must exist before a child that names it.
            SqlCreate.AddConstraint(ref listCreate, "ParentID", "XMeasurePnt", "XMeasurePntID");
            // These three links give only the target table and leave the target column to
            // SqlCreate's default.
            SqlCreate.AddConstraint(ref listCreate, "XMeasurePntsID", "XMeasurePnts");
            SqlCreate.AddConstraint(ref listCreate, "TSRawID", "TSRawData");
            SqlCreate.AddConstraint(ref listCreate, "GPSRawID", "GPSRawData");

            return SqlCreate.GetCreateTable("XMeasurePnt", listCreate);
        }

    }
}
