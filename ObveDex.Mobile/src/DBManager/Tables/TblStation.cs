/*
 * Maps one row of the Station table to an object and back. Each property setter raises the
 * inherited Modified flag only when the value really changes. The static methods build a throwaway
 * instance just to reach the generic BaseTables routines for insert, copy, read, search, count and
 * delete. For writes, OnSetupParameters declares the SQL parameters and OnSetupDatas fills them
 * from an item's fields, so both must use the same names as the command text. OnReadFromDB loads a
 * row straight into the fields and clears Modified, and OnSetupLastIndentity writes the database's
 * last identity into an item's StationID.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	internal class TblStation : BaseTables
	{
		/// <summary>
		/// Primary key; 0 means not yet stored, and the instance DeleteFromDB refuses any value
		/// that is not above 0.
		/// </summary>
		private int stationIDField;

		/// <summary>
		/// Nullable; GetCreateTable relates this column to PointID in the PointNameControl table.
		/// </summary>
		private int? stnPointIDField;

		/// <summary>
		/// Ni, Ei, Zi and Hi start as Distance.DataEmpty; Zi and Hi are nullable columns, while Ni
		/// and Ei are not.
		/// </summary>
		private Distance niField;

		private Distance eiField;

		private Distance ziField;

		private Distance hiField;

		private bool localCoordSysField;

		private string noteField;

		private Angle bSInputAngleField;

		private Angle deltaF1F2Field;

		private int? coordIDField;

		private SetupWay? setupWayField;

		private EquipmentType? equipmentTypeField;

		private DateTime? setupDateField;

		public int StationID
		{
			get
			{
				return stationIDField;
			}
			// The setter is internal, unlike the others, and compares first, so assigning the
			// current value leaves Modified untouched.
			internal set
			{
				if (stationIDField != value)
				{
					stationIDField = value;
					Modified = true;
				}
			}
		}

		public int? StnPointID
		{
			get
			{
				return stnPointIDField;
			}
			set
			{
				// This is a lifted comparison on int?: null to null counts as equal and does not
				// mark Modified, while null to 5 or 5 to null does.
				if (!(stnPointIDField == value))
				{
					stnPointIDField = value;
					Modified = true;
				}
			}
		}

		public Distance Ni
		{
			get
			{
				return niField;
			}
			set
			{
				if (niField != value)
				{
					niField = value;
					Modified = true;
				}
			}
		}

		public Distance Ei
		{
			get
			{
				return eiField;
			}
			set
			{
				if (eiField != value)
				{
					eiField = value;
					Modified = true;
				}
			}
		}

		public Distance Zi
		{
			get
			{
				return ziField;
			}
			set
			{
				if (ziField != value)
				{
					ziField = value;
					Modified = true;
				}
			}
		}

		public Distance Hi
		{
			get
			{
				return hiField;
			}
			set
			{
				if (hiField != value)
				{
					hiField = value;
					Modified = true;
				}
			}
		}

		public bool LocalCoordSys
		{
			get
			{
				return localCoordSysField;
			}
			set
			{
				if (localCoordSysField != value)
				{
					localCoordSysField = value;
					Modified = true;
				}
			}
		}

		public string Note
		{
			get
			{
				return noteField;
			}
			set
			{
				// String != compares contents, so assigning an equal but separate string does not
				// mark Modified.
				if (noteField != value)
				{
					noteField = value;
					Modified = true;
				}
			}
		}

		public Angle BSInputAngle
		{
			get
			{
				return bSInputAngleField;
			}
			set
			{
				if (bSInputAngleField != value)
				{
					bSInputAngleField = value;
					Modified = true;
				}
			}
		}

		public Angle DeltaF1F2
		{
			get
			{
				return deltaF1F2Field;
			}
			set
			{
				if (deltaF1F2Field != value)
				{
					deltaF1F2Field = value;
					Modified = true;
				}
			}
		}

		public int? CoordID
		{
			get
			{
				return coordIDField;
			}
			set
			{
				if (!(coordIDField == value))
				{
					coordIDField = value;
					Modified = true;
				}
			}
		}

		public SetupWay? SetupWay
		{
			get
			{
				return setupWayField;
			}
			set
			{
				if (!(setupWayField == value))
				{
					setupWayField = value;
					Modified = true;
				}
			}
		}

		public EquipmentType? EquipmentType
		{
			get
			{
				return equipmentTypeField;
			}
			set
			{
				if (!(equipmentTypeField == value))
				{
					equipmentTypeField = value;
					Modified = true;
				}
			}
		}

		public DateTime? SetupDate
		{
			get
			{
				return setupDateField;
			}
			set
			{
				if (setupDateField != value)
				{
					setupDateField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// The two strings match the table name and key column used in the SQL text below. Every
		/// field starts empty: key 0, nullables null, and measurements DataEmpty.
		/// </summary>
		public TblStation()
			: base("Station", "StationID")
		{
			stationIDField = 0;
			stnPointIDField = null;
			niField = Distance.DataEmpty;
			eiField = Distance.DataEmpty;
			ziField = Distance.DataEmpty;
			hiField = Distance.DataEmpty;
			localCoordSysField = false;
			noteField = null;
			bSInputAngleField = Angle.DataEmpty;
			deltaF1F2Field = Angle.DataEmpty;
			coordIDField = null;
			setupWayField = null;
			equipmentTypeField = null;
			setupDateField = null;
		}

		/// <summary>
		/// StationID is left out of the INSERT, so the database supplies the key. The list and
		/// command text go to the base routine, which uses this class's parameter hooks.
		/// </summary>
		public static bool AddToDB(DBConnection dbConnection, List<TblStation> list)
		{
			TblStation tblStation = new TblStation();
			string commandText = "INSERT INTO Station (StnPointID, Ni, Ei, Zi, Hi, LocalCoordSys, Note, BSInputAngle, DeltaF1F2, CoordID, SetupWay, EquipmentType, SetupDate) VALUES (@StnPointID, @Ni, @Ei, @Zi, @Hi, @LocalCoordSys, @Note, @BSInputAngle, @DeltaF1F2, @CoordID, @SetupWay, @EquipmentType, @SetupDate)";
			return tblStation.AddToDB(dbConnection, list, commandText);
		}

		/// <summary>
		/// Hands the base CopyToDB this class's key-difference, add and delete routines as
		/// delegates.
		/// </summary>
		public static bool CopyToDB(DBConnection dbConnection, List<TblStation> list)
		{
			TblStation tblStation = new TblStation();
			return tblStation.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// Gives an item's key offset from id. For example, StationID 12 and id 9 give 3; a
		/// negative result means the key is below id.
		/// </summary>
		private static int CalcDiffID(TblStation item, int id)
		{
			return item.StationID - id;
		}

		/// <summary>
		/// Returns whatever the base read yields for that key, reached through a throwaway
		/// instance.
		/// </summary>
		public static TblStation ReadFromDB(DBConnection dbConnection, int stationID)
		{
			TblStation tblStation = new TblStation();
			return tblStation.ReadFromDB<TblStation>(dbConnection, stationID);
		}

		/// <summary>
		/// Passes null as the search condition and takes the order text from GetOrderCommandUp.
		/// </summary>
		public static List<TblStation> SearchDB(DBConnection dbConnection)
		{
			TblStation tblStation = new TblStation();
			return tblStation.SearchDB<TblStation>(dbConnection, null, tblStation.GetOrderCommandUp());
		}

		public static List<TblStation> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblStation tblStation = new TblStation();
			return tblStation.SearchDB<TblStation>(dbConnection, searchCondition, orderCondition);
		}

		/// <summary>
		/// Runs caller-supplied command text as is, instead of building one from a condition.
		/// </summary>
		public static List<TblStation> SearchDB(DBConnection dbConnection, string commandText)
		{
			TblStation tblStation = new TblStation();
			return tblStation.SearchDB<TblStation>(dbConnection, commandText);
		}

		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblStation tblStation = new TblStation();
			return tblStation.Count<TblStation>(dbConnection, searchCondition);
		}

		public static bool DeleteFromDB(DBConnection dbConnection, int stationID)
		{
			TblStation tblStation = new TblStation();
			return tblStation.DeleteFromDB<TblStation>(dbConnection, stationID);
		}

		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblStation tblStation = new TblStation();
			return tblStation.DeleteFromDB<TblStation>(dbConnection, searchCondition);
		}

		/// <summary>
		/// Returns StationID values that match the condition, and passes desc through to choose the
		/// order.
		/// </summary>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblStation tblStation = new TblStation();
			return tblStation.GetPrimarykeyList<TblStation>(dbConnection, searchCondition, desc);
		}

		public bool UpdateToDB(DBConnection dbConnection)
		{
			string commandText = "UPDATE Station SET StnPointID = @StnPointID, Ni = @Ni, Ei = @Ei, Zi = @Zi, Hi = @Hi, LocalCoordSys = @LocalCoordSys, Note = @Note, BSInputAngle = @BSInputAngle, DeltaF1F2 = @DeltaF1F2 , CoordID = @CoordID, SetupWay = @SetupWay, EquipmentType = @EquipmentType, SetupDate = @SetupDate WHERE StationID = @StationID";
			return UpdateToDB(dbConnection, commandText);
		}

		/// <summary>
		/// Wraps this object in a one-item list; a null connection returns false without touching
		/// the database.
		/// </summary>
		public bool AddToDB(DBConnection dbConnection)
		{
			if (dbConnection != null)
			{
				List<TblStation> list = new List<TblStation>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			return false;
		}

		/// <summary>
		/// Needs a connection and a stored key above 0. After the delete attempt, Modified is set
		/// whatever the result, marking the object as differing from the database.
		/// </summary>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			if (dbConnection != null && stationIDField > 0)
			{
				bool result = DeleteFromDB(dbConnection, stationIDField);
				Modified = true;
				return result;
			}
			return false;
		}

		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			if (isUpdate)
			{
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
			}
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StnPointID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Ni", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Ei", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Zi", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Hi", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LocalCoordSys", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BSInputAngle", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DeltaF1F2", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CoordID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SetupWay", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EquipmentType", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SetupDate", SqlTool.DBItemType.DateTime, true);
		}

		/// <summary>
		/// Reads from the converted input item's fields, not from this instance, so a throwaway
		/// instance can write any list item. The values match the parameters declared above.
		/// </summary>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			TblStation item = TConverter<T, TblStation>(input);
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@StationID", item.stationIDField);
			}
			SqlTool.SetObject(sqlCommand, "@StnPointID", item.stnPointIDField);
			// Distances go through SetDistance and angles through SetAngle rather than SetObject;
			// SetupDate uses SetDateTime.
			SqlTool.SetDistance(sqlCommand, "@Ni", item.niField);
			SqlTool.SetDistance(sqlCommand, "@Ei", item.eiField);
			SqlTool.SetDistance(sqlCommand, "@Zi", item.ziField);
			SqlTool.SetDistance(sqlCommand, "@Hi", item.hiField);
			SqlTool.SetObject(sqlCommand, "@LocalCoordSys", item.localCoordSysField);
			SqlTool.SetObject(sqlCommand, "@Note", item.noteField);
			SqlTool.SetAngle(sqlCommand, "@BSInputAngle", item.bSInputAngleField);
			SqlTool.SetAngle(sqlCommand, "@DeltaF1F2", item.deltaF1F2Field);
			SqlTool.SetObject(sqlCommand, "@CoordID", item.coordIDField);
			SqlTool.SetObject(sqlCommand, "@SetupWay", item.setupWayField);
			SqlTool.SetObject(sqlCommand, "@EquipmentType", item.equipmentTypeField);
			SqlTool.SetDateTime(sqlCommand, "@SetupDate", item.setupDateField);
		}

		/// <summary>
		/// Fields are written directly, bypassing the setters, so clearing Modified first leaves a
		/// freshly read row unmodified.
		/// </summary>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			Modified = false;
			stationIDField = SqlTool.GetInt(reader, KeyName, "StationID");
			stnPointIDField = SqlTool.GetIntNull(reader, KeyName, "StnPointID");
			niField = SqlTool.GetDistance(reader, KeyName, "Ni");
			eiField = SqlTool.GetDistance(reader, KeyName, "Ei");
			ziField = SqlTool.GetDistance(reader, KeyName, "Zi");
			hiField = SqlTool.GetDistance(reader, KeyName, "Hi");
			localCoordSysField = SqlTool.GetBool(reader, KeyName, "LocalCoordSys");
			noteField = SqlTool.GetString(reader, KeyName, "Note");
			bSInputAngleField = SqlTool.GetAngle(reader, KeyName, "BSInputAngle");
			deltaF1F2Field = SqlTool.GetAngle(reader, KeyName, "DeltaF1F2");
			coordIDField = SqlTool.GetIntNull(reader, KeyName, "CoordID");
			TblStation tblStation = this;
			// A null column gives a null SetupWay, and any other integer is cast: stored 2 becomes
			// (SetupWay)2. The cast does not check that the value is a defined member.
			int? intNull = SqlTool.GetIntNull(reader, KeyName, "SetupWay");
			SetupWay? setupWay;
			if (!intNull.HasValue)
			{
				SetupWay? num;
				num = null;
				setupWay = num;
			}
			else
			{
				setupWay = (SetupWay)intNull.GetValueOrDefault();
			}
			tblStation.setupWayField = setupWay;
			TblStation tblStation2 = this;
			// Reuses intNull for the same null-or-cast conversion into EquipmentType.
			intNull = SqlTool.GetIntNull(reader, KeyName, "EquipmentType");
			EquipmentType? equipmentType;
			if (!intNull.HasValue)
			{
				EquipmentType? num;
				num = null;
				equipmentType = num;
			}
			else
			{
				equipmentType = (EquipmentType)intNull.GetValueOrDefault();
			}
			tblStation2.equipmentTypeField = equipmentType;
			setupDateField = SqlTool.GetDateTimeNull(reader, KeyName, "SetupDate");
		}

		/// <summary>
		/// Stores the key from GetLastIndentity in the given item, so an inserted object learns its
		/// StationID.
		/// </summary>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TConverter<T, TblStation>(input).stationIDField = GetLastIndentity(dbConnection);
		}

		/// <summary>
		/// The column list mirrors the parameter setup in names, types and nullability, with
		/// StationID as the primary key.
		/// </summary>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			List<SqlCreate> list = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref list, "StationID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "StnPointID", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "Ni", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref list, "Ei", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref list, "Zi", SqlTool.DBItemType.Double, isNull: true);
			SqlCreate.AddItem(ref list, "Hi", SqlTool.DBItemType.Double, isNull: true);
			SqlCreate.AddItem(ref list, "LocalCoordSys", SqlTool.DBItemType.Bit);
			SqlCreate.AddItem(ref list, "Note", SqlTool.DBItemType.String, isNull: true);
			SqlCreate.AddItem(ref list, "BSInputAngle", SqlTool.DBItemType.Double, isNull: true);
			SqlCreate.AddItem(ref list, "DeltaF1F2", SqlTool.DBItemType.Double, isNull: true);
			SqlCreate.AddItem(ref list, "CoordID", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "SetupWay", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "EquipmentType", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "SetupDate", SqlTool.DBItemType.DateTime, isNull: true);
			// Relates StnPointID to PointID in the PointNameControl table.
			SqlCreate.AddConstraint(ref list, "StnPointID", "PointNameControl", "PointID");
			return SqlCreate.GetCreateTable("Station", list);
		}
	}
}
