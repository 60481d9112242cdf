/*
 * Maps one row of the TkStation table to an object that tracks changes. The row holds a station
 * name, instrument height, model and serial strings, observer, weather, temperature, pressure and
 * an optional PPM value. Static methods create a throwaway instance to reach the BaseTables
 * generic routines, which get the table and key names from the constructor. OnSetupParameters
 * declares SQL parameters, and OnSetupDatas fills them from a record. Both add @StationID only
 * when isUpdate is true, matching the UPDATE WHERE clause. OnReadFromDB loads a row, and
 * OnSetupLastIndentity stores the key generated by an insert.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.DBManager.Tables;
using T = ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// Each property setter assigns its field and raises Modified only when the new value differs
	/// from the current one.
	/// </summary>
	class TblTkStation : BaseTables
	{
		#region メンバー変数

		/// <summary>
		/// Primary key. It stays 0 until a read or an insert fills it, and the instance
		/// DeleteFromDB refuses 0 or below.
		/// </summary>
		private Int32 stationIDField;
		private String stationNameField;
		private T.Distance hiField;
		private String modelNameField;
		private String serialNoField;
		private String observerField;
		private Boolean eccentricPntField;
		private WeatherCode weatherCodeField;
		private Int32 windScaleField;
		private T.Temperature temperatureField;
		private T.Pressure pressureField;
		/// <summary>
		/// PPM is the only nullable numeric field. It starts as null and is read with GetDoubleNull
		/// so that an empty column stays null.
		/// </summary>
		private Double? ppmField;
		private Boolean atmosphericCorrectionField;
		#endregion

		#region 基本
		/// <summary>
		/// クラスの初期化
		/// </summary>
		public TblTkStation()
			: base("TkStation", "StationID")
		{
			// StationName starts as an empty string, but ModelName, SerialNo and Observer start as
			// null. This matches the nullable declarations of those three columns in
			// GetCreateTable. Height, temperature and pressure start as DataEmpty.
			stationIDField = 0;
			stationNameField = "";
			hiField = T.Distance.DataEmpty;
			modelNameField = null;
			serialNoField = null;
			observerField = null;
			eccentricPntField = false;
			weatherCodeField = WeatherCode.Undefined;
			windScaleField = 0;
			temperatureField = T.Temperature.DataEmpty;
			pressureField = T.Pressure.DataEmpty;
			ppmField = null;
			atmosphericCorrectionField = false;
		}
		#endregion

		#region 項目

		/// <summary>
		/// 観測局ID
		/// </summary>
		public Int32 StationID
		{
			get { return stationIDField; }
			// The key setter is internal, so code outside the assembly cannot assign a station ID.
			internal set
			{
				if (stationIDField != value)
				{
					stationIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 観測局IDに対応する局名
		/// </summary>
		public String StationName
		{
			get { return stationNameField; }
			set
			{
				// C# string inequality compares contents, so assigning an equal string held in
				// another instance leaves Modified unchanged.
				if (stationNameField != value)
				{
					stationNameField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 観測点の器械高
		/// </summary>
		public T.Distance Hi
		{
			get { return hiField; }
			set
			{
				if (hiField != value)
				{
					hiField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 機種名
		/// </summary>
		public String ModelName
		{
			get { return modelNameField; }
			set
			{
				if (modelNameField != value)
				{
					modelNameField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// シリアル番号
		/// </summary>
		public String SerialNo
		{
			get { return serialNoField; }
			set
			{
				if (serialNoField != value)
				{
					serialNoField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 観測者
		/// </summary>
		public String Observer
		{
			get { return observerField; }
			set
			{
				if (observerField != value)
				{
					observerField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 偏心点フラグ
		/// </summary>
		public Boolean EccentricPnt
		{
			get { return eccentricPntField; }
			set
			{
				if (eccentricPntField != value)
				{
					eccentricPntField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 天候コード
		/// </summary>
		public WeatherCode WeatherCode
		{
			get { return weatherCodeField; }
			set
			{
				if (weatherCodeField != value)
				{
					weatherCodeField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 風速階級
		/// </summary>
		public Int32 WindScale
		{
			get { return windScaleField; }
			set
			{
				if (windScaleField != value)
				{
					windScaleField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 観測器付近の温度
		/// </summary>
		public T.Temperature Temperature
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
		/// <summary>
		/// 観測器付近の気圧
		/// </summary>
		public T.Pressure Pressure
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
		/// 大気差補正用定数
		/// </summary>
		public Double? PPM
		{
			get { return ppmField; }
			set
			{
				// The nullable comparison treats null against null as equal and null against any
				// number as different. Changing PPM from null to 0 therefore sets Modified.
				if (ppmField != value)
				{
					ppmField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 大気差補正を行うか
		/// </summary>
		public Boolean AtmosphericCorrection
		{
			get { return atmosphericCorrectionField; }
			set
			{
				if (atmosphericCorrectionField != value)
				{
					atmosphericCorrectionField = value;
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
		static public bool AddToDB(DBConnection dbConnection, List<TblTkStation> list)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// StationID is left out because the database generates it. Each @name must match a
			// parameter declared in OnSetupParameters with isUpdate false.
			string strSQL = "INSERT INTO TkStation" +
				" (StationName, Hi, ModelName, SerialNo, Observer, EccentricPnt, WeatherCode, WindScale, Temperature, Pressure" +
				", PPM, AtmosphericCorrection)" +
				" VALUES (@StationName, @Hi, @ModelName, @SerialNo, @Observer, @EccentricPnt, @WeatherCode, @WindScale, @Temperature" +
				", @Pressure, @PPM, @AtmosphericCorrection)";

			// Hands the list and this SQL to the base generic insert and returns its success flag.
			return item.AddToDB<TblTkStation>(dbConnection, list, strSQL);
		}
		/// <summary>
		/// データベースをコピー
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		static public bool CopyToDB(DBConnection dbConnection, List<TblTkStation> list)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// The compiler resolves the AddToDB and DeleteFromDB method groups to the overloads
			// that match the delegate types of the base CopyToDB.
			return item.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}
		/// <summary>
		/// 差分計算
		/// </summary>
		/// <param name="item"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		static private Int32 CalcDiffID(TblTkStation item, Int32 id)
		{
			// Difference between a record's key and id. For example, StationID 5 with id 2 gives
			// 3.
			return item.StationID - id;
		}
		/// <summary>
		/// 読込み
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="stationID"></param>
		/// <returns></returns>
		static public TblTkStation ReadFromDB(DBConnection dbConnection, Int32 stationID)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// Reads one row by its key value through the base generic reader.
			return item.ReadFromDB<TblTkStation>(dbConnection, stationID);
		}
		/// <summary>
		/// 検索(全項目)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		static public List<TblTkStation> SearchDB(DBConnection dbConnection)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// Passes null as the search condition and the ascending order from GetOrderCommandUp.
			return item.SearchDB<TblTkStation>(dbConnection, null, item.GetOrderCommandUp());
		}
		/// <summary>
		/// 検索(項目指定)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="orderCondition"></param>
		/// <returns></returns>
		static public List<TblTkStation> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// Both condition strings are forwarded unchanged.
			return item.SearchDB<TblTkStation>(dbConnection, searchCondition, orderCondition);
		}
		/// <summary>
		/// 件数取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		static public Int32 Count(DBConnection dbConnection, string searchCondition)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// Returns the count the base routine reports for searchCondition.
			return item.Count<TblTkStation>(dbConnection, searchCondition);
		}
		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="stationID"></param>
		static public bool DeleteFromDB(DBConnection dbConnection, Int32 stationID)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// Deletes by key. The instance DeleteFromDB calls this overload.
			return item.DeleteFromDB<TblTkStation>(dbConnection, stationID);
		}
		/// <summary>
		/// 削除(複数)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		static public Int32 DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			// TblTkStation格納用
			var item = new TblTkStation();
			// Returns the Int32 the base routine reports for rows matching searchCondition.
			return item.DeleteFromDB<TblTkStation>(dbConnection, searchCondition);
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
			// TblTkStation格納用
			var item = new TblTkStation();
			// searchCondition and desc are passed through unchanged.
			return item.GetPrimarykeyList<TblTkStation>(dbConnection, searchCondition, desc);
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
			// Updates every non-key column of the row whose StationID matches. @StationID exists
			// only when isUpdate is true.
			string strSQL = "UPDATE TkStation SET StationName = @StationName, Hi = @Hi, ModelName = @ModelName, SerialNo = @SerialNo" +
				", Observer = @Observer, EccentricPnt = @EccentricPnt, WeatherCode = @WeatherCode, WindScale = @WindScale" +
				", Temperature = @Temperature, Pressure = @Pressure, PPM = @PPM, AtmosphericCorrection = @AtmosphericCorrection" +
				" WHERE StationID = @StationID";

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
			// A null connection returns false without any database call.
			if (dbConnection != null)
			{
				// A one-element list lets a single insert use the static list path.
				var list = new List<TblTkStation>(1);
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
			// A key of 0 or below marks a record that was never stored, so no delete is attempted.
			if (dbConnection != null && stationIDField > 0)
			{
				var result = DeleteFromDB(dbConnection, stationIDField);
				// Modified is set to true after the delete call regardless of its result.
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
			// The key parameter appears only for UPDATE, because the INSERT has no @StationID
			// placeholder.
			if (isUpdate)
			{
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int);
			}

			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationName", SqlTool.DBItemType.String);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Hi", SqlTool.DBItemType.Double);
			// ModelName and SerialNo are declared with length 32 and the extra true argument, the
			// same as their columns in GetCreateTable. Change both lists together.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ModelName", SqlTool.DBItemType.String, 32, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SerialNo", SqlTool.DBItemType.String, 32, true);
			// Observer takes the extra true argument without a length, again matching its column
			// definition.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Observer", SqlTool.DBItemType.String, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EccentricPnt", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WeatherCode", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WindScale", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Temperature", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Pressure", SqlTool.DBItemType.Double);
			// PPM takes the extra true argument, in line with its Double? field and its column
			// definition.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PPM", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AtmosphericCorrection", SqlTool.DBItemType.Bit);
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
			// Converts the generic input so the private fields of that record can be read.
			var item = TConverter<T, TblTkStation>(input);

			if (isUpdate)
			{
				// Filled only for UPDATE, under the same condition used in OnSetupParameters.
				SqlTool.SetObject(sqlCommand, "@StationID", item.stationIDField);
			}
			SqlTool.SetObject(sqlCommand, "@StationName", item.stationNameField);
			// Unlike the angle and distance columns of TkMeasuringCondition, Hi, Temperature and
			// Pressure are passed through SetObject here.
			SqlTool.SetObject(sqlCommand, "@Hi", item.hiField);
			SqlTool.SetObject(sqlCommand, "@ModelName", item.modelNameField);
			SqlTool.SetObject(sqlCommand, "@SerialNo", item.serialNoField);
			SqlTool.SetObject(sqlCommand, "@Observer", item.observerField);
			SqlTool.SetObject(sqlCommand, "@EccentricPnt", item.eccentricPntField);
			// The enum goes in as it is against an Int parameter, and OnReadFromDB casts the
			// integer back.
			SqlTool.SetObject(sqlCommand, "@WeatherCode", item.weatherCodeField);
			SqlTool.SetObject(sqlCommand, "@WindScale", item.windScaleField);
			SqlTool.SetObject(sqlCommand, "@Temperature", item.temperatureField);
			SqlTool.SetObject(sqlCommand, "@Pressure", item.pressureField);
			// A null PPM is passed as null to a parameter declared with the extra true argument.
			SqlTool.SetObject(sqlCommand, "@PPM", item.ppmField);
			SqlTool.SetObject(sqlCommand, "@AtmosphericCorrection", item.atmosphericCorrectionField);
		}
		/// <summary>
		/// 読込み後に値設定
		/// </summary>
		/// <param name="reader"></param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Clears Modified, then assigns the fields directly rather than through the setters,
			// so a freshly read record reports no changes.
			Modified = false;

			stationIDField = SqlTool.GetInt(reader, KeyName, "StationID");
			// StationName is read without a default, while the three nullable string columns below
			// pass null as their default.
			stationNameField = SqlTool.GetString(reader, KeyName, "StationName");
			hiField = SqlTool.GetDistance(reader, KeyName, "Hi");
			modelNameField = SqlTool.GetString(reader, KeyName, "ModelName", null);
			serialNoField = SqlTool.GetString(reader, KeyName, "SerialNo", null);
			observerField = SqlTool.GetString(reader, KeyName, "Observer", null);
			eccentricPntField = SqlTool.GetBool(reader, KeyName, "EccentricPnt");
			// C# does not range-check this cast, so an unknown stored code becomes an unnamed
			// WeatherCode value.
			weatherCodeField = (WeatherCode)SqlTool.GetInt(reader, KeyName, "WeatherCode");
			windScaleField = SqlTool.GetInt(reader, KeyName, "WindScale");
			temperatureField = SqlTool.GetTemperature(reader, KeyName, "Temperature");
			pressureField = SqlTool.GetPressure(reader, KeyName, "Pressure");
			// GetDoubleNull keeps an empty PPM column as null instead of turning it into a number.
			ppmField = SqlTool.GetDoubleNull(reader, KeyName, "PPM");
			atmosphericCorrectionField = SqlTool.GetBool(reader, KeyName, "AtmosphericCorrection");
		}
		/// <summary>
		/// 追加した場合のIDを設定
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="input"></param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			// Stores the key generated by the insert directly into the field, so Modified is not
			// touched.
			TConverter<T, TblTkStation>(input).stationIDField = GetLastIndentity(dbConnection);
		}
		/// <summary>
		/// テーブル作成用
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		static internal string GetCreateTable(DBConnection.DataBaseType type)
		{
			// Column definitions are added in table order, with the key first.
			List<SqlCreate> sqlCreateList = new List<SqlCreate>();

			SqlCreate.AddPrimaryKey(ref sqlCreateList, "StationID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "StationName", SqlTool.DBItemType.String);
			SqlCreate.AddItem(ref sqlCreateList, "Hi", SqlTool.DBItemType.Double);
			// Length 32 and the extra true argument must stay the same as the ModelName and
			// SerialNo parameters.
			SqlCreate.AddItem(ref sqlCreateList, "ModelName", SqlTool.DBItemType.String, 32, true);
			SqlCreate.AddItem(ref sqlCreateList, "SerialNo", SqlTool.DBItemType.String, 32, true);
			SqlCreate.AddItem(ref sqlCreateList, "Observer", SqlTool.DBItemType.String, true);
			SqlCreate.AddItem(ref sqlCreateList, "EccentricPnt", SqlTool.DBItemType.Bit);
			SqlCreate.AddItem(ref sqlCreateList, "WeatherCode", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "WindScale", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref sqlCreateList, "Temperature", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref sqlCreateList, "Pressure", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref sqlCreateList, "PPM", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref sqlCreateList, "AtmosphericCorrection", SqlTool.DBItemType.Bit);

			// Returns the CREATE TABLE text that SqlCreate builds for TkStation. Unlike
			// TkMeasuringCondition, this table adds no constraint.
			return SqlCreate.GetCreateTable("TkStation", sqlCreateList);
		}
		#endregion
	}
}
