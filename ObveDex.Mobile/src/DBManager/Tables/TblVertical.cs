/*
 * Maps one row of the Vertical table to an object and back. Its properties raise the inherited
 * Modified flag only when a value really changes. Each static method creates a throwaway instance
 * and hands the generic BaseTables routines its table name, its key column and, for inserts and
 * updates, a fixed SQL string. The overrides further down are the hooks those routines use to
 * declare parameters, fill them from an item, load a row and store a newly assigned key. The
 * INSERT leaves VerticalID out, so the key comes from the database and OnSetupLastIndentity copies
 * it back into the item. GetCreateTable describes the same columns for table creation.
 */
using System;
using System.Collections.Generic;
namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// Verticalテーブルクラス
    /// RoadPlan V3.1から変更
    /// </summary>
    internal class TblVertical : BaseTables
    {
        #region 列名
        /// <summary>
        /// These constants are column names spelled as in the SQL strings and GetCreateTable, but
        /// those literals do not refer to them, so renaming a constant changes nothing in the
        /// statements.
        /// </summary>
        internal const string ALIGNMENT_ID = "AlignmentID";
        internal const string NAME = "Name";
        #endregion

        #region フィールド
        /// <summary>VerticlID</summary>
        private int verticalIDField;
        /// <summary>AlignmentID</summary>
        private int alignmentIDField;
        /// <summary>縦断名称</summary>
        private string nameField;
        /// <summary>計画累距</summary>
        private ObveDex.Mobile.Common.Distance cumulativeDistField;
        /// <summary>カント逓減区間</summary>
        private ObveDex.Mobile.Common.Distance lengthField;
        /// <summary>備考</summary>
        private string noteField;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblVertical()
            : base("Vertical", "VerticalID")
        {
            // These are the defaults for a new, unsaved row. VerticalID 0 is what instance
            // DeleteFromDB treats as never stored. Both distances start as Distance.DataEmpty.
            // Note starts as null rather than an empty string, which matches the null default used
            // when it is read back.
            this.verticalIDField = 0;
            this.alignmentIDField = 0;
            this.nameField = "";
            this.cumulativeDistField = Common.Distance.DataEmpty;
            this.lengthField = Common.Distance.DataEmpty;
            this.noteField = null;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// VerticlID
        /// </summary>
        public int VerticalID
        {
            get { return this.verticalIDField; }
            // The key setter is internal. OnReadFromDB and OnSetupLastIndentity write the key
            // straight into the field instead. Like every setter here, it raises Modified only
            // when the new value differs, so assigning an equal value leaves a clean row clean.
            internal set
            {
                if (this.verticalIDField != value)
                {
                    this.verticalIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// AlignmentID
        /// </summary>
        public int AlignmentID
        {
            get { return this.alignmentIDField; }
            set
            {
                // Plain int comparison: setting AlignmentID from 4 to 4 is not a change and does
                // not mark the row Modified.
                if (this.alignmentIDField != value)
                {
                    this.alignmentIDField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary>
        /// 縦断名称
        /// </summary>
        public string Name
        {
            get { return this.nameField; }
            set
            {
                // String != compares by value, so an equal string leaves Modified alone, but null
                // and "" count as different.
                if (this.nameField != value)
                {
                    this.nameField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary>
        /// 計画累距(CumulativeDist)
        /// </summary>
        public ObveDex.Mobile.Common.Distance CumulativeDist
        {
            get { return this.cumulativeDistField; }
            set
            {
                if (this.cumulativeDistField != value)
                {
                    this.cumulativeDistField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// カント逓減区間
        /// </summary>
        public ObveDex.Mobile.Common.Distance Length
        {
            get { return this.lengthField; }
            set
            {
                if (this.lengthField != value)
                {
                    this.lengthField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 備考
        /// </summary>
        public string Note
        {
            get { return this.noteField; }
            set
            {
                if (this.noteField != value)
                {
                    this.noteField = value;
                    this.Modified = true;
                }
            }
        }
       
        #endregion

        #region メソッド(staticなもの)

        /// <summary>
        /// テーブルに一括追加
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="list">縦断情報リスト</param>
        /// <returns>true:成功   false:失敗</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblVertical> list)
        {
            TblVertical table = new TblVertical();
            // VerticalID is not in the column list, so OnSetupParameters and OnSetupDatas must
            // skip @VerticalID when isUpdate is false. Each of the five @ names here has to be
            // declared and filled in those two methods.
            string sql = "INSERT INTO Vertical (AlignmentID, Name, CumulativeDist, Length, Note) VALUES (@AlignmentID, @Name, @CumulativeDist, @Length, @Note)";

            // The one SQL string is used for every item in the list, and OnSetupLastIndentity
            // stores the new key into each item.
            return table.AddToDB<TblVertical>(dbConnection, list, sql);
        }

        /// <summary>
        /// テーブルコピー
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="list">縦断情報リスト</param>
        /// <returns>true:成功   false:失敗</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblVertical> list)
        {
            TblVertical table = new TblVertical();
            // The copy logic gets this table's key-offset, insert and delete routines as
            // delegates, so the shared CopyToDB in the base class can work on Vertical rows.
            OnFuncCalcDiffID<TblVertical> onFuncCalcDiffID = CalcDiffID;
            OnFuncAddToDB<TblVertical> onFuncAddToDB = TblVertical.AddToDB;
            OnfuncDeleteFromDB onFuncDeleteFromDB = TblVertical.DeleteFromDB;
            return table.CopyToDB<TblVertical>(dbConnection, list, onFuncCalcDiffID, onFuncAddToDB, onFuncDeleteFromDB);
        }

        /// <summary>
        /// 差分IDの算出
        /// </summary>
        /// <param name="item">トランザクション</param>
        /// <param name="id">ID数</param>
        /// <returns>差分IDを返す</returns>
        private static int CalcDiffID(TblVertical item, int id)
        {
            // Returns the offset of this row's key from id. For example, VerticalID 15 with id 10
            // gives 5, and a key below id gives a negative result.
            return (item.VerticalID - id);
        }

        /// <summary>
        /// テーブル条件検索
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="verticalID">縦断情報ID</param>
        /// <returns>条件に一致した縦断情報データベース行</returns>
        public static TblVertical ReadFromDB(DBConnection dbConnection, int verticalID)
        {
            TblVertical table = new TblVertical();
            // Looks up the single row whose key column equals verticalID, using the table name and
            // key passed to the base constructor.
            return table.ReadFromDB<TblVertical>(dbConnection, verticalID);
        }

        /// <summary>
        /// テーブル条件検索
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <returns>条件に一致した縦断情報データベース行リスト</returns>
        public static List<TblVertical> SearchDB(DBConnection dbConnection)
        {
            TblVertical table = new TblVertical();
            // With no condition, the order comes from GetOrderCommandUp rather than being left to
            // the database.
            return table.SearchDB<TblVertical>(dbConnection, null, table.GetOrderCommandUp());
        }

        /// <summary>
        /// テーブル条件検索
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び替え条件</param>
        /// <returns>条件に一致した縦断情報データベース行リスト</returns>
        public static List<TblVertical> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition = null)
        {
            TblVertical table = new TblVertical();
            // Both strings are passed through unchanged. orderCondition defaults to null here,
            // whereas the one-argument overload always supplies GetOrderCommandUp.
            return table.SearchDB<TblVertical>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード件数取得
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>DB内のレコード件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblVertical table = new TblVertical();
            return table.Count<TblVertical>(dbConnection, searchCondition);
        }


        /// <summary>
        /// テーブル条件削除
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="verticalID">縦断情報ID</param>
        /// <returns>true:成功  false:失敗</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int verticalID)
        {
            TblVertical table = new TblVertical();
            // Deletes by key and returns a success flag, unlike the string overload, which returns
            // a row count.
            return table.DeleteFromDB<TblVertical>(dbConnection, verticalID);
        }

        /// <summary>
        /// テーブル条件削除
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="searchCondition">削除条件</param>
        /// <returns>削除行数</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblVertical table = new TblVertical();
            // Returns the number of deleted rows, so 0 means the condition matched nothing.
            return table.DeleteFromDB<TblVertical>(dbConnection, searchCondition);
        }

        /// <summary>
        /// プライマリーキーのIDリスト取得
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>条件に一致したプライマリーキーのIDリスト取得リスト</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblVertical table = new TblVertical();
            // searchCondition and desc are passed straight to the base routine, which builds the
            // key list.
            return table.GetPrimarykeyList<TblVertical>(dbConnection, searchCondition, desc);
        }

        #endregion

        #region メソッド(非staticなもの)

        /// <summary>
        /// テーブル更新
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <returns>true:成功  false:失敗</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // Every data column is rewritten, not just the changed ones. The row is found by
            // @VerticalID, the one parameter added only when isUpdate is true.
            string sql = "UPDATE Vertical SET AlignmentID = @AlignmentID, Name = @Name, CumulativeDist = @CumulativeDist, Length = @Length, Note = @Note WHERE VerticalID = @VerticalID";
            return this.UpdateToDB(dbConnection, sql);
        }

        /// <summary>
        /// テーブルに追加
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <returns>true:成功   false:失敗</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false without touching the database.
            if (dbConnection != null)
            {
                List<TblVertical> list = new List<TblVertical>(1);
                // This row goes through the batch insert as a one-item list, so its VerticalID is
                // filled in by OnSetupLastIndentity exactly as in a batch.
                list.Add(this);
                return TblVertical.AddToDB(dbConnection, list);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// テーブル削除
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <returns>true:成功  false:失敗</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of 0 or less means the row was never stored or read, so nothing is deleted and
            // the method returns false.
            if (dbConnection != null && this.verticalIDField > 0)
            {
                bool result = TblVertical.DeleteFromDB(dbConnection, this.verticalIDField);
                // Modified is raised whether the delete returned true or false.
                this.Modified = true;
                return result;
            }
            else
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// パラメータ追加処理
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="sqlCommand">データベースコマンド</param>
        /// <param name="isUpdate">アップデートフラグ</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter is declared only for updates because the INSERT statement has no
            // @VerticalID.
            if (isUpdate == true)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VerticalID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            // Length and Note are declared with the nullable flag, the same two columns that
            // GetCreateTable adds with true.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Length", SqlTool.DBItemType.Double,true/*DBNull*/);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);             //サロゲートペア対象フィールド
            
        }

        /// <summary>
        /// データ設定
        /// </summary>
        /// <typeparam name="T">TblVerticalクラスのインスタンス</typeparam>
        /// <param name="dbConnection">SQLConectionオブジェクト</param>
        /// <param name="sqlCommand">SQLコマンドオブジェクト</param>
        /// <param name="isUpdate">更新か否か</param>
        /// <param name="input">データオブジェクト</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter gives the generic input as a TblVertical. Values are taken from that
            // item's fields, not from this instance, so one instance can fill the command for
            // every item of a batch.
            TblVertical data = this.TConverter<T, TblVertical>(input);

            if (isUpdate == true)
            {
                SqlTool.SetObject(sqlCommand, "@VerticalID", data.verticalIDField);
            }
            SqlTool.SetObject(sqlCommand, "@AlignmentID", data.alignmentIDField);
            SqlTool.SetObject(sqlCommand, "@Name", data.nameField);
            SqlTool.SetObject(sqlCommand, "@CumulativeDist", data.cumulativeDistField);
            // Length goes through SetDistance while CumulativeDist goes through SetObject. Length
            // is the column declared nullable, so keep this setter paired with its nullable
            // parameter.
            SqlTool.SetDistance(sqlCommand, "@Length", data.lengthField);
            SqlTool.SetObject(sqlCommand, "@Note", data.noteField);
        }

        /// <summary>
        /// テーブル読み込み処理
        /// </summary>
        /// <param name="reader">データベースデータレコードリーダ</param>
        internal override void OnReadFromDB(System.Data.Common.DbDataReader reader)
        {
            // A row just loaded counts as unchanged. The assignments below write to fields
            // directly, so they do not raise Modified again.
            this.Modified = false;

            this.verticalIDField = SqlTool.GetInt(reader, KeyName, "VerticalID");
            this.alignmentIDField = SqlTool.GetInt(reader, KeyName, "AlignmentID");
            this.nameField = SqlTool.GetString(reader, KeyName, "Name");
            this.cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            this.lengthField = SqlTool.GetDistance(reader, KeyName, "Length");
            // Note is read with an explicit null default, matching the null the constructor gives
            // a new row.
            this.noteField = SqlTool.GetString(reader, KeyName, "Note", null);
        }
        
        /// <summary>
        /// エラー判定
        /// </summary>
        /// <param name="dbConnection">DBコネクショ</param>
        /// <param name="input">データオブジェクト</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblVertical data = this.TConverter<T, TblVertical>(input);

            // The database-assigned key is written into the inserted item, not into this helper
            // instance.
            data.verticalIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// create時の文字列生成
        /// </summary>
        /// <param name="type">DBタイプ</param>
        /// <returns>create時の文字列</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();            
            // The columns listed here must agree with the INSERT and UPDATE strings and with
            // OnSetupParameters. Length and Note are the items added with true, as their
            // parameters are declared nullable.
            SqlCreate.AddPrimaryKey(ref list, "VerticalID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "AlignmentID", SqlTool.DBItemType.Int, false, true);
            SqlCreate.AddItem(ref list, "Name", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref list, "CumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "Length", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref list, "Note", SqlTool.DBItemType.String, true);
            // Declares a constraint from AlignmentID to the Alignment table.
            SqlCreate.AddConstraint(ref list, "AlignmentID", "Alignment");
            return SqlCreate.GetCreateTable("Vertical", list);
        }
    }
}
