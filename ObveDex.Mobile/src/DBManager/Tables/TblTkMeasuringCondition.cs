/*
 * Maps one row of the TkMeasuringCondition table to an object that tracks changes, and wraps the
 * BaseTables generic routines with the SQL and column handling for this table. Each static method
 * creates a throwaway instance only to reach the base instance methods, which get the table and
 * key names from the constructor. For writes, OnSetupParameters declares each SQL parameter and
 * OnSetupDatas fills it from a record. Both add @MsrCndID only when isUpdate is true, which
 * matches the UPDATE statement's WHERE clause and its absence from the INSERT. OnReadFromDB loads
 * a row into the fields, and OnSetupLastIndentity stores the key generated by an insert.
 * GetCreateTable defines the same columns with the same types as the parameter setup.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.DBManager.Tables;
using T = ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// The fields mirror the table columns one to one. Each property setter writes its field and
	/// raises Modified only when the new value differs, so assigning an equal value leaves Modified
	/// as it was.
	/// </summary>
	class TblTkMeasuringCondition : BaseTables
	{
		#region メンバー変数

		/// <summary>
		/// Primary key. It is 0 on a new instance until a read or an insert fills it, and the
		/// instance DeleteFromDB treats 0 or below as a record that is not stored.
		/// </summary>
		private Int32 msrCndIDField;
		private Int32 stationIDField;
		private TkSurveyType surveyTypeField;
		private Int32 hTsuikaiField;
		private Int32 vTsuikaiField;
		private Int32 msrSetField;
		private Int32 dokuteiField;
		private Int32 statusFlagsField;
		/// <summary>
		/// The four angle limits and the two distance limits start as DataEmpty rather than zero.
		/// They are written with SetAngle and SetDistance and read with GetAngle and GetDistance
		/// instead of the integer helpers.
		/// </summary>
		private T.Angle maxBaikakusaField;
		private T.Angle maxKansokusaField;
		private T.Angle maxJousuusaField;
		private T.Angle maxHKakusaField;
		private T.Distance maxSetnaiKakusaField;
		private T.Distance maxSetkanKakusaField;
		private Int32 exSettingsFlagsField;
		#endregion

		#region 基本
		/// <summary>
		/// クラスの初期化
		/// </summary>
		public TblTkMeasuringCondition()
			: base("TkMeasuringCondition", "MsrCndID")
		{
			// A new record starts with key 0, survey type Traverse, zero counts and flags, and
			// empty limits. The base constructor receives the table name and the key column name.
			msrCndIDField = 0;
			stationIDField = 0;
			surveyTypeField = TkSurveyType.Traverse;
			hTsuikaiField = 0;
			vTsuikaiField = 0;
			msrSetField = 0;
			dokuteiField = 0;
			statusFlagsField = 0;
			maxBaikakusaField = T.Angle.DataEmpty;
			maxKansokusaField = T.Angle.DataEmpty;
			maxJousuusaField = T.Angle.DataEmpty;
			maxHKakusaField = T.Angle.DataEmpty;
			maxSetnaiKakusaField = T.Distance.DataEmpty;
			maxSetkanKakusaField = T.Distance.DataEmpty;
			exSettingsFlagsField = 0;
		}
		#endregion

		#region 項目

		/// <summary>
		/// 測量条件ID
		/// </summary>
		public Int32 MsrCndID
		{
			get { return msrCndIDField; }
			// The key setter is internal, so code outside the assembly can read the ID but not
			// assign it. Inside the assembly it still goes through the change check and sets
			// Modified.
			internal set
			{
				// This comparison keeps Modified unchanged when the same value is assigned again.
				// Every property setter below repeats the same pattern.
				if (msrCndIDField != value)
				{
					msrCndIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 観測局ID
		/// </summary>
		public Int32 StationID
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
		/// <summary>
		/// 測量区分
		/// </summary>
		public TkSurveyType SurveyType
		{
			get { return surveyTypeField; }
			set
			{
				if (surveyTypeField != value)
				{
					surveyTypeField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 水平倍角観測回数
		/// </summary>
		public Int32 HTsuikai
		{
			get { return hTsuikaiField; }
			set
			{
				if (hTsuikaiField != value)
				{
					hTsuikaiField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 高度角倍角観測回数
		/// </summary>
		public Int32 VTsuikai
		{
			get { return vTsuikaiField; }
			set
			{
				if (vTsuikaiField != value)
				{
					vTsuikaiField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// セット回数
		/// </summary>
		public Int32 MsrSet
		{
			get { return msrSetField; }
			set
			{
				if (msrSetField != value)
				{
					msrSetField = value;
					Modified = true;
				}
			}
		}
		public Int32 Dokutei
		{
			get { return dokuteiField; }
			set
			{
				if (dokuteiField != value)
				{
					dokuteiField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 各種のフラグ
		/// </summary>
		public Int32 StatusFlags
		{
			get { return statusFlagsField; }
			set
			{
				if (statusFlagsField != value)
				{
					statusFlagsField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 最大許容倍角差
		/// </summary>
		public T.Angle MaxBaikakusa
		{
			get { return maxBaikakusaField; }
			set
			{
				if (maxBaikakusaField != value)
				{
					maxBaikakusaField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 最大許容観測差
		/// </summary>
		public T.Angle MaxKansokusa
		{
			get { return maxKansokusaField; }
			set
			{
				if (maxKansokusaField != value)
				{
					maxKansokusaField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 最大許容定数差
		/// </summary>
		public T.Angle MaxJousuusa
		{
			get { return maxJousuusaField; }
			set
			{
				if (maxJousuusaField != value)
				{
					maxJousuusaField = value;
					Modified = true;
				}
			}
		}
		public T.Angle MaxHKakusa
		{
			get { return maxHKakusaField; }
			set
			{
				if (maxHKakusaField != value)
				{
					maxHKakusaField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 最大許容セット内較差
		/// </summary>
		public T.Distance MaxSetnaiKakusa
		{
			get { return maxSetnaiKakusaField; }
			set
			{
				if (maxSetnaiKakusaField != value)
				{
					maxSetnaiKakusaField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 最大許容セット間較差
		/// </summary>
		public T.Distance MaxSetkanKakusa
		{
			get { return maxSetkanKakusaField; }
			set
			{
				if (maxSetkanKakusaField != value)
				{
					maxSetkanKakusaField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 拡張フラグ
		/// </summary>
		public Int32 ExSettingsFlags
		{
			get { return exSettingsFlagsField; }
			set
			{
				if (exSettingsFlagsField != value)
				{
					exSettingsFlagsField = value;
					Modified = true;
				}
			}
		}

		#endregion

		#region クラスメソッド
		/// <summary>
		/// データベースに登録
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		static public bool AddToDB(DBConnection dbConnection, List<TblTkMeasuringCondition> list)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// The INSERT lists every column except MsrCndID, whose value comes back from the
			// database afterwards. Each @name here needs a parameter of the same name declared in
			// OnSetupParameters with isUpdate false.
			string strSQL = "INSERT INTO TkMeasuringCondition" +
				" (StationID, SurveyType, HTsuikai, VTsuikai, MsrSet, Dokutei, StatusFlags, MaxBaikakusa, MaxKansokusa" +
				", MaxJousuusa, MaxHKakusa, MaxSetnaiKakusa, MaxSetkanKakusa, ExSettingsFlags)" +
				" VALUES (@StationID, @SurveyType, @HTsuikai, @VTsuikai, @MsrSet, @Dokutei, @StatusFlags, @MaxBaikakusa" +
				", @MaxKansokusa, @MaxJousuusa, @MaxHKakusa, @MaxSetnaiKakusa, @MaxSetkanKakusa, @ExSettingsFlags)";

			// Hands the whole list and this SQL to the base generic insert and returns its success
			// flag.
			return item.AddToDB<TblTkMeasuringCondition>(dbConnection, list, strSQL);
		}
		/// <summary>
		/// データベースをコピー
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		static public bool CopyToDB(DBConnection dbConnection, List<TblTkMeasuringCondition> list)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// CalcDiffID, AddToDB and DeleteFromDB are passed as method groups. The compiler picks
			// the overloads of AddToDB and DeleteFromDB that match the delegate types the base
			// CopyToDB declares.
			return item.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}
		/// <summary>
		/// 差分計算
		/// </summary>
		/// <param name="item"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		static private Int32 CalcDiffID(TblTkMeasuringCondition item, Int32 id)
		{
			// Difference between a record's key and the given id. For example, MsrCndID 12 with id
			// 9 gives 3, and 9 with 9 gives 0.
			return item.MsrCndID - id;
		}
		/// <summary>
		/// 読込み
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="msrCndID"></param>
		/// <returns></returns>
		static public TblTkMeasuringCondition ReadFromDB(DBConnection dbConnection, Int32 msrCndID)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// Looks the row up by its key value through the base generic reader.
			return item.ReadFromDB<TblTkMeasuringCondition>(dbConnection, msrCndID);
		}
		/// <summary>
		/// 検索(全項目)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		static public List<TblTkMeasuringCondition> SearchDB(DBConnection dbConnection)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// Passes null as the search condition and the ascending order clause from
			// GetOrderCommandUp.
			return item.SearchDB<TblTkMeasuringCondition>(dbConnection, null, item.GetOrderCommandUp());
		}
		/// <summary>
		/// 検索(項目指定)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="orderCondition"></param>
		/// <returns></returns>
		static public List<TblTkMeasuringCondition> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// Both strings are forwarded unchanged to the base routine.
			return item.SearchDB<TblTkMeasuringCondition>(dbConnection, searchCondition, orderCondition);
		}
		/// <summary>
		/// 件数取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		static public Int32 Count(DBConnection dbConnection, string searchCondition)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// Returns whatever row count the base routine reports for searchCondition.
			return item.Count<TblTkMeasuringCondition>(dbConnection, searchCondition);
		}
		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="msrCndID"></param>
		static public bool DeleteFromDB(DBConnection dbConnection, Int32 msrCndID)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// Deletes by key and returns the base routine's success flag. The instance
			// DeleteFromDB below calls this overload.
			return item.DeleteFromDB<TblTkMeasuringCondition>(dbConnection, msrCndID);
		}
		/// <summary>
		/// 削除(複数)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		static public Int32 DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// Unlike the key overload, this takes a condition string and returns the Int32 the
			// base routine reports rather than a bool.
			return item.DeleteFromDB<TblTkMeasuringCondition>(dbConnection, searchCondition);
		}
		/// <summary>
		/// プライマリキー一覧取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="desc"></param>
		/// <returns></returns>
		static public List<Int32> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			// TblTkMeasuringCondition格納用
			var item = new TblTkMeasuringCondition();
			// searchCondition and desc are forwarded unchanged to the base routine.
			return item.GetPrimarykeyList<TblTkMeasuringCondition>(dbConnection, searchCondition, desc);
		}

		#endregion

		#region インスタンスメソッド

		/// <summary>
		/// RECORDを変更する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public Boolean UpdateToDB(DBConnection dbConnection)
		{
			// Sets every column except the key and matches the row by @MsrCndID. That parameter is
			// declared and filled only when isUpdate is true.
			string strSQL = "UPDATE TkMeasuringCondition SET StationID = @StationID, SurveyType = @SurveyType, HTsuikai = @HTsuikai, VTsuikai = @VTsuikai" +
				", MsrSet = @MsrSet, Dokutei = @Dokutei, StatusFlags = @StatusFlags, MaxBaikakusa = @MaxBaikakusa, MaxKansokusa = @MaxKansokusa" +
				", MaxJousuusa = @MaxJousuusa, MaxHKakusa = @MaxHKakusa, MaxSetnaiKakusa = @MaxSetnaiKakusa, MaxSetkanKakusa = @MaxSetkanKakusa" +
				", ExSettingsFlags = @ExSettingsFlags WHERE MsrCndID = @MsrCndID";

			// Runs this SQL for this record through the base overload.
			return UpdateToDB(dbConnection, strSQL);
		}

		/// <summary>
		/// RECORDを追加する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public Boolean AddToDB(DBConnection dbConnection)
		{
			// A null connection returns false without touching the database.
			if (dbConnection != null)
			{
				// Wraps this record in a one-element list so that a single insert takes the same
				// static path as a batch.
				var list = new List<TblTkMeasuringCondition>(1);
				list.Add(this);

				return AddToDB(dbConnection, list);
			}
			return false;
		}

		/// <summary>
		/// RECORDを削除
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public Boolean DeleteFromDB(DBConnection dbConnection)
		{
			// A key of 0 or below means the record was never inserted or read. In that case
			// nothing is deleted and the method returns false.
			if (dbConnection != null && msrCndIDField > 0)
			{
				var result = DeleteFromDB(dbConnection, msrCndIDField);
				// Modified is set to true after the delete call, whatever result it returned.
				Modified = true;
				return result;
			}
			return false;
		}
		#endregion

		#region overrideメソッド
		/// <summary>
		/// パラメーター設定
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="sqlCommand"></param>
		/// <param name="isUpdate"></param>
		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// The key parameter is declared only for UPDATE, because the INSERT statement has no
			// @MsrCndID placeholder.
			if (isUpdate)
			{
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrCndID", SqlTool.DBItemType.Int);
			}
			// The remaining parameters are declared for both statements. Their types must agree
			// with the columns defined in GetCreateTable.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SurveyType", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HTsuikai", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VTsuikai", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrSet", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Dokutei", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StatusFlags", SqlTool.DBItemType.Int);
			// The six limit columns are declared as Double and take the extra true argument,
			// exactly as in GetCreateTable. Change both lists together when a column changes.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MaxBaikakusa", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MaxKansokusa", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MaxJousuusa", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MaxHKakusa", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MaxSetnaiKakusa", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MaxSetkanKakusa", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExSettingsFlags", SqlTool.DBItemType.Int);
		}
		/// <summary>
		/// パラメーター値設定
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="sqlCommand"></param>
		/// <param name="isUpdate"></param>
		/// <param name="input"></param>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			// Converts the generic input to this table's type so the private fields can be read
			// directly.
			var item = TConverter<T, TblTkMeasuringCondition>(input);

			if (isUpdate)
			{
				// Added only for UPDATE, mirroring OnSetupParameters. The two methods must add the
				// same names under the same isUpdate condition.
				SqlTool.SetObject(sqlCommand, "@MsrCndID", item.msrCndIDField);
			}
			SqlTool.SetObject(sqlCommand, "@StationID", item.stationIDField);
			// The enum value is passed as it is. The parameter is declared as Int, and
			// OnReadFromDB casts the stored integer back.
			SqlTool.SetObject(sqlCommand, "@SurveyType", item.surveyTypeField);
			SqlTool.SetObject(sqlCommand, "@HTsuikai", item.hTsuikaiField);
			SqlTool.SetObject(sqlCommand, "@VTsuikai", item.vTsuikaiField);
			SqlTool.SetObject(sqlCommand, "@MsrSet", item.msrSetField);
			SqlTool.SetObject(sqlCommand, "@Dokutei", item.dokuteiField);
			SqlTool.SetObject(sqlCommand, "@StatusFlags", item.statusFlagsField);
			// Angles and distances go through SetAngle and SetDistance rather than the SetObject
			// used for the integer columns.
			SqlTool.SetAngle(sqlCommand, "@MaxBaikakusa", item.maxBaikakusaField);
			SqlTool.SetAngle(sqlCommand, "@MaxKansokusa", item.maxKansokusaField);
			SqlTool.SetAngle(sqlCommand, "@MaxJousuusa", item.maxJousuusaField);
			SqlTool.SetAngle(sqlCommand, "@MaxHKakusa", item.maxHKakusaField);
			SqlTool.SetDistance(sqlCommand, "@MaxSetnaiKakusa", item.maxSetnaiKakusaField);
			SqlTool.SetDistance(sqlCommand, "@MaxSetkanKakusa", item.maxSetkanKakusaField);
			SqlTool.SetObject(sqlCommand, "@ExSettingsFlags", item.exSettingsFlagsField);
		}
		/// <summary>
		/// 読込み後に値設定
		/// </summary>
		/// <param name="reader"></param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared first, and the fields are then assigned directly rather than
			// through the setters. This way a record that has just been read reports no changes.
			Modified = false;

			// KeyName comes from the base class and is passed to every getter together with the
			// column name.
			msrCndIDField = SqlTool.GetInt(reader, KeyName, "MsrCndID");
			stationIDField = SqlTool.GetInt(reader, KeyName, "StationID");
			// C# does not range-check the cast, so a stored integer outside TkSurveyType yields an
			// enum value with no name.
			surveyTypeField = (TkSurveyType)SqlTool.GetInt(reader, KeyName, "SurveyType");
			hTsuikaiField = SqlTool.GetInt(reader, KeyName, "HTsuikai");
			vTsuikaiField = SqlTool.GetInt(reader, KeyName, "VTsuikai");
			msrSetField = SqlTool.GetInt(reader, KeyName, "MsrSet");
			dokuteiField = SqlTool.GetInt(reader, KeyName, "Dokutei");
			statusFlagsField = SqlTool.GetInt(reader, KeyName, "StatusFlags");
			maxBaikakusaField = SqlTool.GetAngle(reader, KeyName, "MaxBaikakusa");
			maxKansokusaField = SqlTool.GetAngle(reader, KeyName, "MaxKansokusa");
			maxJousuusaField = SqlTool.GetAngle(reader, KeyName, "MaxJousuusa");
			maxHKakusaField = SqlTool.GetAngle(reader, KeyName, "MaxHKakusa");
			maxSetnaiKakusaField = SqlTool.GetDistance(reader, KeyName, "MaxSetnaiKakusa");
			maxSetkanKakusaField = SqlTool.GetDistance(reader, KeyName, "MaxSetkanKakusa");
			exSettingsFlagsField = SqlTool.GetInt(reader, KeyName, "ExSettingsFlags");
		}
		/// <summary>
		/// 追加した場合のIDを設定
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="input"></param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			// After an insert, the generated key is written straight into the field, so this
			// assignment does not change Modified.
			TConverter<T, TblTkMeasuringCondition>(input).msrCndIDField = GetLastIndentity(dbConnection);
		}
		/// <summary>
		/// テーブル作成用
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		static internal string GetCreateTable(DBConnection.DataBaseType type)
		{
			// Builds the column definitions in table order, with the key first.
			List<SqlCreate> sqlCreateList = new List<SqlCreate>();

			SqlCreate.AddPrimaryKey(ref sqlCreateList, "MsrCndID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "StationID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "SurveyType", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "HTsuikai", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "VTsuikai", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "MsrSet", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "Dokutei", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "StatusFlags", SqlTool.DBItemType.Int);
			// The limit columns carry the same extra true argument as their parameters in
			// OnSetupParameters.
			SqlCreate.AddItem(ref sqlCreateList, "MaxBaikakusa", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "MaxKansokusa", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "MaxJousuusa", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "MaxHKakusa", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "MaxSetnaiKakusa", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "MaxSetkanKakusa", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "ExSettingsFlags", SqlTool.DBItemType.Int);

			// Adds a constraint tying the StationID column to the TkStation table, whose key
			// column is also named StationID.
			SqlCreate.AddConstraint(ref sqlCreateList, "StationID", "TkStation");

			// Returns the CREATE TABLE text that SqlCreate builds for TkMeasuringCondition from
			// the list.
			return SqlCreate.GetCreateTable("TkMeasuringCondition", sqlCreateList);
		}
		#endregion
	}
}
