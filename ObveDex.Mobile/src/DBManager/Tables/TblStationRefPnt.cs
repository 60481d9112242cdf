/*
 * Maps one row of the StationRefPnt table, which links a StationID to a RefType, a nullable
 * CoordID and three nullable raw-record ids. It follows the same pattern as TblStation. Setters
 * set Modified only on a real change, and static methods reach the generic BaseTables routines
 * through a throwaway instance. OnSetupParameters and OnSetupDatas declare and fill the SQL
 * parameters, and OnReadFromDB loads a row. Its OnSetupLastIndentity does nothing, so an item
 * added through AddToDB keeps whatever StationRefPntID it had.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	internal class TblStationRefPnt : BaseTables
	{
		/// <summary>
		/// Primary key; it is 0 after construction, and the instance DeleteFromDB needs it above 0.
		/// </summary>
		private int stationRefPntIDField;

		/// <summary>
		/// A required, non-null column; it is 0 until set.
		/// </summary>
		private int stationIDField;

		private int? coordIDField;

		/// <summary>
		/// BSRawID, TSRawID and GPSRawID are each nullable int columns.
		/// </summary>
		private int? bsRawIDField;

		/// <summary>
		/// Stored as a non-null int, and defaults to Ref_2D.
		/// </summary>
		private RefType refTypeField;

		private int? tsRawIDField;

		private int? gpsRawIDField;

		public int StationRefPntID
		{
			get
			{
				return stationRefPntIDField;
			}
			set
			{
				if (stationRefPntIDField != value)
				{
					stationRefPntIDField = value;
					Modified = true;
				}
			}
		}

		public int StationID
		{
			get
			{
				return stationIDField;
			}
			set
			{
				if (stationIDField != value)
				{
					stationIDField = value;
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
				// This is an int? comparison: null to null is equal and leaves Modified alone.
				if (!(coordIDField == value))
				{
					coordIDField = value;
					Modified = true;
				}
			}
		}

		public int? BSRawID
		{
			get
			{
				return bsRawIDField;
			}
			set
			{
				if (!(bsRawIDField == value))
				{
					bsRawIDField = value;
					Modified = true;
				}
			}
		}

		public RefType RefType
		{
			get
			{
				return refTypeField;
			}
			set
			{
				if (refTypeField != value)
				{
					refTypeField = value;
					Modified = true;
				}
			}
		}

		public int? TSRawID
		{
			get
			{
				return tsRawIDField;
			}
			set
			{
				if (!(tsRawIDField == value))
				{
					tsRawIDField = value;
					Modified = true;
				}
			}
		}

		public int? GPSRawID
		{
			get
			{
				return gpsRawIDField;
			}
			set
			{
				if (!(gpsRawIDField == value))
				{
					gpsRawIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// The strings match the table and key column used in the SQL text below.
		/// </summary>
		public TblStationRefPnt()
			: base("StationRefPnt", "StationRefPntID")
		{
			stationRefPntIDField = 0;
			stationIDField = 0;
			bsRawIDField = null;
			coordIDField = null;
			refTypeField = RefType.Ref_2D;
			tsRawIDField = null;
			gpsRawIDField = null;
		}

		public static bool AddToDB(DBConnection dbConnection, List<TblStationRefPnt> list)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			// StationRefPntID is not in the INSERT column list, so the value comes from the
			// database.
			string commandText = "INSERT INTO StationRefPnt (StationID, CoordID, BSRawID, RefType, TSRawID, GPSRawID) VALUES (@StationID, @CoordID, @BSRawID, @RefType, @TSRawID, @GPSRawID)";
			return tblStationRefPnt.AddToDB(dbConnection, list, commandText);
		}

		public static bool CopyToDB(DBConnection dbConnection, List<TblStationRefPnt> list)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			// Passes this class's key-difference, add and delete routines to the base copy.
			return tblStationRefPnt.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// For example, StationRefPntID 20 against id 15 gives 5.
		/// </summary>
		private static int CalcDiffID(TblStationRefPnt item, int id)
		{
			return item.StationRefPntID - id;
		}

		/// <summary>
		/// refPntID is the StationRefPntID key.
		/// </summary>
		public static TblStationRefPnt ReadFromDB(DBConnection dbConnection, int refPntID)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.ReadFromDB<TblStationRefPnt>(dbConnection, refPntID);
		}

		/// <summary>
		/// Passes a null search condition and takes the order from GetOrderCommandUp.
		/// </summary>
		public static List<TblStationRefPnt> SearchDB(DBConnection dbConnection)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.SearchDB<TblStationRefPnt>(dbConnection, null, tblStationRefPnt.GetOrderCommandUp());
		}

		public static List<TblStationRefPnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.SearchDB<TblStationRefPnt>(dbConnection, searchCondition, orderCondition);
		}

		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.Count<TblStationRefPnt>(dbConnection, searchCondition);
		}

		public static bool DeleteFromDB(DBConnection dbConnection, int refPntID)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.DeleteFromDB<TblStationRefPnt>(dbConnection, refPntID);
		}

		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.DeleteFromDB<TblStationRefPnt>(dbConnection, searchCondition);
		}

		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblStationRefPnt tblStationRefPnt = new TblStationRefPnt();
			return tblStationRefPnt.GetPrimarykeyList<TblStationRefPnt>(dbConnection, searchCondition, desc);
		}

		public bool UpdateToDB(DBConnection dbConnection)
		{
			// The WHERE needs @StationRefPntID, which is added only in update mode, so the object
			// must hold its stored key.
			string commandText = "UPDATE StationRefPnt SET StationID = @StationID, CoordID = @CoordID, BSRawID = @BSRawID, RefType = @RefType, TSRawID = @TSRawID, GPSRawID = @GPSRawID WHERE StationRefPntID = @StationRefPntID";
			return UpdateToDB(dbConnection, commandText);
		}

		/// <summary>
		/// Wraps this object in a one-item list; a null connection returns false.
		/// </summary>
		public bool AddToDB(DBConnection dbConnection)
		{
			if (dbConnection != null)
			{
				List<TblStationRefPnt> list = new List<TblStationRefPnt>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			return false;
		}

		/// <summary>
		/// Refuses a null connection or a key of 0 or less. After the attempt it marks Modified,
		/// whatever the result.
		/// </summary>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			if (dbConnection != null && stationRefPntIDField > 0)
			{
				bool result = DeleteFromDB(dbConnection, stationRefPntIDField);
				Modified = true;
				return result;
			}
			return false;
		}

		/// <summary>
		/// The key parameter is added only for UPDATE, and the true flag matches the nullable
		/// columns in GetCreateTable.
		/// </summary>
		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			if (isUpdate)
			{
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationRefPntID", SqlTool.DBItemType.Int);
			}
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CoordID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RefType", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
		}

		/// <summary>
		/// Values come from the converted input, not from this instance; RefType goes through
		/// SetObject as the enum value.
		/// </summary>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			TblStationRefPnt tblStationRefPnt = TConverter<T, TblStationRefPnt>(input);
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@StationRefPntID", tblStationRefPnt.stationRefPntIDField);
			}
			SqlTool.SetObject(sqlCommand, "@StationID", tblStationRefPnt.stationIDField);
			SqlTool.SetObject(sqlCommand, "@CoordID", tblStationRefPnt.coordIDField);
			SqlTool.SetObject(sqlCommand, "@BSRawID", tblStationRefPnt.bsRawIDField);
			SqlTool.SetObject(sqlCommand, "@RefType", tblStationRefPnt.refTypeField);
			SqlTool.SetObject(sqlCommand, "@TSRawID", tblStationRefPnt.tsRawIDField);
			SqlTool.SetObject(sqlCommand, "@GPSRawID", tblStationRefPnt.gpsRawIDField);
		}

		/// <summary>
		/// Direct field writes skip the setters, so Modified stays false after the read.
		/// </summary>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			Modified = false;
			stationRefPntIDField = SqlTool.GetInt(reader, KeyName, "StationRefPntID");
			stationIDField = SqlTool.GetInt(reader, KeyName, "StationID");
			coordIDField = SqlTool.GetIntNull(reader, KeyName, "CoordID");
			bsRawIDField = SqlTool.GetIntNull(reader, KeyName, "BSRawID");
			// The cast is unchecked: any stored integer becomes a RefType, whether or not it is a
			// defined member.
			refTypeField = (RefType)SqlTool.GetInt(reader, KeyName, "RefType");
			tsRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
			gpsRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
		}

		/// <summary>
		/// No key is read back after an insert, so the item's StationRefPntID stays as it was.
		/// </summary>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
		}

		/// <summary>
		/// Uses the same column names, types and nullability as the parameter setup, and adds no
		/// constraints.
		/// </summary>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			List<SqlCreate> list = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref list, "StationRefPntID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "StationID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "CoordID", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "BSRawID", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "RefType", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "TSRawID", SqlTool.DBItemType.Int, isNull: true);
			SqlCreate.AddItem(ref list, "GPSRawID", SqlTool.DBItemType.Int, isNull: true);
			return SqlCreate.GetCreateTable("StationRefPnt", list);
		}
	}
}
