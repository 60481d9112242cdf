/*
 * Holds one cross-section form row, filled only by OnReadFromDB. Its parameter, data and identity
 * hooks are empty, and it defines no insert, update, search or create-table methods, so this class
 * supplies nothing for writing a row. Its properties still set the inherited Modified flag when a
 * value really changes, as in the other table classes.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    ///TblXSectionFormDataテーブルクラス
    ///RoadPlan v3.xから
    /// </summary>
    internal class TblXSectionFormData : BaseTables
    {
        #region フィールド
        /// <summary>XSectionID</summary>
        private int xSectionIDField;
        /// <summary>累距</summary>
        private ObveDex.Mobile.Common.Distance cumulativeDistField;
        /// <summary>基本設計テーブルのビルド結果ID</summary>
        private int buildFormIDField;
        /// <summary>横断面属性</summary>
        private int buildFormAttributesField;
        /// <summary>RoadPlanフォームの場合に使用起点側の横断面タイプID</summary>
        private int xSectTypeIDField;
        /// <summary>終点側横断面テンプレートID</summary>
        private int templateIDField;
        /// <summary>横断形状テンプレート名</summary>
        private string templateNameField;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblXSectionFormData()
            : base("XSectionFormData", "XSectionFormDataID")
        {
            // These are the defaults for an instance before any row is read. The key column
            // XSectionFormDataID passed to the base constructor has no field of its own here.
            this.xSectionIDField = 0;
            this.cumulativeDistField = Common.Distance.DataEmpty;
            this.buildFormIDField = 0;
            this.buildFormAttributesField = 0;
            this.xSectTypeIDField = 0;
            this.templateIDField = 0;
            this.templateNameField = string.Empty;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// XSectionID
        /// </summary>
        public int XSectionID
        {
            get { return this.xSectionIDField; }
            // The setter is internal. Re-assigning the same XSectionID leaves Modified unchanged.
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
        /// 累距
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
        /// 基本設計テーブルのビルド結果ID
        /// </summary>
        public int BuildFormID
        {
            get { return this.buildFormIDField; }
            set
            {
                if (this.buildFormIDField != value)
                {
                    this.buildFormIDField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断面属性
        /// </summary>
        public int BuildFormAttributes
        {
            get { return this.buildFormAttributesField; }
            set
            {
                if (this.buildFormAttributesField != value)
                {
                    this.buildFormAttributesField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// RoadPlanフォームの場合に使用起点側の横断面タイプID
        /// </summary>
        public int XSectTypeID
        {
            get { return this.xSectTypeIDField; }
            set
            {
                if (this.xSectTypeIDField != value)
                {
                    this.xSectTypeIDField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 終点側横断面テンプレートID
        /// </summary>
        public int TemplateID
        {
            get { return this.templateIDField; }
            set
            {
                if (this.templateIDField != value)
                {
                    this.templateIDField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary> 
        /// 横断形状テンプレート名
        /// </summary>
        public string TemplateName
        {
            get { return this.templateNameField; }
            set
            {
                // String != compares by value, so null over the default empty name counts as a
                // change.
                if (this.templateNameField != value)
                {
                    this.templateNameField = value;
                    this.Modified = true;
                }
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
        }

        /// <summary>
        /// データ設定
        /// </summary>
        /// <typeparam name="T">TblXSectionFormDataクラスのインスタンス</typeparam>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="sqlCommand">SQLコマンドオブジェクト</param>
        /// <param name="isUpdate">アップデートフラグ</param>
        /// <param name="input">データオブジェクト</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate, T input)
        {
        }

        /// <summary>
        /// テーブル読み込み
        /// </summary>
        /// <param name="reader">データベースデータレコードリーダ</param>
        internal override void OnReadFromDB(System.Data.Common.DbDataReader reader)
        {
            // Marks the loaded row as unchanged. The direct field writes below do not touch
            // Modified.
            this.Modified = false;

            // XSectionID is an ordinary value read from the row; the base key column,
            // XSectionFormDataID, is not read into any field.
            this.xSectionIDField = SqlTool.GetInt(reader, KeyName, "XSectionID");
            this.cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            this.buildFormIDField = SqlTool.GetInt(reader, KeyName, "BuildFormID");
            // BuildFormAttributes is read from the column named Attributes, not from one named
            // after the property.
            this.buildFormAttributesField = SqlTool.GetInt(reader, KeyName, "Attributes");
            this.xSectTypeIDField = SqlTool.GetInt(reader, KeyName, "XSectTypeID");
            this.templateIDField = SqlTool.GetInt(reader, KeyName, "TemplateID");
            // TemplateName is read from the column named Name, so renaming the property does not
            // change what is read.
            this.templateNameField = SqlTool.GetString(reader, KeyName, "Name");
        }

        /// <summary>
        /// エラー判定
        /// </summary>
        /// <param name="dbConnection">DBコネクショ</param>
        /// <param name="input">データオブジェクト</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
        }
    }
}
