/*
 * Maps one row of the FormCtrlTarget table to a change-tracked object and stores it through the
 * inherited BaseTables helpers. Three columns hold enum values. They are declared as Int
 * parameters and Int columns, and they are read back with a cast from int. XSectionsID is the only
 * nullable column: it is an int? field, is declared with the trailing true flag, is read with
 * GetIntNull and is constrained to the XSections table. The static methods each create a temporary
 * instance to reach a generic base routine. The column list must agree across the INSERT, the
 * UPDATE, OnSetupParameters, OnSetupDatas, OnReadFromDB and GetCreateTable.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// 他機計測実行時における計測対象情報テーブル(自動生成)
	/// </summary>
	class TblFormCtrlTarget : BaseTables
	{
		/// <summary>
		/// Primary key. It is 0 from the constructor until OnSetupLastIndentity or OnReadFromDB
		/// sets it, and the instance DeleteFromDB acts only when it is positive.
		/// </summary>
		private int formCtrlTargetIDField;
		private int buildFormIDField;
		/// <summary>
		/// The constructor sets the three enum fields to RE_CutWork, Width and LeftRight. An insert
		/// writes those values if the caller never changes them.
		/// </summary>
		private FormCtrlWorkType workTypeField;
		private FormCtrlItemType controlItemField;
		private FormCtrlPntType targetPntTypeField;
		/// <summary>
		/// The two composed point IDs are plain ints that start at 0. Unlike XSectionsID,
		/// GetCreateTable gives them no constraint.
		/// </summary>
		private int composedPntID1Field;
		private int composedPntID2Field;
		/// <summary>
		/// TargetScope and TargetRegio start as empty strings. Neither OnSetupParameters nor
		/// GetCreateTable gives them a length or the trailing true flag.
		/// </summary>
		private string targetScopeField;
		private string targetRegioField;
		/// <summary>
		/// The only nullable field; default(int?) makes it null until a value is assigned or read.
		/// </summary>
		private int? xSectionsIDField;
		/// <summary>
		/// クラスのコンストラクター
		/// </summary>
		public TblFormCtrlTarget() : base("FormCtrlTarget", "FormCtrlTargetID")
		{
		    this.formCtrlTargetIDField = 0;
		    this.buildFormIDField = 0;
		    this.workTypeField = FormCtrlWorkType.RE_CutWork;
		    this.controlItemField = FormCtrlItemType.Width;
		    this.targetPntTypeField = FormCtrlPntType.LeftRight;
		    this.composedPntID1Field = 0;
		    this.composedPntID2Field = 0;
		    this.targetScopeField = "";
		    this.targetRegioField = "";
		    this.xSectionsIDField = default(int?);
		}
		/// <summary>
		/// キー番号
		/// </summary>
		public int FormCtrlTargetID
		{
			get
			{
				return this.formCtrlTargetIDField;
			}
			// The key setter is internal, so only this assembly can assign the key directly.
			internal set
			{
				// The setter assigns and raises Modified only when the new value differs from the
				// old. Every property below works the same way.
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
		/// 作業種類
		/// </summary>
		public FormCtrlWorkType WorkType
		{
			get
			{
				return this.workTypeField;
			}
			// Enum inequality compares the underlying values, so reassigning the current member
			// leaves Modified unchanged.
			set
			{
				if (this.workTypeField != value)
				{
					this.workTypeField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 管理項目
		/// </summary>
		public FormCtrlItemType ControlItem
		{
			get
			{
				return this.controlItemField;
			}
			set
			{
				if (this.controlItemField != value)
				{
					this.controlItemField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 計測対象点種別
		/// </summary>
		public FormCtrlPntType TargetPntType
		{
			get
			{
				return this.targetPntTypeField;
			}
			set
			{
				if (this.targetPntTypeField != value)
				{
					this.targetPntTypeField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 合成点ID１
		/// </summary>
		public int ComposedPntID1
		{
			get
			{
				return this.composedPntID1Field;
			}
			set
			{
				if (this.composedPntID1Field != value)
				{
					this.composedPntID1Field = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 合成点ID２
		/// </summary>
		public int ComposedPntID2
		{
			get
			{
				return this.composedPntID2Field;
			}
			set
			{
				if (this.composedPntID2Field != value)
				{
					this.composedPntID2Field = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 計測対象スコープ
		/// </summary>
		public string TargetScope
		{
			get
			{
				return this.targetScopeField;
			}
			set
			{
				if (this.targetScopeField != value)
				{
					this.targetScopeField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 計測対象リージョン
		/// </summary>
		public string TargetRegio
		{
			get
			{
				return this.targetRegioField;
			}
			set
			{
				if (this.targetRegioField != value)
				{
					this.targetRegioField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 横断データID
		/// </summary>
		public int? XSectionsID
		{
			get
			{
				return this.xSectionsIDField;
			}
			set
			{
				// This is the lifted != on int?. Null to null counts as no change, while null to
				// 5, or 5 to null, counts as a change and raises Modified.
				if (this.xSectionsIDField != value)
				{
					this.xSectionsIDField = value;
					Modified = true;
				}
			}
		}
		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」にリスト出力されたデータを追加します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="list">追加するリスト</param>
		/// <returns>成功したか？</returns>
		public static bool AddToDB(DBConnection dbConnection, List<TblFormCtrlTarget> list)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			// The INSERT omits FormCtrlTargetID, so OnSetupDatas binds the key only for updates.
			// OnSetupLastIndentity stores the generated key afterwards.
			string command = "INSERT INTO FormCtrlTarget (BuildFormID, WorkType, ControlItem, " +
							 "TargetPntType, ComposedPntID1, ComposedPntID2, TargetScope, TargetRegio, XSectionsID)" +
							 " VALUES (@BuildFormID, @WorkType, @ControlItem, @TargetPntType, " +
							 "@ComposedPntID1, @ComposedPntID2, @TargetScope, @TargetRegio, @XSectionsID)";
			return item.AddToDB<TblFormCtrlTarget>(dbConnection, list, command);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」にリスト出力されたデータをコピーします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="list">コピーするリスト</param>
		/// <returns>成功したか？</returns>
		public static bool CopyToDB(DBConnection dbConnection, List<TblFormCtrlTarget> list)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			// Hands this table's key-difference, insert and delete methods to the base copy
			// routine as delegates.
			return item.CopyToDB<TblFormCtrlTarget>(dbConnection, list,
													CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// 項目内のID番号を差分計算（関数CopyToDB向け）
		/// </summary>
		/// <param name="item">対象項目</param>
		/// <param name="id">キー番号</param>
		/// <returns>差分</returns>
		private static int CalcDiffID(TblFormCtrlTarget item, int id)
		{
			// Returns the item's key minus id. Key 30 against id 25 gives 5, key 25 against 30
			// gives -5, and equal keys give 0.
			return item.FormCtrlTargetID - id;
		}

		/// <summary>
		/// FormCtrlTarget実行時における計測対象情報テーブルから符号に一致する単一データを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="formCtrlTargetID">キー番号</param>
		/// <returns>TblFormCtrlTarget型のかたまり</returns>
		public static TblFormCtrlTarget ReadFromDB(DBConnection dbConnection, int formCtrlTargetID)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			return item.ReadFromDB<TblFormCtrlTarget>(dbConnection, formCtrlTargetID);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」からデータを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>「FormCtrlTarget実行時における計測対象情報テーブル」リストデータ</returns>
		public static List<TblFormCtrlTarget> SearchDB(DBConnection dbConnection)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			// Uses no search condition and takes the order text from GetOrderCommandUp.
			return item.SearchDB<TblFormCtrlTarget>(dbConnection, null, item.GetOrderCommandUp());
		}

		/// <summary>
		/// 指定した条件の「FormCtrlTarget実行時における計測対象情報テーブル」からデータを取得します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <param name="orderCondition">順序文</param>
		/// <returns>「FormCtrlTarget実行時における計測対象情報テーブル」リストデータ</returns>
		public static List<TblFormCtrlTarget> SearchDB(DBConnection dbConnection, string searchCondition,
													   string orderCondition = null)
		{
			// orderCondition may be left out. In that case null goes to the base as the order
			// text.
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			return item.SearchDB<TblFormCtrlTarget>(dbConnection, searchCondition, orderCondition);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」からの検索一致数を返します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <returns>検索一致数</returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			return item.Count<TblFormCtrlTarget>(dbConnection, searchCondition);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」から符号に一致する単一データを削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="formCtrlTargetID">キー番号</param>
		/// <returns>成功したか？</returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int formCtrlTargetID)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			return item.DeleteFromDB<TblFormCtrlTarget>(dbConnection, formCtrlTargetID);
		}

		/// <summary>
		/// 指定した条件の「FormCtrlTarget実行時における計測対象情報テーブル」を削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <returns>削除のレコード影響数</returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			return item.DeleteFromDB<TblFormCtrlTarget>(dbConnection, searchCondition);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」のプライマリキーをリストアップします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="searchCondition">検索条件文</param>
		/// <param name="desc">降順か？</param>
		/// <returns>「FormCtrlTarget実行時における計測対象情報テーブル」リストデータ</returns>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblFormCtrlTarget item = new TblFormCtrlTarget();
			return item.GetPrimarykeyList<TblFormCtrlTarget>(dbConnection, searchCondition, desc);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」にデータを上書きします。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool UpdateToDB(DBConnection dbConnection)
		{
			// The UPDATE sets all nine non-key columns and matches on @FormCtrlTargetID, the
			// parameter that is added only when isUpdate is true.
			string command = "UPDATE FormCtrlTarget SET BuildFormID = @BuildFormID, WorkType = @WorkType, ControlItem = @ControlItem, TargetPntType = @TargetPntType, ComposedPntID1 = @ComposedPntID1, ComposedPntID2 = @ComposedPntID2, TargetScope = @TargetScope, TargetRegio = @TargetRegio, XSectionsID = @XSectionsID WHERE FormCtrlTargetID = @FormCtrlTargetID";
			return UpdateToDB(dbConnection, command);
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」にデータを追加します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool AddToDB(DBConnection dbConnection)
		{
			// A null connection gives false at once. Otherwise this item is inserted as a
			// one-element list through the static overload.
			if (dbConnection != null)
			{
				List<TblFormCtrlTarget> items = new List<TblFormCtrlTarget>(1);
				items.Add(this);
				return AddToDB(dbConnection, items);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 「FormCtrlTarget実行時における計測対象情報テーブル」から符号に一致する単一データを削除します。
		/// </summary>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <returns>成功したか？</returns>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Requires a positive key, so an item that was never saved or loaded still has 0 and
			// returns false.
			if (dbConnection != null && this.formCtrlTargetIDField > 0)
			{
				bool result = DeleteFromDB(dbConnection, this.formCtrlTargetIDField);
				// Modified is raised after the delete regardless of its result, and the key field
				// is left as it was.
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
				// The key is declared only for updates because the INSERT text has no
				// @FormCtrlTargetID placeholder.
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FormCtrlTargetID", SqlTool.DBItemType.Int);
			}
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BuildFormID", SqlTool.DBItemType.Int);
			// WorkType, ControlItem and TargetPntType are declared as Int, the same type
			// GetCreateTable uses for their columns.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WorkType", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ControlItem", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetPntType", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ComposedPntID1", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ComposedPntID2", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetScope", SqlTool.DBItemType.String);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetRegio", SqlTool.DBItemType.String);
			// XSectionsID is the only parameter with the trailing true flag. This matches its int?
			// field, its GetCreateTable entry and its GetIntNull read.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionsID", SqlTool.DBItemType.Int, true);
		}
		/// <typeparam name="T">任意クラス名</typeparam>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="sqlCommand">SqlCommandオブジェクト</param>
		/// <param name="isUpdate">アップデートか？</param>
		/// <param name="input">任意の変数</param>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate,
												T input)
		{
			// Binds from the converted input item's fields rather than this instance, so one
			// temporary instance can serve every element of a list.
			TblFormCtrlTarget item = TConverter<T, TblFormCtrlTarget>(input);
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@FormCtrlTargetID", item.formCtrlTargetIDField);
			}
			SqlTool.SetObject(sqlCommand, "@BuildFormID", item.buildFormIDField);
			// The enum fields are bound as their enum values, against parameters that were
			// declared Int.
			SqlTool.SetObject(sqlCommand, "@WorkType", item.workTypeField);
			SqlTool.SetObject(sqlCommand, "@ControlItem", item.controlItemField);
			SqlTool.SetObject(sqlCommand, "@TargetPntType", item.targetPntTypeField);
			SqlTool.SetObject(sqlCommand, "@ComposedPntID1", item.composedPntID1Field);
			SqlTool.SetObject(sqlCommand, "@ComposedPntID2", item.composedPntID2Field);
			SqlTool.SetObject(sqlCommand, "@TargetScope", item.targetScopeField);
			SqlTool.SetObject(sqlCommand, "@TargetRegio", item.targetRegioField);
			SqlTool.SetObject(sqlCommand, "@XSectionsID", item.xSectionsIDField);
		}
		/// <param name="reader">SqlDataReaderオブジェクト</param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared before loading. The fields are assigned directly, so none of the
			// setters raise the flag again.
			Modified = false;
			this.formCtrlTargetIDField = SqlTool.GetInt(reader, this.KeyName, "FormCtrlTargetID");
			this.buildFormIDField = SqlTool.GetInt(reader, this.KeyName, "BuildFormID");
			// A cast from int accepts whatever integer is stored, so a value outside an enum's
			// members is kept as that raw number.
			this.workTypeField = (FormCtrlWorkType)SqlTool.GetInt(reader, this.KeyName, "WorkType");
			this.controlItemField = (FormCtrlItemType)SqlTool.GetInt(reader, this.KeyName, "ControlItem");
			this.targetPntTypeField = (FormCtrlPntType)SqlTool.GetInt(reader, this.KeyName, "TargetPntType");
			this.composedPntID1Field = SqlTool.GetInt(reader, this.KeyName, "ComposedPntID1");
			this.composedPntID2Field = SqlTool.GetInt(reader, this.KeyName, "ComposedPntID2");
			this.targetScopeField = SqlTool.GetString(reader, this.KeyName, "TargetScope");
			this.targetRegioField = SqlTool.GetString(reader, this.KeyName, "TargetRegio");
			// Read with GetIntNull into the int? field, matching how this column is declared and
			// created.
			this.xSectionsIDField = SqlTool.GetIntNull(reader, this.KeyName, "XSectionsID");
		}
		/// <typeparam name="T">任意クラス名</typeparam>
		/// <param name="dbConnection">使用するデータベースのコネクション</param>
		/// <param name="input">任意の変数</param>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TblFormCtrlTarget item = TConverter<T, TblFormCtrlTarget>(input);
			// Stores the value from GetLastIndentity directly in the input item's key field,
			// without raising Modified.
			item.formCtrlTargetIDField = GetLastIndentity(dbConnection);
		}

		/// <summary>
		/// Builds the CREATE TABLE text from the same columns and types that OnSetupParameters
		/// declares.
		/// </summary>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			List<SqlCreate> items = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref items, "FormCtrlTargetID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "BuildFormID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "WorkType", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "ControlItem", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "TargetPntType", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "ComposedPntID1", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "ComposedPntID2", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref items, "TargetScope", SqlTool.DBItemType.String);
			SqlCreate.AddItem(ref items, "TargetRegio", SqlTool.DBItemType.String);
			SqlCreate.AddItem(ref items, "XSectionsID", SqlTool.DBItemType.Int, true);
			// Only XSectionsID gets a constraint here. BuildFormID and the composed point IDs are
			// plain Int columns.
			SqlCreate.AddConstraint(ref items, "XSectionsID", "XSections");
			return SqlCreate.GetCreateTable("FormCtrlTarget", items);
		}
    }
}
