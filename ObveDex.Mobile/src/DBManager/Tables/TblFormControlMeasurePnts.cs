/*
 * Maps one row of the FormControlMeasurePnts table to an object that tracks its own changes, and
 * reaches storage through the inherited BaseTables helpers. Each static method creates a temporary
 * instance only to call the matching generic base routine, passing the INSERT text where one is
 * needed. The protected overrides supply the parts specific to this table: they declare the
 * parameters, bind values from an item, load a row and store a generated key. Every property
 * setter raises Modified only when the value really changes, and loading a row clears that flag.
 * The same column list appears in the INSERT, the UPDATE, OnSetupParameters, OnSetupDatas,
 * OnReadFromDB and GetCreateTable, and all six must stay in step.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// 他機計測実行時における計測結果一覧情報テーブル(自動生成)
	/// </summary>
	class TblFormControlMeasurePnts : BaseTables
	{
		/// <summary>
		/// Primary key. It stays 0 from the constructor until OnSetupLastIndentity or OnReadFromDB
		/// fills it, and the instance DeleteFromDB refuses to act while it is not positive.
		/// </summary>
		private int fCMsrPntsIDField;
		private int alignmentIDField;
		private string classificationField;
		private string workNameField;
		private string observerField;
		private string noteField;
		/// <summary>
		/// クラスのコンストラクター
		/// </summary>
		public TblFormControlMeasurePnts() : base("FormControlMeasurePnts", "FCMsrPntsID")
		{
		    this.fCMsrPntsIDField = 0;
		    this.alignmentIDField = 0;
		    // Classification starts as an empty string, while WorkName, Observer and Note start as
		    // null. Only those three get the trailing true flag in OnSetupParameters and
		    // GetCreateTable, and only they are read with a null default in OnReadFromDB.
		    this.classificationField = string.Empty;
		    this.workNameField = null;
		    this.observerField = null;
		    this.noteField = null;
		}
		/// <summary>
		/// キー番号
		/// </summary>
		public int FCMsrPntsID
		{
			get
			{
				return this.fCMsrPntsIDField;
			}
			// The key setter is internal, so code outside this assembly can read the key but
			// cannot assign it.
			internal set
			{
				// The setter compares before it assigns, so storing an equal value (5 over 5)
				// leaves Modified as it was. Every property in this class follows the same
				// pattern.
				if (this.fCMsrPntsIDField != value)
				{
					this.fCMsrPntsIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 線形ID
		/// </summary>
		public int AlignmentID
		{
			get
			{
				return this.alignmentIDField;
			}
			set
			{
				if (this.alignmentIDField != value)
				{
					this.alignmentIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 種別
		/// </summary>
		public string Classification
		{
			get
			{
				return this.classificationField;
			}
			set
			{
				// C# string inequality compares contents, and null differs from an empty string.
				// Changing Classification from "" to null therefore marks the item as Modified.
				if (this.classificationField != value)
				{
					this.classificationField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 工事名
		/// </summary>
		public string WorkName
		{
			get
			{
				return this.workNameField;
			}
			set
			{
				if (this.workNameField != value)
				{
					this.workNameField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 測定者
		/// </summary>
		public string Observer
		{
			get
			{
				return this.observerField;
			}
			set
			{
				if (this.observerField != value)
				{
					this.observerField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 備考
		/// </summary>
		public string Note
		{
			get
			{
				return this.noteField;
			}
			set
			{
				if (this.noteField != value)
				{
					this.noteField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」にリスト出力されたデータを追加します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="list">追加するリスト</param>
		/// <returns>成功したか？</returns>
		public static bool AddToDB(DBConnection dbConnection, List<TblFormControlMeasurePnts> list)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			// The INSERT has no FCMsrPntsID column, so the caller never supplies the key here.
			// OnSetupLastIndentity is where a generated key is written back into the item.
			string command = "INSERT INTO FormControlMeasurePnts (AlignmentID, " +
							 "Classification, WorkName, Observer, Note) VALUES (@AlignmentID, " +
							 "@Classification, @WorkName, @Observer, @Note)";
			return item.AddToDB<TblFormControlMeasurePnts>(dbConnection, list, command);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」にリスト出力されたデータをコピーします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="list">コピーするリスト</param>
		/// <returns>成功したか？</returns>
		public static bool CopyToDB(DBConnection dbConnection, List<TblFormControlMeasurePnts> list)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			// Passes CalcDiffID and this class's AddToDB and DeleteFromDB to the base copy routine
			// as delegates. This gives the routine the key comparison, insert and delete
			// operations for this table.
			return item.CopyToDB<TblFormControlMeasurePnts>(dbConnection, list,
															CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// 項目内のID番号を差分計算（関数CopyToDB向け）
		/// </summary>
		/// <param name="item">対象項目</param>
		/// <param name="id">キー番号</param>
		/// <returns>差分</returns>
		private static int CalcDiffID(TblFormControlMeasurePnts item, int id)
		{
			// Returns the signed gap between the item's key and id. Key 12 against id 10 gives 2,
			// key 7 against 10 gives -3, and equal keys give 0.
			return item.FCMsrPntsID - id;
		}

		/// <summary>
		/// FormControlMeasurePnts実行時における計測結果一覧情報テーブルから符号に一致する単一データを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="fCMsrPntsID">キー番号</param>
		/// <returns>TblFormControlMeasurePnts型のかたまり</returns>
		public static TblFormControlMeasurePnts ReadFromDB(DBConnection dbConnection, int fCMsrPntsID)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			return item.ReadFromDB<TblFormControlMeasurePnts>(dbConnection, fCMsrPntsID);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」からデータを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」リストデータ</returns>
		public static List<TblFormControlMeasurePnts> SearchDB(DBConnection dbConnection)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			// Uses no search condition and takes the order text from GetOrderCommandUp. The
			// three-argument overload below lets the caller supply both.
			return item.SearchDB<TblFormControlMeasurePnts>(dbConnection, null, item.GetOrderCommandUp());
		}

		/// <summary>
		/// 指定した条件の「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」からデータを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <param name="orderCondition">順序文</param>
		/// <returns>「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」リストデータ</returns>
		public static List<TblFormControlMeasurePnts> SearchDB(DBConnection dbConnection, string searchCondition,
															   string orderCondition)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			return item.SearchDB<TblFormControlMeasurePnts>(dbConnection, searchCondition, orderCondition);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」からの検索一致数を返します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <returns>検索一致数</returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			return item.Count<TblFormControlMeasurePnts>(dbConnection, searchCondition);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」から符号に一致する単一データを削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="fCMsrPntsID">キー番号</param>
		/// <returns>成功したか？</returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int fCMsrPntsID)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			return item.DeleteFromDB<TblFormControlMeasurePnts>(dbConnection, fCMsrPntsID);
		}

		/// <summary>
		/// 指定した条件の「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」を削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <returns>削除のレコード影響数</returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			return item.DeleteFromDB<TblFormControlMeasurePnts>(dbConnection, searchCondition);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」のプライマリキーをリストアップします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <param name="desc">降順か？</param>
		/// <returns>「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」リストデータ</returns>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblFormControlMeasurePnts item = new TblFormControlMeasurePnts();
			return item.GetPrimarykeyList<TblFormControlMeasurePnts>(dbConnection, searchCondition, desc);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」にデータを上書きします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool UpdateToDB(DBConnection dbConnection)
		{
			// The UPDATE writes every non-key column and matches rows on @FCMsrPntsID. For that
			// reason OnSetupParameters and OnSetupDatas add the key parameter only when isUpdate
			// is true.
			string command = "UPDATE FormControlMeasurePnts SET AlignmentID = @AlignmentID, " +
							 "Classification = @Classification, WorkName = @WorkName, Observer = @Observer, " +
							 "Note = @Note WHERE FCMsrPntsID = @FCMsrPntsID";
			return UpdateToDB(dbConnection, command);
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」にデータを追加します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool AddToDB(DBConnection dbConnection)
		{
			// A null connection returns false before any list is built. Otherwise this item goes
			// through the static list insert as a one-element list.
			if (dbConnection != null)
			{
				List<TblFormControlMeasurePnts> items = new List<TblFormControlMeasurePnts>(1);
				items.Add(this);
				return AddToDB(dbConnection, items);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 「FormControlMeasurePnts実行時における計測結果一覧情報テーブル」から符号に一致する単一データを削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Only an item with a positive key is deleted. A new item that still holds the
			// constructor's 0 returns false without touching the database.
			if (dbConnection != null && this.fCMsrPntsIDField > 0)
			{
				bool result = DeleteFromDB(dbConnection, this.fCMsrPntsIDField);
				// Modified is set to true after the delete whatever the result, and the key field
				// keeps its old value.
				Modified = true;
				return result;
			}
			else
			{
				return false;
			}
		}

		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="sqlCommand">SqlCommandオブジェクト</param>
		/// <param name="isUpdate">アップデートか？</param>
		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			if (isUpdate)
			{
				// The key parameter is declared only for updates because the INSERT text has no
				// @FCMsrPntsID placeholder.
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FCMsrPntsID", SqlTool.DBItemType.Int);
			}
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentID", SqlTool.DBItemType.Int);
			// Classification is declared with a length of 32, the same length GetCreateTable gives
			// its column.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Classification", SqlTool.DBItemType.String, 32);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WorkName", SqlTool.DBItemType.String, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Observer", SqlTool.DBItemType.String, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
		}
		/// <typeparam name="T">任意クラス名</typeparam>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="sqlCommand">SqlCommandオブジェクト</param>
		/// <param name="isUpdate">アップデートか？</param>
		/// <param name="input">任意の変数</param>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate,
												T input)
		{
			// Values come from the converted input item's fields, not from this instance. That is
			// how the temporary instance in the static methods can bind each element of a list.
			TblFormControlMeasurePnts item = TConverter<T, TblFormControlMeasurePnts>(input);
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@FCMsrPntsID", item.fCMsrPntsIDField);
			}
			SqlTool.SetObject(sqlCommand, "@AlignmentID", item.alignmentIDField);
			SqlTool.SetObject(sqlCommand, "@Classification", item.classificationField);
			SqlTool.SetObject(sqlCommand, "@WorkName", item.workNameField);
			SqlTool.SetObject(sqlCommand, "@Observer", item.observerField);
			SqlTool.SetObject(sqlCommand, "@Note", item.noteField);
		}
		/// <param name="reader">SqlDataReaderオブジェクト</param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared first, and the fields are then written directly instead of
			// through the setters. A freshly loaded item therefore reports no changes.
			Modified = false;
			this.fCMsrPntsIDField = SqlTool.GetInt(reader, this.KeyName, "FCMsrPntsID");
			this.alignmentIDField = SqlTool.GetInt(reader, this.KeyName, "AlignmentID");
			this.classificationField = SqlTool.GetString(reader, this.KeyName, "Classification");
			// The three optional text columns are read with a null default, which matches the null
			// they start with in the constructor.
			this.workNameField = SqlTool.GetString(reader, this.KeyName, "WorkName", null);
			this.observerField = SqlTool.GetString(reader, this.KeyName, "Observer", null);
			this.noteField = SqlTool.GetString(reader, this.KeyName, "Note", null);
		}
		/// <typeparam name="T">任意クラス名</typeparam>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="input">任意の変数</param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TblFormControlMeasurePnts item = TConverter<T, TblFormControlMeasurePnts>(input);
			// Writes the value from GetLastIndentity straight into the input item's key field.
			// This bypasses the internal setter, so Modified is not raised.
			item.fCMsrPntsIDField = GetLastIndentity(dbConnection);
		}

		/// <summary>
		/// Builds the CREATE TABLE text from the same column names, types, length and trailing
		/// flags that OnSetupParameters declares.
		/// </summary>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			List<SqlCreate> items = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref items, "FCMsrPntsID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "AlignmentID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "Classification", SqlTool.DBItemType.String, 32);
			SqlCreate.AddItem(ref items, "WorkName", SqlTool.DBItemType.String, true);
			SqlCreate.AddItem(ref items, "Observer", SqlTool.DBItemType.String, true);
			SqlCreate.AddItem(ref items, "Note", SqlTool.DBItemType.String, true);
			// AlignmentID is the only column given a constraint, and it is tied to the Alignment
			// table.
			SqlCreate.AddConstraint(ref items, "AlignmentID", "Alignment");
			return SqlCreate.GetCreateTable("FormControlMeasurePnts", items);
		}

    }
}
