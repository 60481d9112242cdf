/*
 * Maps the TSRawData and BuildForm tables to row objects whose property setters raise Modified
 * only when a value really changes. Each static method creates a throwaway instance just to reach
 * the generic BaseTables operations for insert, copy, read, search, count and delete. Insert and
 * update SQL text is written here, and OnSetupParameters and OnSetupDatas declare and fill the @
 * parameters that text names, so the column lists in all three must match. OnSetupLastIndentity
 * stores GetLastIndentity's value in the row's key field, and OnReadFromDB loads a row from a
 * reader and clears Modified. For TSRawData, PointType and Attributes are written only when the
 * database version exceeds 401, and that check is repeated in four places that must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// Row object for TSRawData. The public properties guard writes so Modified tracks edits, while
    /// the overrides below move the private fields to and from SQL parameters and reader columns
    /// directly.
    /// </summary>
    internal class TblTSRawData : BaseTables
    {
        /// <summary>
        /// Primary key. It is 0 on a fresh object, and the instance DeleteFromDB refuses to run
        /// until it is above 0.
        /// </summary>
        private int tSRawIDField;
        private int pointIDField;
        private int stationIDField;
        /// <summary>
        /// The unit-typed measurement fields start as their DataEmpty values rather than zero, so
        /// an unset reading can be told apart from a real zero.
        /// </summary>
        private Distance sDField;
        private Angle hAField;
        private Angle vAField;
        private Distance htField;
        private Distance prismConstField;
        private Temperature temperatureField;
        private Pressure pressureField;
        /// <summary>
        /// ppmField and coordIDField are the only fields with nullable types, so null here is a
        /// legal "no value" that reaches the database as such.
        /// </summary>
        private double? ppmField;
        private DateTime msrDateField;
        private int? coordIDField;
        private int accuracyField;
        private int targetTypeField;
        private int pointTypeField;
        /// <summary>
        /// Backs the Attributes property and the Attributes column. The field name is singular
        /// while both of those are plural.
        /// </summary>
        private int attributeField;

        /// <summary>
        /// Passes the table name and key column name to the base; the SQL text in this class
        /// repeats the same literals, so a rename must change both.
        /// </summary>
        public TblTSRawData() : base("TSRawData", "TSRawID")
        {
            tSRawIDField = 0;
            pointIDField = 0;
            stationIDField = 0;
            sDField = Distance.DataEmpty;
            hAField = Angle.DataEmpty;
            vAField = Angle.DataEmpty;
            htField = Distance.DataEmpty;
            prismConstField = Distance.DataEmpty;
            temperatureField = Temperature.DataEmpty;
            pressureField = Pressure.DataEmpty;
            ppmField = null;
            // default(DateTime) equals DateTime.MinValue, so a row that was never given a
            // measurement date carries that value.
            msrDateField = default(DateTime);
            coordIDField = null;
            accuracyField = 0;
            targetTypeField = 0;
            attributeField = 0;
            pointTypeField = 0;
        }
        #region property
        /// <summary>
        /// The key setter is internal, and after an insert OnSetupLastIndentity writes the key
        /// field directly instead of going through this setter.
        /// </summary>
        public int TSRawID
        {
            get { return tSRawIDField; }
            internal set
            {
                // Comparing before assigning means a write of the same value leaves Modified
                // alone; for example, after a read, setting TSRawID to the value it already has
                // keeps Modified false.
                if (tSRawIDField != value)
                {
                    tSRawIDField = value;
                    Modified = true;
                }
            }
        }
        public int PointID
        {
            get { return pointIDField; }
            set
            {
                if (pointIDField != value)
                {
                    pointIDField = value;
                    Modified = true;
                }
            }
        }
        public int StationID
        {
            get { return stationIDField; }
            set
            {
                if (stationIDField != value)
                {
                    stationIDField = value;
                    Modified = true;
                }
            }
        }
        public Distance SD
        {
            get { return sDField; }
            set
            {
                if (sDField != value)
                {
                    sDField = value;
                    Modified = true;
                }
            }
        }
        public Angle HA
        {
            get { return hAField; }
            set
            {
                if (hAField != value)
                {
                    hAField = value;
                    Modified = true;
                }
            }
        }
        public Angle VA
        {
            get { return vAField; }
            set
            {
                if (vAField != value)
                {
                    vAField = value;
                    Modified = true;
                }
            }
        }
        public Distance Ht
        {
            get { return htField; }
            set
            {
                if (htField != value)
                {
                    htField = value;
                    Modified = true;
                }
            }
        }
        public Distance PrismConst
        {
            get { return prismConstField; }
            set
            {
                if (prismConstField != value)
                {
                    prismConstField = value;
                    Modified = true;
                }
            }
        }
        public Temperature Temperature
        {
            get { return temperatureField; }
            set
            {
                if (temperatureField != value)
                {
                    temperatureField = value;
                    Modified = true;
                }
            }
        }
        public Pressure Pressure
        {
            get { return pressureField; }
            set
            {
                if (pressureField != value)
                {
                    pressureField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// The lifted != on double? treats null and null as equal and null and 0 as different, so
        /// changing PPM from null to 0 sets Modified, but null to null does not.
        /// </summary>
        public double? PPM
        {
            get { return ppmField; }
            set
            {
                if (ppmField != value)
                {
                    ppmField = value;
                    Modified = true;
                }
            }
        }
        public DateTime MsrDate
        {
            get { return msrDateField; }
            set
            {
                if (msrDateField != value)
                {
                    msrDateField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// Same nullable comparison as PPM: clearing a CoordID of 5 to null sets Modified.
        /// </summary>
        public int? CoordID
        {
            get { return coordIDField; }
            set
            {
                if (coordIDField != value)
                {
                    coordIDField = value;
                    Modified = true;
                }
            }
        }
        public int Accuracy
        {
            get { return accuracyField; }
            set
            {
                if (accuracyField != value)
                {
                    accuracyField = value;
                    Modified = true;
                }
            }
        }
        public int TargetType
        {
            get { return targetTypeField; }
            set
            {
                if (targetTypeField != value)
                {
                    targetTypeField = value;
                    Modified = true;
                }
            }
        }
        public int PointType
        {
            get { return pointTypeField; }
            set
            {
                if (pointTypeField != value)
                {
                    pointTypeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// Property and column are named Attributes, and the backing field is attributeField.
        /// </summary>
        public int Attributes
        {
            get { return attributeField; }
            set
            {
                if (attributeField != value)
                {
                    attributeField = value;
                    Modified = true;
                }
            }
        }
        #endregion
        #region 静的method
        /// <summary>
        /// Picks the INSERT column list by database version. At 401 or below, 14 columns are
        /// inserted, and PointType and Attributes are left to the table. Above 401, all 16 are
        /// inserted. TSRawID is never listed, so its value is read back through
        /// OnSetupLastIndentity.
        /// </summary>
        public static bool AddToDB(DBConnection dbConnection, List<TblTSRawData> list)
        {
            TblTSRawData tmp = new TblTSRawData();
            string commandText = string.Empty;
            // Unlike the instance AddToDB, this overload calls GetDatabaseVersion before any null
            // check, so a null connection throws NullReferenceException here.
            if (dbConnection.GetDatabaseVersion() > 401)
            {
                commandText = "INSERT INTO TSRawData (PointID, StationID, SD, HA, VA, Ht, PrismConst, Temperature, Pressure, PPM, MsrDate, CoordID, Accuracy, TargetType, PointType, Attributes) " +
                    "VALUES (@PointID, @StationID, @SD, @HA, @VA, @Ht, @PrismConst, @Temperature, @Pressure, @PPM, @MsrDate, @CoordID, @Accuracy, @TargetType, @PointType, @Attributes)";
            }
            else
            {
                commandText = "INSERT INTO TSRawData (PointID, StationID, SD, HA, VA, Ht, PrismConst, Temperature, Pressure, PPM, MsrDate, CoordID, Accuracy, TargetType) " +
                    "VALUES (@PointID, @StationID, @SD, @HA, @VA, @Ht, @PrismConst, @Temperature, @Pressure, @PPM, @MsrDate, @CoordID, @Accuracy, @TargetType)";
            }
            // The instance tmp only supplies the overrides; the rows written are the items of
            // list.
            return tmp.AddToDB(dbConnection, list, commandText);
        }
        /// <summary>
        /// Hands the base three delegates: CalcDiffID, plus the AddToDB and DeleteFromDB method
        /// groups. Overload resolution picks whichever static overloads match the delegate types
        /// the base expects.
        /// </summary>
        public static bool CopyToDB(DBConnection dbConnection, List<TblTSRawData> list)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// Offset of a row's key from a given id. For example, TSRawID 15 and id 10 give 5, and a
        /// fresh row with key 0 and id 10 gives -10.
        /// </summary>
        static int CalcDiffID(TblTSRawData item, int id)
        {
            return item.TSRawID - id;
        }
        public static TblTSRawData ReadFromDB(DBConnection dbConnection, int tSRawID)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.ReadFromDB<TblTSRawData>(dbConnection, tSRawID);
        }
        public static List<TblTSRawData> SearchDB(DBConnection dbConnection)
        {
            TblTSRawData tmp = new TblTSRawData();
            // A null search condition, with ordering taken from GetOrderCommandUp.
            return tmp.SearchDB<TblTSRawData>(dbConnection, null, tmp.GetOrderCommandUp());
        }
        /// <summary>
        /// Both strings go to the base unchanged, so the caller is responsible for their SQL text.
        /// </summary>
        public static List<TblTSRawData> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.SearchDB<TblTSRawData>(dbConnection, searchCondition, orderCondition);
        }
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.Count<TblTSRawData>(dbConnection, searchCondition);
        }
        public static bool DeleteFromDB(DBConnection dbConnection, int tSRawID)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.DeleteFromDB<TblTSRawData>(dbConnection, tSRawID);
        }
        /// <summary>
        /// Condition-based delete that returns an int from the base, unlike the bool returned by
        /// the key-based overload above.
        /// </summary>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.DeleteFromDB<TblTSRawData>(dbConnection, searchCondition);
        }
        /// <summary>
        /// Returns key values for rows matching searchCondition; desc chooses the sort direction.
        /// </summary>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblTSRawData tmp = new TblTSRawData();
            return tmp.GetPrimarykeyList<TblTSRawData>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region public method

        public bool UpdateToDB(DBConnection dbConnection)
        {
            string commandText = string.Empty;
            if (dbConnection.GetDatabaseVersion() > 401)
            {
                commandText = "UPDATE TSRawData SET PointID = @PointID, StationID = @StationID, SD = @SD, HA = @HA, VA = @VA, Ht = @Ht, " +
                    "PrismConst = @PrismConst, Temperature = @Temperature, Pressure = @Pressure, PPM = @PPM, MsrDate = @MsrDate, CoordID = @CoordID, " +
                    "Accuracy = @Accuracy, TargetType = @TargetType, PointType = @PointType, Attributes = @Attributes WHERE TSRawID = @TSRawID";
            }
            else
            {
                commandText = "UPDATE TSRawData SET PointID = @PointID, StationID = @StationID, SD = @SD, HA = @HA, VA = @VA, Ht = @Ht, " +
                    "PrismConst = @PrismConst, Temperature = @Temperature, Pressure = @Pressure, PPM = @PPM, MsrDate = @MsrDate, CoordID = @CoordID, " +
                    "Accuracy = @Accuracy, TargetType = @TargetType WHERE TSRawID = @TSRawID";
            }
            // Resolves to the base's two-argument UpdateToDB, not to this method, so there is no
            // recursion.
            return UpdateToDB(dbConnection, commandText);
        }
        /// <summary>
        /// Wraps this row in a one-item list so single and batch inserts share one path. A null
        /// connection returns false without any database call.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblTSRawData> list = new List<TblTSRawData>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }
        /// <summary>
        /// The key must be above 0, so a row that was never inserted or read returns false and no
        /// DELETE runs.
        /// </summary>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            if ((dbConnection != null) && (tSRawIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, tSRawIDField);
                // Modified is set whatever ret holds, so a failed delete still leaves the object
                // marked as changed.
                Modified = true;
                return ret;
            }
            return false;
        }
        #endregion



        #region override method
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SD", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HA", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VA", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Ht", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PrismConst", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Temperature", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Pressure", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PPM", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrDate", SqlTool.DBItemType.DateTime);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CoordID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Accuracy", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetType", SqlTool.DBItemType.Int);
            // This must match the version test in AddToDB and UpdateToDB. At version 401 or below,
            // the SQL text names neither @PointType nor @Attributes, so neither is declared here.
            if (dbConnection.GetDatabaseVersion() > 401)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointType", SqlTool.DBItemType.Int);
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);
            }
        }
        /// <summary>
        /// Values come from data, the converted input, not from this, because the static helpers
        /// run on a throwaway instance while the rows come from the caller's list.
        /// </summary>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblTSRawData data = TConverter<T, TblTSRawData>(input);
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@TSRawID", data.tSRawIDField);
            }
            SqlTool.SetObject(sqlCommand, "@PointID", data.pointIDField);
            SqlTool.SetObject(sqlCommand, "@StationID", data.stationIDField);
            // Distance, Angle, Temperature and Pressure values go through their own SqlTool
            // setters, while plain and nullable numbers use SetObject.
            SqlTool.SetDistance(sqlCommand, "@SD", data.sDField);
            SqlTool.SetAngle(sqlCommand, "@HA", data.hAField);
            SqlTool.SetAngle(sqlCommand, "@VA", data.vAField);
            SqlTool.SetDistance(sqlCommand, "@Ht", data.htField);
            SqlTool.SetDistance(sqlCommand, "@PrismConst", data.prismConstField);
            SqlTool.SetTemperature(sqlCommand, "@Temperature", data.temperatureField);
            SqlTool.SetPressure(sqlCommand, "@Pressure", data.pressureField);
            SqlTool.SetObject(sqlCommand, "@PPM", data.ppmField);
            SqlTool.SetDateTime(sqlCommand, "@MsrDate", data.msrDateField);
            SqlTool.SetObject(sqlCommand, "@CoordID", data.coordIDField);
            SqlTool.SetObject(sqlCommand, "@Accuracy", data.accuracyField);
            SqlTool.SetObject(sqlCommand, "@TargetType", data.targetTypeField);
            // Same version gate as OnSetupParameters, so every declared parameter gets a value and
            // none is set without being declared.
            if (dbConnection.GetDatabaseVersion() > 401)
            {
                SqlTool.SetObject(sqlCommand, "@PointType", data.pointTypeField);
                SqlTool.SetObject(sqlCommand, "@Attributes", data.attributeField);
            }
        }
        /// <summary>
        /// Clears Modified and assigns the fields directly instead of through the setters, so a
        /// freshly loaded row reads as unmodified.
        /// </summary>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;
            tSRawIDField = SqlTool.GetInt(reader, KeyName, "TSRawID");
            pointIDField = SqlTool.GetInt(reader, KeyName, "PointID");
            stationIDField = SqlTool.GetInt(reader, KeyName, "StationID");
            sDField = SqlTool.GetDistance(reader, KeyName, "SD");
            hAField = SqlTool.GetAngle(reader, KeyName, "HA");
            vAField = SqlTool.GetAngle(reader, KeyName, "VA");
            htField = SqlTool.GetDistance(reader, KeyName, "Ht");
            prismConstField = SqlTool.GetDistance(reader, KeyName, "PrismConst");
            temperatureField = SqlTool.GetTemperature(reader, KeyName, "Temperature");
            pressureField = SqlTool.GetPressure(reader, KeyName, "Pressure");
            // The nullable columns PPM and CoordID use the Null-returning readers, matching the
            // double? and int? fields.
            ppmField = SqlTool.GetDoubleNull(reader, KeyName, "PPM");
            msrDateField = SqlTool.GetDateTime(reader, KeyName, "MsrDate");
            coordIDField = SqlTool.GetIntNull(reader, KeyName, "CoordID");
            accuracyField = SqlTool.GetInt(reader, KeyName, "Accuracy");
            targetTypeField = SqlTool.GetInt(reader, KeyName, "TargetType");
            pointTypeField = SqlTool.GetInt(reader, KeyName, "PointType");
            attributeField = SqlTool.GetInt(reader, KeyName, "Attributes");
        }
        /// <summary>
        /// Writes the key field directly, so storing the new key does not raise Modified on the
        /// inserted row.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblTSRawData data = TConverter<T, TblTSRawData>(input);
            data.tSRawIDField = GetLastIndentity(dbConnection);
        }
        #endregion


        #region internal method
        /// <summary>
        /// Builds CREATE TABLE text from a column list. TSRawID is the primary key, and PointType
        /// and Attributes are always included here, whatever the version. Columns passed true match
        /// the nullable parameters in OnSetupParameters.
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> column = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref column, "TSRawID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "PointID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "StationID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "SD", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "HA", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "VA", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "Ht", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "PrismConst", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "Temperature", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "Pressure", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "PPM", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref column, "MsrDate", SqlTool.DBItemType.DateTime);
            SqlCreate.AddItem(ref column, "CoordID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref column, "Accuracy", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "TargetType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "PointType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "Attributes", SqlTool.DBItemType.Int);
            // Links PointID, CoordID and StationID to other tables. Only the StationID link names
            // its target column and adds a clause.
            SqlCreate.AddConstraint(ref column, "PointID", "PointNameControl");
            SqlCreate.AddConstraint(ref column, "CoordID", "Coordinate");
            // ON DELETE CASCADE removes this table's rows whenever the Station row they reference
            // is deleted.
            SqlCreate.AddConstraint(ref column, "StationID", "Station", "StationID", "ON DELETE CASCADE");
            return SqlCreate.GetCreateTable("TSRawData", column);
        }
        #endregion
    }

    /// <summary>
    /// Row object for BuildForm, built on the same pattern as TblTSRawData but without any
    /// database-version branching.
    /// </summary>
    internal class TblBuildForm : BaseTables
    {
        #region 列名
        /// <summary>
        /// Column and table names for use by other code. TABLE_NAME, XSECTION_ID and ATTRIBUTES
        /// below are second names for the same strings.
        /// </summary>
        internal const string TableName = "BuildForm";
        internal const string FieldName_BuildFormID = "BuildFormID";
        internal const string FieldName_XSectionID = "XSectionID";
        internal const string FieldName_TemplateID = "TemplateID";
        internal const string FieldName_Attributes = "Attributes";
        internal const string FieldName_Status = "Status";
        internal const string FieldName_XSectTypeID = "XSectTypeID";
        internal const string TABLE_NAME = TableName;
        internal const string XSECTION_ID = FieldName_XSectionID;
        internal const string ATTRIBUTES = FieldName_Attributes;
        /// <summary>Bits of Attributes; see DbBuildForm.BuildFormAttribute.</summary>
        internal class BuildFormAttribute : DbBuildForm.BuildFormAttribute
        {
        }
        #endregion

        private int buildFormIDField;
        private int xSectionIDField;
        private int templateIDField;
        private int attributesField;
        private int statusField;
        private int xsectTypeIDField;

        /// <summary>
        /// The literals here equal TableName and FieldName_BuildFormID, and the SQL text in this
        /// class repeats them too.
        /// </summary>
        public TblBuildForm() : base("BuildForm", "BuildFormID")
        {
            buildFormIDField = 0;
            xSectionIDField = 0;
            templateIDField = 0;
            attributesField = 0;
            statusField = 0;
            xsectTypeIDField = 0;
        }
        #region property
        /// <summary>
        /// The key setter is internal, and the key is filled in by OnSetupLastIndentity writing the
        /// field directly.
        /// </summary>
        public int BuildFormID
        {
            get { return buildFormIDField; }
            internal set
            {
                // Same change-guard as in TblTSRawData: writing the current value leaves Modified
                // untouched.
                if (buildFormIDField != value)
                {
                    buildFormIDField = value;
                    Modified = true;
                }
            }
        }
        public int XSectionID
        {
            get { return xSectionIDField; }
            set
            {
                if (xSectionIDField != value)
                {
                    xSectionIDField = value;
                    Modified = true;
                }
            }
        }
        public int TemplateID
        {
            get { return templateIDField; }
            set
            {
                if (templateIDField != value)
                {
                    templateIDField = value;
                    Modified = true;
                }
            }
        }
        public int Attributes
        {
            get { return attributesField; }
            set
            {
                if (attributesField != value)
                {
                    attributesField = value;
                    Modified = true;
                }
            }
        }
        public int Status
        {
            get { return statusField; }
            set
            {
                if (statusField != value)
                {
                    statusField = value;
                    Modified = true;
                }
            }
        }
        public int XSectTypeID
        {
            get { return xsectTypeIDField; }
            set
            {
                if (xsectTypeIDField != value)
                {
                    xsectTypeIDField = value;
                    Modified = true;
                }
            }
        }
        #endregion
        #region 静的method
        /// <summary>
        /// Always inserts the five non-key columns. BuildFormID is left out, and its value is read
        /// back through OnSetupLastIndentity.
        /// </summary>
        public static bool AddToDB(DBConnection dbConnection, List<TblBuildForm> list)
        {
            TblBuildForm tmp = new TblBuildForm();
            string commandText = "INSERT INTO BuildForm (XSectionID, TemplateID, Attributes, Status, XSectTypeID) " +
                "VALUES (@XSectionID, @TemplateID, @Attributes, @Status, @XSectTypeID)";
            return tmp.AddToDB(dbConnection, list, commandText);
        }
        /// <summary>
        /// Same delegate hand-off as TblTSRawData.CopyToDB, using this class's key-offset function
        /// and static add and delete overloads.
        /// </summary>
        public static bool CopyToDB(DBConnection dbConnection, List<TblBuildForm> list)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// For example, BuildFormID 42 and id 40 give 2.
        /// </summary>
        static int CalcDiffID(TblBuildForm item, int id)
        {
            return item.BuildFormID - id;
        }
        public static TblBuildForm ReadFromDB(DBConnection dbConnection, int buildFormID)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.ReadFromDB<TblBuildForm>(dbConnection, buildFormID);
        }
        public static List<TblBuildForm> SearchDB(DBConnection dbConnection)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.SearchDB<TblBuildForm>(dbConnection, null, tmp.GetOrderCommandUp());
        }
        public static List<TblBuildForm> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.SearchDB<TblBuildForm>(dbConnection, searchCondition, orderCondition);
        }
        /// <summary>
        /// Takes a complete command text rather than a condition and ordering, and passes it to the
        /// base unchanged.
        /// </summary>
        public static List<TblBuildForm> SearchDB(DBConnection dbConnection, string commandText)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.SearchDB<TblBuildForm>(dbConnection, commandText);
        }
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.Count<TblBuildForm>(dbConnection, searchCondition);
        }
        public static bool DeleteFromDB(DBConnection dbConnection, int buildFormID)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.DeleteFromDB<TblBuildForm>(dbConnection, buildFormID);
        }
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.DeleteFromDB<TblBuildForm>(dbConnection, searchCondition);
        }
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblBuildForm tmp = new TblBuildForm();
            return tmp.GetPrimarykeyList<TblBuildForm>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region public method

        public bool UpdateToDB(DBConnection dbConnection)
        {
            string commandText = "UPDATE BuildForm SET XSectionID = @XSectionID, TemplateID = @TemplateID, Attributes = @Attributes, " +
                "Status = @Status, XSectTypeID = @XSectTypeID WHERE BuildFormID = @BuildFormID";
            return UpdateToDB(dbConnection, commandText);
        }
        /// <summary>
        /// One-item list wrapper with the same null-connection early return as
        /// TblTSRawData.AddToDB.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblBuildForm> list = new List<TblBuildForm>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }
        /// <summary>
        /// Same rule as TblTSRawData: no delete without a positive key, and Modified is set
        /// whatever the result.
        /// </summary>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            if ((dbConnection != null) && (buildFormIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, buildFormIDField);
                Modified = true;
                return ret;
            }
            return false;
        }
        #endregion



        #region override method
        /// <summary>
        /// Status is the only parameter here passed the trailing true, matching its column in
        /// GetCreateTable.
        /// </summary>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BuildFormID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TemplateID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Status", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectTypeID", SqlTool.DBItemType.Int);
        }
        /// <summary>
        /// Reads from the converted input rather than this, so rows from the caller's list supply
        /// the values.
        /// </summary>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblBuildForm data = TConverter<T, TblBuildForm>(input);
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@BuildFormID", data.buildFormIDField);
            }
            SqlTool.SetObject(sqlCommand, "@XSectionID", data.xSectionIDField);
            SqlTool.SetObject(sqlCommand, "@TemplateID", data.templateIDField);
            SqlTool.SetObject(sqlCommand, "@Attributes", data.attributesField);
            SqlTool.SetObject(sqlCommand, "@Status", data.statusField);
            SqlTool.SetObject(sqlCommand, "@XSectTypeID", data.xsectTypeIDField);
        }
        /// <summary>
        /// Modified is cleared first, and the fields are set directly so loading does not mark the
        /// row changed.
        /// </summary>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;
            buildFormIDField = SqlTool.GetInt(reader, KeyName, "BuildFormID");
            xSectionIDField = SqlTool.GetInt(reader, KeyName, "XSectionID");
            templateIDField = SqlTool.GetInt(reader, KeyName, "TemplateID");
            attributesField = SqlTool.GetInt(reader, KeyName, "Attributes");
            statusField = SqlTool.GetInt(reader, KeyName, "Status");
            xsectTypeIDField = SqlTool.GetInt(reader, KeyName, "XSectTypeID");
        }
        /// <summary>
        /// Stores the key without going through the setter, so Modified does not change.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblBuildForm data = TConverter<T, TblBuildForm>(input);
            data.buildFormIDField = GetLastIndentity(dbConnection);
        }
        #endregion


        #region internal method
        /// <summary>
        /// Builds the BuildForm CREATE TABLE text. Status is the only column passed true.
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> column = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref column, "BuildFormID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "XSectionID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "TemplateID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "Attributes", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "Status", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref column, "XSectTypeID", SqlTool.DBItemType.Int);
            // The three links give no target column and no ON DELETE clause, unlike the StationID
            // link in TSRawData.
            SqlCreate.AddConstraint(ref column, "XSectionID", "XSection");
            SqlCreate.AddConstraint(ref column, "XSectTypeID", "XSectType");
            SqlCreate.AddConstraint(ref column, "TemplateID", "BuildFormTemplate");
            return SqlCreate.GetCreateTable("BuildForm", column);
        }
        #endregion
    }
}
