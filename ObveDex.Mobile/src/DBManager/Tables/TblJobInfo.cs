/*
 * Maps rows of the DefinitionList table and moves values between those rows and lists of
 * BaseJobInfoItem. Each row is keyed by a term string of up to 32 characters and holds optional
 * string, integer and floating-point values. UpdateData turns caller items into new TblJobInfo
 * entries by data type. ReadData fills entries from the database through a caller-prepared command
 * that has a term parameter. SetupProperty copies entry values back into the items by matching
 * TermString. The static AddToDB, UpdateToDB, Count, DeleteFromDB and GetPrimarykeyList call the
 * BaseTables generics on a throwaway instance that carries the table name and key; property
 * setters raise Modified only on a real change, while OnReadFromDB writes fields directly and
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.SQLite;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// 定義リスト
    /// </summary>
    class TblJobInfo : BaseTables
    {
        #region メンバー

        /// <summary>
        /// Primary key of the row; it is matched against BaseJobInfoItem.TermString whenever data
        /// moves in or out.
        /// </summary>
        private string termField;
        /// <summary>
        /// UpdateItem and ReadDataMain fill only the one of these three fields that matches the
        /// requested type and leave the other two null.
        /// </summary>
        private string strDataField;
        private int? intDataField;
        private double? floatDataField;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblJobInfo()
            : base(SqlConstString.Table_DefinitionList, SqlConstString.Key_Term)
        {
            // Term starts as an empty string, and the three data fields start null, so a row built
            // here carries no value until one is set.
            termField = string.Empty;
            strDataField = null;
            intDataField = null;
            floatDataField = null;
        }
        #endregion

        #region プロパティ

        public string Term
        {
            get
            {
                return termField;
            }
            set
            {
                // As in the other three setters, Modified is set only when the value differs.
                // Assigning the same value again leaves the flag as it was, and no setter ever
                // clears it.
                if (termField != value)
                {
                    termField = value;
                    Modified = true;
                }
            }
        }

        public string StrData
        {
            get
            {
                return strDataField;
            }
            set
            {
                if (strDataField != value)
                {
                    strDataField = value;
                    Modified = true;
                }
            }
        }

        public int? IntData
        {
            get
            {
                return intDataField;
            }
            set
            {
                // Comparing int? values treats null as equal only to null, so changing 5 to null
                // or null to 5 both count as a change and set Modified.
                if (this.intDataField != value)
                {
                    intDataField = value;
                    Modified = true;
                }
            }
        }

        public double? FloatData
        {
            get
            {
                return floatDataField;
            }
            set
            {
                // For double?, NaN never equals itself, so assigning NaN marks the row modified
                // every time, even when it already holds NaN.
                if (floatDataField != value)
                {
                    floatDataField = value;
                    Modified = true;
                }
            }
        }

        #endregion

        #region public実装
        /// <summary>
        /// <para>  データ型に合わせて値を返します</para>
        /// <para>  [in] T        型 *は必須* int, double, string</para>
        /// <para>  [in] type     DefinitionListのTerm</para>
        /// <para>  [in] list     データを読み取る対象となるリスト（JobInfo情報が格納されている）</para>
        /// </summary>
        /// <returns>指示したデータ</returns>
        public static T GetValue<T, T1>(int type, List<T1> list) where T1 : BaseJobInfoItem
        {
            // Lookup is by the integer TermData, not TermString. List.Find returns the first
            // match, so with duplicate TermData values the later items are never read.
            T1 item = list.Find(input => input.TermData == type);
            if (item != null)
            {
                // Any type code other than Double or String, Int32 included, takes the int branch
                // and converts from DataInt. For example, GetValue<double, X>(7, list) returns
                // DataDouble of the first item whose TermData is 7.
                switch (Type.GetTypeCode(typeof(T)))
                {
                    // int
                    case TypeCode.Int32:
                    default:
                        return Util.Convert<int, T>(item.DataInt);
                    // double
                    case TypeCode.Double:
                        return Util.Convert<double, T>(item.DataDouble);
                    // string
                    case TypeCode.String:
                        return Util.Convert<string, T>(item.DataString);
                }
            }

            // When no item has that TermData, the result is default(T): 0 for int, 0.0 for double
            // and null for string.
            return default(T);
        }

        /// <summary>
        /// <para>  データ型に合わせてセットします</para>
        /// <para>  [in] T        型 *は必須* int, double, string</para>
        /// <para>  [in] text     DefinitionListのTerm</para>
        /// <para>  [in] type     セットするデータ</para>
        /// <para>  [in/out] list     データを読み取る対象となるリスト（JobInfo情報が格納されている）</para>
        /// </summary>
        /// <returns>true 成功, false 失敗</returns>
        public static bool SetValue<T, T1>(int text, T value, ref List<T1> list) where T1 : BaseJobInfoItem
        {
            // Same TermData lookup as GetValue, so only the first matching item is written.
            T1 item = list.Find(input => input.TermData == text);
            if (item != null)
            {
                // Type codes other than Double and String fall to the int branch and store into
                // DataInt. Only one of the three data properties is written, and the other two
                // keep their values.
                switch (Type.GetTypeCode(typeof(T)))
                {
                    // int
                    case TypeCode.Int32:
                    default:
                        {
                            item.DataInt = Util.Convert<T, int>(value);
                            break;
                        }
                    // double
                    case TypeCode.Double:
                        {
                            item.DataDouble = Util.Convert<T, double>(value);
                            break;
                        }
                    // string
                    case TypeCode.String:
                        {
                            item.DataString = Util.Convert<T, string>(value);
                            break;
                        }
                }

                // True only reports that an item with that TermData was found; the list reference
                // passed by ref is never replaced.
                return true;
            }

            return false;
        }

        /// <summary>
        /// JobInfoの値を更新（リスト）
        /// </summary>
        /// <param name="listInput">  引数に渡したい定義リスト</param>
        /// <param name="list" >  書き込み対象のリスト</param>
        /// <returns>true 成功, false 失敗</returns>
        public static bool UpdateData<T>(List<T> listInput, ref List<TblJobInfo> list) where T : BaseJobInfoItem
        {
            // A null input list returns false and leaves list untouched; otherwise the result is
            // always true.
            if (listInput != null)
            {
                // 整数のみのリストを作成
                List<T> listInt = listInput.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.Int);
                // FindAll returns an empty list rather than null when nothing matches, so an input
                // with no integer items simply skips this loop.
                if (listInt != null)
                {
                    foreach (T item in listInt)
                    {
                        // Each call appends a new entry and never replaces an existing one with
                        // the same term. Calling UpdateData twice therefore leaves two entries per
                        // term, and ReadItem later finds the earlier one.
                        UpdateItem(ref list, item.TermString, item.DataInt);
                    }
                }

                // 浮動小数点のみのリストを作成
                List<T> listFloat = listInput.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.Float);
                if (listFloat != null)
                {
                    foreach (T item in listFloat)
                    {
                        UpdateItem(ref list, item.TermString, item.DataDouble);
                    }
                }

                // 文字列のみのリストを作成
                List<T> listString = listInput.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.String);
                if (listString != null)
                {
                    foreach (T item in listString)
                    {
                        // Entries end up grouped by type, integers first, then floats, then
                        // strings, rather than in input order. String items whose DataString is
                        // null are dropped by UpdateItem.
                        UpdateItem(ref list, item.TermString, item.DataString);
                    }
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// データファイルの値をリストに追加する
        /// </summary>
        /// <param name="sqlCommand">SQLコマンド</param>
        /// <param name="listInput">  引数に渡したい定義リスト</param>
        /// <param name="list" >  書き込み対象のリスト</param>
        /// <returns>true 成功, false 失敗</returns>
        public static bool ReadData<T>(DbCommand sqlCommand, List<T> listInput, ref List<TblJobInfo> list) where T : BaseJobInfoItem
        {
            // Both the command and the input list must be non-null. The same command is reused for
            // every term, with only its term parameter changing between executions.
            if (sqlCommand != null && listInput != null)
            {
                // 整数のみのリストを作成
                List<T> listInt = listInput.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.Int);
                if (listInt != null)
                {
                    foreach (T item in listInt)
                    {
                        // The type argument, not the column contents, decides which one of the
                        // three data fields is read and filled for this term.
                        ReadData<int>(sqlCommand, item.TermString, ref list);
                    }
                }

                // 浮動小数点のみのリストを作成
                List<T> listFloat = listInput.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.Float);
                if (listFloat != null)
                {
                    foreach (T item in listFloat)
                    {
                        ReadData<double>(sqlCommand, item.TermString, ref list);
                    }
                }

                // 文字列のみのリストを作成
                List<T> listString = listInput.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.String);
                if (listString != null)
                {
                    foreach (T item in listString)
                    {
                        ReadData<string>(sqlCommand, item.TermString, ref list);
                    }
                }
                // True does not mean every term was found: a term with no row still gets an entry
                // whose data stays null.
                return true;
            }
            return false;
        }
        #endregion
        #region private実装

        /// <summary>
        /// データベースが開いた状態で値を返します
        /// <para>  [in] T        型 *は必須* int, double, string</para>
        /// <para>  [in] sqlCommand   SQLコマンド</para>
        /// <para>  [in] term   定義</para>
        /// <para>  [in] list        戻り値を格納するリスト</para>
        /// </summary>
        /// <returns>true 成功, false 失敗</returns>
        private static bool ReadData<T>(DbCommand sqlCommand, string term, ref List<TblJobInfo> list)
        {
            // A null or empty term returns false and adds nothing to the list.
            if (sqlCommand != null && (!string.IsNullOrEmpty(term)))
            {
                TblJobInfo item = new TblJobInfo();
                // DBからデータを取得
                TblJobInfo.ReadDataMain<T>(sqlCommand, term, ref item);
                // Term is set after the read because ReadDataMain never fills it. The entry is
                // added even when ReadDataMain found no row, and its data is then left null.
                item.Term = term;

                // A null list is created here, which is why the parameter is passed by ref.
                if (list == null)
                {
                    list = new List<TblJobInfo>();
                }
                list.Add(item);
                return true;
            }
            return false;
        }

        private static bool ReadDataMain<T>(DbCommand sqlCommand, string term, ref TblJobInfo item)
        {
            // The command must already hold a parameter named by ParaTerm. Only its value changes,
            // so one prepared query serves every term.
            sqlCommand.Parameters[SqlConstString.ParaTerm].Value = term;

            using (DbDataReader reader = SQLCommandTool.ExecuteReader(sqlCommand))
            {

                // Only the first row is read. If the term has no row, the item is left as
                // constructed and false is returned.
                if (reader.Read())
                {
                    // Only the column matching T is read. For any T other than int, double or
                    // string no field is filled, yet true is still returned.
                    switch (Type.GetTypeCode(typeof(T)))
                    {
                        // int
                        case TypeCode.Int32:
                            item.IntData = SqlTool.GetIntNull(reader, string.Empty, SqlConstString.Field_IntData);
                            break;
                        // double
                        case TypeCode.Double:
                            item.FloatData = SqlTool.GetDoubleNull(reader, string.Empty, SqlConstString.Field_FloatData);
                            break;
                        // string
                        case TypeCode.String:
                            item.StrData = SqlTool.GetString(reader, string.Empty, SqlConstString.Field_StrData, null);
                            break;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 読み出したデータを現行システムのプロパティに格納します
        /// </summary>
        /// <param name="inputList"> 格納する現行システムプロパティ</param>
        /// <param name="list">テーブル情報</param>
        /// <returns>true 成功, false 失敗</returns>
        public static bool SetupProperty<T>(ref List<T> inputList, List<TblJobInfo> list) where T : BaseJobInfoItem
        {
            // A null table list returns false and leaves every item untouched.
            if (list != null)
            {
                // 整数のみのリストを作成
                List<T> listInt = inputList.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.Int);
                if (listInt != null)
                {
                    foreach (T item in listInt)
                    {
                        // A term missing from the table list writes default(T) into the item,
                        // overwriting what it held; a missing integer term, for example, sets
                        // DataInt to 0.
                        item.DataInt = ReadItem<int>(list, item.TermString);
                    }
                }

                // 浮動小数点のみのリストを作成
                List<T> listFloat = inputList.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.Float);
                if (listFloat != null)
                {
                    foreach (T item in listFloat)
                    {
                        item.DataDouble = ReadItem<double>(list, item.TermString);
                    }
                }

                // 文字列のみのリストを作成
                List<T> listString = inputList.FindAll(input => input.Data_Type == BaseJobInfoItem.DataType.String);
                if (listString != null)
                {
                    foreach (T item in listString)
                    {
                        // A missing string term sets DataString to null.
                        item.DataString = ReadItem<string>(list, item.TermString);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// JobInfoの値を更新（単一）
        /// </summary>
        /// <param name="list" >  引数に渡したい定義リスト</param>
        /// <param name="term" >  名前</param>
        /// <param name="value" >  値</param>
        public static void UpdateItem<T>(ref List<TblJobInfo> list, string term, T value)
        {

            // The list is created even when the term is empty and nothing is added to it.
            if (list == null)
            {
                list = new List<TblJobInfo>();
            }

            if (!string.IsNullOrEmpty(term))
            {
                TblJobInfo item = new TblJobInfo();
                item.Term = term;

                // T decides both the column and the checks. Int and double values are always
                // added, and a string only when it is non-null. Any other type throws
                // ArgumentException; for example, passing a float 1.5f has TypeCode Single and
                // throws.
                switch (Type.GetTypeCode(typeof(T)))
                {
                    // int
                    case TypeCode.Int32:
                        {
                            item.IntData = Util.Convert<T, int>(value);
                            list.Add(item);
                            break;
                        }
                    // double
                    case TypeCode.Double:
                        {
                            item.FloatData = Util.Convert<T, double>(value);
                            list.Add(item);
                            break;
                        }
                    // string
                    case TypeCode.String:
                        {
                            // A null string adds no entry, so a later UpdateToDB with this list
                            // leaves that term's stored row as it was.
                            if (value != null)
                            {
                                item.StrData = Util.Convert<T, string>(value);
                                list.Add(item);
                            }
                            break;
                        }
                    // invalid
                    default:
                        {
                            throw new ArgumentException();
                        }
                }
            }
        }
        /// <summary>
        /// リストから整数を取得に返します
        /// <para>  [in] T        型 *は必須* int, double, string</para>
        /// <para>  [in] list     テーブルリスト</para>
        /// <para>  [in] term     定義</para>
        /// </summary>
        /// <returns>取得した値</returns>
        private static T ReadItem<T>(List<TblJobInfo> list, string term)
        {
            // Starts as default(T), which is returned when the list is null, the term is empty, no
            // entry matches, or T is not int, double or string.
            T value = default(T);

            if (list != null && !string.IsNullOrEmpty(term))
            {
                // Find returns the first entry with this term, so with duplicate entries the
                // earliest added one wins.
                TblJobInfo ret = list.Find(input => input.Term == term);
                if (ret != null)
                {
                    switch (Type.GetTypeCode(typeof(T)))
                    {
                        // integer
                        case TypeCode.Int32:
                            value = Util.Convert<int?, T>(ret.IntData);
                            break;
                        // 浮動小数点
                        case TypeCode.Double:
                            value = Util.Convert<double?, T>(ret.FloatData);
                            break;
                        // 文字列
                        case TypeCode.String:
                            value = Util.Convert<string, T>(ret.StrData);
                            break;
                    }
                }
            }
            return value;
        }

        #endregion

        #region public static
        /// <summary>
        /// A fresh instance supplies the table name and key to the base generic; the rows to insert
        /// come only from list.
        /// </summary>
        public static bool AddToDB(DBConnection dbConnection, List<TblJobInfo> list)
        {
            TblJobInfo tbl = new TblJobInfo();
            // Term is the primary key, so inserting a term that already exists violates that key.
            // Rows that are already stored go through UpdateToDB instead.
            string sqlCmd = "INSERT INTO DefinitionList (Term, StrData, IntData, FloatData) VALUES (@Term, @StrData, @IntData, @FloatData)";

            return tbl.AddToDB<TblJobInfo>(dbConnection, list, sqlCmd);
        }

        public static bool UpdateToDB(DBConnection dbConnection, List<TblJobInfo> list)
        {
            TblJobInfo tbl = new TblJobInfo();
            // Term only selects the row, and all three data columns are rewritten from each entry.
            string sqlCommand = "UPDATE DefinitionList SET StrData = @StrData, IntData = @IntData, FloatData = @FloatData WHERE Term = @Term";

            return tbl.UpdateToDB<TblJobInfo>(dbConnection, sqlCommand, list);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblJobInfo item = new TblJobInfo();
            // The search condition is passed through as given, unlike in DeleteFromDB, which adds
            // the key name in front of it.
            return item.Count<TblJobInfo>(dbConnection, searchCondition);
        }
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblJobInfo item = new TblJobInfo();
            // The condition becomes KeyNameID, then a space, then the caller's text after
            // ConvertWildCard, so the caller supplies only what follows the key column.
            searchCondition = string.Format("{0} {1}", item.KeyNameID, SqlHelper.ConvertWildCard(searchCondition));
            return item.DeleteFromDB<TblJobInfo>(dbConnection, searchCondition);
        }
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblJobInfo item = new TblJobInfo();

            return item.GetPrimarykeyList<TblJobInfo>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region public

        /// <summary>
        /// DBに追加
        /// </summary>
        /// <param name="dbConnection">DBへの接続口</param>
        /// <returns>書込成功はtrue, 失敗はfalse</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false without touching the database; otherwise this row is
            // inserted through the list form of AddToDB.
            if (dbConnection != null)
            {
                List<TblJobInfo> list = new List<TblJobInfo>(1);
                list.Add(this);
                return TblJobInfo.AddToDB(dbConnection, list);
            }
            return false;
        }
        #endregion

        #region BaseTablesの実装

        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // Term is sized 32 to match its column in GetCreateTable, and the three data
            // parameters carry the same true flag as their columns there.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaTerm, SqlTool.DBItemType.String, 32);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaStrData, SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaIntData, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, SqlConstString.ParaFloatData, SqlTool.DBItemType.Double, true);
        }
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values come from the converted item's fields, not from this instance, so one
            // instance can bind every row in a list.
            TblJobInfo item = this.TConverter<T, TblJobInfo>(input);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaTerm, item.termField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaStrData, item.strDataField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaIntData, item.intDataField);
            SqlTool.SetObject(sqlCommand, SqlConstString.ParaFloatData, item.floatDataField);
        }

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first and the fields are set directly, bypassing the setters, so
            // a row that has just been read is not marked modified.
            this.Modified = false;
            this.termField = SqlTool.GetString(reader, this.KeyName, SqlConstString.Field_Term);
            this.strDataField = SqlTool.GetString(reader, this.KeyName, SqlConstString.Field_StrData, null);
            this.intDataField = SqlTool.GetInt(reader, this.KeyName, SqlConstString.Field_IntData);
            var obj = SqlTool.GetObject(reader, this.KeyName, SqlConstString.Field_FloatData);
            if (obj != null)
            {
                // The column is read as an object and converted to double, whatever numeric type
                // the reader boxes it as.
                this.floatDataField = Convert.ToDouble(obj);
            }
            else
            {
                // A NULL FloatData column becomes 0 rather than null, so FloatData is never null
                // after a row is read here.
                this.floatDataField = 0;
            }
        }
        /// <summary>
        /// Left empty because Term is supplied by the caller and is not generated by the database,
        /// so there is nothing to copy back.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
        }
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();
            SqlCreate.AddItem(ref list, SqlConstString.Field_Term, SqlTool.DBItemType.String, 32);
            // IsPrimaryKey is set on index 0, which is Term only because Term is added first;
            // reordering these calls would move the key to another column.
            list[0].IsPrimaryKey = true;
            SqlCreate.AddItem(ref list, SqlConstString.Field_StrData, SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref list, SqlConstString.Field_IntData, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref list, SqlConstString.Field_FloatData, SqlTool.DBItemType.Double, true);

            return SqlCreate.GetCreateTable(SqlConstString.Table_DefinitionList, list);
        }
        #endregion
    }

    public class BaseJobInfoItem
    {
        public BaseJobInfoItem(string termString, DataType dataType)
        {
            this.TermString = termString;
            this.Data_Type = dataType;
        }

        public string TermString { get; set; }
        public int TermData { get; set; }
        public enum DataType
        {
            Int = 0,
            Float,
            String,
        }
        public DataType Data_Type { get; set; }
        public int DataInt { get; set; }
        public double DataDouble { get; set; }
        public string DataString { get; set; }
    }
}
