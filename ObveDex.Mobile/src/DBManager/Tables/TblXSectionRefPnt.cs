/*
 * Maps XSectionRefPnt rows to objects and back through the same BaseTables pattern, but here the
 * caller owns the key: the setter is public, the insert statement writes XSectionRefPntID, and
 * OnSetupLastIndentity does nothing. Because insert and update both bind the key, the parameter
 * and value overrides ignore isUpdate and always set all four values. No CopyToDB is offered, and
 * the key column is constrained against CoordID in the Coordinate table, which ties each row's key
 * to a coordinate.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// XSectionRefPntテーブルのデータ型定義
	/// </summary>
	[Serializable]
	internal class TblXSectionRefPnt : BaseTables
	{
		#region private変数

		/// <summary>
		/// XSectionRefPntID
		/// </summary>
		private int xSectionRefPntIDField;

		/// <summary>
		/// XSectionID
		/// </summary>
		private int xSectionIDField;

		/// <summary>
		/// GroupName
		/// </summary>
		private string groupNametField;

		/// <summary>
		/// MsrDate
		/// </summary>
		private DateTime msrDateField;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TblXSectionRefPnt()
			: base("XSectionRefPnt", "XSectionRefPntID")
		{
			// The insert writes the key as it stands, so it has to be assigned before AddToDB; the
			// instance DeleteFromDB also refuses a key of zero.
			xSectionRefPntIDField = 0;
			xSectionIDField = 0;
			// GroupName starts as an empty string, and its parameter and column are declared
			// nullable.
			groupNametField  = string.Empty;
			// new DateTime() is the default value, equal to DateTime.MinValue, until MsrDate is
			// assigned or loaded.
			msrDateField = new DateTime();
		}
		#endregion

		#region アクセサ

		/// <summary>
		/// XSectionRefPntID
		/// </summary>
		public int XSectionRefPntID
		{
			get { return this.xSectionRefPntIDField; }
			// Changing the key and then calling UpdateToDB targets the row whose key equals the
			// new value, because the WHERE clause binds this field.
			set
			{
				if (this.xSectionRefPntIDField != value)
				{
					this.xSectionRefPntIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// XSectionID
		/// </summary>
		public int XSectionID
		{
			get { return this.xSectionIDField; }
			set
			{
				if (this.xSectionIDField != value)
				{
					this.xSectionIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// GroupName
		/// </summary>
		public string GroupName
		{
			get { return this.groupNametField; }
			set
			{
				// String inequality compares contents, so null against an empty string counts as a
				// change.
				if (this.groupNametField != value)
				{
					this.groupNametField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// MsrDate
		/// </summary>
		public DateTime MsrDate
		{
			get { return this.msrDateField; }
			set
			{
				// DateTime equality compares ticks and ignores Kind, so assigning the same instant
				// with a different Kind leaves Modified unchanged.
				if (this.msrDateField != value)
				{
					this.msrDateField = value;
					Modified = true;
				}
			}
		}
		#endregion

		#region static　Method

		/// <summary>
		/// DBへリストの要素を登録する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool AddToDB(DBConnection dbConnection, List<TblXSectionRefPnt> list)
		{
			var dummy = new TblXSectionRefPnt();
			// The key column is part of this insert, so each item must carry its own
			// XSectionRefPntID.
			var insertSqlCommand = "INSERT INTO XSectionRefPnt (XSectionRefPntID, XSectionID, GroupName, MsrDate) "
			                     + "VALUES (@XSectionRefPntID, @XSectionID, @GroupName, @MsrDate)";
			return dummy.AddToDB(dbConnection, list, insertSqlCommand);
		}


		/// <summary>
		/// DBからデータを読み込む
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="xSectionRefPntID"></param>
		/// <returns></returns>
		public static TblXSectionRefPnt ReadFromDB(DBConnection dbConnection, int xSectionRefPntID)
		{
			var converter = new TblXSectionRefPnt();
			return converter.ReadFromDB<TblXSectionRefPnt>(dbConnection, xSectionRefPntID);
		}


		/// <summary>
		/// テーブルを読み込んで、リストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public static List<TblXSectionRefPnt> SearchDB(DBConnection dbConnection)
		{
			var converter = new TblXSectionRefPnt();
			// Callers give no condition here; null is passed together with the order clause from
			// GetOrderCommandUp.
			return converter.SearchDB<TblXSectionRefPnt>(dbConnection, null, converter.GetOrderCommandUp());
		}


		/// <summary>
		/// SQLコマンドを指定して、リストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="orderCondition"></param>
		/// <returns></returns>
		public static List<TblXSectionRefPnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			var converter = new TblXSectionRefPnt();
			// Both strings go to the base unchanged, so they have to use this table's column
			// names.
			return converter.SearchDB<TblXSectionRefPnt>(dbConnection, searchCondition, orderCondition);
		}


		/// <summary>
		/// 指定データベースから条件に該当するテーブルの要素数を取得する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			var converter = new TblXSectionRefPnt();
			return converter.Count<TblXSectionRefPnt>(dbConnection, searchCondition);
		}


		/// <summary>
		/// DBからデータを消去する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="xSectionRefPntID"></param>
		/// <returns></returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int xSectionRefPntID)
		{
			var converter = new TblXSectionRefPnt();
			// The instance DeleteFromDB forwards to this keyed overload once its checks pass.
			return converter.DeleteFromDB<TblXSectionRefPnt>(dbConnection, xSectionRefPntID);
		}


		/// <summary>
		/// DBからデータを消去する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			var converter = new TblXSectionRefPnt();
			// This overload deletes by condition string and returns an int.
			return converter.DeleteFromDB<TblXSectionRefPnt>(dbConnection, searchCondition);
		}


		/// <summary>
		/// SQLコマンドを指定して、主キーのみのリストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="desc"></param>
		/// <returns></returns>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			var converter = new TblXSectionRefPnt();
			return converter.GetPrimarykeyList<TblXSectionRefPnt>(dbConnection, searchCondition, desc);
		}
		#endregion

		#region public Method


		/// <summary>
		/// データをDBアップデートする。
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public bool UpdateToDB(DBConnection dbConnection)
		{
			// The key appears only in WHERE; XSectionID, GroupName and MsrDate are rewritten from
			// the current fields.
			var updateSqlCommand = "UPDATE XSectionRefPnt SET XSectionID = @XSectionID, GroupName = @GroupName, MsrDate = @MsrDate "
			                     + "WHERE XSectionRefPntID = @XSectionRefPntID";
			return UpdateToDB(dbConnection, updateSqlCommand);
		}


		/// <summary>
		/// DBへ登録する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public bool AddToDB(DBConnection dbConnection)
		{
			// A null connection returns false without calling into the base class.
			if (dbConnection != null)
			{
				// Wrapping this object in a one-element list reuses the static batch insert.
				var list = new List<TblXSectionRefPnt>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			return false;
		}


		/// <summary>
		/// DBから削除する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Both a connection and a positive key are needed; otherwise the call returns false.
			if (dbConnection != null && xSectionRefPntIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, xSectionRefPntIDField);
				// Modified is set whether or not the delete reported success.
				Modified = true;
				return ret;
			}
			return false;
		}

		#endregion

		#region overrideメソッド

		/// <summary>
		/// 登録用SQLコマンド作成処理
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="sqlCommand"></param>
		/// <param name="isUpdate"></param>
		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// No isUpdate test here, because both the insert and the update statement use
			// @XSectionRefPntID.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionRefPntID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionID", SqlTool.DBItemType.Int);
			// Only GroupName carries the trailing true, matching its nullable column.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GroupName", SqlTool.DBItemType.String, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrDate", SqlTool.DBItemType.DateTime);
		}


		/// <summary>
		///  データベース登録処理
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="sqlCommand"></param>
		/// <param name="isUpdate"></param>
		/// <param name="input"></param>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			// There is no raw ID check and the key is bound unconditionally, so this runs the same
			// way for insert and update.
			TblXSectionRefPnt output = TConverter<T, TblXSectionRefPnt>(input);
			SqlTool.SetObject(sqlCommand, "@XSectionRefPntID", output.xSectionRefPntIDField);
			SqlTool.SetObject(sqlCommand, "@XSectionID", output.xSectionIDField);
			SqlTool.SetObject(sqlCommand, "@GroupName", output.groupNametField);
			// MsrDate is bound with SetDateTime rather than SetObject, the only field here with a
			// dedicated helper.
			SqlTool.SetDateTime(sqlCommand, "@MsrDate", output.msrDateField);
		}


		/// <summary>
		/// 情報取得
		/// </summary>
		/// <param name="reader"></param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared first and the fields are then assigned directly, so a freshly
			// loaded object reads as unmodified.
			Modified = false;
			this.xSectionRefPntIDField = SqlTool.GetInt(reader, KeyName, "XSectionRefPntID");
			this.xSectionIDField = SqlTool.GetInt(reader, KeyName, "XSectionID");
			// GroupName is read with null as GetString's last argument, unlike the empty string
			// the constructor starts from.
			this.groupNametField = SqlTool.GetString(reader, KeyName, "GroupName", null);
			this.msrDateField = SqlTool.GetDateTime(reader, KeyName, "MsrDate");
		}


		/// <summary>
		/// 最終追加IDの取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="input"></param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
		}

		/// <summary>
		///  CreateTable命令文の生成
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			var list = new List<SqlCreate>();
			// The false argument goes with an insert that writes the key itself.
			SqlCreate.AddPrimaryKey(ref list, "XSectionRefPntID", SqlTool.DBItemType.Int, false);
			SqlCreate.AddItem(ref list, "XSectionID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "GroupName", SqlTool.DBItemType.String, true);
			SqlCreate.AddItem(ref list, "MsrDate", SqlTool.DBItemType.DateTime);
			// The three-argument form names the target column, tying XSectionRefPntID to CoordID
			// in Coordinate.
			SqlCreate.AddConstraint(ref list, "XSectionRefPntID", "Coordinate", "CoordID");
			return SqlCreate.GetCreateTable("XSectionRefPnt", list);
		}
		#endregion
	}
}
