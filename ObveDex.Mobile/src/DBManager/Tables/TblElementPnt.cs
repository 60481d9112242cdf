/*
 * Maps rows of the ElementPnt table, which pairs a key with a HorizontalID. The caller supplies
 * the key on insert, and a constraint ties it to CoordID in the Coordinate table, while
 * HorizontalID is constrained against the Horizontal table. The static members delegate to
 * BaseTables through a temporary instance. The override hooks bind and load both columns and leave
 * the identity read-back empty, since no key is generated.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	internal class TblElementPnt : BaseTables
	{
		#region 列名
		/// <summary>
		/// These constants repeat names that the constructor and SQL text below also write as
		/// literals, so a rename has to change both places.
		/// </summary>
		internal const string strTableName = "ElementPnt";
		internal const string strElementPntID = "ElementPntID";
		internal const string strHorizontalID = "HorizontalID";
		#endregion

		private int elementPntIDField;

		private int horizontalIDField;



		public TblElementPnt()
			: base("ElementPnt", "ElementPntID")
		{
			// Zero marks an unsaved object; the instance DeleteFromDB only acts when the key is
			// greater than zero.
			this.elementPntIDField = 0;
			this.horizontalIDField = 0;
		}

		public int ElementPntID
		{
			get { return this.elementPntIDField; }
			set
			{
				if(this.elementPntIDField != value)
				{
					this.elementPntIDField = value;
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


		public static bool AddToDB(DBConnection dbConnection, List<TblElementPnt> list)
		{
			TblElementPnt tbl = new TblElementPnt();
			// The key is inserted explicitly, so ElementPntID must already hold the matching
			// Coordinate key before the call.
			string cmd = "INSERT INTO ElementPnt (ElementPntID, HorizontalID) VALUES (@ElementPntID, @HorizontalID)";
			return tbl.AddToDB(dbConnection, list, cmd);
		}


		public static TblElementPnt ReadFromDB(DBConnection dbConnection, int elementPntID)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).ReadFromDB<TblElementPnt>(dbConnection, elementPntID);
		}

		public static List<TblElementPnt> SearchDB(DBConnection dbConnection)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).SearchDB<TblElementPnt>(dbConnection, null, tbl.GetOrderCommandUp());
		}
		
		public static List<TblElementPnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).SearchDB<TblElementPnt>(dbConnection, searchCondition, orderCondition);
		}

		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).Count<TblElementPnt>(dbConnection, searchCondition);
		}

		public static bool DeleteFromDB(DBConnection dbConnection, int elementPntID)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).DeleteFromDB<TblElementPnt>(dbConnection, elementPntID);
		}

		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).DeleteFromDB<TblElementPnt>(dbConnection, searchCondition);
		}

		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblElementPnt tbl = new TblElementPnt();
			return ((BaseTables)tbl).GetPrimarykeyList<TblElementPnt>(dbConnection, searchCondition, desc);
		}


		public bool UpdateToDB(DBConnection dbConnection)
		{
			// Only HorizontalID is updated; ElementPntID is used solely to find the row.
			string cmd = "UPDATE ElementPnt SET HorizontalID = @HorizontalID WHERE ElementPntID = @ElementPntID";
			return this.UpdateToDB(dbConnection, cmd);
		}

		public bool AddToDB(DBConnection dbConnection)
		{
			if(dbConnection != null)
			{
				List<TblElementPnt> list = new List<TblElementPnt>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			return false;
		}

		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Without a connection or with a key of zero or less, nothing is deleted and false is
			// returned.
			if(dbConnection != null && this.elementPntIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, this.elementPntIDField);
				// Set after the delete whatever its result, so the object no longer counts as
				// matching the database.
				Modified = true;
				return ret;
			}
			return false;
		}

		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// isUpdate is ignored because the INSERT and the UPDATE both use the same two
			// placeholders.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ElementPntID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
		}


		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			TblElementPnt data = this.TConverter<T, TblElementPnt>(input);
			SqlTool.SetObject(sqlCommand, "@ElementPntID", data.elementPntIDField);
			SqlTool.SetObject(sqlCommand, "@HorizontalID", data.horizontalIDField);
		}

		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Cleared first; the fields below are written directly, bypassing the setters, so a
			// loaded row stays unmodified.
			this.Modified = false;

			this.elementPntIDField = SqlTool.GetInt(reader, this.KeyName, "ElementPntID");
			this.horizontalIDField = SqlTool.GetInt(reader, this.KeyName, "HorizontalID");

		}

		/// <summary>
		/// Empty because the caller supplies ElementPntID, so nothing is read back after an insert.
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
			// The false flag matches TblControlPoint, whose key is likewise supplied on insert.
			SqlCreate.AddPrimaryKey(ref list, "ElementPntID", SqlTool.DBItemType.Int, false);
			SqlCreate.AddItem(ref list, "HorizontalID", SqlTool.DBItemType.Int);


			// One constraint links HorizontalID to the Horizontal table, and the next links the
			// key to CoordID in the Coordinate table.
			SqlCreate.AddConstraint(ref list, "HorizontalID", "Horizontal");
			SqlCreate.AddConstraint(ref list, "ElementPntID", "Coordinate", "CoordID");

			return SqlCreate.GetCreateTable("ElementPnt", list);
		}
	}
}
