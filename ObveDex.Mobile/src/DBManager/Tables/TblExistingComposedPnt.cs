/*
 * Maps rows of the ExistingComposedPnt table to objects and back. Each row holds a CLOffset, an H
 * and a Name, tied to an ExistingBuildFormID. Property setters raise Modified only when the value
 * really changes, while OnReadFromDB writes the fields directly and clears the flag. Each static
 * method creates a throwaway instance so that the generic BaseTables helpers can run with this
 * table's name and key column. The protected overrides supply the per-column parameter setup,
 * value binding, row reading and key write-back. Inserts leave the key column out, and
 * OnSetupLastIndentity stores the generated key back into the inserted item.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// ExistingBuildFormに対しての、追加入力された測点情報
    /// </summary>
    internal class TblExistingComposedPnt : BaseTables
    {
        /// <summary>
        /// "ExistingComposedPnt" Column
        /// </summary>
        private int existingComposedPntIDField;

        /// <summary>
        /// "ExistingBuildForm" Column
        /// </summary>
        private int existingBuildFormIDField;

        /// <summary>
        /// "CLOffset" Column
        /// </summary>
        private Common.Distance cLOffsetField;

        /// <summary>
        /// "H" Column
        /// </summary>
        private Common.Distance hField;

        /// <summary>
        /// "Name" Column
        /// </summary>
        private string nameField;

        #region 定型
        /// <summary>
        /// Constractor
        /// </summary>
        public TblExistingComposedPnt()
            : base("ExistingComposedPnt", "ExistingComposedPntID")
        {
            // A key of 0 marks an object that has not been stored yet; the instance DeleteFromDB
            // does nothing while the key is not above 0. Name starts as an empty string, not null,
            // so it compares as a value from the start.
            existingComposedPntIDField = 0;
            existingBuildFormIDField = 0;
            cLOffsetField = Common.Distance.DataEmpty;
            hField = Common.Distance.DataEmpty;
            nameField = String.Empty;
        }

        /// <summary>
        /// "ExistingComposedPnt" Property
        /// </summary>
        public Int32 ExistingComposedPntID
        {
          get { return this.existingComposedPntIDField; }
          internal set
          {
            // Assigning the value the field already holds leaves Modified untouched, so it reports
            // real changes only; within this class only OnReadFromDB sets it back to false. Every
            // setter below follows the same pattern.
            if (this.existingComposedPntIDField != value)
            {
              this.existingComposedPntIDField = value;
              this.Modified = true;
            }
          }
        }

        /// <summary>
        /// "ExistingBuildForm" Property
        /// </summary>
        public Int32 ExistingBuildFormID
        {
            get { return this.existingBuildFormIDField; }
            set
            {
                if (this.existingBuildFormIDField != value)
                {
                    this.existingBuildFormIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "CLOffset" Property
        /// </summary>
        public Common.Distance CLOffset
        {
            get { return this.cLOffsetField; }
            set
            {
                if (this.cLOffsetField != value)
                {
                    this.cLOffsetField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "H" Property
        /// </summary>
        public Common.Distance H
        {
            get { return this.hField; }
            set
            {
                if (this.hField != value)
                {
                    this.hField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "Name" Property
        /// </summary>
        public String Name
        {
            get { return this.nameField; }
            set
            {
                // Strings compare by value, so assigning an equal string does not flag the row,
                // while switching between null and an empty string does.
                if (this.nameField != value)
                {
                    this.nameField = value;
                    this.Modified = true;
                }
            }
        }
        #endregion 定型

        #region クラス別DBインタフェース
        /// <summary>
        /// DBへの直接追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblExistingComposedPnt> list)
        {
            // The instance only serves to reach the generic instance helper; the rows written are
            // the ones in list.
            TblExistingComposedPnt table = new TblExistingComposedPnt();

            // The key column is not inserted; OnSetupLastIndentity later copies the generated key
            // into the item. Each @name here must match a parameter added by OnSetupParameters
            // with isUpdate false, which is why @ExistingComposedPntID does not appear.
            string commandString = "INSERT INTO ExistingComposedPnt " +
    "(ExistingBuildFormID, CLOffset, H, Name) " +
    "VALUES " +
    "(@ExistingBuildFormID, @CLOffset, @H, @Name)";

            return table.AddToDB<TblExistingComposedPnt>(dbConnection, list, commandString);
        }

        /// <summary>
        /// 更新可能な場合は更新、新規レコードは追加します。削除は別途呼び出しが必要です。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblExistingComposedPnt> list)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            // The generic copy routine receives three callbacks: CalcDiffID to compare keys, the
            // AddToDB overload that matches OnFuncAddToDB for rows to insert, and the DeleteFromDB
            // overload that matches OnfuncDeleteFromDB.
            return table.CopyToDB<TblExistingComposedPnt>(dbConnection, list,
                new OnFuncCalcDiffID<TblExistingComposedPnt>(CalcDiffID), 
                new OnFuncAddToDB<TblExistingComposedPnt>(AddToDB), 
                new OnfuncDeleteFromDB(DeleteFromDB));
        }

        /// <summary>
        /// IDの差分計算
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static int CalcDiffID(TblExistingComposedPnt item, int id)
        {
            // The sign tells which key is larger, and the result is zero on a match. For example,
            // an item key of 12 against an id of 10 gives 2, and 10 against 12 gives -2.
            return item.ExistingComposedPntID - id;
        }

        /// <summary>
        /// 主キーによる特定レコードの読み込み
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="existingComposedPntID"></param>
        /// <returns></returns>
        public static TblExistingComposedPnt ReadFromDB(DBConnection dbConnection, int existingComposedPntID)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            // The lookup uses the key column passed to the base constructor,
            // ExistingComposedPntID.
            return table.ReadFromDB<TblExistingComposedPnt>(dbConnection, existingComposedPntID);
        }

        /// <summary>
        /// リストでの取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public static List<TblExistingComposedPnt> SearchDB(DBConnection dbConnection)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            // No search condition is passed, and the ordering comes from GetOrderCommandUp.
            return table.SearchDB<TblExistingComposedPnt>(dbConnection, null, table.GetOrderCommandUp());
        }

        /// <summary>
        /// リストでの取得(複数項目の取得)
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <param name="orderCondition"></param>
        /// <returns></returns>
        public static List<TblExistingComposedPnt> SearchDB(DBConnection dbConnection, String searchCondition, String orderCondition)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            // Both condition strings are handed unchanged to the generic helper.
            return table.SearchDB<TblExistingComposedPnt>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード数のカウント
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            return table.Count<TblExistingComposedPnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="existingComposedPntID">primaryKey</param>
        /// <returns>正しく削除出来た時はtrue</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int existingComposedPntID)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            // This overload returns the helper's bool for one key; the string overload below
            // returns an int instead.
            return table.DeleteFromDB<TblExistingComposedPnt>(dbConnection, existingComposedPntID);
        }

        /// <summary>
        /// DBから削除（複数指定）
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            return table.DeleteFromDB<TblExistingComposedPnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// 主キーのリストを得る
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, String searchCondition, bool desc)
        {
            TblExistingComposedPnt table = new TblExistingComposedPnt();
            // desc and searchCondition are passed straight through to the generic helper.
            return table.GetPrimarykeyList<TblExistingComposedPnt>(dbConnection, searchCondition, desc);
        }
        #endregion クラス別DBインタフェース

        #region 個別データベースアクセス
        /// <summary>
        /// DBの更新(全体更新)
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns>正しく更新出来た時はtrue</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // The command rewrites all four non-key columns, so every field must hold its intended
            // value, not just the changed one. The WHERE clause needs @ExistingComposedPntID,
            // which OnSetupParameters and OnSetupDatas add only when isUpdate is true.
            string commandString = "UPDATE ExistingComposedPnt SET " +
    "ExistingBuildFormID = @ExistingBuildFormID, CLOffset = @CLOffset, H = @H, Name = @Name " +
    "WHERE ExistingComposedPntID = @ExistingComposedPntID";

            return this.UpdateToDB(dbConnection, commandString);
        }

        /// <summary>
        /// DBに追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns>正しく追加出来た時はtrue</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false before anything is written. Otherwise the object is
            // wrapped in a one-element list, so single and batch inserts share one command text
            // and one key write-back path.
            if (dbConnection != null)
            {
                List<TblExistingComposedPnt> list = new List<TblExistingComposedPnt>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns>正しく削除出来た時はtrue</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Only an object with a key above 0 is deleted; a fresh object with key 0, or a null
            // connection, returns false.
            if ((dbConnection != null) &&
                (this.existingComposedPntIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, this.existingComposedPntIDField);
                // Modified is set even when the delete reports failure, and the key field keeps
                // its old value.
                this.Modified = true;
                return ret;
            }
            return false;
        }

        /// <summary>
        /// SqlCommandのSetParametersを実装する。
        /// IDの追加。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="isUpdate"></param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter is added only for UPDATE because the INSERT text has no
            // @ExistingComposedPntID. The names and types here must match the values bound in
            // OnSetupDatas.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExistingComposedPntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExistingBuildFormID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CLOffset", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@H", SqlTool.DBItemType.Double);
            // Name is the only column here given the extra true argument; in TblExistingMeasurePnt
            // the same flag goes to the nullable columns.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String, true);
        }

        /// <summary>
        /// SqlCommandのSetDatasを実装する。
        /// IDの追加。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="isUpdate"></param>
        /// <param name="input"></param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter turns the generic input into this concrete type so that its private
            // fields can be read.
            TblExistingComposedPnt table = TConverter<T, TblExistingComposedPnt>(input);
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@ExistingComposedPntID", table.existingComposedPntIDField);
            }
            SqlTool.SetObject(sqlCommand, "@ExistingBuildFormID", table.existingBuildFormIDField);
            // The Distance fields are bound with SetDistance instead of SetObject, matching the
            // Double parameter type declared for them and GetDistance on read.
            SqlTool.SetDistance(sqlCommand, "@CLOffset", table.cLOffsetField);
            SqlTool.SetDistance(sqlCommand, "@H", table.hField);
            SqlTool.SetObject(sqlCommand, "@Name", table.nameField);
        }

        /// <summary>
        /// データベースから1項目を読み出して、各データメンバに格納する
        /// </summary>
        /// <param name="reader"></param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first, and the fields are then written directly rather than
            // through the setters, so a freshly read object reports no changes.
            this.Modified = false;
            this.existingComposedPntIDField = SqlTool.GetInt(reader, this.KeyName, "ExistingComposedPntID");
            this.existingBuildFormIDField = SqlTool.GetInt(reader, this.KeyName, "ExistingBuildFormID");
            this.cLOffsetField = SqlTool.GetDistance(reader, this.KeyName, "CLOffset");
            this.hField = SqlTool.GetDistance(reader, this.KeyName, "H");
            this.nameField = SqlTool.GetString(reader, this.KeyName, "Name");
        }

        /// <summary>
        /// IDの設定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbConnection"></param>
        /// <param name="input"></param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblExistingComposedPnt table = TConverter<T, TblExistingComposedPnt>(input);
            // After an insert, this writes the new row's generated key into the inserted item, so
            // a later UpdateToDB or DeleteFromDB on that object targets the right row.
            table.existingComposedPntIDField = GetLastIndentity(dbConnection);
        }

        #endregion 個別データベースアクセス

        #region テーブル作成
        /// <summary>
        /// クラス毎のテーブルをドロップして作成。
        /// インデックスの作成。
        /// </summary>
        /// <param name="type"></param>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            // These column types must agree with the parameter types in OnSetupParameters. Unlike
            // TblExistingMeasurePnt, no constraint is declared here for the parent ID column.
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref list, "ExistingComposedPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "ExistingBuildFormID", SqlTool.DBItemType.Int);           
            SqlCreate.AddItem(ref list, "CLOffset", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "H", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref list, "Name", SqlTool.DBItemType.String);
            return SqlCreate.GetCreateTable("ExistingComposedPnt", list);
        }
        #endregion テーブル作成
    }

}
