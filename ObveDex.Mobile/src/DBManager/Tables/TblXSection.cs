/*
 * Maps one row of the XSection table, a cross-section record at a CumulativeDist under an
 * XSections row, to an object with change-tracked properties. The 2-suffixed members are nullable
 * companions of the single-side members and are stored in nullable columns. XSectChg and
 * ControlSect are bools kept in Bit columns, while their companions XSectChg2 and ControlSect2 are
 * nullable ints. Each static method creates a throwaway instance and passes a fixed SQL string to
 * the generic BaseTables routines. Those routines use the overrides below to declare parameters,
 * fill them from an item, load rows and copy the database-assigned XSectionID back after an
 * insert.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    ///TblXSectionテーブルクラス
    ///RoadPlan v3.xから
    /// </summary>
    internal class TblXSection : BaseTables
    {
        #region 列名
        /// <summary>
        /// Column names as spelled in the SQL strings and GetCreateTable. Those literals do not
        /// refer to these constants, so the two must be kept in step by hand.
        /// </summary>
        internal const string XSECTIONS_ID = "XSectionsID";
        internal const string CUMULATIVE_DIST = "CumulativeDist";
        #endregion

        #region フィールド
        /// <summary>XSectionID</summary>
        private int xSectionIDField;
        /// <summary>XSectionsID</summary>
        private int xSectionsIDField;
        /// <summary>計画累距</summary>
        private ObveDex.Mobile.Common.Distance cumulativeDistField;
        /// <summary>横断変化点フラグ</summary>
        private bool xSectChgField;
        /// <summary>横断変化点フラグ(左右合成横断面時に使用)</summary>
        private int? xSectChg2Field;
        /// <summary>横断固定箇所</summary>
        private bool controlSectField;
        /// <summary>横断固定箇所(左右合成横断面時に使用)</summary>
        private int? controlSect2Field;
        /// <summary>特殊点フラグ</summary>
        private int attributesField;
        /// <summary>横断形状方向角</summary>
        private ObveDex.Mobile.Common.Angle? directionAngleField;
        /// <summary>横断形状方向角(左右合成横断面時に使用)</summary>
        private ObveDex.Mobile.Common.Angle? directionAngle2Field;
        /// <summary>変化点座標</summary>
        private int? targetPntIDField;
        /// <summary>変化点座標(左右合成横断面時に使用)</summary>
        private int? targetPntID2Field;
        /// <summary>文字列データ</summary>
        private string xSectionNameField;
        /// <summary>文字列データ(左右合成横断面時に使用)</summary>
        private string xSectionName2Field;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblXSection()
            : base("XSection", "XSectionID")
        {
            // These are the defaults for an unsaved row. XSectionID 0 makes instance DeleteFromDB
            // refuse to delete. Both names start as empty strings. All four 2-suffixed value
            // members, DirectionAngle and TargetPntID start null, so a row that never sets them
            // carries null into OnSetupDatas.
            this.xSectionIDField = 0;
            this.xSectionsIDField = 0;
            this.cumulativeDistField = Common.Distance.DataEmpty;
            this.xSectChgField = false;
            this.controlSectField = false;
            this.attributesField = 0;
            this.directionAngleField = null;
            this.targetPntIDField = null;
            this.xSectionNameField = string.Empty;
            this.xSectChg2Field = null;
            this.controlSect2Field = null;
            this.directionAngle2Field = null;
            this.targetPntID2Field = null;
            this.xSectionName2Field = string.Empty;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// XSectionID
        /// </summary>
        public int XSectionID
        {
            get { return this.xSectionIDField; }
            // The key setter is internal. OnReadFromDB and OnSetupLastIndentity write the key
            // field directly. Setting an equal key does not mark the row Modified.
            internal set
            {
                if (this.xSectionIDField != value)
                {
                    this.xSectionIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// XSectionsID
        /// </summary>
        public int XSectionsID
        {
            get { return this.xSectionsIDField; }
            set
            {
                if (this.xSectionsIDField != value)
                {
                    this.xSectionsIDField = value;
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
        /// 横断変化点フラグ
        /// </summary>
        public bool XSectChg
        {
            get { return this.xSectChgField; }
            set
            {
                // Bool comparison: only a real flip between true and false marks the row Modified.
                if (this.xSectChgField != value)
                {
                    this.xSectChgField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断変化点フラグ(左右合成横断面時に使用)
        /// </summary>
        public int? XSectChg2
        {
            get { return this.xSectChg2Field; }
            set
            {
                // Comparison of a nullable int is lifted. Null to 0 counts as a change and marks
                // Modified; null to null does not.
                if (this.xSectChg2Field != value)
                {
                    this.xSectChg2Field = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断固定箇所
        /// </summary>
        public bool ControlSect
        {
            get { return this.controlSectField; }
            set
            {
                // Same rule as XSectChg: re-assigning the current bool leaves Modified untouched.
                if (this.controlSectField != value)
                {
                    this.controlSectField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断固定箇所(左右合成横断面時に使用)
        /// </summary>
        public int? ControlSect2
        {
            get { return this.controlSect2Field; }
            set
            {
                if (this.controlSect2Field != value)
                {
                    this.controlSect2Field = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 特殊点フラグ
        /// </summary>
        public int Attributes
        {
            get { return this.attributesField; }
            set
            {
                // Attributes is a plain int. Any different number, 0 included, marks the row
                // Modified.
                if (this.attributesField != value)
                {
                    this.attributesField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断形状方向角
        /// </summary>
        public ObveDex.Mobile.Common.Angle? DirectionAngle
        {
            get { return this.directionAngleField; }
            set
            {
                // The lifted Angle? comparison treats null and any angle as different and
                // otherwise uses Angle's own inequality, so clearing an angle to null marks
                // Modified.
                if (this.directionAngleField != value)
                {
                    this.directionAngleField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断形状方向角(左右合成横断面時に使用)
        /// </summary>
        public ObveDex.Mobile.Common.Angle? DirectionAngle2
        {
            get { return this.directionAngle2Field; }
            set
            {
                if (this.directionAngle2Field != value)
                {
                    this.directionAngle2Field = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary> 
        /// 変化点座標
        /// </summary>
        public int? TargetPntID
        {
            get { return this.targetPntIDField; }
            set
            {
                // Null and a point ID are different, so clearing TargetPntID to null marks the row
                // Modified.
                if (this.targetPntIDField != value)
                {
                    this.targetPntIDField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 変化点座標(左右合成横断面時に使用)
        /// </summary>
        public int? TargetPntID2
        {
            get { return this.targetPntID2Field; }
            set
            {
                if (this.targetPntID2Field != value)
                {
                    this.targetPntID2Field = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 文字列データ
        /// </summary>
        public string XSectionName
        {
            get
            {
                return this.xSectionNameField;
            }
            set
            {
                // String != compares by value. Null and the default empty string are different, so
                // setting null over "" marks Modified.
                if (this.xSectionNameField != value)
                {
                    this.xSectionNameField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 文字列データ(左右合成横断面時に使用)
        /// </summary>
        public string XSectionName2
        {
            get
            {
                return this.xSectionName2Field;
            }
            set
            {
                if (this.xSectionName2Field != value)
                {
                    this.xSectionName2Field = value;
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
        /// <param name="list">引き当て結果リスト</param>
        /// <returns>true:成功   false:失敗</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblXSection> list)
        {
            TblXSection table = new TblXSection();
            // XSectionID is left out so the database assigns it. Each of the thirteen @ names here
            // must be declared in OnSetupParameters and filled in OnSetupDatas when isUpdate is
            // false.
            string sql = "INSERT INTO XSection (XSectionsID, CumulativeDist, XSectChg, ControlSect, Attributes, DirectionAngle, TargetPntID, XSectionName, XSectChg2, ControlSect2, DirectionAngle2, TargetPntID2, XSectionName2) VALUES (@XSectionsID, @CumulativeDist, @XSectChg, @ControlSect, @Attributes, @DirectionAngle, @TargetPntID, @XSectionName, @XSectChg2, @ControlSect2, @DirectionAngle2, @TargetPntID2, @XSectionName2)";
            return table.AddToDB<TblXSection>(dbConnection, list, sql);
        }

        /// <summary>
        /// テーブルコピー
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="list">引き当て結果リスト</param>
        /// <returns>true:成功   false:失敗</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblXSection> list)
        {
            TblXSection table = new TblXSection();
            // This table's key-offset, insert and delete routines are handed to the shared
            // CopyToDB as delegates.
            OnFuncCalcDiffID<TblXSection> onFuncCalcDiffID = CalcDiffID;
            OnFuncAddToDB<TblXSection> onFuncAddToDB = TblXSection.AddToDB;
            OnfuncDeleteFromDB onFuncDeleteFromDB = TblXSection.DeleteFromDB;
            return table.CopyToDB<TblXSection>(dbConnection, list, onFuncCalcDiffID, onFuncAddToDB, onFuncDeleteFromDB);
        }

        /// <summary>
        /// 差分IDの算出
        /// </summary>
        /// <param name="item">トランザクション</param>
        /// <param name="id">ID数</param>
        /// <returns>差分IDを返す</returns>
        private static int CalcDiffID(TblXSection item, int id)
        {
            // Returns the offset of this row's key from id. For example, XSectionID 108 with id
            // 100 gives 8, and XSectionID 95 with id 100 gives -5.
            return (item.XSectionID - id);
        }

        /// <summary>
        /// テーブル条件検索
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="xSectionID">引き当て結果ID</param>
        /// <returns>条件に一致したTblXSectionクラスのインスタンス</returns>
        public static TblXSection ReadFromDB(DBConnection dbConnection, int xSectionID)
        {
            TblXSection table = new TblXSection();
            // Looks up the single row whose XSectionID equals xSectionID, using the table and key
            // names given to the base constructor.
            return table.ReadFromDB<TblXSection>(dbConnection, xSectionID);
        }

        /// <summary>
        /// テーブル条件検索
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <returns>条件に一致したTblXSectionクラス型のlistのインスタンス</returns>
        public static List<TblXSection> SearchDB(DBConnection dbConnection)
        {
            TblXSection table = new TblXSection();
            // With no condition, the order comes from GetOrderCommandUp rather than being left to
            // the database.
            return table.SearchDB<TblXSection>(dbConnection, null, table.GetOrderCommandUp());
        }

        /// <summary>
        /// テーブル条件検索
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び替え条件</param>
        /// <returns>条件に一致したTblXSectionクラス型のlistのインスタンス</returns>
        public static List<TblXSection> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblXSection table = new TblXSection();
            // orderCondition has no default in this overload, so callers must pass it explicitly,
            // even when it is null.
            return table.SearchDB<TblXSection>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード件数取得
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>DB内のレコード件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblXSection table = new TblXSection();
            // searchCondition is passed through unchanged, and the count is returned as given by
            // the base routine.
            return table.Count<TblXSection>(dbConnection, searchCondition);
        }

        /// <summary>
        /// テーブル条件削除
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="xSectionID">引き当て結果ID</param>
        /// <returns>true:成功  false:失敗</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int xSectionID)
        {
            TblXSection table = new TblXSection();
            // Deletes by key and returns a success flag, unlike the string overload, which returns
            // a row count.
            return table.DeleteFromDB<TblXSection>(dbConnection, xSectionID);
        }

        /// <summary>
        /// テーブル条件削除
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <param name="searchCondition">削除条件</param>
        /// <returns>削除行数</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblXSection table = new TblXSection();
            // Returns the number of deleted rows, so 0 means the condition matched nothing.
            return table.DeleteFromDB<TblXSection>(dbConnection, searchCondition);
        }

        /// <summary>
        /// プライマリーキーのIDリスト取得
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>条件に一致したプライマリーキーのIDリスト取得リスト</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblXSection table = new TblXSection();
            // searchCondition and desc are passed unchanged to the base routine that builds the
            // key list.
            return table.GetPrimarykeyList<TblXSection>(dbConnection, searchCondition, desc);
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
            // All thirteen data columns are rewritten on every update. The row is chosen by
            // @XSectionID, the one parameter added only when isUpdate is true.
            string sql = "UPDATE XSection SET XSectionsID = @XSectionsID, CumulativeDist = @CumulativeDist, XSectChg = @XSectChg, ControlSect = @ControlSect, Attributes = @Attributes, DirectionAngle = @DirectionAngle, TargetPntID = @TargetPntID, XSectionName = @XSectionName, XSectChg2 = @XSectChg2, ControlSect2 = @ControlSect2, DirectionAngle2 = @DirectionAngle2, TargetPntID2 = @TargetPntID2, XSectionName2 = @XSectionName2 WHERE XSectionID = @XSectionID";
            return this.UpdateToDB(dbConnection, sql);
        }

        /// <summary>
        /// テーブルに追加
        /// </summary>
        /// <param name="dbConnection">ＤＢコネクション</param>
        /// <returns>true:成功   false:失敗</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false. Otherwise this row is inserted as a one-item list,
            // so OnSetupLastIndentity fills its XSectionID just as in a batch.
            if (dbConnection != null)
            {
                List<TblXSection> list = new List<TblXSection>(1);
                list.Add(this);
                return TblXSection.AddToDB(dbConnection, list);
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
            // A key of 0 or less means the row was never stored or read, so the method returns
            // false without deleting anything.
            if (dbConnection != null && this.xSectionIDField > 0)
            {
                bool result = TblXSection.DeleteFromDB(dbConnection, this.xSectionIDField);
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
            // The key parameter exists only for updates because the INSERT statement has no
            // @XSectionID.
            if (isUpdate == true)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionsID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            // XSectChg and ControlSect are Bit parameters without the nullable flag, while
            // XSectChg2 and ControlSect2 further down are Int with it, mirroring their bool and
            // int? field types.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectChg", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ControlSect", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);
            // Every parameter from DirectionAngle onward carries the nullable flag. These are
            // exactly the eight columns that GetCreateTable adds with true.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DirectionAngle", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetPntID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionName", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectChg2", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ControlSect2", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DirectionAngle2", SqlTool.DBItemType.Double,true/*DBNull*/);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetPntID2", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionName2", SqlTool.DBItemType.String, true); //サロゲートペア対象フィールド
        }

        /// <summary>
        /// データ設定
        /// </summary>
        /// <typeparam name="T">TblXSectionクラスのインスタンス</typeparam>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="sqlCommand">SQLコマンドオブジェクト</param>
        /// <param name="isUpdate">アップデートフラグ</param>
        /// <param name="input">データオブジェクト</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter gives the generic input as a TblXSection. Values come from that item's
            // fields, so this instance can fill the command for each item in a batch.
            TblXSection data = this.TConverter<T, TblXSection>(input);

            if (isUpdate == true)
            {
                SqlTool.SetObject(sqlCommand, "@XSectionID", data.xSectionIDField);
            }
            SqlTool.SetObject(sqlCommand, "@XSectionsID", data.xSectionsIDField);
            SqlTool.SetObject(sqlCommand, "@CumulativeDist", data.cumulativeDistField);
            // The bool flags are passed as they are. The nullable members are handed to SetObject
            // unchanged, so SetObject decides what goes into the command for a null value.
            SqlTool.SetObject(sqlCommand, "@XSectChg", data.xSectChgField);
            SqlTool.SetObject(sqlCommand, "@ControlSect", data.controlSectField);
            SqlTool.SetObject(sqlCommand, "@Attributes", data.attributesField);
            // DirectionAngle is declared as a Double parameter but passed here as Angle?.
            // OnReadFromDB later turns the stored double back into an Angle.
            SqlTool.SetObject(sqlCommand, "@DirectionAngle", data.directionAngleField);
            SqlTool.SetObject(sqlCommand, "@TargetPntID", data.targetPntIDField);
            SqlTool.SetObject(sqlCommand, "@XSectionName", data.xSectionNameField);
            SqlTool.SetObject(sqlCommand, "@XSectChg2", data.xSectChg2Field);
            SqlTool.SetObject(sqlCommand, "@ControlSect2", data.controlSect2Field);
            SqlTool.SetObject(sqlCommand, "@DirectionAngle2", data.directionAngle2Field);
            SqlTool.SetObject(sqlCommand, "@TargetPntID2", data.targetPntID2Field);
            SqlTool.SetObject(sqlCommand, "@XSectionName2", data.xSectionName2Field);
        }

        /// <summary>
        /// テーブル読み込み
        /// </summary>
        /// <param name="reader">データベースデータレコードリーダ</param>
        internal override void OnReadFromDB(System.Data.Common.DbDataReader reader)
        {
            // A row just loaded counts as unchanged. The direct field writes below do not raise
            // Modified again.
            this.Modified = false;

            this.xSectionIDField = SqlTool.GetInt(reader, KeyName, "XSectionID");
            this.xSectionsIDField = SqlTool.GetInt(reader, KeyName, "XSectionsID");
            this.cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            // The Bit columns are read through GetBool, matching the bool fields.
            this.xSectChgField = SqlTool.GetBool(reader, KeyName, "XSectChg");
            this.controlSectField = SqlTool.GetBool(reader, KeyName, "ControlSect");
            this.attributesField = SqlTool.GetInt(reader, KeyName, "Attributes");
            // The angle is read as double? and wrapped in Angle only when present. A NULL column
            // leaves the field null rather than becoming a zero angle.
            double? directionAngle = SqlTool.GetDoubleNull(reader, KeyName, "DirectionAngle");
            this.directionAngleField = directionAngle.HasValue ? (ObveDex.Mobile.Common.Angle?)(ObveDex.Mobile.Common.Angle)directionAngle.Value : null;
            // TargetPntID is read as a nullable int, so a NULL column stays null instead of
            // turning into point ID 0.
            this.targetPntIDField = SqlTool.GetIntNull(reader, KeyName, "TargetPntID");
            // XSectionName is read without an explicit default, unlike Note in TblVertical, which
            // passes null.
            this.xSectionNameField = SqlTool.GetString(reader, KeyName, "XSectionName");
            // The 2-suffixed flags are read as nullable ints, so a NULL column stays null rather
            // than becoming 0.
            this.xSectChg2Field = SqlTool.GetIntNull(reader, KeyName, "XSectChg2");
            this.controlSect2Field = SqlTool.GetIntNull(reader, KeyName, "ControlSect2");
            // DirectionAngle2 follows the same double?-to-Angle? wrapping as DirectionAngle.
            double? directionAngle2 = SqlTool.GetDoubleNull(reader, KeyName, "DirectionAngle2");
            this.directionAngle2Field = directionAngle2.HasValue ? (ObveDex.Mobile.Common.Angle?)(ObveDex.Mobile.Common.Angle)directionAngle2.Value : null;
            this.targetPntID2Field = SqlTool.GetIntNull(reader, KeyName, "TargetPntID2");
            this.xSectionName2Field = SqlTool.GetString(reader, KeyName, "XSectionName2");
        }

        /// <summary>
        /// エラー判定
        /// </summary>
        /// <param name="dbConnection">DBコネクショ</param>
        /// <param name="input">データオブジェクト</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblXSection data = this.TConverter<T, TblXSection>(input);

            // The database-assigned key is written into the inserted item, not into this helper
            // instance.
            data.xSectionIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// create時の文字列生成
        /// </summary>
        /// <param name="type">DBタイプ</param>
        /// <returns>create時の文字列</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();
            // The column list mirrors the INSERT and UPDATE statements. The columns added with
            // true are the same eight whose parameters are declared nullable.
            SqlCreate.AddPrimaryKey(ref list, "XSectionID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "XSectionsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "CumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "XSectChg", SqlTool.DBItemType.Bit);
            // Gives XSectChg a default of 0. The call sits straight after that column's AddItem,
            // and ControlSect gets the same default right after its own.
            SqlCreate.SetDefaultValue(ref list, 0);
            SqlCreate.AddItem(ref list, "ControlSect", SqlTool.DBItemType.Bit);
            SqlCreate.SetDefaultValue(ref list, 0);
            SqlCreate.AddItem(ref list, "Attributes", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "DirectionAngle", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref list, "TargetPntID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "XSectionName", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref list, "XSectChg2", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "ControlSect2", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "DirectionAngle2", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref list, "TargetPntID2", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "XSectionName2", SqlTool.DBItemType.String, true);
            // Declares a constraint from XSectionsID to the XSections table.
            SqlCreate.AddConstraint(ref list, "XSectionsID", "XSections");

            return SqlCreate.GetCreateTable("XSection", list);
        }
    }
}
