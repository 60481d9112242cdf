/*
 * Maps two database tables, XSections and TkDirectionPoint, onto row classes built on BaseTables,
 * with each column held in a private field behind a property. Property setters raise the inherited
 * Modified flag only when a value actually changes. OnReadFromDB writes the fields directly and
 * clears that flag, so a freshly loaded row starts unmodified. Static entry points create a
 * throwaway instance and hand table-specific SQL text or callbacks to the generic BaseTables
 * methods. The overridden hooks bind parameters, copy values, read rows and store a generated key.
 * In each class, the parameter names, the SQL column lists, the reader column names and the
 * GetCreateTable definitions must stay in step with one another.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// XSections DB access class
    /// </summary>
    class TblXSections : BaseTables
    {
        #region 列名
        /// <summary>
        /// Column-name constants; their text must match the names in the SQL statements,
        /// OnReadFromDB and GetCreateTable, so renaming a column means changing all of them
        /// together.
        /// </summary>
        internal const string ALIGNMENT_ID = "AlignmentID";
        internal const string VERTICAL_ID = "VerticalID";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TblXSections() : base("XSections", "XSectionsID")
        {
            // The fields are assigned directly rather than through the properties, so construction
            // skips the setters' change check; the key starts at 0, which the instance
            // DeleteFromDB treats as a row that has never been stored.
            this.xSectionsIDField = 0;
            this.alignmentIDField = 0;
            // VerticalID and AlignmentValid start as null, matching their nullable columns.
            // ProjectPhase, also nullable in the table, starts as an empty string, so a new row
            // carries an empty string rather than null unless the property is set to null.
            this.verticalIDField = null;
            this.projectPhaseField = string.Empty;
            this.alignmentValidField = null;
        }

        /// <summary>
        /// XSectionsID
        /// </summary>
        public int XSectionsID                 { get { return this.xSectionsIDField; } internal set { if (this.xSectionsIDField != value) { this.xSectionsIDField = value; this.Modified = true; } } }
        /// <summary>
        /// Primary key backing field. The setter is internal, and after an insert
        /// OnSetupLastIndentity writes the generated identity here directly.
        /// </summary>
        private int xSectionsIDField;

        /// <summary>
        /// Each public setter compares the old and new values and sets Modified only on a real
        /// change; assigning the same value again leaves the flag as it was.
        /// </summary>
        public int AlignmentID                { get { return this.alignmentIDField; } set { if (this.alignmentIDField != value) { this.alignmentIDField = value; this.Modified = true; } } }
        private int alignmentIDField;

        /// <summary>
        /// Nullable comparison: setting null over 5, or 5 over null, counts as a change and sets
        /// Modified, while null over null does not.
        /// </summary>
        public int? VerticalID                { get { return this.verticalIDField; } set { if (this.verticalIDField != value) { this.verticalIDField = value; this.Modified = true; } } }
        private int? verticalIDField;

        /// <summary>
        /// String comparison uses value equality, so assigning an equal string held in a different
        /// instance does not set Modified.
        /// </summary>
        public string ProjectPhase            { get { return this.projectPhaseField; } set { if (this.projectPhaseField != value) { this.projectPhaseField = value; this.Modified = true; } } }
        private string projectPhaseField;

        public bool? AlignmentValid           { get { return this.alignmentValidField; } set { if (this.alignmentValidField != value) { this.alignmentValidField = value; this.Modified = true; } } }
        private bool? alignmentValidField;

        /// <summary>
        /// Add data to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="list">datas</param>
        /// <returns>Result</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblXSections> list)
        {
            // The instance exists only to reach the base AddToDB overload. The INSERT lists every
            // column except XSectionsID, which leaves the key for the database to generate.
            TblXSections item = new TblXSections();
            string sqlCommand = "INSERT INTO XSections (AlignmentID, VerticalID, ProjectPhase, AlignmentValid) VALUES (@AlignmentID, @VerticalID, @ProjectPhase, @AlignmentValid)";
            // The four @ names in this text must match the parameters OnSetupParameters declares
            // and OnSetupDatas fills when isUpdate is false.
            return item.AddToDB(dbConnection, list, sqlCommand);
        }

        /// <summary>
        /// Copy to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="list">data list</param>
        /// <returns>result</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblXSections> list)
        {
            TblXSections item = new TblXSections();
            // Hands the key-difference callback and the static AddToDB and DeleteFromDB method
            // groups to the base CopyToDB, which decides how they are combined.
            return item.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// Calc difference
        /// </summary>
        /// <param name="item">data</param>
        /// <param name="id">id</param>
        /// <returns>Difference of ID</returns>
        private static int CalcDiffID(TblXSections item, int id)
        {
            // Row key minus the given id. For example, key 12 with id 10 gives 2, equal values
            // give 0, and a smaller key gives a negative result.
            return item.XSectionsID - id;
        }

        /// <summary>
        /// Read from DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="xSectionsID">ID</param>
        /// <returns>Data</returns>
        public static TblXSections ReadFromDB(DBConnection dbConnection, int xSectionsID)
        {
            TblXSections item = new TblXSections();
            // The cast makes the call go to the inherited generic ReadFromDB rather than to this
            // class's static member of the same name.
            return ((BaseTables)item).ReadFromDB<TblXSections>(dbConnection, xSectionsID);
        }

        /// <summary>
        /// Search All record
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public static List<TblXSections> SearchDB(DBConnection dbConnection)
        {
            TblXSections item = new TblXSections();
            // A null search condition combined with the order text from GetOrderCommandUp returns
            // every row in the order that method defines.
            return ((BaseTables)item).SearchDB<TblXSections>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// Exec Search DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <param name="orderCondition">order condition</param>
        /// <returns>result</returns>
        public static List<TblXSections> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition = null)
        {
            // orderCondition defaults to null here, so callers may leave it out; the
            // TblTkDirectionPoint overload has no such default.
            TblXSections item = new TblXSections();
            return ((BaseTables)item).SearchDB<TblXSections>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// Count records
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <returns>Result</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblXSections item = new TblXSections();
            return ((BaseTables)item).Count<TblXSections>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Delete record from DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="xSectionsID">ID</param>
        /// <returns>Result</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int xSectionsID)
        {
            TblXSections item = new TblXSections();
            // Deletes by key alone. The instance overload adds the key check and sets Modified.
            return ((BaseTables)item).DeleteFromDB<TblXSections>(dbConnection, xSectionsID);
        }

        /// <summary>
        /// Delete record from DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <returns>Result</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblXSections item = new TblXSections();
            // This overload takes free condition text and returns the base method's int, instead
            // of the bool returned by the key-based overload.
            return ((BaseTables)item).DeleteFromDB<TblXSections>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Get primary key list
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <param name="desc">desc flag</param>
        /// <returns>Primary key list</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblXSections item = new TblXSections();
            // Passes the condition and the desc flag straight to the base, which returns the
            // matching primary keys as ints.
            return ((BaseTables)item).GetPrimarykeyList<TblXSections>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// Update to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // Rewrites every non-key column of the row whose XSectionsID equals this object's key;
            // the WHERE value comes from the @XSectionsID parameter, which is declared only in
            // update mode.
            string sqlCommand = "UPDATE XSections SET AlignmentID = @AlignmentID, VerticalID = @VerticalID, ProjectPhase = @ProjectPhase, AlignmentValid = @AlignmentValid WHERE XSectionsID = @XSectionsID";
            return UpdateToDB(dbConnection, sqlCommand);
        }

        /// <summary>
        /// Add record to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false without reaching the base class.
            if (dbConnection != null)
            {
                // Wraps this row in a one-element list, so a single insert reuses the batch insert
                // path and its SQL text.
                List<TblXSections> list = new List<TblXSections>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }

        /// <summary>
        /// Delete record from DB with modify flag
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            bool result = false;
            // A key of 0 or below, such as the constructor's 0, marks a row that was never stored.
            // In that case nothing is deleted, false is returned and Modified is left alone.
            if ((dbConnection != null) && (this.xSectionsIDField > 0))
            {
                result = DeleteFromDB(dbConnection, this.xSectionsIDField);
                // Modified is set after the delete attempt whether or not the delete reported
                // success.
                this.Modified = true;
            }
            return result;
        }

        /// <summary>
        /// Process to SetupParameters
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="sqlCommand">SqlCommand</param>
        /// <param name="isUpdate">Update flag</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter is added only for updates, because the INSERT text has no
            // @XSectionsID while the UPDATE text uses it in its WHERE clause.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionsID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentID", SqlTool.DBItemType.Int);
            // The trailing true appears for exactly the three columns GetCreateTable declares
            // nullable; AlignmentID and the key are declared without it.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VerticalID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ProjectPhase", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentValid", SqlTool.DBItemType.Bit, true);
        }

        /// <summary>
        /// Process to SetupDatas
        /// </summary>
        /// <typeparam name="T">Input type</typeparam>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="sqlCommand">SqlCommand</param>
        /// <param name="isUpdate">Update flag</param>
        /// <param name="input">Input data</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values come from the converted input rather than from this, because the static entry
            // points call in through a new, empty helper instance. The private fields can be read
            // because item has this same class.
            TblXSections item = this.TConverter<T, TblXSections>(input);
            if (isUpdate)
            {
                // Only an update binds the key, which keeps the bound parameters aligned with the
                // two SQL texts.
                SqlTool.SetObject(sqlCommand, "@XSectionsID", item.xSectionsIDField);
            }
            SqlTool.SetObject(sqlCommand, "@AlignmentID", item.alignmentIDField);
            // The nullable fields are passed as they are, so a null VerticalID or AlignmentValid
            // reaches SqlTool.SetObject as null.
            SqlTool.SetObject(sqlCommand, "@VerticalID", item.verticalIDField);
            SqlTool.SetObject(sqlCommand, "@ProjectPhase", item.projectPhaseField);
            SqlTool.SetObject(sqlCommand, "@AlignmentValid", item.alignmentValidField);
        }

        /// <summary>
        /// Process to ReadFromDB
        /// </summary>
        /// <param name="reader">DbDataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first and the fields are then written directly, bypassing the
            // setters, so a row that has just been read is not flagged as changed.
            base.Modified = false;
            // Each read passes the table's KeyName along with the column name. The key and
            // AlignmentID use the plain GetInt, while VerticalID and AlignmentValid use the Null
            // variants for their nullable columns.
            this.xSectionsIDField = SqlTool.GetInt(reader, base.KeyName, "XSectionsID");
            this.alignmentIDField = SqlTool.GetInt(reader, base.KeyName, "AlignmentID");
            this.verticalIDField = SqlTool.GetIntNull(reader, base.KeyName, "VerticalID");
            // ProjectPhase calls GetString without an extra argument, unlike the FCode read in
            // TblTkDirectionPoint, which passes null explicitly.
            this.projectPhaseField = SqlTool.GetString(reader, base.KeyName, "ProjectPhase");
            this.alignmentValidField = SqlTool.GetBoolNull(reader, base.KeyName, "AlignmentValid");
        }

        /// <summary>
        /// Process to SetupLastIndentity
        /// </summary>
        /// <typeparam name="T">Input type</typeparam>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="input">Input data</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // The input row, not this helper, receives the key from GetLastIndentity. The field is
            // written directly, so Modified does not change.
            TblXSections item = this.TConverter<T, TblXSections>(input);
            item.xSectionsIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// Get create table SQL text
        /// </summary>
        /// <param name="type">Connection DataBase type</param>
        /// <returns>SQL text</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            // Builds the column list in order: the primary key first, then the data columns, with
            // a trailing true on the nullable ones.
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref list, "XSectionsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "AlignmentID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "VerticalID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "ProjectPhase", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref list, "AlignmentValid", SqlTool.DBItemType.Bit, true);
            // Links VerticalID to the Vertical table and AlignmentID to the Alignment table;
            // VerticalID is nullable, so a row may have no vertical reference at all.
            SqlCreate.AddConstraint(ref list,"VerticalID","Vertical");
            SqlCreate.AddConstraint(ref list, "AlignmentID", "Alignment");
            // The table name here must match the one given to the base constructor and the one
            // used in the INSERT and UPDATE texts.
            return SqlCreate.GetCreateTable("XSections", list);
        }
    }

    /// <summary>
    /// TkDirectionPoint DB access class
    /// </summary>
    class TblTkDirectionPoint : BaseTables
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TblTkDirectionPoint() : base("TkDirectionPoint", "DirPntID")
        {
            // Defaults are written straight to the fields: key 0 for an unsaved row, PointType
            // Normal, an empty PointName for the non-null column, and a null FCode for the
            // nullable one.
            this.dirPntIDField = 0;
            this.stationIDField = 0;
            this.msrCndIDField = 0;
            this.pointTypeField = TkPointType.Normal;
            this.pointNameField = "";
            this.fCodeField = null;
        }

        /// <summary>
        /// DirPntID
        /// </summary>
        public int DirPntID                 { get { return this.dirPntIDField; } internal set { if (this.dirPntIDField != value) { this.dirPntIDField = value; this.Modified = true; } } }
        private int dirPntIDField;

        public int StationID                { get { return this.stationIDField; } set { if (this.stationIDField != value) { this.stationIDField = value; this.Modified = true; } } }
        private int stationIDField;

        public int MsrCndID                 { get { return this.msrCndIDField; } set { if (this.msrCndIDField != value) { this.msrCndIDField = value; this.Modified = true; } } }
        private int msrCndIDField;

        /// <summary>
        /// PointType is an enum stored in an int column. OnReadFromDB casts the stored int back, so
        /// any integer in the table becomes an enum value even if no named member has that value.
        /// </summary>
        public TkPointType PointType        { get { return this.pointTypeField; } set { if (this.pointTypeField != value) { this.pointTypeField = value; this.Modified = true; } } }
        private TkPointType pointTypeField;

        public string PointName             { get { return this.pointNameField; } set { if (this.pointNameField != value) { this.pointNameField = value; this.Modified = true; } } }
        private string pointNameField;

        /// <summary>
        /// FCode is nullable in the table and starts as null; changing it between null and text
        /// passes through the same change check and sets Modified.
        /// </summary>
        public string FCode                 { get { return this.fCodeField; } set { if (this.fCodeField != value) { this.fCodeField = value; this.Modified = true; } } }
        private string fCodeField;

        /// <summary>
        /// Add data to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="list">datas</param>
        /// <returns>Result</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblTkDirectionPoint> list)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            // As with XSections, the key column DirPntID is left out of the insert so the database
            // assigns it, and OnSetupLastIndentity then stores the key on the row.
            string sqlCommand = "INSERT INTO TkDirectionPoint (StationID, MsrCndID, PointType, PointName, FCode) VALUES (@StationID, @MsrCndID, @PointType, @PointName, @FCode)";
            return item.AddToDB(dbConnection, list, sqlCommand);
        }

        /// <summary>
        /// Copy to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="list">data list</param>
        /// <returns>result</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblTkDirectionPoint> list)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            // Same CopyToDB wiring as TblXSections, with CalcDiffID comparing DirPntID instead.
            return item.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// Calc difference
        /// </summary>
        /// <param name="item">data</param>
        /// <param name="id">id</param>
        /// <returns>Difference of ID</returns>
        private static int CalcDiffID(TblTkDirectionPoint item, int id)
        {
            // For example, DirPntID 7 with id 9 gives -2.
            return item.DirPntID - id;
        }

        /// <summary>
        /// Read from DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="dirPntID">ID</param>
        /// <returns>Data</returns>
        public static TblTkDirectionPoint ReadFromDB(DBConnection dbConnection, int dirPntID)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            return ((BaseTables)item).ReadFromDB<TblTkDirectionPoint>(dbConnection, dirPntID);
        }

        /// <summary>
        /// Search All record
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public static List<TblTkDirectionPoint> SearchDB(DBConnection dbConnection)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            // No condition plus the order text from GetOrderCommandUp returns every row.
            return ((BaseTables)item).SearchDB<TblTkDirectionPoint>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// Exec Search DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <param name="orderCondition">order condition</param>
        /// <returns>result</returns>
        public static List<TblTkDirectionPoint> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            // Unlike the TblXSections overload, orderCondition has no default here, so callers
            // must pass it explicitly.
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            return ((BaseTables)item).SearchDB<TblTkDirectionPoint>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// Count records
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <returns>Result</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            return ((BaseTables)item).Count<TblTkDirectionPoint>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Delete record from DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="dirPntID">ID</param>
        /// <returns>Result</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int dirPntID)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            return ((BaseTables)item).DeleteFromDB<TblTkDirectionPoint>(dbConnection, dirPntID);
        }

        /// <summary>
        /// Delete record from DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <returns>Result</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            // Condition-based delete; it returns the base method's int rather than a bool.
            return ((BaseTables)item).DeleteFromDB<TblTkDirectionPoint>(dbConnection, searchCondition);
        }

        /// <summary>
        /// Get primary key list
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="searchCondition">search condition</param>
        /// <param name="desc">desc flag</param>
        /// <returns>Primary key list</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblTkDirectionPoint item = new TblTkDirectionPoint();
            return ((BaseTables)item).GetPrimarykeyList<TblTkDirectionPoint>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// Update to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // Rewrites all five data columns of the row that matches DirPntID; the key comes from
            // @DirPntID, which is bound only in update mode.
            string sqlCommand = "UPDATE TkDirectionPoint SET StationID = @StationID, MsrCndID = @MsrCndID, PointType = @PointType, PointName = @PointName, FCode = @FCode WHERE DirPntID = @DirPntID";
            return UpdateToDB(dbConnection, sqlCommand);
        }

        /// <summary>
        /// Add record to DB
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // Same single-row wrapper as in TblXSections: a null connection gives false, and
            // otherwise a one-item list goes through the static insert.
            if (dbConnection != null)
            {
                List<TblTkDirectionPoint> list = new List<TblTkDirectionPoint>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }

        /// <summary>
        /// Delete record from DB with modify flag
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <returns>Result</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            bool result = false;
            // A DirPntID of 0 or below is treated as not stored, so the method returns false
            // without deleting anything or touching Modified.
            if ((dbConnection != null) && (this.dirPntIDField > 0))
            {
                result = DeleteFromDB(dbConnection, this.dirPntIDField);
                // Modified is set after the attempt, whatever the delete returned.
                this.Modified = true;
            }
            return result;
        }

        /// <summary>
        /// Process to SetupParameters
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="sqlCommand">SqlCommand</param>
        /// <param name="isUpdate">Update flag</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate)
            {
                // The key is declared only for updates, matching the WHERE clause of the UPDATE
                // text.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DirPntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrCndID", SqlTool.DBItemType.Int);
            // PointType is declared as Int to match its column. PointName has no trailing true,
            // unlike FCode, because its column is not nullable.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointName", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FCode", SqlTool.DBItemType.String, true);
        }

        /// <summary>
        /// Process to SetupDatas
        /// </summary>
        /// <typeparam name="T">Input type</typeparam>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="sqlCommand">SqlCommand</param>
        /// <param name="isUpdate">Update flag</param>
        /// <param name="input">Input data</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values are read from the converted input, not from this helper instance.
            TblTkDirectionPoint item = this.TConverter<T, TblTkDirectionPoint>(input);
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@DirPntID", item.dirPntIDField);
            }
            SqlTool.SetObject(sqlCommand, "@StationID", item.stationIDField);
            SqlTool.SetObject(sqlCommand, "@MsrCndID", item.msrCndIDField);
            // The enum value is handed to SetObject as it is, while its parameter and column are
            // both declared Int.
            SqlTool.SetObject(sqlCommand, "@PointType", item.pointTypeField);
            SqlTool.SetObject(sqlCommand, "@PointName", item.pointNameField);
            SqlTool.SetObject(sqlCommand, "@FCode", item.fCodeField);
        }

        /// <summary>
        /// Process to ReadFromDB
        /// </summary>
        /// <param name="reader">DbDataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            base.Modified = false;
            // DirPntID, StationID, MsrCndID and PointType are all read with GetInt; PointType's
            // int is then cast to TkPointType.
            this.dirPntIDField = SqlTool.GetInt(reader, base.KeyName, "DirPntID");
            this.stationIDField = SqlTool.GetInt(reader, base.KeyName, "StationID");
            this.msrCndIDField = SqlTool.GetInt(reader, base.KeyName, "MsrCndID");
            this.pointTypeField = (TkPointType)SqlTool.GetInt(reader, base.KeyName, "PointType");
            this.pointNameField = SqlTool.GetString(reader, base.KeyName, "PointName");
            // FCode, the nullable column, gets an explicit null as an extra GetString argument,
            // which the PointName read leaves out.
            this.fCodeField = SqlTool.GetString(reader, base.KeyName, "FCode", null);
        }

        /// <summary>
        /// Process to SetupLastIndentity
        /// </summary>
        /// <typeparam name="T">Input type</typeparam>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="input">Input data</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblTkDirectionPoint item = this.TConverter<T, TblTkDirectionPoint>(input);
            // Stores the generated key on the input row; writing the field directly leaves
            // Modified unchanged.
            item.dirPntIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// Get create table SQL text
        /// </summary>
        /// <param name="type">Connection DataBase type</param>
        /// <returns>SQL text</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();
            // The primary key comes first, then the data columns; only FCode carries the nullable
            // flag.
            SqlCreate.AddPrimaryKey(ref list, "DirPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "StationID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "MsrCndID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "PointType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "PointName", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "FCode", SqlTool.DBItemType.String, true);
            // Links StationID to TkStation and MsrCndID to TkMeasuringCondition. Both columns are
            // declared without the nullable flag.
            SqlCreate.AddConstraint(ref list,"StationID","TkStation");
            SqlCreate.AddConstraint(ref list,"MsrCndID","TkMeasuringCondition");
            // The table name here must match the base constructor argument and the SQL statements
            // above.
            return SqlCreate.GetCreateTable("TkDirectionPoint", list);
        }
    }
}
