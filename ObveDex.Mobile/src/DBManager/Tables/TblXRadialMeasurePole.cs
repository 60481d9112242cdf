/*
 * Maps one row of the XRadialMeasurePole table to an object and back. Static wrappers each create
 * a temporary instance and forward to the generic BaseTables routines for insert, copy, read,
 * search, count, delete and key listing. Property setters raise Modified only when a value
 * changes, while OnReadFromDB writes the fields directly and clears Modified. Writes pass through
 * OnSetupParameters and OnSetupDatas, where isUpdate adds the key parameter. The insert leaves the
 * key out, and OnSetupLastIndentity stores the value GetLastIndentity returns, while OnSetupDatas
 * refuses an insert unless exactly one of TSRawID and GPSRawID holds a value.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;


namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// XRadialMeasurePoleテーブルのデータ型定義
	/// </summary>
	[Serializable]
	internal class TblXRadialMeasurePole : BaseTables
	{
		#region private変数

		/// <summary>
		/// XRadialMeasurePoleID
		/// </summary>
		private int xRadialMeasurePoleIDField;

		/// <summary>
		/// XRadialMeasurePntID
		/// </summary>
		private int xRadialMeasurePntIDField;

		/// <summary>
		/// TSRawID
		/// </summary>
		private int? tSRawIDField;

		/// <summary>
		/// GPSRawID
		/// </summary>
		private int? gPSRawIDField;

		/// <summary>
		/// OffsetW
		/// </summary>
		private double offsetWField;

		/// <summary>
		/// OffsetH
		/// </summary>
		private double offsetHField;

		/// <summary>
		/// CLOffset
		/// </summary>
		private double cLOffsetField;

		/// <summary>
		/// Height
		/// </summary>
		private double heightField;

		/// <summary>
		/// Attributes
		/// </summary>
		private int attributesField;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TblXRadialMeasurePole()
			: base("XRadialMeasurePole", "XRadialMeasurePoleID")
		{
			// The key starts at zero, which the instance DeleteFromDB treats as nothing to delete
			// because it requires a positive key.
			xRadialMeasurePoleIDField = 0;
			xRadialMeasurePntIDField = 0;
			// Both raw IDs start null, so a fresh object fails the insert check in OnSetupDatas
			// until exactly one of them is assigned.
			tSRawIDField = null;
			gPSRawIDField = null;
			offsetWField = 0;
			offsetHField = 0;
			cLOffsetField = 0;
			heightField = 0;
			attributesField = 0;
		}
		#endregion

		#region アクセサ

		/// <summary>
		/// XRadialMeasurePoleID
		/// </summary>
		public int XRadialMeasurePoleID
		{
			get { return this.xRadialMeasurePoleIDField; }
			// The internal setter keeps code outside this assembly from changing the key; within
			// this class the key field is also written directly by OnReadFromDB and
			// OnSetupLastIndentity, bypassing Modified.
			internal set
			{
				// Comparing before assigning means writing the same value back leaves Modified as
				// it was, e.g. setting 5 over 5 raises nothing.
				if (this.xRadialMeasurePoleIDField != value)
				{
					this.xRadialMeasurePoleIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// XRadialMeasurePntID
		/// </summary>
		public int XRadialMeasurePntID
		{
			get { return this.xRadialMeasurePntIDField; }
			set
			{
				if (this.xRadialMeasurePntIDField != value)
				{
					this.xRadialMeasurePntIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// TSRawID
		/// </summary>
		public int? TSRawID
		{
			get { return this.tSRawIDField; }
			set
			{
				// For int? the inequality treats null against null as equal and null against any
				// number as different, so clearing an ID from 12 to null marks the object
				// modified.
				if (this.tSRawIDField != value)
				{
					this.tSRawIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// GPSRawID
		/// </summary>
		public int? GPSRawID
		{
			get { return this.gPSRawIDField; }
			set
			{
				if (this.gPSRawIDField != value)
				{
					this.gPSRawIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// OffsetW
		/// </summary>
		public double OffsetW
		{
			get { return this.offsetWField; }
			set
			{
				// With doubles, NaN is unequal to itself, so assigning NaN raises Modified on
				// every assignment, even over an existing NaN.
				if
					(this.offsetWField != value)
				{
					this.offsetWField = value;
					Modified = true;
				}
			}
		}


		/// <summary>
		/// OffsetH
		/// </summary>
		public double OffsetH
		{
			get { return this.offsetHField; }
			set
			{
				if (this.offsetHField != value)
				{
					this.offsetHField = value;
					Modified = true;
				}
			}
		}


		/// <summary>
		/// CLOffset
		/// </summary>
		public double CLOffset
		{
			get { return this.cLOffsetField; }
			set
			{
				if (this.cLOffsetField != value)
				{
					this.cLOffsetField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// Height
		/// </summary>
		public double Height
		{
			get { return this.heightField; }
			set
			{
				if (this.heightField != value)
				{
					this.heightField = value;
					Modified = true;
				}
			}
		}


		/// <summary>
		/// Attributes
		/// </summary>
		public int Attributes
		{
			get { return this.attributesField; }
			set
			{
				if (this.attributesField != value)
				{
					this.attributesField = value;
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
		public static bool AddToDB(DBConnection dbConnection, List<TblXRadialMeasurePole> list)
		{
			// The instance gives access to the base-class AddToDB together with the table and key
			// names set in the constructor.
			var dummy = new TblXRadialMeasurePole();
			// The key column is absent from this list, so the key is not written here and is
			// stored afterwards through OnSetupLastIndentity; these parameter names must match the
			// ones OnSetupParameters registers when isUpdate is false.
			var insertSqlCommand = "INSERT INTO XRadialMeasurePole (XRadialMeasurePntID, TSRawID, GPSRawID, OffsetW, OffsetH, CLOffset, Height, Attributes) "
			                     + "VALUES (@XRadialMeasurePntID, @TSRawID, @GPSRawID, @OffsetW, @OffsetH, @CLOffset, @Height, @Attributes)";
			return dummy.AddToDB(dbConnection, list, insertSqlCommand);
		}


		/// <summary>
		///  別DBへリストの要素を登録する(キー重複チェック有り)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool CopyToDB(DBConnection dbConnection, List<TblXRadialMeasurePole> list)
		{
			var dummy = new TblXRadialMeasurePole();
			// Hands the base copy routine this class's key comparer together with its insert and
			// delete routines as callbacks.
			return dummy.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}


		/// <summary>
		/// キー比較関数で使われる便利関数
		/// </summary>
		/// <param name="item"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		static private int CalcDiffID(TblXRadialMeasurePole item, int id)
		{
			// Returns zero when the item's key equals id, and the sign tells which side is larger:
			// key 7 against id 5 gives 2, key 3 against id 5 gives -2.
			return (item.XRadialMeasurePoleID - id);
		}



		/// <summary>
		/// DBからデータを読み込む
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="xRadialMeasurePoleID"></param>
		/// <returns></returns>
		public static TblXRadialMeasurePole ReadFromDB(DBConnection dbConnection, int xRadialMeasurePoleID)
		{
			var converter = new TblXRadialMeasurePole();
			return converter.ReadFromDB<TblXRadialMeasurePole>(dbConnection, xRadialMeasurePoleID);
		}


		/// <summary>
		/// テーブルを読み込んで、リストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public static List<TblXRadialMeasurePole> SearchDB(DBConnection dbConnection)
		{
			var converter = new TblXRadialMeasurePole();
			// Callers give no condition here; null is passed through together with the order
			// clause built by GetOrderCommandUp.
			return converter.SearchDB<TblXRadialMeasurePole>(dbConnection, null, converter.GetOrderCommandUp());
		}


		/// <summary>
		/// SQLコマンドを指定して、リストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="orderCondition"></param>
		/// <returns></returns>
		public static List<TblXRadialMeasurePole> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			var converter = new TblXRadialMeasurePole();
			// Both strings go to the base unchanged, so their text has to use this table's column
			// names.
			return converter.SearchDB<TblXRadialMeasurePole>(dbConnection, searchCondition, orderCondition);
		}


		/// <summary>
		/// 指定データベースから条件に該当するテーブルの要素数を取得する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			var converter = new TblXRadialMeasurePole();
			return converter.Count<TblXRadialMeasurePole>(dbConnection, searchCondition);
		}


		/// <summary>
		/// DBからデータを消去する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="xRadialMeasurePoleID"></param>
		/// <returns></returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int xRadialMeasurePoleID)
		{
			var converter = new TblXRadialMeasurePole();
			// The instance DeleteFromDB forwards to this keyed overload once its own checks pass.
			return converter.DeleteFromDB<TblXRadialMeasurePole>(dbConnection, xRadialMeasurePoleID);
		}


		/// <summary>
		/// DBからデータを消去する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			var converter = new TblXRadialMeasurePole();
			// This overload takes a condition string and returns an int, unlike the keyed
			// overload's bool.
			return converter.DeleteFromDB<TblXRadialMeasurePole>(dbConnection, searchCondition);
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
			var converter = new TblXRadialMeasurePole();
			// desc is passed straight on and selects the direction of the returned key list.
			return converter.GetPrimarykeyList<TblXRadialMeasurePole>(dbConnection, searchCondition, desc);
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
			// The WHERE clause binds @XRadialMeasurePoleID, which OnSetupParameters and
			// OnSetupDatas add only when isUpdate is true; every other column is overwritten from
			// the current fields, changed or not.
			var updateSqlCommand = "UPDATE XRadialMeasurePole SET XRadialMeasurePntID = @XRadialMeasurePntID, TSRawID = @TSRawID, GPSRawID = @GPSRawID, OffsetW = @OffsetW, "
			                     + "OffsetH = @OffsetH, CLOffset = @CLOffset, Height = @Height, Attributes = @Attributes WHERE XRadialMeasurePoleID = @XRadialMeasurePoleID";
			// On this update path the exactly-one raw ID check in OnSetupDatas does not run,
			// because it sits in the branch taken only when isUpdate is false.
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
				// Wrapping this object in a one-element list reuses the static batch insert, so a
				// single insert goes through the same parameter, value and identity steps.
				var list = new List<TblXRadialMeasurePole>(1);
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
			// Both a connection and a positive key are needed; with key 0 or below the call
			// returns false and no delete is attempted.
			if (dbConnection != null && xRadialMeasurePoleIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, xRadialMeasurePoleIDField);
				// Modified is set after the delete whether the delete reported success or not.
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
			// 更新時のみセット
			if (isUpdate) SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XRadialMeasurePoleID", SqlTool.DBItemType.Int);
			// The key parameter is added only for updates, matching the insert statement that
			// leaves the key out; the trailing true appears only on the two raw ID parameters, the
			// columns whose fields are int?.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XRadialMeasurePntID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@OffsetW", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@OffsetH", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CLOffset", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Height", SqlTool.DBItemType.Double);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);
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
			// TConverter turns the generic input into this class so its private fields can be read
			// directly; on insert the following check requires exactly one of TSRawID and GPSRawID
			// to have a value.
			TblXRadialMeasurePole output = TConverter<T, TblXRadialMeasurePole>(input);
			// 更新時のみセット
			if (isUpdate) SqlTool.SetObject(sqlCommand, "@XRadialMeasurePoleID", output.xRadialMeasurePoleIDField);
			else if (output.tSRawIDField.HasValue == output.gPSRawIDField.HasValue)
			{
				// Example: TSRawID 4 with GPSRawID null passes; both null, or 4 and 9, reach this
				// throw.
				throw new ArgumentOutOfRangeException();
			}

			// Values are bound under the same names OnSetupParameters declared, so a column added
			// to one method has to be added to the other and to the SQL text.
			SqlTool.SetObject(sqlCommand, "@XRadialMeasurePntID", output.xRadialMeasurePntIDField);
			SqlTool.SetObject(sqlCommand, "@TSRawID", output.tSRawIDField);
			SqlTool.SetObject(sqlCommand, "@GPSRawID", output.gPSRawIDField);
			SqlTool.SetObject(sqlCommand, "@OffsetW", output.offsetWField);
			SqlTool.SetObject(sqlCommand, "@OffsetH", output.offsetHField);
			SqlTool.SetObject(sqlCommand, "@CLOffset", output.cLOffsetField);
			SqlTool.SetObject(sqlCommand, "@Height", output.heightField);
			SqlTool.SetObject(sqlCommand, "@Attributes", output.attributesField);
		}


		/// <summary>
		/// 情報取得
		/// </summary>
		/// <param name="reader"></param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared first and the fields are then assigned directly, not through the
			// setters, so a freshly loaded object reads as unmodified.
			Modified = false;
			this.xRadialMeasurePoleIDField = SqlTool.GetInt(reader, KeyName, "XRadialMeasurePoleID");
			this.xRadialMeasurePntIDField = SqlTool.GetInt(reader, KeyName, "XRadialMeasurePntID");
			// The raw IDs go through GetIntNull because their fields are int?, which can hold
			// null.
			this.tSRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
			this.gPSRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
			this.offsetWField = SqlTool.GetDistance(reader, KeyName, "OffsetW");
			this.offsetHField = SqlTool.GetDistance(reader, KeyName, "OffsetH");
			this.cLOffsetField = SqlTool.GetDistance(reader, KeyName, "CLOffset");
			this.heightField = SqlTool.GetDistance(reader, KeyName, "Height");
			this.attributesField = SqlTool.GetInt(reader, KeyName, "Attributes");
		}


		/// <summary>
		/// 最終追加IDの取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="input"></param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			// Stores the value GetLastIndentity returns for this connection into the converted
			// input's key field, so the caller's object receives its key without raising Modified.
			TblXRadialMeasurePole output = this.TConverter<T, TblXRadialMeasurePole>(input);
			output.xRadialMeasurePoleIDField = GetLastIndentity(dbConnection);
		}

		/// <summary>
		///  CreateTable命令文の生成
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			// Column order here need not follow the insert statement, because the insert and
			// update statements name their columns explicitly.
			var list = new List<SqlCreate>();
			// Unlike XSectionRefPnt, which passes false and inserts its own keys, the key here
			// gets no extra argument, in line with an insert that leaves the key out.
			SqlCreate.AddPrimaryKey(ref list, "XRadialMeasurePoleID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "XRadialMeasurePntID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "OffsetH", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref list, "OffsetW", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref list, "CLOffset", SqlTool.DBItemType.Double);
			SqlCreate.AddItem(ref list, "Height", SqlTool.DBItemType.Double);
			// The two trailing true arguments appear only on the raw ID columns, whose fields are
			// int?.
			SqlCreate.AddItem(ref list, "TSRawID", SqlTool.DBItemType.Int, true, true);
			SqlCreate.AddItem(ref list, "GPSRawID", SqlTool.DBItemType.Int, true, true);
			SqlCreate.AddItem(ref list, "Attributes", SqlTool.DBItemType.Int);
			// Constraints tie TSRawID to TSRawData and XRadialMeasurePntID to XRadialMeasurePnt.
			SqlCreate.AddConstraint(ref list, "TSRawID", "TSRawData");
			SqlCreate.AddConstraint(ref list, "XRadialMeasurePntID", "XRadialMeasurePnt");
			return SqlCreate.GetCreateTable("XRadialMeasurePole", list);
		}
		#endregion
	}
}
