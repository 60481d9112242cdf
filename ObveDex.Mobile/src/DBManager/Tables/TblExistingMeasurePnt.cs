/*
 * Maps rows of the ExistingMeasurePnt table to objects and back. Each row belongs to an
 * ExistingMeasurePnts record and refers to raw data through TSRawID or GPSRawID. Setters raise
 * Modified only on a real change, and OnReadFromDB writes the fields directly and clears the flag.
 * Each static method creates a throwaway instance to reach the generic BaseTables helpers with
 * this table's name and key column. On insert, OnSetupDatas requires exactly one of TSRawID and
 * GPSRawID to be set and throws otherwise; updates skip that check. GetCreateTable declares the
 * columns along with AddConstraint links to TSRawData, GPSRawData and ExistingMeasurePnts.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// 物理的測点情報
    /// </summary>
    internal class TblExistingMeasurePnt : BaseTables
    {
        /// <summary>
        /// "ExistingMeasurePnt" Column
        /// </summary>
        private int existingMeasurePntIDField;

        /// <summary>
        /// "ExistingMeasurePnts" Column
        /// </summary>
        private int existingMeasurePntsIDField;

        /// <summary>
        /// "Type" Column
        /// </summary>
        private int typeField;
        /// <summary>
        /// "Number" Column
        /// </summary>
        private int numberField;

        /// <summary>
        /// "Length" Column
        /// </summary>
        private Common.Distance lengthField;

        /// <summary>
        /// "TSRawID" Column
        /// </summary>
        private int? tSRawIDField;

        /// <summary>
        /// "GPSRawID" Column
        /// </summary>
        private int? gPSRawIDField;

        /// <summary>
        /// "Note" Column
        /// </summary>
        private string noteField;

        /// <summary>
        /// "ReserveInt" Column
        /// </summary>
        private int? reserveIntField;

        /// <summary>
        /// "ReserveFloat" Column
        /// </summary>
        private double? reserveFloatField;

        #region 定型
        /// <summary>
        /// Constractor
        /// </summary>
        public TblExistingMeasurePnt()
            : base("ExistingMeasurePnt", "ExistingMeasurePntID")
        {
            // A key of 0 means the object has not been stored, and the instance DeleteFromDB
            // treats that as nothing to delete. Both raw IDs start null, so a new object cannot be
            // inserted until exactly one of them is assigned. Note starts as null here, unlike
            // Name in TblExistingComposedPnt, which starts empty.
            existingMeasurePntIDField = 0;
            existingMeasurePntsIDField = 0;
            typeField = 0;
            numberField = 0;
            lengthField = Common.Distance.DataEmpty;
            tSRawIDField = null;
            gPSRawIDField = null;
            noteField = null;
            reserveIntField = null;
            reserveFloatField = null;
        }

        /// <summary>
        /// "ExistingMeasurePnt" Property
        /// </summary>
        public Int32 ExistingMeasurePntID
        {
          get { return this.existingMeasurePntIDField; }
          internal set
          {
            // Like every setter here, this flags Modified only when the stored value actually
            // differs; OnReadFromDB is the only place in this class that clears the flag.
            if (this.existingMeasurePntIDField != value)
            {
              this.existingMeasurePntIDField = value;
              this.Modified = true;
            }
          }
        }

        /// <summary>
        /// "ExistingMeasurePnts" Property
        /// </summary>
        public Int32 ExistingMeasurePntsID
        {
            get { return this.existingMeasurePntsIDField; }
            set
            {
                if (this.existingMeasurePntsIDField != value)
                {
                    this.existingMeasurePntsIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "Type" Column
        /// </summary>
        public int Type
        {
            get { return this.typeField; }
            set
            {
                if (this.typeField != value)
                {
                    this.typeField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "Number" Column
        /// </summary>
        public int Number
        {
            get { return this.numberField; }
            set
            {
                if (this.numberField != value)
                {
                    this.numberField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "Length" Property
        /// </summary>
        public Common.Distance Length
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
        /// "TSRawID" Property
        /// </summary>
        public Int32? TSRawID
        {
            get { return this.tSRawIDField; }
            set
            {
                // The comparison on int? is lifted: null against null counts as equal and leaves
                // Modified alone, while a change from null to 3, or from 3 to null, flags the row.
                if (this.tSRawIDField != value)
                {
                    this.tSRawIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "GPSRawID" Property
        /// </summary>
        public Int32? GPSRawID
        {
            get { return this.gPSRawIDField; }
            set
            {
                if (this.gPSRawIDField != value)
                {
                    this.gPSRawIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "Note" Property
        /// </summary>
        public String Note
        {
            get { return this.noteField; }
            set
            {
                // Strings compare by value, and null differs from an empty string, so changing one
                // to the other flags the row.
                if (this.noteField != value)
                {
                    this.noteField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "ReserveInt" Property
        /// </summary>
        public Int32? ReserveInt
        {
            get { return this.reserveIntField; }
            set
            {
                if (this.reserveIntField != value)
                {
                    this.reserveIntField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>
        /// "ReserveFloat" Property
        /// </summary>
        public Double? ReserveFloat
        {
            get { return this.reserveFloatField; }
            set
            {
                if (this.reserveFloatField != value)
                {
                    this.reserveFloatField = value;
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
        public static bool AddToDB(DBConnection dbConnection, List<TblExistingMeasurePnt> list)
        {
            // The instance only serves to reach the generic instance helper; the rows written are
            // the ones in list.
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();

            // Nine columns are inserted and the key is left out; OnSetupLastIndentity later stores
            // the generated key in the item. Every @name here needs a matching parameter from
            // OnSetupParameters with isUpdate false. For each item, OnSetupDatas throws unless
            // exactly one raw ID is set.
            string commandString = "INSERT INTO ExistingMeasurePnt " +
    "(ExistingMeasurePntsID, Type, Number, Length, TSRawID, GPSRawID, Note, ReserveInt, ReserveFloat) " +
    "VALUES " +
    "(@ExistingMeasurePntsID, @Type, @Number, @Length, @TSRawID, @GPSRawID, @Note, @ReserveInt, @ReserveFloat)";

            return table.AddToDB<TblExistingMeasurePnt>(dbConnection, list, commandString);
        }

        /// <summary>
        /// 更新可能な場合は更新、新規レコードは追加します。削除は別途呼び出しが必要です。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblExistingMeasurePnt> list)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            // The generic copy routine receives three callbacks: CalcDiffID to compare keys, the
            // AddToDB overload that matches OnFuncAddToDB for new rows, and the DeleteFromDB
            // overload that matches OnfuncDeleteFromDB.
            return table.CopyToDB<TblExistingMeasurePnt>(dbConnection, list,
                new OnFuncCalcDiffID<TblExistingMeasurePnt>(CalcDiffID), 
                new OnFuncAddToDB<TblExistingMeasurePnt>(AddToDB), 
                new OnfuncDeleteFromDB(DeleteFromDB));
        }

        /// <summary>
        /// IDの差分計算
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static int CalcDiffID(TblExistingMeasurePnt item, int id)
        {
            // The sign shows which key is larger, and the result is zero on a match. For example,
            // an item key of 7 against an id of 9 gives -2.
            return item.ExistingMeasurePntID - id;
        }

        /// <summary>
        /// 主キーによる特定レコードの読み込み
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="existingMeasurePntID"></param>
        /// <returns></returns>
        public static TblExistingMeasurePnt ReadFromDB(DBConnection dbConnection, int existingMeasurePntID)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            // The lookup uses the key column passed to the base constructor, ExistingMeasurePntID.
            return table.ReadFromDB<TblExistingMeasurePnt>(dbConnection, existingMeasurePntID);
        }

        /// <summary>
        /// リストでの取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public static List<TblExistingMeasurePnt> SearchDB(DBConnection dbConnection)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            // No search condition is passed, and the ordering comes from GetOrderCommandUp.
            return table.SearchDB<TblExistingMeasurePnt>(dbConnection, null, table.GetOrderCommandUp());
        }

        /// <summary>
        /// リストでの取得(複数項目の取得)
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <param name="orderCondition"></param>
        /// <returns></returns>
        public static List<TblExistingMeasurePnt> SearchDB(DBConnection dbConnection, String searchCondition, String orderCondition)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            // Both condition strings are handed unchanged to the generic helper.
            return table.SearchDB<TblExistingMeasurePnt>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード数のカウント
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            return table.Count<TblExistingMeasurePnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="existingMeasurePntID">primaryKey</param>
        /// <returns>正しく削除出来た時はtrue</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int existingMeasurePntID)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            // This overload returns the helper's bool for one key; the string overload below
            // returns an int instead.
            return table.DeleteFromDB<TblExistingMeasurePnt>(dbConnection, existingMeasurePntID);
        }

        /// <summary>
        /// DBから削除（複数指定）
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            return table.DeleteFromDB<TblExistingMeasurePnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// 主キーのリストを得る
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, String searchCondition, bool desc)
        {
            TblExistingMeasurePnt table = new TblExistingMeasurePnt();
            // desc and searchCondition are passed straight through to the generic helper.
            return table.GetPrimarykeyList<TblExistingMeasurePnt>(dbConnection, searchCondition, desc);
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
            // The command overwrites all nine non-key columns, including both raw IDs and the
            // Reserve columns, so the object must hold complete values. The one-of-two raw ID
            // check in OnSetupDatas runs only for inserts, not for this command.
            // @ExistingMeasurePntID is added only when isUpdate is true.
            string commandString = "UPDATE ExistingMeasurePnt SET " +
    "ExistingMeasurePntsID = @ExistingMeasurePntsID, Type = @Type, Number = @Number, Length = @Length, TSRawID = @TSRawID, GPSRawID = @GPSRawID, Note = @Note, ReserveInt = @ReserveInt, ReserveFloat = @ReserveFloat " +
    "WHERE ExistingMeasurePntID = @ExistingMeasurePntID";

            return this.UpdateToDB(dbConnection, commandString);
        }

        /// <summary>
        /// DBに追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns>正しく追加出来た時はtrue</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false before any work is done. Otherwise the object goes
            // through the list overload as a one-element list, so the raw ID check and the key
            // write-back apply to it as well. The exception from that check is not caught here.
            if (dbConnection != null)
            {
                List<TblExistingMeasurePnt> list = new List<TblExistingMeasurePnt>(1);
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
            // Only an object with a key above 0 is deleted; key 0 or a null connection returns
            // false.
            if ((dbConnection != null) &&
                (this.existingMeasurePntIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, this.existingMeasurePntIDField);
                // Modified is set whatever the delete returned, and the key field keeps its old
                // value.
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
            // The key parameter exists only for UPDATE, since the INSERT text lacks it. The names
            // and types must line up with the values bound in OnSetupDatas.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExistingMeasurePntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExistingMeasurePntsID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Type", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Number", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Length", SqlTool.DBItemType.Double);
            // The extra true argument goes to exactly the fields that can be null here: TSRawID,
            // GPSRawID, Note, ReserveInt and ReserveFloat.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ReserveInt", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ReserveFloat", SqlTool.DBItemType.Double, true);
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
            TblExistingMeasurePnt table = TConverter<T, TblExistingMeasurePnt>(input);
            // On update, the key is bound and the raw ID check is skipped. On insert, setting both
            // IDs, such as TSRawID 5 with GPSRawID 8, or leaving both null throws
            // ArgumentOutOfRangeException before any value is bound. Setting exactly one, such as
            // TSRawID 5 with GPSRawID null, passes.
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@ExistingMeasurePntID", table.existingMeasurePntIDField);
            }
            else if (table.tSRawIDField != null && table.gPSRawIDField != null)
            {
                throw new ArgumentOutOfRangeException();
            }
            else if(table.tSRawIDField == null && table.gPSRawIDField == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            
            SqlTool.SetObject(sqlCommand, "@ExistingMeasurePntsID", table.existingMeasurePntsIDField);
            SqlTool.SetObject(sqlCommand, "@Type", table.typeField);
            SqlTool.SetObject(sqlCommand, "@Number", table.numberField);
            // Length is a Distance, so it is bound with SetDistance, matching the Double parameter
            // type and GetDistance on read.
            SqlTool.SetDistance(sqlCommand, "@Length", table.lengthField);
            SqlTool.SetObject(sqlCommand, "@TSRawID", table.tSRawIDField);
            SqlTool.SetObject(sqlCommand, "@GPSRawID", table.gPSRawIDField);
            SqlTool.SetObject(sqlCommand, "@Note", table.noteField);
            SqlTool.SetObject(sqlCommand, "@ReserveInt", table.reserveIntField);
            SqlTool.SetObject(sqlCommand, "@ReserveFloat", table.reserveFloatField);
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
            this.existingMeasurePntIDField = SqlTool.GetInt(reader, this.KeyName, "ExistingMeasurePntID");
            this.existingMeasurePntsIDField = SqlTool.GetInt(reader, this.KeyName, "ExistingMeasurePntsID");
            this.typeField = SqlTool.GetInt(reader, this.KeyName, "Type");
            this.numberField = SqlTool.GetInt(reader, this.KeyName, "Number");
            this.lengthField = SqlTool.GetDistance(reader, this.KeyName, "Length");
            // The nullable columns are read into int? and double? fields through the Null variants
            // of the getters, while Note uses GetString.
            this.tSRawIDField = SqlTool.GetIntNull(reader, this.KeyName, "TSRawID");
            this.gPSRawIDField = SqlTool.GetIntNull(reader, this.KeyName, "GPSRawID");
            this.noteField = SqlTool.GetString(reader, this.KeyName, "Note");
            this.reserveIntField = SqlTool.GetIntNull(reader, this.KeyName, "ReserveInt");
            this.reserveFloatField = SqlTool.GetDoubleNull(reader, this.KeyName, "ReserveFloat");
        }

        /// <summary>
        /// IDの設定
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbConnection"></param>
        /// <param name="input"></param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblExistingMeasurePnt table = TConverter<T, TblExistingMeasurePnt>(input);
            // After an insert, this writes the new row's generated key into the inserted item, so
            // later UpdateToDB or DeleteFromDB calls on it target that row.
            table.existingMeasurePntIDField = GetLastIndentity(dbConnection);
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
            // The primary key comes first, and the nine columns follow in the same order as the
            // INSERT column list. Their types must agree with those declared in OnSetupParameters.
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref list, "ExistingMeasurePntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "ExistingMeasurePntsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Type", SqlTool.DBItemType.Int);
            // SetDefaultValue names no column and is placed right after the Type entry, so its
            // position in this sequence matters when the list is reordered.
            SqlCreate.SetDefaultValue(ref list, 0);
            SqlCreate.AddItem(ref list, "Number", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref list, "Length", SqlTool.DBItemType.Double, true);
            // TSRawID and GPSRawID each pass two true flags, while the other optional columns pass
            // one.
            SqlCreate.AddItem(ref list, "TSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref list, "GPSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref list, "Note", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref list, "ReserveInt", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, "ReserveFloat", SqlTool.DBItemType.Double, true);
            // The constraints are added after all the columns. The two raw-data links name only
            // the target table, while the ExistingMeasurePntsID link also names the target column.
            SqlCreate.AddConstraint(ref list, "TSRawID", "TSRawData");
            SqlCreate.AddConstraint(ref list, "GPSRawID", "GPSRawData");
            SqlCreate.AddConstraint(ref list, "ExistingMeasurePntsID", "ExistingMeasurePnts", "ExistingMeasurePntsID");
            return SqlCreate.GetCreateTable("ExistingMeasurePnt", list);
        }
        #endregion テーブル作成
    }

}
