/*
 * Maps one row of the XRadialMeasurePnt table to an object and back. Each property setter writes
 * only when the new value differs and then sets the inherited Modified flag, so Modified reflects
 * real edits. Each static helper creates a throwaway default instance, whose constructor gives the
 * base class the table and key names, and forwards to the matching generic base routine. The
 * overrides supply the pieces those routines need: parameter declarations, parameter values, field
 * loading from a reader, and the new key after an insert. GetCreateTable builds the schema with
 * the same columns, types and nullability as the parameter setup.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;
using System.Data;

namespace ObveDex.Mobile.DBManager.Tables
{
    internal class TblXRadialMeasurePnt : BaseTables
    {

        /// <summary>
        /// Primary key of the row. It stays 0 until the object is loaded from the database or
        /// inserted, and the instance DeleteFromDB treats any value of 0 or less as not stored.
        /// </summary>
        private int xRadialMeasurePntIDField;

        /// <summary>
        /// Parent key; GetCreateTable constrains this column to the XRadialMeasurePnts table.
        /// </summary>
        private int xRadialMeasurePntsIDField;

        /// <summary>
        /// Nullable raw-data reference. On insert, exactly one of this and gPSRawIDField must have
        /// a value, or OnSetupDatas throws.
        /// </summary>
        private Nullable<int> tSRawIDField;

        private Nullable<int> gPSRawIDField;

        private Distance heightField;

        private Distance cLOffsetField;

        private bool noSortFlagField;

        private bool poleExistFlagField;

        private int attributesField;

        private string noteField;

		/// <summary>
		/// Both raw IDs start as null, so a new instance cannot be inserted until exactly one of
		/// TSRawID or GPSRawID is set.
		/// </summary>
		public TblXRadialMeasurePnt() : base("XRadialMeasurePnt", "XRadialMeasurePntID")
		{
            this.xRadialMeasurePntIDField = 0;
            this.xRadialMeasurePntsIDField = 0;
            this.tSRawIDField = null;
            this.gPSRawIDField = null;
            this.cLOffsetField = (Distance)0.0;
            this.heightField = (Distance)0.0;
            this.poleExistFlagField = false;
            this.attributesField = 0;
            this.noSortFlagField = false;
            this.noteField = "";
		}

        public int XRadialMeasurePntID
        {
            get
            {
                return this.xRadialMeasurePntIDField;
            }
            internal set
            {
                // Comparing before assigning means that setting the same value again leaves
                // Modified untouched. The other setters follow the same pattern.
                if (this.xRadialMeasurePntIDField != value)
                {
                    this.xRadialMeasurePntIDField = value;
                    this.Modified = true;
                }
            }
        }

        public int XRadialMeasurePntsID
        {
            get
            {
                return this.xRadialMeasurePntsIDField;
            }
            set
            {
                if (this.xRadialMeasurePntsIDField != value)
                {
                    this.xRadialMeasurePntsIDField = value;
                    this.Modified = true;
                }
            }
        }

        public Nullable<int> TSRawID
        {
            get
            {
                return this.tSRawIDField;
            }
            set
            {
                var x = this.tSRawIDField;
                var y = value;
				// Two nullables count as equal only when their default values match and both have
				// or both lack a value. For example, changing null to 0 gives 0 == 0 but different
				// HasValue, so the field is written and Modified is set.
				if (!((x.GetValueOrDefault() == y.GetValueOrDefault()) && (x.HasValue == y.HasValue)))
                {
                    this.tSRawIDField = value;
                    this.Modified = true;
                }
            }
        }

        public Nullable<int> GPSRawID
        {
            get
            {
                return this.gPSRawIDField;
            }
            set
            {
                var x = this.gPSRawIDField;
                var y = value;
				// Same null-aware comparison as TSRawID, so null and 0 are treated as different
				// values.
				if (!((x.GetValueOrDefault() == y.GetValueOrDefault()) && (x.HasValue == y.HasValue)))
                {
                    this.gPSRawIDField = value;
                    this.Modified = true;
                }
            }
        }

        public Distance Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                if (this.heightField != value)
                {
                    this.heightField = value;
                    this.Modified = true;
                }
            }
        }

        public Distance CLOffset
        {
            get
            {
                return this.cLOffsetField;
            }
            set
            {
                if (this.cLOffsetField != value)
                {
                    this.cLOffsetField = value;
                    this.Modified = true;
                }
            }
        }

        public bool NoSortFlag
        {
            get
            {
                return noSortFlagField;
            }
            set
            {
                if (this.noSortFlagField != value)
                {
                    this.noSortFlagField = value;
                    this.Modified = true;
                }
            }
        }

        public bool PoleExist
        {
            get
            {
                return this.poleExistFlagField;
            }
            set
            {
                if (this.poleExistFlagField != value)
                {
                    this.poleExistFlagField = value;
                    this.Modified = true;
                }
            }
        }

        public int Attributes
        {
            get
            {
                return this.attributesField;
            }
            set
            {
                if (this.attributesField != value)
                {
                    this.attributesField = value;
                    this.Modified = true;
                }
            }
        }

        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                // String inequality compares by value, so null and "" count as different and
                // switching between them sets Modified.
                if (this.noteField != value)
                {
                    this.noteField = value;
                    this.Modified = true;
                }
            }
        }

		/// <summary>
		/// The INSERT leaves out the key column so the database assigns it. Its parameter names
		/// must match the ones OnSetupParameters declares when isUpdate is false.
		/// </summary>
		public static bool AddToDB(DBConnection dbConnection, List<TblXRadialMeasurePnt> list)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			string sqlCommandString = "INSERT INTO XRadialMeasurePnt (XRadialMeasurePntsID, TSRawID, GPSRawID, CLOffset, Height, NoSortFlag, PoleExist, Attributes, Note) VALUES (@XRadialMeasurePntsID, @TSRawID, @GPSRawID, @CLOffset, @Height, @NoSortFlag, @PoleExist, @Attributes, @Note)";
			return defaultInstance.AddToDB<TblXRadialMeasurePnt>(dbConnection, list, sqlCommandString);
		}

		/// <summary>
		/// Returns the item's key minus id. For example, a key of 12 and an id of 10 give 2.
		/// CopyToDB receives this as a delegate.
		/// </summary>
		private static int CalcDiffID(TblXRadialMeasurePnt item, int id)
		{
			return item.XRadialMeasurePntID - id;
		}

		public static bool CopyToDB(DBConnection dbConnection, List<TblXRadialMeasurePnt> list)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			// Hands the base copy routine this class's key-difference function, the static batch
			// AddToDB and DeleteFromDB, all wrapped in the base delegate types.
			return defaultInstance.CopyToDB<TblXRadialMeasurePnt>(dbConnection, list, new OnFuncCalcDiffID<TblXRadialMeasurePnt>(CalcDiffID), new OnFuncAddToDB<TblXRadialMeasurePnt>(AddToDB), new OnfuncDeleteFromDB(DeleteFromDB));
		}

		public static TblXRadialMeasurePnt ReadFromDB(DBConnection dbConnection, int xRadialMeasurePntID)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			return defaultInstance.ReadFromDB<TblXRadialMeasurePnt>(dbConnection, xRadialMeasurePntID);
		}

		public static List<TblXRadialMeasurePnt> SearchDB(DBConnection dbConnection)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			// Passes no filter and uses the base class's ascending order clause.
			return defaultInstance.SearchDB<TblXRadialMeasurePnt>(dbConnection, null, defaultInstance.GetOrderCommandUp());
		}

		/// <summary>
		/// Both condition strings go to the base routine exactly as given.
		/// </summary>
		public static List<TblXRadialMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			return defaultInstance.SearchDB<TblXRadialMeasurePnt>(dbConnection, searchCondition, orderCondition);
		}

		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			return defaultInstance.Count<TblXRadialMeasurePnt>(dbConnection, searchCondition);
		}

		public static bool DeleteFromDB(DBConnection dbConnection, int xRadialMeasurePntID)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			return defaultInstance.DeleteFromDB<TblXRadialMeasurePnt>(dbConnection, xRadialMeasurePntID);
		}

		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			return defaultInstance.DeleteFromDB<TblXRadialMeasurePnt>(dbConnection, searchCondition);
		}

		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblXRadialMeasurePnt defaultInstance = new TblXRadialMeasurePnt();
			return defaultInstance.GetPrimarykeyList<TblXRadialMeasurePnt>(dbConnection, searchCondition, desc);
		}

		public bool UpdateToDB(DBConnection dbConnection)
		{
			// Writes every column except the key, which identifies the row. @XRadialMeasurePntID
			// is declared only because OnSetupParameters receives isUpdate true on this path.
			string sqlCommandString = "UPDATE XRadialMeasurePnt SET XRadialMeasurePntsID = @XRadialMeasurePntsID, TSRawID = @TSRawID, GPSRawID = @GPSRawID, CLOffset = @CLOffset, Height = @Height, NoSortFlag = @NoSortFlag, PoleExist = @PoleExist, Attributes = @Attributes, Note = @Note WHERE XRadialMeasurePntID = @XRadialMeasurePntID";
			return UpdateToDB(dbConnection, sqlCommandString);
		}

		public bool AddToDB(DBConnection dbConnection)
		{
			// A null connection returns false before anything is built.
			if (dbConnection == null)
				return false;

			// Wraps this instance in a one-item list so that a single insert takes the same batch
			// path as many.
			List<TblXRadialMeasurePnt> list = new List<TblXRadialMeasurePnt>(1);
			list.Add(this);
			return AddToDB(dbConnection, list);
		}

		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Deletes only with a connection and a positive key. An object that was never stored
			// (key 0) returns false.
			if (dbConnection != null && this.xRadialMeasurePntIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, this.xRadialMeasurePntIDField);
				// Modified is set after the attempt whatever ret holds. The key field keeps its
				// old value.
				this.Modified = true;
				return ret;
			}
			else
				return false;
		}

		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// The key parameter is added only for updates, because the INSERT text has no
			// @XRadialMeasurePntID.
			if (isUpdate)
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XRadialMeasurePntID", SqlTool.DBItemType.Int);

			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XRadialMeasurePntsID", SqlTool.DBItemType.Int);
			// The trailing true marks the two raw-ID parameters as nullable, matching the nullable
			// columns in GetCreateTable.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CLOffset", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Height", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@NoSortFlag", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PoleExist", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String);
		}

		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			// Converts the generic input to this type so that its private fields can be read
			// directly.
			TblXRadialMeasurePnt item = TConverter<T, TblXRadialMeasurePnt>(input);

			if (isUpdate)
				SqlTool.SetObject(sqlCommand, "@XRadialMeasurePntID", item.xRadialMeasurePntIDField);
			else
			{
				// This check runs on inserts only. TSRawID 5 with GPSRawID null passes, while both
				// null or both set throws. Updates skip it, so an update can store a row with both
				// or neither set.
				if (item.tSRawIDField.HasValue == item.gPSRawIDField.HasValue)
					throw new ArgumentOutOfRangeException();
			}

			SqlTool.SetObject(sqlCommand, "@XRadialMeasurePntsID", item.xRadialMeasurePntsIDField);
			SqlTool.SetObject(sqlCommand, "@TSRawID", item.tSRawIDField);
			SqlTool.SetObject(sqlCommand, "@GPSRawID", item.gPSRawIDField);
			// Reads the CLOffset property instead of the field; the getter returns cLOffsetField,
			// so the value is the same.
			SqlTool.SetObject(sqlCommand, "@CLOffset", item.CLOffset);
			SqlTool.SetObject(sqlCommand, "@Height", item.heightField);
			SqlTool.SetObject(sqlCommand, "@NoSortFlag", item.noSortFlagField);
			SqlTool.SetObject(sqlCommand, "@PoleExist", item.poleExistFlagField);
			SqlTool.SetObject(sqlCommand, "@Attributes", item.attributesField);
			SqlTool.SetObject(sqlCommand, "@Note", item.noteField);
		}

		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared first, and the loads below assign fields directly instead of
			// going through the setters, so a freshly read object stays unmodified.
			this.Modified = false;

			this.xRadialMeasurePntIDField = SqlTool.GetInt(reader, this.KeyName, "XRadialMeasurePntID");
			this.xRadialMeasurePntsIDField = SqlTool.GetInt(reader, this.KeyName, "XRadialMeasurePntsID");
			this.tSRawIDField = SqlTool.GetIntNull(reader, this.KeyName, "TSRawID");
			this.gPSRawIDField = SqlTool.GetIntNull(reader, this.KeyName, "GPSRawID");
			this.cLOffsetField = SqlTool.GetDistance(reader, this.KeyName, "CLOffset");
			this.heightField = SqlTool.GetDistance(reader, this.KeyName, "Height");
			this.noSortFlagField = SqlTool.GetBool(reader, this.KeyName, "NoSortFlag");
			this.poleExistFlagField = SqlTool.GetBool(reader, this.KeyName, "PoleExist");
			this.attributesField = SqlTool.GetInt(reader, this.KeyName, "Attributes");
			// The Note column is nullable, and null is passed as the fallback value.
			this.noteField = SqlTool.GetString(reader, this.KeyName, "Note", null);
		}

		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			// Stores the database's last identity value straight into the key field of the
			// inserted item. This bypasses the internal setter, so Modified is not changed.
			TConverter<T, TblXRadialMeasurePnt>(input).xRadialMeasurePntIDField = GetLastIndentity(dbConnection);
		}

        internal static String GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();

            // Column names and types here must stay in line with OnSetupParameters and both SQL
            // strings, or inserts, updates and reads fail to match.
            SqlCreate.AddPrimaryKey(ref list, "XRadialMeasurePntID", DBManager.SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "XRadialMeasurePntsID", DBManager.SqlTool.DBItemType.Int);
            // The two raw-ID columns take the same extra flags, and Note takes one; these
            // correspond to the columns that allow nulls.
            SqlCreate.AddItem(ref list, "TSRawID", DBManager.SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref list, "GPSRawID", DBManager.SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref list, "CLOffset", DBManager.SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "Height", DBManager.SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "NoSortFlag", DBManager.SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref list, "PoleExist", DBManager.SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref list, "Attributes", DBManager.SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Note", DBManager.SqlTool.DBItemType.String, true);

            // Adds foreign-key constraints from TSRawID to TSRawData and from XRadialMeasurePntsID
            // to XRadialMeasurePnts.
            SqlCreate.AddConstraint(ref list, "TSRawID", "TSRawData");
            SqlCreate.AddConstraint(ref list, "XRadialMeasurePntsID", "XRadialMeasurePnts");

            return SqlCreate.GetCreateTable("XRadialMeasurePnt", list);
        }
	}
}
