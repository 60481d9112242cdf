/*
 * Maps one row of the FormCtrlTargetPnt table to a change-tracked object. Each row links a
 * FormCtrlTarget row, a BuildForm row and a ComposedPnt row through their integer keys. All four
 * columns are non-nullable ints that start at 0, and GetCreateTable declares a constraint for each
 * of the three links. Storage goes through the inherited BaseTables helpers. The static wrappers
 * create a temporary instance, while the overrides declare parameters, bind values from an item,
 * load a row and store a generated key.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// 他機計測実行時における計測対象点テーブル(自動生成)
	/// </summary>
	class TblFormCtrlTargetPnt : BaseTables
	{
		/// <summary>
		/// Primary key. It is 0 until OnSetupLastIndentity or OnReadFromDB fills it, and the
		/// instance DeleteFromDB works only when it is positive.
		/// </summary>
		private int formCtrlTargetPntIDField;
		/// <summary>
		/// Holds the key of a FormCtrlTarget row, and GetCreateTable constrains it to that table.
		/// </summary>
		private int formCtrlTargetIDField;
		private int buildFormIDField;
		/// <summary>
		/// Holds the key of a ComposedPnt row, and GetCreateTable constrains it to that table.
		/// </summary>
		private int composedPntIDField;
		/// <summary>
		/// クラスのコンストラクター
		/// </summary>
		public TblFormCtrlTargetPnt() : base("FormCtrlTargetPnt", "FormCtrlTargetPntID")
		{
		    this.formCtrlTargetPntIDField = 0;
		    this.formCtrlTargetIDField = 0;
		    this.buildFormIDField = 0;
		    this.composedPntIDField = 0;
		}
		/// <summary>
		/// キー番号
		/// </summary>
		public int FormCtrlTargetPntID
		{
			get
			{
				return this.formCtrlTargetPntIDField;
			}
			// The key setter is internal, so code outside the assembly cannot assign the key.
			internal set
			{
				// Assigns and raises Modified only when the value differs. All four properties
				// follow this pattern.
				if (this.formCtrlTargetPntIDField != value)
				{
					this.formCtrlTargetPntIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 計測対象情報テーブルへのキー項目
		/// </summary>
		public int FormCtrlTargetID
		{
			get
			{
				return this.formCtrlTargetIDField;
			}
			set
			{
				if (this.formCtrlTargetIDField != value)
				{
					this.formCtrlTargetIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 出来形管理帳票ID
		/// </summary>
		public int BuildFormID
		{
			get
			{
				return this.buildFormIDField;
			}
			set
			{
				if (this.buildFormIDField != value)
				{
					this.buildFormIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 合成点テーブルへのキー項目
		/// </summary>
		public int ComposedPntID
		{
			get
			{
				return this.composedPntIDField;
			}
			set
			{
				if (this.composedPntIDField != value)
				{
					this.composedPntIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」にリスト出力されたデータを追加します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="list">追加するリスト</param>
		/// <returns>成功したか？</returns>
		public static bool AddToDB(DBConnection dbConnection, List<TblFormCtrlTargetPnt> list)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			// The INSERT leaves out the key column. Only the three link columns are supplied, and
			// the key is stored later by OnSetupLastIndentity.
			string command = "INSERT INTO FormCtrlTargetPnt (FormCtrlTargetID, BuildFormID, " +
							 "ComposedPntID) VALUES (@FormCtrlTargetID, @BuildFormID, @ComposedPntID)";
			return item.AddToDB<TblFormCtrlTargetPnt>(dbConnection, list, command);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」にリスト出力されたデータをコピーします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="list">コピーするリスト</param>
		/// <returns>成功したか？</returns>
		public static bool CopyToDB(DBConnection dbConnection, List<TblFormCtrlTargetPnt> list)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			// Passes this class's key-difference, insert and delete methods to the base copy
			// routine as delegates.
			return item.CopyToDB<TblFormCtrlTargetPnt>(dbConnection, list,
													   CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// 項目内のID番号を差分計算（関数CopyToDB向け）
		/// </summary>
		/// <param name="item">対象項目</param>
		/// <param name="id">キー番号</param>
		/// <returns>差分</returns>
		private static int CalcDiffID(TblFormCtrlTargetPnt item, int id)
		{
			// Returns the item's key minus id. Key 8 against id 3 gives 5, and equal keys give 0.
			return item.FormCtrlTargetPntID - id;
		}

		/// <summary>
		/// FormCtrlTargetPnt実行時における計測対象点テーブルから符号に一致する単一データを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="formCtrlTargetPntID">キー番号</param>
		/// <returns>TblFormCtrlTargetPnt型のかたまり</returns>
		public static TblFormCtrlTargetPnt ReadFromDB(DBConnection dbConnection, int formCtrlTargetPntID)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			return item.ReadFromDB<TblFormCtrlTargetPnt>(dbConnection, formCtrlTargetPntID);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」からデータを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>「FormCtrlTargetPnt実行時における計測対象点テーブル」リストデータ</returns>
		public static List<TblFormCtrlTargetPnt> SearchDB(DBConnection dbConnection)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			// Uses no search condition and takes the order text from GetOrderCommandUp.
			return item.SearchDB<TblFormCtrlTargetPnt>(dbConnection, null, item.GetOrderCommandUp());
		}

		/// <summary>
		/// 指定した条件の「FormCtrlTargetPnt実行時における計測対象点テーブル」からデータを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <param name="orderCondition">順序文</param>
		/// <returns>「FormCtrlTargetPnt実行時における計測対象点テーブル」リストデータ</returns>
		public static List<TblFormCtrlTargetPnt> SearchDB(DBConnection dbConnection, string searchCondition,
														  string orderCondition = null)
		{
			// If orderCondition is left out, null is passed on as the order text.
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			return item.SearchDB<TblFormCtrlTargetPnt>(dbConnection, searchCondition, orderCondition);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」からの検索一致数を返します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <returns>検索一致数</returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			return item.Count<TblFormCtrlTargetPnt>(dbConnection, searchCondition);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」から符号に一致する単一データを削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="formCtrlTargetPntID">キー番号</param>
		/// <returns>成功したか？</returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int formCtrlTargetPntID)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			return item.DeleteFromDB<TblFormCtrlTargetPnt>(dbConnection, formCtrlTargetPntID);
		}

		/// <summary>
		/// 指定した条件の「FormCtrlTargetPnt実行時における計測対象点テーブル」を削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <returns>削除のレコード影響数</returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			return item.DeleteFromDB<TblFormCtrlTargetPnt>(dbConnection, searchCondition);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」のプライマリキーをリストアップします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <param name="desc">降順か？</param>
		/// <returns>「FormCtrlTargetPnt実行時における計測対象点テーブル」リストデータ</returns>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblFormCtrlTargetPnt item = new TblFormCtrlTargetPnt();
			return item.GetPrimarykeyList<TblFormCtrlTargetPnt>(dbConnection, searchCondition, desc);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」にデータを上書きします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool UpdateToDB(DBConnection dbConnection)
		{
			// The UPDATE also assigns FormCtrlTargetPntID from the same parameter its WHERE clause
			// matches on, so the key keeps its value. That parameter must be declared for every
			// update.
			string command = "UPDATE FormCtrlTargetPnt SET FormCtrlTargetPntID = @FormCtrlTargetPntID," +
							 " FormCtrlTargetID = @FormCtrlTargetID, BuildFormID = @BuildFormID, ComposedPntID = " +
							 "@ComposedPntID WHERE FormCtrlTargetPntID = @FormCtrlTargetPntID";
			return UpdateToDB(dbConnection, command);
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」にデータを追加します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool AddToDB(DBConnection dbConnection)
		{
			// A null connection returns false. Otherwise this item is inserted as a one-element
			// list.
			if (dbConnection != null)
			{
				List<TblFormCtrlTargetPnt> items = new List<TblFormCtrlTargetPnt>(1);
				items.Add(this);
				return AddToDB(dbConnection, items);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 「FormCtrlTargetPnt実行時における計測対象点テーブル」から符号に一致する単一データを削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Deletes only when the key is positive, so an unsaved item with key 0 returns false.
			if (dbConnection != null && this.formCtrlTargetPntIDField > 0)
			{
				bool result = DeleteFromDB(dbConnection, this.formCtrlTargetPntIDField);
				// Modified is raised after the delete whatever its result, and the key field is
				// left unchanged.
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
				// The key parameter exists only for updates, because the INSERT text never refers
				// to it.
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FormCtrlTargetPntID", SqlTool.DBItemType.Int);
			}
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FormCtrlTargetID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BuildFormID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ComposedPntID", SqlTool.DBItemType.Int);
		}
		/// <typeparam name="T">任意クラス名</typeparam>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="sqlCommand">SqlCommandオブジェクト</param>
		/// <param name="isUpdate">アップデートか？</param>
		/// <param name="input">任意の変数</param>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate,
												T input)
		{
			// Values come from the converted input item, not from this instance, so the temporary
			// instance in the static methods can bind any list element.
			TblFormCtrlTargetPnt item = TConverter<T, TblFormCtrlTargetPnt>(input);
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@FormCtrlTargetPntID", item.formCtrlTargetPntIDField);
			}
			SqlTool.SetObject(sqlCommand, "@FormCtrlTargetID", item.formCtrlTargetIDField);
			SqlTool.SetObject(sqlCommand, "@BuildFormID", item.buildFormIDField);
			SqlTool.SetObject(sqlCommand, "@ComposedPntID", item.composedPntIDField);
		}
		/// <param name="reader">SqlDataReaderオブジェクト</param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Clears Modified, then assigns the fields directly so the setters do not raise it
			// again.
			Modified = false;
			this.formCtrlTargetPntIDField = SqlTool.GetInt(reader, this.KeyName, "FormCtrlTargetPntID");
			this.formCtrlTargetIDField = SqlTool.GetInt(reader, this.KeyName, "FormCtrlTargetID");
			this.buildFormIDField = SqlTool.GetInt(reader, this.KeyName, "BuildFormID");
			this.composedPntIDField = SqlTool.GetInt(reader, this.KeyName, "ComposedPntID");
		}
		/// <typeparam name="T">任意クラス名</typeparam>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="input">任意の変数</param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TblFormCtrlTargetPnt item = TConverter<T, TblFormCtrlTargetPnt>(input);
			// Writes the value from GetLastIndentity into the input item's key field without going
			// through the setter.
			item.formCtrlTargetPntIDField = GetLastIndentity(dbConnection);
		}

		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			List<SqlCreate> items = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref items, "FormCtrlTargetPntID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "FormCtrlTargetID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "BuildFormID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "ComposedPntID", SqlTool.DBItemType.Int);
			// Each link column is constrained: BuildFormID to BuildForm, FormCtrlTargetID to
			// FormCtrlTarget and ComposedPntID to ComposedPnt.
			SqlCreate.AddConstraint(ref items, "BuildFormID", "BuildForm");
			SqlCreate.AddConstraint(ref items, "FormCtrlTargetID", "FormCtrlTarget");
			SqlCreate.AddConstraint(ref items, "ComposedPntID", "ComposedPnt");
			return SqlCreate.GetCreateTable("FormCtrlTargetPnt", items);
		}
    }
}
