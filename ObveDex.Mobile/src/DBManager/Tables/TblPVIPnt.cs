/*
 * Maps a PVIPnt table row, linked to a Vertical row by VerticalID, to an object with change
 * tracking. Setters raise the base Modified flag only on a real change, and OnReadFromDB fills
 * fields directly with Modified false. The key is generated by the database: INSERT leaves
 * PVIPntID out, and after each insert OnSetupLastIndentity stores GetLastIndentity in the item.
 * OnSetupParameters and OnSetupDatas add @PVIPntID only for updates, to match the two SQL texts.
 * CopyToDB hands the base class a key-difference function plus this class's add and delete
 * methods.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// 縦断線形情報DBテーブルのクラス
    /// </summary>
    internal class TblPVIPnt : BaseTables
    {
        /// <summary>
        /// Database-assigned key. Its setter is internal, and the last-identity hook writes it
        /// straight into this field after INSERT.
        /// </summary>
        private int pVIPntIDField;
        private int verticalIDField;
        /// <summary>
        /// Defaults to IntermediatePoint and is stored as an int.
        /// </summary>
        private VerticalPviType pVItypeField;
        private Distance cumulativeDistField;
        private Distance pHField;
        private Distance vCLField;
        /// <summary>
        /// A bool stored in a Bit column; the constructor default is false.
        /// </summary>
        private bool vCLExportField;
        /// <summary>
        /// The only nullable column of this table, and the only value written with SetDistance.
        /// </summary>
        private Distance vCRField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblPVIPnt() : base("PVIPnt", "PVIPntID")
        {
            // 0 means no row yet; the instance DeleteFromDB refuses keys of 0 or less.
            this.pVIPntIDField = 0;
            this.verticalIDField = 0;
            this.pVItypeField = VerticalPviType.IntermediatePoint;
            this.cumulativeDistField = Distance.DataEmpty;
            this.pHField = Distance.DataEmpty;
            this.vCLField = Distance.DataEmpty;
            this.vCLExportField = false;
            this.vCRField = Distance.DataEmpty;
        }
        #region プロパティ
        /// <summary>縦断線形情報ID</summary>
        public int PVIPntID
        {
            get
            {
                return this.pVIPntIDField;
            }
            internal set
            {
                // Only a real change of key sets Modified; the identity hook bypasses this setter.
                if ((this.pVIPntIDField != value))
                {
                    this.pVIPntIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>縦断線形情報テーブルID</summary>
        public int VerticalID
        {
            get
            {
                return this.verticalIDField;
            }
            set
            {
                // Same change-only rule as the other setters: assigning the current value does
                // nothing.
                if ((this.verticalIDField != value))
                {
                    this.verticalIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>PVI点情報</summary>
        public VerticalPviType PVItype
        {
            get
            {
                return this.pVItypeField;
            }
            set
            {
                if ((this.pVItypeField != value))
                {
                    this.pVItypeField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>累加距離</summary>
        public Distance CumulativeDist
        {
            get
            {
                return this.cumulativeDistField;
            }
            set
            {
                // Compared with Distance's != operator; DataEmpty is the unset value.
                if ((this.cumulativeDistField != value))
                {
                    this.cumulativeDistField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>設計高</summary>
        public Distance PH
        {
            get
            {
                return this.pHField;
            }
            set
            {
                if ((this.pHField != value))
                {
                    this.pHField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>縦断曲線長</summary>
        public Distance VCL
        {
            get
            {
                return this.vCLField;
            }
            set
            {
                if ((this.vCLField != value))
                {
                    this.vCLField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>VCL出力</summary>
        public bool VCLExport
        {
            get
            {
                return this.vCLExportField;
            }
            set
            {
                // A plain bool compare, so toggling twice leaves Modified true even though the
                // value is back where it started.
                if ((this.vCLExportField != value))
                {
                    this.vCLExportField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>視距切片</summary>
        public Distance VCR
        {
            get
            {
                return this.vCRField;
            }
            set
            {
                if ((this.vCRField != value))
                {
                    this.vCRField = value;
                    this.Modified = true;
                }
            }
        }
        #endregion
        #region 静的メソッド
        /// <summary>
        /// データベースに保存する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="list">保存対象のリスト</param>
        /// <returns>True=成功</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblPVIPnt> list)
        {
            // A throwaway instance supplies the table name and key for the inherited insert
            // helper.
            TblPVIPnt item = new TblPVIPnt();
            // PVIPntID is left out so the database generates it; the identity hook then copies it
            // back into each item.
            string sqlText = "INSERT INTO PVIPnt (VerticalID, PVItype, CumulativeDist, PH, VCL, VCLExport, VCR) VALUES (@VerticalID, @PVItype, @CumulativeDist, @PH, @VCL, @VCLExport, @VCR)";
            return item.AddToDB(dbConnection, list, sqlText);
        }

        /// <summary>
        /// データベースに保存する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="list">保存対象のリスト</param>
        /// <returns>True=成功</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblPVIPnt> list)
        {
            TblPVIPnt instance = new TblPVIPnt();
            // Passes method groups; the delegate types declared by the base CopyToDB decide which
            // AddToDB and DeleteFromDB overloads are bound.
            return instance.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// IDの差を計算する処理
        /// </summary>
        /// <param name="item">新しいID</param>
        /// <param name="id">古いID</param>
        /// <returns>差の値</returns>
        private static int CalcDiffID(TblPVIPnt item, int id)
        {
            // Plain subtraction of keys. Example: item key 15 and id 12 give 3; an equal pair
            // gives 0.
            return item.PVIPntID - id;
        }
        /// <summary>
        /// データベースから読み込む
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="pVIPntID">キー項目</param>
        /// <returns>該当する部分的なデーブル</returns>
        public static TblPVIPnt ReadFromDB(DBConnection dbConnection, int pVIPntID)
        {
            TblPVIPnt item = new TblPVIPnt();
            // The cast routes the call to the base generic ReadFromDB, not to this class's
            // same-named methods.
            return ((BaseTables)item).ReadFromDB<TblPVIPnt>(dbConnection, pVIPntID);
        }

        /// <summary>
        /// データベースを検索する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>該当する部分的なデーブルリスト</returns>
        public static List<TblPVIPnt> SearchDB(DBConnection dbConnection)
        {
            TblPVIPnt item = new TblPVIPnt();
            // No condition plus the GetOrderCommandUp order returns all rows.
            return ((BaseTables)item).SearchDB<TblPVIPnt>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// データベースを検索する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び順条件</param>
        /// <returns>該当する部分的なデーブルリスト</returns>
        public static List<TblPVIPnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblPVIPnt item = new TblPVIPnt();
            // Condition and order text are passed through unchanged.
            return ((BaseTables)item).SearchDB<TblPVIPnt>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード件数を返す
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>レコード件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblPVIPnt item = new TblPVIPnt();
            // Counts rows matching the condition through the base helper.
            return ((BaseTables)item).Count<TblPVIPnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="pVIPntID">キー条件</param>
        /// <returns>True=成功</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int pVIPntID)
        {
            TblPVIPnt item = new TblPVIPnt();
            // Deletes by key and returns the helper's flag.
            return ((BaseTables)item).DeleteFromDB<TblPVIPnt>(dbConnection, pVIPntID);
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">削除条件</param>
        /// <returns>0以上=成功、-1=失敗</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblPVIPnt item = new TblPVIPnt();
            // Per the summary, the result is 0 or more on success and -1 on failure.
            return ((BaseTables)item).DeleteFromDB<TblPVIPnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// プライマリキーのリストを取得する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="desc">昇順 : 降順</param>
        /// <returns>結果リスト</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblPVIPnt item = new TblPVIPnt();
            // Returns key values only, in the direction chosen by desc.
            return ((BaseTables)item).GetPrimarykeyList<TblPVIPnt>(dbConnection, searchCondition, desc);
        }
        #endregion
        #region メソッド
        /// <summary>
        /// データベースに更新する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>True=成功</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // Needs @PVIPntID, which is registered only when isUpdate is true.
            string sqlText = "UPDATE PVIPnt SET VerticalID = @VerticalID, PVItype = @PVItype, CumulativeDist = @CumulativeDist, PH = @PH, VCL = @VCL, VCLExport = @VCLExport, VCR = @VCR WHERE PVIPntID = @PVIPntID";
            return this.UpdateToDB(dbConnection, sqlText);
        }

        /// <summary>
        /// データベースに保存する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>True=成功</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection gives false without any database work.
            if (dbConnection != null)
            {
                // Wraps this object in a one-item list so it goes through the list-based INSERT,
                // after which the identity hook fills in its key.
                List<TblPVIPnt> list = new List<TblPVIPnt>(1); list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>True=成功</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Skips objects whose key is still the unassigned default.
            if ((dbConnection != null) && (this.pVIPntIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, this.pVIPntIDField);
                // Marks the object modified whatever the delete returned.
                this.Modified = true;
                return ret;
            }
            return false;
        }
        #endregion
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter exists only for UPDATE, since the INSERT text has no @PVIPntID.
            // Adding it for inserts would register a parameter that the SQL never uses.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PVIPntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VerticalID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PVItype", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PH", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCL", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCLExport", SqlTool.DBItemType.Bit);
            // Only @VCR is registered as nullable, matching the table definition.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCR", SqlTool.DBItemType.Double, true);
        }
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblPVIPnt item = TConverter<T, TblPVIPnt>(input);
            // Must mirror the isUpdate branch in OnSetupParameters, so that a value is set only
            // for a parameter that exists.
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@PVIPntID", item.pVIPntIDField);
            }
            SqlTool.SetObject(sqlCommand, "@VerticalID", item.verticalIDField);
            SqlTool.SetObject(sqlCommand, "@PVItype", item.pVItypeField);
            // Distance values here go through SetObject, unlike VCR below.
            SqlTool.SetObject(sqlCommand, "@CumulativeDist", item.cumulativeDistField);
            SqlTool.SetObject(sqlCommand, "@PH", item.pHField);
            SqlTool.SetObject(sqlCommand, "@VCL", item.vCLField);
            SqlTool.SetObject(sqlCommand, "@VCLExport", item.vCLExportField);
            // VCR may be empty, so it goes through SetDistance.
            SqlTool.SetDistance(sqlCommand, "@VCR", item.vCRField);
        }

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared and the fields are then written directly, so loading does not
            // mark the row as changed.
            this.Modified = false;
            this.pVIPntIDField = SqlTool.GetInt(reader, KeyName, "PVIPntID");
            this.verticalIDField = SqlTool.GetInt(reader, KeyName, "VerticalID");
            // The stored int is cast to the enum without a range check.
            this.pVItypeField = (VerticalPviType)SqlTool.GetInt(reader, KeyName, "PVItype");
            this.cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            this.pHField = SqlTool.GetDistance(reader, KeyName, "PH");
            this.vCLField = SqlTool.GetDistance(reader, KeyName, "VCL");
            // The Bit column is read back as bool.
            this.vCLExportField = SqlTool.GetBool(reader, KeyName, "VCLExport");
            this.vCRField = SqlTool.GetDistance(reader, KeyName, "VCR");
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Runs after an INSERT. It writes the generated key into the private field of the
            // inserted item, so an AddToDB caller sees its new PVIPntID.
            TblPVIPnt updateItem = TConverter<T, TblPVIPnt>(input);
            updateItem.pVIPntIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// テーブルを作成するSQLのテキストを返す
        /// </summary>
        /// <param name="type">データベースの種類</param>
        /// <returns>SQLのテキスト</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> createList = new List<SqlCreate>();
            // The key is added without the extra argument the PI table passes, which goes with the
            // database-generated ID.
            SqlCreate.AddPrimaryKey(ref createList, "PVIPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "VerticalID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "PVItype", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "CumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref createList, "PH", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref createList, "VCL", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref createList, "VCLExport", SqlTool.DBItemType.Bit);
            // Nullable VCR column, matching the nullable parameter.
            SqlCreate.AddItem(ref createList, "VCR", SqlTool.DBItemType.Double, true);
            // Links VerticalID to the Vertical table.
            SqlCreate.AddConstraint(ref createList, "VerticalID", "Vertical");
            return SqlCreate.GetCreateTable("PVIPnt", createList);
        }
    }
}
