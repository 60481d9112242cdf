/*
 * Maps three SQL tables to row objects derived from BaseTables: a coordinate reference system
 * record, a design file record with creation and change dates, and an existing build form record
 * tied to a cross section. Each constructor passes its table and key column names to BaseTables.
 * Property setters raise the inherited Modified flag only on a real change, while reads fill
 * fields directly and clear it. Static methods create a throwaway instance so the generic base
 * routines know the table, then pass SQL text and per-class hooks. The hooks line up column by
 * column: OnSetupParameters declares typed parameters, OnSetupDatas fills them, OnReadFromDB loads
 * a row, OnSetupLastIndentity stores the new key, and GetCreateTable emits the matching schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace ObveDex.Mobile.DBManager.Tables
{
    // CRSテーブル
    class TblCRS : BaseTables
    {
        /// <summary>
        /// Backing fields hold one row's column values. Setters compare against them to decide
        /// whether the row is modified, and the hooks below read and write them directly, bypassing
        /// the setters.
        /// </summary>
        private int crsIDField;
        private string crsNameField;
        private string geodeticDatumField;
        private string horizontalCoordSysField;
        private string verticalDatumStdNameField;
        private Common.Distance verticalDatumDifferField;
        private string verticalCoordSysField;
        private string remarkField;

        /// <summary>
        /// Passes "CRS" as the table name and "CrsID" as the key column to BaseTables. The key
        /// starts at 0, which DeleteFromDB treats as "not stored". Remark starts as null; the other
        /// strings start empty.
        /// </summary>
        public TblCRS() : base("CRS", "CrsID")
        {

            crsIDField				 = 0;
			crsNameField			 = string.Empty;
			geodeticDatumField		 = string.Empty;
			horizontalCoordSysField	 = string.Empty;
			verticalDatumStdNameField	 = string.Empty;
			// The datum difference is a Common.Distance held in a Double column, and it starts as
			// Common.Distance.DataEmpty.
			verticalDatumDifferField	 = Common.Distance.DataEmpty;
            verticalCoordSysField	 = string.Empty;
			remarkField				 = null;
        }
		    
        // プロパティ
        public    	int	CrsID{
        	// The internal setter means only code in this assembly can change the key through the
        	// property. After an insert, OnSetupLastIndentity writes the field itself.
        	get { return crsIDField; }               	
        	internal set {
                // The inequality check keeps Modified untouched when a caller assigns the value
                // already held. For example, setting CrsID to 7 on a row whose key is already 7
                // flags nothing.
                if (crsIDField != value) {
                	crsIDField = value;
                    Modified = true;
                }
           }
		}
        public    	string	CrsName{
		    get { return crsNameField; }
		    set {
		        // String != compares contents, so assigning an equal string taken from elsewhere
		        // does not flag the row.
		        if (crsNameField != value) {
		            crsNameField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	GeodeticDatum{
		    get { return geodeticDatumField; }
		    set {
		        if (geodeticDatumField != value) {
		            geodeticDatumField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	HorizontalCoordSys{
		    get { return horizontalCoordSysField; }
		    set {
		        if (horizontalCoordSysField != value) {
		            horizontalCoordSysField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	VerticalDatumStdName{
		    get { return verticalDatumStdNameField; }
		    set {
		        if (verticalDatumStdNameField != value) {
		            verticalDatumStdNameField = value;
		            Modified = true;
		        }
		    }
		}
        public    	Common.Distance	VerticalDatumDiffer{
		    get { return verticalDatumDifferField; }
		    set {
		        if (verticalDatumDifferField != value) {
		            verticalDatumDifferField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	VerticalCoordSys{
		    get { return verticalCoordSysField; }
		    set {
		        if (verticalCoordSysField != value) {
		            verticalCoordSysField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	Remark{
		    get { return remarkField; }
		    set {
		        // Remark may hold null. Assigning null over null counts as no change, while
		        // assigning an empty string over null does flag the row.
		        if (remarkField != value) {
		            remarkField = value;
		            Modified = true;
		        }
		    }
		}
		
		// DBアクセス
        public static bool AddToDB(DBConnection dbConnection, List<TblCRS> list)
        {
            // The fresh instance only tells the base AddToDB which table and key it works on; the
            // rows to insert come from list.
            TblCRS obj = new TblCRS();

			// SQL文
            string sql = @"INSERT INTO CRS (
CrsName,
 GeodeticDatum,
 HorizontalCoordSys,
 VerticalDatumStdName,
 VerticalDatumDiffer,
 VerticalCoordSys,
 Remark
) 
VALUES (@CrsName,
 @GeodeticDatum,
 @HorizontalCoordSys,
 @VerticalDatumStdName,
 @VerticalDatumDiffer,
 @VerticalCoordSys,
 @Remark)";

            // The INSERT names every column except CrsID, leaving the key to the database. Each @
            // placeholder must have a parameter of the same name declared in OnSetupParameters.
            return obj.AddToDB(dbConnection, list, sql);
        }
        
        // コピー
        public static bool CopyToDB(DBConnection dbConnection, List<TblCRS> list)
        {
            TblCRS obj = new TblCRS();
            // The base CopyToDB receives three callbacks, CalcDiffID plus this class's AddToDB and
            // DeleteFromDB, so it can handle CRS rows without knowing the type.
            return obj.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        // コピーに必要な固有のIDを計算して返す処理
        private static int CalcDiffID(TblCRS item, int id) 
    	{
            // Returns how far an item's key lies from id. For example, CrsID 15 and id 10 give 5,
            // and a key below id gives a negative number.
            return item.CrsID - id;
        }
		
        // 読み込み
        public static TblCRS ReadFromDB(DBConnection dbConnection, int crsID)
        {
			TblCRS obj = new TblCRS();
            // Loads one row by key through the base; the base fills the fields via OnReadFromDB.
            return(obj.ReadFromDB<TblCRS>(dbConnection, crsID));
        }
        
        // 検索
        public static List<TblCRS> SearchDB(DBConnection dbConnection)
        {
			TblCRS obj = new TblCRS();
            // With no search condition, the base returns every row, ordered by the clause from
            // GetOrderCommandUp.
            return (obj.SearchDB<TblCRS>(dbConnection, null, obj.GetOrderCommandUp()));
        }
        public static List<TblCRS> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
			TblCRS obj = new TblCRS();
		    // Both condition strings pass unchanged to the base search.
		    return (obj.SearchDB<TblCRS>(dbConnection, searchCondition, orderCondition));
        }
        // 件数カウント
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
			TblCRS obj = new TblCRS();
		    // Returns the base's count of rows matching searchCondition.
		    return (obj.Count<TblCRS>(dbConnection, searchCondition));
        }
        // 削除
        public static bool DeleteFromDB(DBConnection dbConnection, int crsID)
        {
			TblCRS obj = new TblCRS();
		    // Key-based delete, returning the base's bool result.
		    return (obj.DeleteFromDB<TblCRS>(dbConnection, crsID));
        }
        // 削除（指定条件）
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
			TblCRS obj = new TblCRS();
		    // The condition-based delete returns an int from the base, unlike the bool of the
		    // key-based overload.
		    return (obj.DeleteFromDB<TblCRS>(dbConnection, searchCondition));
        }
        
        // プライマリキーのリストを返す
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
			TblCRS obj = new TblCRS();
		    // The desc flag is handed to the base to choose the ordering of the returned keys.
		    return (obj.GetPrimarykeyList<TblCRS>(dbConnection, searchCondition, desc));
	    }

        // 更新
        public bool UpdateToDB(DBConnection dbConnection)
        {
			// SQL文
            string sql = "UPDATE CRS SET " +
            "CrsName = @CrsName, "+
             "GeodeticDatum = @GeodeticDatum, "+
             "HorizontalCoordSys = @HorizontalCoordSys, "+
             "VerticalDatumStdName = @VerticalDatumStdName, "+
             "VerticalDatumDiffer = @VerticalDatumDiffer, "+
             "VerticalCoordSys = @VerticalCoordSys, "+
             "Remark = @Remark "+

                         "WHERE CrsID = @CrsID";
         	                      
            // The UPDATE writes every non-key column and finds the row by @CrsID, which
            // OnSetupParameters declares only when isUpdate is true.
            return (UpdateToDB(dbConnection, sql));
        }
        
        // 登録
        public bool AddToDB(DBConnection dbConnection)
        {
            // Without a connection nothing is attempted and false is returned.
            if (dbConnection == null)
                return (false);
            // Wraps this row in a one-element list so the single-row insert reuses the static
            // batch AddToDB and its SQL text.
            List<TblCRS> list = new List<TblCRS>(1);
            list.Add(this);
            return (AddToDB(dbConnection, list));
        }
        
        // 削除
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of 0 or below means the row never received a database key, since the
            // constructor starts it at 0. In that case there is nothing to delete and false is
            // returned.
            if ((dbConnection == null) || (crsIDField <= 0))
	            return (false);
            bool res = DeleteFromDB(dbConnection, crsIDField);
            // Modified is set after the delete whatever the result, so the object no longer counts
            // as in step with the table.
            Modified = true;
            return (res);
        }

        // パラメータ設定（キーとなるプロパティの型を設定＋以降も設定したい場合に使う）
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // primary key
            if (isUpdate)
            {
                // The key parameter exists only on the update path, because the INSERT text has no
                // @CrsID placeholder.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CrsID", SqlTool.DBItemType.Int);
            }
            
            // Names and types here must line up with the INSERT and UPDATE placeholders and with
            // the column types in GetCreateTable.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CrsName", SqlTool.DBItemType.String);
            // 追加で設定したいプロパティ
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GeodeticDatum", SqlTool.DBItemType.String);
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalCoordSys", SqlTool.DBItemType.String);
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VerticalDatumStdName", SqlTool.DBItemType.String);
// VerticalDatumDiffer is declared as Double, matching its column type, though the field is a
// Common.Distance.
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VerticalDatumDiffer", SqlTool.DBItemType.Double);
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VerticalCoordSys", SqlTool.DBItemType.String);
// The trailing true appears only on Remark, the one field here that starts as null and is read
// with a null default.
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Remark", SqlTool.DBItemType.String, true);
}

        // データ設定（すべてのプロパティが対象）
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter gives a TblCRS view of the generic input, so values come from input's
            // private fields, not from this instance.
            TblCRS obj = TConverter<T, TblCRS>(input);

            // primary key
            if (isUpdate)
            {
                // The key value is bound only on update, mirroring the parameter declared in
                // OnSetupParameters.
                SqlTool.SetObject(sqlCommand, "@CrsID"	, obj.crsIDField);
            }
            
            SqlTool.SetObject(sqlCommand, "@CrsName", obj.crsNameField);
            // 追加で設定したいプロパティ
SqlTool.SetObject(sqlCommand, "@GeodeticDatum", obj.geodeticDatumField);
SqlTool.SetObject(sqlCommand, "@HorizontalCoordSys", obj.horizontalCoordSysField);
SqlTool.SetObject(sqlCommand, "@VerticalDatumStdName", obj.verticalDatumStdNameField);
// The Common.Distance field goes to SetObject as is, against the parameter declared as Double.
SqlTool.SetObject(sqlCommand, "@VerticalDatumDiffer", obj.verticalDatumDifferField);
SqlTool.SetObject(sqlCommand, "@VerticalCoordSys", obj.verticalCoordSysField);
SqlTool.SetObject(sqlCommand, "@Remark", obj.remarkField);
}
        
        // リードからデータを読み込み（設定できるプロパティのみ）
        internal	override void OnReadFromDB(DbDataReader reader)
        {
			// Clearing Modified marks a freshly read row as matching the database. The fields
			// below are assigned directly, so no setter raises the flag again.
			Modified = false;
			
			// Every getter receives KeyName along with the column name.
			crsIDField	= SqlTool.GetInt(reader, KeyName, "CrsID");

			crsNameField	= SqlTool.GetString(reader,KeyName, "CrsName");
			
			geodeticDatumField	= SqlTool.GetString(reader,KeyName, "GeodeticDatum");
			
			horizontalCoordSysField	= SqlTool.GetString(reader,KeyName, "HorizontalCoordSys");
			
			verticalDatumStdNameField	= SqlTool.GetString(reader,KeyName, "VerticalDatumStdName");
			
			// GetDistance turns the Double column back into a Common.Distance.
			verticalDatumDifferField	= SqlTool.GetDistance(reader,KeyName, "VerticalDatumDiffer");
			
			verticalCoordSysField	= SqlTool.GetString(reader,KeyName, "VerticalCoordSys");
			
			// Remark is read with a null default, the same value the constructor gives it.
			remarkField	= SqlTool.GetString(reader,KeyName, "Remark", null);
        }
		
		// 最終インデックスの取得処理（キーとなるプロパティが設定されていないクラスでは処理は必要ない）
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
            // Writes the value from GetLastIndentity into the inserted item's key field. This
            // bypasses the internal setter, so Modified is not raised.
            TblCRS obj = TConverter<T, TblCRS>(input);
			obj.crsIDField = GetLastIndentity(dbConnection);
		}

        // テーブル作成（create table処理）
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
	        // Column definitions are collected in order: the key first, then the same columns and
	        // types used in the parameter setup.
	        List<SqlCreate> list = new List<SqlCreate>();
	        
	        // primary key
            SqlCreate.AddPrimaryKey(ref list, "CrsID", SqlTool.DBItemType.Int);

            SqlCreate.AddItem(ref list, "CrsName", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "GeodeticDatum", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "HorizontalCoordSys", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "VerticalDatumStdName", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "VerticalDatumDiffer", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "VerticalCoordSys", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "Remark", SqlTool.DBItemType.String, true);
			// Builds the CREATE TABLE text for CRS from the collected definitions.
			return (SqlCreate.GetCreateTable("CRS", list));
        }
		}

    // DesingFileInfoテーブル
    class TblDesignFileInfo : BaseTables
    {
        /// <summary>
        /// ChangeDate is nullable so that a record which has never been changed can be stored
        /// without a date.
        /// </summary>
        private int designFileInfoIDField;
        private DateTime createDateField;
        private Nullable<DateTime> changeDateField;
        private string noteField;

        /// <summary>
        /// Uses "DesignFileInfo" as table name and "DesignFileInfoID" as key. CreateDate starts at
        /// DateTime.MinValue, ChangeDate at null and Note at an empty string.
        /// </summary>
        public TblDesignFileInfo() : base("DesignFileInfo", "DesignFileInfoID")
        {

            designFileInfoIDField				 = 0;
			createDateField			 = DateTime.MinValue;
			changeDateField			 = null;
			noteField				 = string.Empty;
        }
		    
        // プロパティ
        public    	int	DesignFileInfoID{
        	get { return designFileInfoIDField; }               	
        	// Unlike the key properties of the other two classes, this key has a public setter.
        	set {
                if (designFileInfoIDField != value) {
                	designFileInfoIDField = value;
                    Modified = true;
                }
           }
		}
        public    	DateTime	CreateDate{
		    get { return createDateField; }
		    set {
		        // DateTime comparison by value: assigning DateTime.MinValue to a new row flags
		        // nothing, but any other date does.
		        if (createDateField != value) {
		            createDateField = value;
		            Modified = true;
		        }
		    }
		}
        public Nullable<DateTime>	ChangeDate{
		    get { return changeDateField; }
		    set {
		        // For Nullable<DateTime>, null equals null and null differs from any date, so
		        // giving ChangeDate its first value flags the row.
		        if (changeDateField != value) {
		            changeDateField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	Note{
		    get { return noteField; }
		    set {
		        if (noteField != value) {
		            noteField = value;
		            Modified = true;
		        }
		    }
		}
		
		// DBアクセス
        public static bool AddToDB(DBConnection dbConnection, List<TblDesignFileInfo> list)
        {
            // As with CRS, the instance only names the table for the base insert.
            TblDesignFileInfo obj = new TblDesignFileInfo();

			// SQL文
            string sql = @"INSERT INTO DesignFileInfo (
CreateDate,
 ChangeDate,
 Note
) 
VALUES (@CreateDate,
 @ChangeDate,
 @Note)";

            // The insert omits DesignFileInfoID so the database assigns it. The three placeholders
            // must match OnSetupParameters.
            return obj.AddToDB(dbConnection, list, sql);
        }
        
        // コピー
        public static bool CopyToDB(DBConnection dbConnection, List<TblDesignFileInfo> list)
        {
            TblDesignFileInfo obj = new TblDesignFileInfo();
            // Same copy pattern as CRS, with this class's callbacks.
            return obj.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        // コピーに必要な固有のIDを計算して返す処理
        private static int CalcDiffID(TblDesignFileInfo item, int id) 
    	{
            // For example, DesignFileInfoID 3 and id 3 give 0.
            return item.DesignFileInfoID - id;
        }
		
        // 読み込み
        public static TblDesignFileInfo ReadFromDB(DBConnection dbConnection, int designFileInfotID)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
            // Reads a single record by its key.
            return(obj.ReadFromDB<TblDesignFileInfo>(dbConnection, designFileInfotID));
        }
        
        // 検索
        public static List<TblDesignFileInfo> SearchDB(DBConnection dbConnection)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
            // With no condition, rows come back in the base's default order.
            return (obj.SearchDB<TblDesignFileInfo>(dbConnection, null, obj.GetOrderCommandUp()));
        }
        public static List<TblDesignFileInfo> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
		    return (obj.SearchDB<TblDesignFileInfo>(dbConnection, searchCondition, orderCondition));
        }
        // 件数カウント
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
		    // Counts matching rows through the base.
		    return (obj.Count<TblDesignFileInfo>(dbConnection, searchCondition));
        }
        // 削除
        public static bool DeleteFromDB(DBConnection dbConnection, int designFileInfotID)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
		    return (obj.DeleteFromDB<TblDesignFileInfo>(dbConnection, designFileInfotID));
        }
        // 削除（指定条件）
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
		    // Returns the base's int result for a condition-based delete.
		    return (obj.DeleteFromDB<TblDesignFileInfo>(dbConnection, searchCondition));
        }
        
        // プライマリキーのリストを返す
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
			TblDesignFileInfo obj = new TblDesignFileInfo();
		    // Primary keys matching the condition, ordered according to desc.
		    return (obj.GetPrimarykeyList<TblDesignFileInfo>(dbConnection, searchCondition, desc));
	    }

        // 更新
        public bool UpdateToDB(DBConnection dbConnection)
        {
			// SQL文
            string sql = "UPDATE DesignFileInfo SET " +
            "CreateDate = @CreateDate, "+
             "ChangeDate = @ChangeDate, "+
             "Note = @Note "+

                         "WHERE DesignFileInfoID = @DesignFileInfoID";
         	                      
            // Rewrites all three data columns of the row whose key is @DesignFileInfoID.
            return (UpdateToDB(dbConnection, sql));
        }
        
        // 登録
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection == null)
                return (false);
            // Reuses the batch insert with a single-item list.
            List<TblDesignFileInfo> list = new List<TblDesignFileInfo>(1);
            list.Add(this);
            return (AddToDB(dbConnection, list));
        }
        
        // 削除
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // An unsaved record (key still 0) or a missing connection gives false without touching
            // the database.
            if ((dbConnection == null) || (designFileInfoIDField <= 0))
	            return (false);
            bool res = DeleteFromDB(dbConnection, designFileInfoIDField);
            // The flag is raised after deletion regardless of the outcome.
            Modified = true;
            return (res);
        }

        // パラメータ設定（キーとなるプロパティの型を設定＋以降も設定したい場合に使う）
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // primary key
            if (isUpdate)
            {
                // The key parameter is needed only by the UPDATE's WHERE clause.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DesignFileInfoID", SqlTool.DBItemType.Int);
            }
            
            // CreateDate and ChangeDate are both declared as DateTime; only ChangeDate carries the
            // trailing true, matching its nullable field.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CreateDate", SqlTool.DBItemType.DateTime);
            // 追加で設定したいプロパティ
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ChangeDate", SqlTool.DBItemType.DateTime, true);
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String);
}

        // データ設定（すべてのプロパティが対象）
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values are taken from the converted input, not from this instance.
            TblDesignFileInfo obj = TConverter<T, TblDesignFileInfo>(input);

            // primary key
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@DesignFileInfoID"	, obj.designFileInfoIDField);
            }
            
            // Dates are bound with SetDateTime rather than SetObject, and ChangeDate passes its
            // nullable value as is.
            SqlTool.SetDateTime(sqlCommand, "@CreateDate", obj.createDateField);
            // 追加で設定したいプロパティ
SqlTool.SetDateTime(sqlCommand, "@ChangeDate", obj.changeDateField);
SqlTool.SetObject(sqlCommand, "@Note", obj.noteField);
}
        
        // リードからデータを読み込み（設定できるプロパティのみ）
        internal	override void OnReadFromDB(DbDataReader reader)
        {
			// Fields are set directly, so the row stays unmodified after loading.
			Modified = false;
			
			designFileInfoIDField	= SqlTool.GetInt(reader, KeyName, "DesignFileInfoID");

			createDateField	= SqlTool.GetDateTime(reader,KeyName, "CreateDate");
			
			// GetDateTimeNull gives a nullable result, preserving a missing ChangeDate as null.
			changeDateField	= SqlTool.GetDateTimeNull(reader,KeyName, "ChangeDate");
			
			noteField	= SqlTool.GetString(reader,KeyName, "Note");
        }
		
		// 最終インデックスの取得処理（キーとなるプロパティが設定されていないクラスでは処理は必要ない）
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
            TblDesignFileInfo obj = TConverter<T, TblDesignFileInfo>(input);
			// Stores the new key on the inserted item without raising Modified.
			obj.designFileInfoIDField = GetLastIndentity(dbConnection);
		}

        // テーブル作成（create table処理）
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
	        // The key is followed by the same three columns and types as the parameter setup.
	        List<SqlCreate> list = new List<SqlCreate>();
	        
	        // primary key
            SqlCreate.AddPrimaryKey(ref list, "DesignFileInfoID", SqlTool.DBItemType.Int);

            SqlCreate.AddItem(ref list, "CreateDate", SqlTool.DBItemType.DateTime);
            // ChangeDate gets the trailing true here as well, consistent with its parameter
            // declaration.
            SqlCreate.AddItem(ref list, "ChangeDate", SqlTool.DBItemType.DateTime, true);
            SqlCreate.AddItem(ref list, "Note", SqlTool.DBItemType.String);
			return (SqlCreate.GetCreateTable("DesignFileInfo", list));
        }
		}

    // ExistingBuildFormテーブル
    class TblExistingBuildForm : BaseTables
    {
        /// <summary>
        /// xSectionIDField holds a key of the XSection table, as the constraint in GetCreateTable
        /// declares.
        /// </summary>
        private int existingBuildFormIDField;
        private int xSectionIDField;
        private string nameField;

        /// <summary>
        /// Name starts as null and XSectionID as 0.
        /// </summary>
        public TblExistingBuildForm() : base("ExistingBuildForm", "ExistingBuildFormID")
        {

            existingBuildFormIDField				 = 0;
			xSectionIDField			 = 0;
			nameField				 = null;
        }
		    
        // プロパティ
        public    	int	ExistingBuildFormID{
        	get { return existingBuildFormIDField; }               	
        	// Internal key setter, as in TblCRS; inserts fill the field through
        	// OnSetupLastIndentity.
        	internal set {
                if (existingBuildFormIDField != value) {
                	existingBuildFormIDField = value;
                    Modified = true;
                }
           }
		}
        public    	int	XSectionID{
		    get { return xSectionIDField; }
		    set {
		        // Reassigning the same cross-section key leaves Modified unchanged.
		        if (xSectionIDField != value) {
		            xSectionIDField = value;
		            Modified = true;
		        }
		    }
		}
        public    	string	Name{
		    get { return nameField; }
		    set {
		        // A null Name compared with null counts as unchanged.
		        if (nameField != value) {
		            nameField = value;
		            Modified = true;
		        }
		    }
		}
		
		// DBアクセス
        public static bool AddToDB(DBConnection dbConnection, List<TblExistingBuildForm> list)
        {
            // The insert covers XSectionID and Name; the key is left to the database.
            TblExistingBuildForm obj = new TblExistingBuildForm();

			// SQL文
            string sql = @"INSERT INTO ExistingBuildForm (
XSectionID,
 Name
) 
VALUES (@XSectionID,
 @Name)";

            // The placeholders @XSectionID and @Name must match OnSetupParameters.
            return obj.AddToDB(dbConnection, list, sql);
        }
        
        // コピー
        public static bool CopyToDB(DBConnection dbConnection, List<TblExistingBuildForm> list)
        {
            TblExistingBuildForm obj = new TblExistingBuildForm();
            // Same copy pattern, passing this class's CalcDiffID, AddToDB and DeleteFromDB.
            return obj.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        // コピーに必要な固有のIDを計算して返す処理
        private static int CalcDiffID(TblExistingBuildForm item, int id) 
    	{
            // For example, ExistingBuildFormID 8 and id 5 give 3.
            return item.ExistingBuildFormID - id;
        }
		
        // 読み込み
        public static TblExistingBuildForm ReadFromDB(DBConnection dbConnection, int existingBuildFormID)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
            // Loads one form by key.
            return(obj.ReadFromDB<TblExistingBuildForm>(dbConnection, existingBuildFormID));
        }
        
        // 検索
        public static List<TblExistingBuildForm> SearchDB(DBConnection dbConnection)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
            // Unfiltered search in the base's default order.
            return (obj.SearchDB<TblExistingBuildForm>(dbConnection, null, obj.GetOrderCommandUp()));
        }
        public static List<TblExistingBuildForm> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
		    return (obj.SearchDB<TblExistingBuildForm>(dbConnection, searchCondition, orderCondition));
        }
        // 件数カウント
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
		    // Counts forms matching the condition.
		    return (obj.Count<TblExistingBuildForm>(dbConnection, searchCondition));
        }
        // 削除
        public static bool DeleteFromDB(DBConnection dbConnection, int existingBuildFormID)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
		    return (obj.DeleteFromDB<TblExistingBuildForm>(dbConnection, existingBuildFormID));
        }
        // 削除（指定条件）
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
		    // Condition-based delete; the condition string goes to the base unchanged.
		    return (obj.DeleteFromDB<TblExistingBuildForm>(dbConnection, searchCondition));
        }
        
        // プライマリキーのリストを返す
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
			TblExistingBuildForm obj = new TblExistingBuildForm();
		    // Keys of matching forms, ordered per desc.
		    return (obj.GetPrimarykeyList<TblExistingBuildForm>(dbConnection, searchCondition, desc));
	    }

        // 更新
        public bool UpdateToDB(DBConnection dbConnection)
        {
			// SQL文
            string sql = "UPDATE ExistingBuildForm SET " +
            "XSectionID = @XSectionID, "+
             "Name = @Name "+

                         "WHERE ExistingBuildFormID = @ExistingBuildFormID";
         	                      
            // Updates XSectionID and Name for the row identified by @ExistingBuildFormID.
            return (UpdateToDB(dbConnection, sql));
        }
        
        // 登録
        public bool AddToDB(DBConnection dbConnection)
        {
            // No connection means no insert and a false result.
            if (dbConnection == null)
                return (false);
            List<TblExistingBuildForm> list = new List<TblExistingBuildForm>(1);
            list.Add(this);
            // Single-row insert through the static list version.
            return (AddToDB(dbConnection, list));
        }
        
        // 削除
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Keys of 0 or below are treated as never saved.
            if ((dbConnection == null) || (existingBuildFormIDField <= 0))
	            return (false);
            bool res = DeleteFromDB(dbConnection, existingBuildFormIDField);
            // The row is flagged modified after the delete attempt.
            Modified = true;
            return (res);
        }

        // パラメータ設定（キーとなるプロパティの型を設定＋以降も設定したい場合に使う）
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // primary key
            if (isUpdate)
            {
                // Key parameter only for the UPDATE path.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExistingBuildFormID", SqlTool.DBItemType.Int);
            }
            
            // XSectionID is an Int parameter, matching its column.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionID", SqlTool.DBItemType.Int);
            // 追加で設定したいプロパティ
SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String, true);
}

        // データ設定（すべてのプロパティが対象）
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values come from the converted input object.
            TblExistingBuildForm obj = TConverter<T, TblExistingBuildForm>(input);

            // primary key
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@ExistingBuildFormID"	, obj.existingBuildFormIDField);
            }
            
            // Binds the cross-section key as stored, with no check that it refers to an existing
            // XSection row.
            SqlTool.SetObject(sqlCommand, "@XSectionID", obj.xSectionIDField);
            // 追加で設定したいプロパティ
SqlTool.SetObject(sqlCommand, "@Name", obj.nameField);
}
        
        // リードからデータを読み込み（設定できるプロパティのみ）
        internal	override void OnReadFromDB(DbDataReader reader)
        {
			// Direct field assignment keeps the loaded row unmodified.
			Modified = false;
			
			existingBuildFormIDField	= SqlTool.GetInt(reader, KeyName, "ExistingBuildFormID");

			// The cross-section key is read as an int.
			xSectionIDField	= SqlTool.GetInt(reader,KeyName, "XSectionID");
			
			// Name is read with a null default, matching its constructor value.
			nameField	= SqlTool.GetString(reader,KeyName, "Name", null);
        }
		
		// 最終インデックスの取得処理（キーとなるプロパティが設定されていないクラスでは処理は必要ない）
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
            TblExistingBuildForm obj = TConverter<T, TblExistingBuildForm>(input);
			// Stores the generated key on the inserted item, bypassing the internal setter.
			obj.existingBuildFormIDField = GetLastIndentity(dbConnection);
		}

        // テーブル作成（create table処理）
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
	        // Schema column order: key, XSectionID, then Name.
	        List<SqlCreate> list = new List<SqlCreate>();
	        
	        // primary key
            SqlCreate.AddPrimaryKey(ref list, "ExistingBuildFormID", SqlTool.DBItemType.Int);

            SqlCreate.AddItem(ref list, "XSectionID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Name", SqlTool.DBItemType.String, true);
            // AddConstraint ties the XSectionID column to the XSection table in the generated
            // CREATE TABLE text.
            SqlCreate.AddConstraint(ref list, "XSectionID", "XSection");
			return (SqlCreate.GetCreateTable("ExistingBuildForm", list));
        }
		}

}
