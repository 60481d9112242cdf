/*
 * Maps rows of XSecCoordMeasurePnt, holding a key, two nullable raw measurement IDs and a note, to
 * objects and back. Static helpers build a temporary instance and forward to the generic
 * BaseTables routines, and instance methods cover update, single insert and delete by key. Setters
 * raise Modified only on change, and OnReadFromDB clears Modified before filling the fields
 * directly. Inserts leave the key out, and OnSetupLastIndentity stores the value GetLastIndentity
 * returns, while OnSetupDatas rejects an insert unless exactly one raw ID is set.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// XSecCoordMeasurePntテーブルのデータ型定義
	/// </summary>
	[Serializable]
	internal class TblXSecCoordMeasurePnt : BaseTables
	{
		#region private変数

		/// <summary>
		/// XSecCoordMsrPntID
		/// </summary>
		private int xsecCdMsrPntIDField;

		/// <summary>
		/// TSRawID
		/// </summary>
		private int? tSRawIDField;

		/// <summary>
		/// GPSRawID
		/// </summary>
		private int? gPSRawIDField;

		/// <summary>
		/// Note
		/// </summary>
		private string noteField;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TblXSecCoordMeasurePnt()
			: base("XSecCoordMeasurePnt", "XSecCoordMsrPntID")
		{
			// The key starts at zero, which the instance DeleteFromDB refuses, since it needs a
			// positive key.
			xsecCdMsrPntIDField = 0;
			tSRawIDField = null;
			gPSRawIDField = null;
			// Note starts null; its parameter and column are both declared with the nullable flag.
			noteField = null;
		}
		#endregion

		#region アクセサ

		/// <summary>
		/// XSecCoordMsrPntID
		/// </summary>
		public int XSecCoordMsrPntID
		{
			get { return this.xsecCdMsrPntIDField; }
			// The field xsecCdMsrPntIDField backs this property and the XSecCoordMsrPntID column
			// despite the different spelling; the internal setter keeps code outside the assembly
			// from changing the key.
			internal set
			{
				if (this.xsecCdMsrPntIDField != value)
				{
					this.xsecCdMsrPntIDField = value;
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
				// For int? the inequality treats null against null as equal and null against a
				// number as different, so setting 3 over null raises Modified.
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
		/// Note
		/// </summary>
		public string Note
		{
			get { return this.noteField; }
			set
			{
				// String inequality compares contents, so assigning an equal string from elsewhere
				// leaves Modified alone, while null against an empty string counts as a change.
				if (this.noteField != value)
				{
					this.noteField = value;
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
		public static bool AddToDB(DBConnection dbConnection, List<TblXSecCoordMeasurePnt> list)
		{
			var dummy = new TblXSecCoordMeasurePnt();
			// Only TSRawID, GPSRawID and Note are inserted; the key is stored afterwards through
			// OnSetupLastIndentity.
			var insertSqlCommand = "INSERT INTO XSecCoordMeasurePnt (TSRawID, GPSRawID, Note) "
			                     + "VALUES (@TSRawID, @GPSRawID, @Note)";
			return dummy.AddToDB(dbConnection, list, insertSqlCommand);
		}


		/// <summary>
		///  別DBへリストの要素を登録する(キー重複チェック有り)
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool CopyToDB(DBConnection dbConnection, List<TblXSecCoordMeasurePnt> list)
		{
			var dummy = new TblXSecCoordMeasurePnt();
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
		static private int CalcDiffID(TblXSecCoordMeasurePnt item, int id)
		{
			// Returns zero when the item's key equals id, e.g. key 10 against id 10 gives 0, while
			// key 12 against id 10 gives 2.
			return (item.XSecCoordMsrPntID - id);
		}



		/// <summary>
		/// DBからデータを読み込む
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="xsecCdMsrPntID"></param>
		/// <returns></returns>
		public static TblXSecCoordMeasurePnt ReadFromDB(DBConnection dbConnection, int xsecCdMsrPntID)
		{
			var converter = new TblXSecCoordMeasurePnt();
			return converter.ReadFromDB<TblXSecCoordMeasurePnt>(dbConnection, xsecCdMsrPntID);
		}


		/// <summary>
		/// テーブルを読み込んで、リストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public static List<TblXSecCoordMeasurePnt> SearchDB(DBConnection dbConnection)
		{
			var converter = new TblXSecCoordMeasurePnt();
			// Callers give no condition here; null is passed together with the order clause from
			// GetOrderCommandUp.
			return converter.SearchDB<TblXSecCoordMeasurePnt>(dbConnection, null, converter.GetOrderCommandUp());
		}


		/// <summary>
		/// SQLコマンドを指定して、リストを作成する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="orderCondition"></param>
		/// <returns></returns>
		public static List<TblXSecCoordMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			var converter = new TblXSecCoordMeasurePnt();
			return converter.SearchDB<TblXSecCoordMeasurePnt>(dbConnection, searchCondition, orderCondition);
		}


		/// <summary>
		/// 指定データベースから条件に該当するテーブルの要素数を取得する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			var converter = new TblXSecCoordMeasurePnt();
			return converter.Count<TblXSecCoordMeasurePnt>(dbConnection, searchCondition);
		}


		/// <summary>
		/// DBからデータを消去する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="xsecCdMsrPntID"></param>
		/// <returns></returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int xsecCdMsrPntID)
		{
			var converter = new TblXSecCoordMeasurePnt();
			// The instance DeleteFromDB forwards to this keyed overload once its checks pass.
			return converter.DeleteFromDB<TblXSecCoordMeasurePnt>(dbConnection, xsecCdMsrPntID);
		}


		/// <summary>
		/// DBからデータを消去する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			var converter = new TblXSecCoordMeasurePnt();
			return converter.DeleteFromDB<TblXSecCoordMeasurePnt>(dbConnection, searchCondition);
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
			var converter = new TblXSecCoordMeasurePnt();
			return converter.GetPrimarykeyList<TblXSecCoordMeasurePnt>(dbConnection, searchCondition, desc);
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
			// The key appears only in the WHERE clause; all three data columns are rewritten from
			// the current fields, changed or not.
			var updateSqlCommand = "UPDATE XSecCoordMeasurePnt SET TSRawID = @TSRawID, GPSRawID = @GPSRawID, Note = @Note "
			                     + "WHERE XSecCoordMsrPntID = @XSecCoordMsrPntID";
			// The exactly-one raw ID check in OnSetupDatas runs only for inserts, so this path
			// does not apply it.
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
				// Wrapping this object in a one-element list reuses the static batch insert and
				// its identity step.
				var list = new List<TblXSecCoordMeasurePnt>(1);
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
			if (dbConnection != null && xsecCdMsrPntIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, xsecCdMsrPntIDField);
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
			// 更新時のみセット
			if (isUpdate) SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSecCoordMsrPntID", SqlTool.DBItemType.Int);
			// The key parameter above is added only for updates; each remaining parameter carries
			// the trailing true, matching the nullable fields they hold.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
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
			// On insert the following check requires exactly one of TSRawID and GPSRawID to have a
			// value.
			TblXSecCoordMeasurePnt output = TConverter<T, TblXSecCoordMeasurePnt>(input);
			// 更新時のみセット
			if (isUpdate) SqlTool.SetObject(sqlCommand, "@XSecCoordMsrPntID", output.xsecCdMsrPntIDField);
			else if (output.tSRawIDField.HasValue == output.gPSRawIDField.HasValue)
			{
				// Example: GPSRawID 8 with TSRawID null passes; both null, or both set, reach this
				// throw.
				throw new ArgumentOutOfRangeException();
			}

			SqlTool.SetObject(sqlCommand, "@TSRawID", output.tSRawIDField);
			SqlTool.SetObject(sqlCommand, "@GPSRawID", output.gPSRawIDField);
			// Note is passed as it stands, including null.
			SqlTool.SetObject(sqlCommand, "@Note", output.noteField);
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
			this.xsecCdMsrPntIDField = SqlTool.GetInt(reader, KeyName, "XSecCoordMsrPntID");
			this.tSRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
			this.gPSRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
			// Note is read with GetString with null as its final argument, the same value the
			// constructor starts from.
			this.noteField = SqlTool.GetString(reader, KeyName, "Note", null);
		}


		/// <summary>
		/// 最終追加IDの取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="input"></param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TblXSecCoordMeasurePnt output = this.TConverter<T, TblXSecCoordMeasurePnt>(input);
			// Stores the value GetLastIndentity returns into the converted input's key field
			// directly, without raising Modified.
			output.xsecCdMsrPntIDField = GetLastIndentity(dbConnection);
		}

		/// <summary>
		///  CreateTable命令文の生成
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			var list = new List<SqlCreate>();
			// The key takes no extra argument here, in line with an insert that leaves the key
			// out.
			SqlCreate.AddPrimaryKey(ref list, "XSecCoordMsrPntID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "TSRawID", SqlTool.DBItemType.Int, true, true);
			SqlCreate.AddItem(ref list, "GPSRawID", SqlTool.DBItemType.Int, true, true);
			SqlCreate.AddItem(ref list, "Note", SqlTool.DBItemType.String, true);
			// Both raw ID columns get constraints here, TSRawID to TSRawData and GPSRawID to
			// GPSRawData.
			SqlCreate.AddConstraint(ref list, "TSRawID", "TSRawData");
			SqlCreate.AddConstraint(ref list, "GPSRawID", "GPSRawData");
			return SqlCreate.GetCreateTable("XSecCoordMeasurePnt", list);
		}
		#endregion
	}
}
