/*
 * Maps rows of the ControlPoint table, which holds an integer key and an optional class name. The
 * caller supplies ControlPointID: the INSERT lists it, the primary key is declared with the false
 * flag, and OnSetupLastIndentity reads nothing back. The static members reach the generic
 * BaseTables routines through a temporary instance, and those routines call back into the override
 * hooks to declare parameters, bind values and load rows. A constraint ties the key to CoordID in
 * the Coordinate table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	internal class TblControlPoint : BaseTables
	{
		private int controlPointIDField;

		private String classNameField;



		public TblControlPoint()
			: base("ControlPoint", "ControlPointID")
		{
			// Zero marks an unsaved object; the instance DeleteFromDB rejects any ID that is not
			// positive.
			this.controlPointIDField = 0;
			// Starts at null, which the nullable ClassName column accepts.
			this.classNameField = null;
		}

		public int ControlPointID
		{
			get { return this.controlPointIDField; }
			set
			{
				if(this.controlPointIDField != value)
				{
					this.controlPointIDField = value;
					Modified = true;
				}
			}
		}

		public String ClassName
		{
			get { return this.classNameField; }
			set
			{
				// String inequality compares by value, so assigning an equal string does not mark
				// the row modified.
				if(this.classNameField != value)
				{
					this.classNameField = value;
					Modified = true;
				}
			}
		}


		public static bool AddToDB(DBConnection dbConnection, List<TblControlPoint> list)
		{
			TblControlPoint tbl = new TblControlPoint();
			// ControlPointID is part of the insert, so it must be set before the call; nothing
			// copies a generated key back afterwards.
			string cmd = "INSERT INTO ControlPoint (ControlPointID, ClassName) VALUES (@ControlPointID, @ClassName)";
			return tbl.AddToDB(dbConnection, list, cmd);
		}


		public static TblControlPoint ReadFromDB(DBConnection dbConnection, int controlPointID)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).ReadFromDB<TblControlPoint>(dbConnection, controlPointID);
		}

		public static List<TblControlPoint> SearchDB(DBConnection dbConnection)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).SearchDB<TblControlPoint>(dbConnection, null, tbl.GetOrderCommandUp());
		}
		
		public static List<TblControlPoint> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).SearchDB<TblControlPoint>(dbConnection, searchCondition, orderCondition);
		}

		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).Count<TblControlPoint>(dbConnection, searchCondition);
		}

		public static bool DeleteFromDB(DBConnection dbConnection, int controlPointID)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).DeleteFromDB<TblControlPoint>(dbConnection, controlPointID);
		}

		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).DeleteFromDB<TblControlPoint>(dbConnection, searchCondition);
		}

		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblControlPoint tbl = new TblControlPoint();
			return ((BaseTables)tbl).GetPrimarykeyList<TblControlPoint>(dbConnection, searchCondition, desc);
		}


		public bool UpdateToDB(DBConnection dbConnection)
		{
			// Only ClassName can change; the key is used solely to find the row.
			string cmd = "UPDATE ControlPoint SET ClassName = @ClassName WHERE ControlPointID = @ControlPointID";
			return this.UpdateToDB(dbConnection, cmd);
		}

		public bool AddToDB(DBConnection dbConnection)
		{
			if(dbConnection != null)
			{
				List<TblControlPoint> list = new List<TblControlPoint>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			return false;
		}

		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// An ID of zero or less means there is no stored row to remove, so false is returned
			// without a delete.
			if(dbConnection != null && this.controlPointIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, this.controlPointIDField);
				// Set after the delete whatever its result, so the object no longer counts as
				// matching the database.
				Modified = true;
				return ret;
			}
			return false;
		}

		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// isUpdate is ignored because both the INSERT and the UPDATE use @ControlPointID and
			// @ClassName.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ControlPointID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ClassName", SqlTool.DBItemType.String, true);
		}


		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			TblControlPoint data = this.TConverter<T, TblControlPoint>(input);
			SqlTool.SetObject(sqlCommand, "@ControlPointID", data.controlPointIDField);
			SqlTool.SetObject(sqlCommand, "@ClassName", data.classNameField);
		}

		internal override void OnReadFromDB(DbDataReader reader)
		{
			this.Modified = false;

			this.controlPointIDField = SqlTool.GetInt(reader, this.KeyName, "ControlPointID");
			// The last argument gives null as the fallback for ClassName, matching the constructor
			// default.
			this.classNameField = SqlTool.GetString(reader, this.KeyName, "ClassName", null);

		}

		/// <summary>
		/// Empty because the caller supplies the key, so there is no generated identity to read
		/// back after an insert.
		/// </summary>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
		}



		/// <summary>
		/// テーブル生成用のSQLを取得する
		/// </summary>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			List<SqlCreate> list = new List<SqlCreate>();
			// The false flag is also passed in TblElementPnt but not in TblBrake, whose INSERT
			// leaves the key out.
			SqlCreate.AddPrimaryKey(ref list, "ControlPointID", SqlTool.DBItemType.Int, false);
			SqlCreate.AddItem(ref list, "ClassName", SqlTool.DBItemType.String, true);

			// The three-argument form ties ControlPointID to the CoordID column of the Coordinate
			// table.
			SqlCreate.AddConstraint(ref list, "ControlPointID", "Coordinate", "CoordID");

			return SqlCreate.GetCreateTable("ControlPoint", list);
		}
	}
}
