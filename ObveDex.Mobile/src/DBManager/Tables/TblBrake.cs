/*
 * Maps rows of the Brake table to objects and back. Each property setter raises Modified only when
 * the value changes, while OnReadFromDB writes the fields directly, so a freshly loaded row starts
 * unmodified. The static members create a throwaway instance only to reach the generic BaseTables
 * routines, which call back into OnSetupParameters, OnSetupDatas, OnReadFromDB and
 * OnSetupLastIndentity for the column-specific work. BrakeID is left out of the INSERT and copied
 * back afterwards through OnSetupLastIndentity, while UPDATE and the instance DeleteFromDB locate
 * the row by it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	internal class TblBrake : BaseTables
	{
		private int brakeIDField;

		private int horizontalIDField;

		/// <summary>
		/// Nullable to match the column, which is created and bound as nullable; the constructor
		/// starts it at null rather than 0.
		/// </summary>
		private int? beforStationNOField;

		/// <summary>
		/// Also a nullable column, and the only distance bound through SqlTool.SetDistance rather
		/// than SetObject.
		/// </summary>
		private Distance beforAddDistField;

		private Distance cumulativeDistField;

		private int afterStationNOField;

		private Distance afterAddDistField;


		public TblBrake()
			: base("Brake", "BrakeID")
		{
			// A zero BrakeID marks an object not yet stored; the instance DeleteFromDB refuses any
			// ID that is not greater than zero.
			this.brakeIDField = 0;
			this.horizontalIDField = 0;
			this.beforStationNOField = null;
			// Distances start as Distance.DataEmpty rather than a zero distance.
			this.beforAddDistField = Distance.DataEmpty;
			this.cumulativeDistField = Distance.DataEmpty;
			this.afterStationNOField = 0;
			this.afterAddDistField = Distance.DataEmpty;

		}

		public int BrakeID
		{
			get { return this.brakeIDField; }
            // Only the key has an internal setter; OnReadFromDB and OnSetupLastIndentity write the
            // field directly, so loading or inserting does not raise Modified through it.
            internal set 
			{
				// Assigning an equal value leaves Modified untouched, so only real changes mark
				// the row dirty.
				if(this.brakeIDField != value)
				{
                    this.brakeIDField = value;
					Modified = true;
				}
			}
		}

		public int HorizontalID
		{
			get { return this.horizontalIDField; }
			set
			{
				if(this.horizontalIDField != value)
				{
                    this.horizontalIDField = value;
					Modified = true;
				}
			}
		}

		public int? BeforStationNO
		{
			get { return this.beforStationNOField; }
			set
			{
				// Lifted int? comparison: null against null counts as unchanged, while null
				// against any number counts as a change.
				if(this.beforStationNOField != value)
				{
                    this.beforStationNOField = value;
					Modified = true;
				}
			}
		}

		public Distance BeforAddDist
		{
			get { return this.beforAddDistField; }
			set
			{
				if(this.beforAddDistField != value)
				{
                    this.beforAddDistField = value;
					Modified = true;
				}
			}
		}

		public Distance CumulativeDist
		{
			get { return this.cumulativeDistField; }
			set
			{
				if(this.cumulativeDistField != value)
				{
                    this.cumulativeDistField = value;
					Modified = true;
				}
			}
		}

		public int AfterStationNO
		{
			get { return this.afterStationNOField; }
			set
			{
				if(this.afterStationNOField != value)
				{
                    this.afterStationNOField = value;
					Modified = true;
				}
			}
		}

		public Distance AfterAddDist
		{
			get { return this.afterAddDistField; }
			set
			{
				if(this.afterAddDistField != value)
				{
                    this.afterAddDistField = value;
					Modified = true;
				}
			}
		}


		/// <summary>
		/// Inserts every row in the list with one statement text; BrakeID is not in the column
		/// list, so the key comes from the database and OnSetupLastIndentity copies it into the
		/// object passed to it.
		/// </summary>
		public static bool AddToDB(DBConnection dbConnection, List<TblBrake> list)
		{
			TblBrake tbl = new TblBrake();
			string cmd = "INSERT INTO Brake (HorizontalID, BeforStationNO, BeforAddDist, CumulativeDist, AfterStationNO" +
				", AfterAddDist) VALUES (@HorizontalID, @BeforStationNO, @BeforAddDist, @CumulativeDist, @AfterStationNO, @AfterAddDist)";
			return tbl.AddToDB(dbConnection, list, cmd);
		}


		public static bool CopyToDB(DBConnection dbConnection, List<TblBrake> list)
		{
			TblBrake tbl = new TblBrake();
			// Passes CalcDiffID and the static AddToDB and DeleteFromDB as callbacks to the base
			// CopyToDB, which drives the copy.
			return tbl.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}


		private static int CalcDiffID(TblBrake item, int id)
		{
			// Signed key difference: BrakeID 15 against id 10 gives 5, against 20 gives -5, and 0
			// means the keys are equal.
			return (item.BrakeID - id);
		}



		public static TblBrake ReadFromDB(DBConnection dbConnection, int brakeID)
		{
			TblBrake tbl = new TblBrake();
			// The temporary instance only supplies the table and key names; the result is whatever
			// the base ReadFromDB returns for that key.
			return ((BaseTables)tbl).ReadFromDB<TblBrake>(dbConnection, brakeID);
		}

		public static List<TblBrake> SearchDB(DBConnection dbConnection)
		{
			TblBrake tbl = new TblBrake();
			// With no condition given, passes null as the filter and this table's ascending order
			// command.
			return ((BaseTables)tbl).SearchDB<TblBrake>(dbConnection, null, tbl.GetOrderCommandUp());
		}
		
		public static List<TblBrake> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblBrake tbl = new TblBrake();
			return ((BaseTables)tbl).SearchDB<TblBrake>(dbConnection, searchCondition, orderCondition);
		}

		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblBrake tbl = new TblBrake();
			return ((BaseTables)tbl).Count<TblBrake>(dbConnection, searchCondition);
		}

		public static bool DeleteFromDB(DBConnection dbConnection, int brakeID)
		{
			TblBrake tbl = new TblBrake();
			return ((BaseTables)tbl).DeleteFromDB<TblBrake>(dbConnection, brakeID);
		}

		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblBrake tbl = new TblBrake();
			return ((BaseTables)tbl).DeleteFromDB<TblBrake>(dbConnection, searchCondition);
		}

		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblBrake tbl = new TblBrake();
			return ((BaseTables)tbl).GetPrimarykeyList<TblBrake>(dbConnection, searchCondition, desc);
		}



		public bool UpdateToDB(DBConnection dbConnection)
		{
			// Writes all non-key columns back and matches the row on BrakeID, which is bound
			// because both setup hooks add @BrakeID when isUpdate is true.
			string cmd = "UPDATE Brake SET HorizontalID = @HorizontalID, BeforStationNO = @BeforStationNO, BeforAddDist = @BeforAddDist, " +
				"CumulativeDist = @CumulativeDist, AfterStationNO = @AfterStationNO, AfterAddDist = @AfterAddDist WHERE BrakeID = @BrakeID";
			return this.UpdateToDB(dbConnection, cmd);
		}

		public bool AddToDB(DBConnection dbConnection)
		{
			// Wraps this object in a one-element list so single and bulk inserts share one path; a
			// null connection returns false without touching the database.
			if(dbConnection != null)
			{
				List<TblBrake> list = new List<TblBrake>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			return false;
		}

		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// An ID of zero or less means the row was never stored, so nothing is deleted and
			// false is returned.
			if(dbConnection != null && this.brakeIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, this.brakeIDField);
				// Set after the delete whatever its result, so the object no longer counts as
				// matching the database.
				Modified = true;
				return ret;
			}
			return false;
		}

		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// @BrakeID is declared only for updates because the INSERT text has no such
			// placeholder.
			if (isUpdate)
			{
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BrakeID", SqlTool.DBItemType.Int);
			}
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
			// The trailing true marks BeforStationNO and BeforAddDist as nullable, the same two
			// columns declared nullable in GetCreateTable.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BeforStationNO", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BeforAddDist", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AfterStationNO", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AfterAddDist", SqlTool.DBItemType.Double);
		}


		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			// TConverter turns the generic input into a TblBrake so that its private fields can be
			// read directly.
			TblBrake data = this.TConverter<T, TblBrake>(input);
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@BrakeID", data.brakeIDField);
			}
			SqlTool.SetObject(sqlCommand, "@HorizontalID", data.horizontalIDField);
			SqlTool.SetObject(sqlCommand, "@BeforStationNO", data.beforStationNOField);
			SqlTool.SetDistance(sqlCommand, "@BeforAddDist", data.beforAddDistField);
			SqlTool.SetObject(sqlCommand, "@CumulativeDist", data.cumulativeDistField);
			SqlTool.SetObject(sqlCommand, "@AfterStationNO", data.afterStationNOField);
			SqlTool.SetObject(sqlCommand, "@AfterAddDist", data.afterAddDistField);
		}

		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Cleared first; every field below is assigned directly rather than through its
			// setter, so the loaded object stays unmodified.
			this.Modified = false;

			this.brakeIDField = SqlTool.GetInt(reader, this.KeyName, "BrakeID");
			this.horizontalIDField = SqlTool.GetInt(reader, this.KeyName, "HorizontalID");
			// BeforStationNO is the only column read with GetIntNull, in keeping with its nullable
			// field.
			this.beforStationNOField = SqlTool.GetIntNull(reader, this.KeyName, "BeforStationNO");
			this.beforAddDistField = SqlTool.GetDistance(reader, this.KeyName, "BeforAddDist");
			this.cumulativeDistField = SqlTool.GetDistance(reader, this.KeyName, "CumulativeDist");
			this.afterStationNOField = SqlTool.GetInt(reader, this.KeyName, "AfterStationNO");
			this.afterAddDistField = SqlTool.GetDistance(reader, this.KeyName, "AfterAddDist");

		}

		/// <summary>
		/// 直近に追加した行のPrimaryKeyをセットする
		/// </summary>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			// Stores the key from GetLastIndentity straight into the inserted object's field, so a
			// caller's TblBrake carries its new BrakeID after AddToDB without raising Modified.
			TblBrake data = this.TConverter<T, TblBrake>(input);
			data.brakeIDField = GetLastIndentity(dbConnection);
			return;
		}



		/// <summary>
		/// テーブル生成用のSQLを取得する
		/// </summary>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			// The database type argument is not used, so every type gets the same definition;
			// unlike the other two tables, the primary key is added without the false flag.
			List<SqlCreate> list = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref list, "BrakeID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "HorizontalID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "BeforStationNO", SqlTool.DBItemType.Int, true);
			SqlCreate.AddItem(ref list, "BeforAddDist", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "CumulativeDist", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref list, "AfterStationNO", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "AfterAddDist", SqlTool.DBItemType.Double);
			// Adds a constraint that ties HorizontalID to the Horizontal table.
			SqlCreate.AddConstraint(ref list, "HorizontalID", "Horizontal");

			return SqlCreate.GetCreateTable("Brake", list);
		}
	}
}
