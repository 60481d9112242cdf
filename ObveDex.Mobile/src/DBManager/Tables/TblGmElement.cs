/*
 * Maps one row of the GmElement table to an object and back, and exposes static helpers that
 * create a throwaway instance and hand the work to the generic methods it inherits from
 * BaseTables. Each property setter raises Modified only when the new value differs. The overridden
 * members are where this table's own details sit: they bind the named SQL parameters, copy the
 * fields into a command, fill the fields from a data reader, and copy the generated key back after
 * an insert. Those details must stay in step with the INSERT and UPDATE texts and with
 * GetCreateTable, which declares the same columns, the same nullable set and four foreign keys.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.DBManager.DBConnection;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// データベース[GmElement]
    /// </summary>
    internal class TblGmElement : BaseTables
    {
        #region 列名
        /// <summary>
        /// Column-name constants are declared for only four of the columns; every other column name
        /// appears as a literal in the SQL texts, the parameter setup and the reader calls, so a
        /// rename has to be made in each of those places.
        /// </summary>
        internal const string strElementName = "ElementName";
        internal const string strStartPntID = "StartPntID";
        internal const string strEndPntID = "EndPntID";
        internal const string strCumulativeDist = "CumulativeDist";
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblGmElement()
            : base("GmElement", "GmElementID")
        {
            // A fresh object holds key 0, which DeleteFromDB treats as not yet saved. Distance and
            // angle fields start at their DataEmpty markers, while the nullable members PI_ID,
            // LineName, Direction and A start at null. ElementName starts as an empty string
            // rather than null.
            this.gmElementIDField = 0;
            this.horizontalIDField = 0;
            this.elementNameField = "";
            this.startPntIDField = 0;
            this.endPntIDField = 0;
            this.cumulativeDistField = Distance.DataEmpty;
            this.pI_IDField = null;
            this.lineTypeField = LineElementType.StraightLine;
            this.lineNameField = null;
            this.directionField = null;
            this.r1Field = Distance.DataEmpty;
            this.r2Field = Distance.DataEmpty;
            this.aField = null;
            this.lengthField = Distance.DataEmpty;
            this.lengthExportField = false;
            this.tangentAngleField = Angle.DataEmpty;
            this.tangentAngleInputedField = false;
        }

        #region プロパティ

        /// <summary>
        /// These backing fields are written directly by the constructor and by OnReadFromDB, so
        /// those paths never touch Modified. Only the public setters raise the flag, and
        /// OnSetupDatas reads the fields without going through the properties.
        /// </summary>
        private int gmElementIDField;                   // GmElementID - GmElementID
        private int horizontalIDField;                  // HorizontalID - HorizontalID
        private string elementNameField;                // ElementName - ElementName
        private int startPntIDField;                    // StartPntID - StartPntID
        private int endPntIDField;                      // EndPntID - EndPntID
        private Distance cumulativeDistField;           // CumulativeDist - CumulativeDist
        private int? pI_IDField;                        // PI_ID - PI_ID
        private LineElementType lineTypeField;          // LineType - LineType
        private string lineNameField;                   // LineName - LineName
        private DirectionType? directionField;          // Direction - Direction
        private Distance r1Field;                       // R1 - R1
        private Distance r2Field;                       // R2 - R2
        private double? aField;                         // A - A
        private Distance lengthField;                   // Length - Length
        private bool lengthExportField;                 // LengthExport - LengthExport
        private Angle tangentAngleField;                // TangentAngle - TangentAngle
        private bool tangentAngleInputedField;          // TangentAngleInputed - TangentAngleInputed

        /// <summary>
        /// フィールド -  GmElementID
        /// </summary>
        public int GmElementID
        {
            get
            {
                return this.gmElementIDField;
            }
            // The setter is internal, so code outside the assembly can read the key but cannot set
            // it. Within the assembly, the key is also written directly by OnReadFromDB and by
            // OnSetupLastIndentity after an insert.
            internal set
            {
                // Modified goes up only on a real change, so assigning the value already held
                // leaves the object unmodified. Every other setter in this class follows the same
                // compare-then-flag pattern.
                if (this.gmElementIDField != value)
                {
                    this.gmElementIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  HorizontalID
        /// </summary>
        public int HorizontalID
        {
            get
            {
                return this.horizontalIDField;
            }
            set
            {
                if (this.horizontalIDField != value)
                {
                    this.horizontalIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  ElementName
        /// </summary>
        public string ElementName
        {
            get
            {
                return elementNameField;
            }
            set
            {
                // For strings, != compares contents, so assigning an equal string built elsewhere
                // does not mark the row modified. Null versus "" counts as a change.
                if (this.elementNameField != value)
                {
                    this.elementNameField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  StartPntID
        /// </summary>
        public int StartPntID
        {
            get
            {
                return this.startPntIDField;
            }
            set
            {
                if (this.startPntIDField != value)
                {
                    this.startPntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  EndPntID
        /// </summary>
        public int EndPntID
        {
            get
            {
                return this.endPntIDField;
            }
            set
            {
                if (this.endPntIDField != value)
                {
                    this.endPntIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  CumulativeDist
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                return this.cumulativeDistField;
            }
            set
            {
                // Distance is compared through its own != operator. Whether two empty markers
                // count as equal is decided by that type, not here.
                if (this.cumulativeDistField != value)
                {
                    this.cumulativeDistField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  PI_ID
        /// </summary>
        public int? PI_ID
        {
            get
            {
                return pI_IDField;
            }
            set
            {
                // Nullable comparison treats null and a value as different, and two nulls as
                // equal. Clearing PI_ID from 5 to null marks the row modified; setting null again
                // does not.
                if (this.pI_IDField != value)
                {
                    this.pI_IDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  LineType
        /// </summary>
        public LineElementType LineType
        {
            get
            {
                return this.lineTypeField;
            }
            set
            {
                if (this.lineTypeField != value)
                {
                    this.lineTypeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  LineName
        /// </summary>
        public string LineName
        {
            get
            {
                return lineNameField;
            }
            set
            {
                if (this.lineNameField != value)
                {
                    this.lineNameField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  Direction
        /// </summary>
        public DirectionType? Direction
        {
            get
            {
                return directionField;
            }
            set
            {
                // A nullable enum compares the same way as PI_ID: null to Left is a change, Left
                // to Left is not.
                if (this.directionField != value)
                {
                    this.directionField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  R1
        /// </summary>
        public Distance R1
        {
            get
            {
                return this.r1Field;
            }
            set
            {
                if (this.r1Field != value)
                {
                    this.r1Field = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  R2
        /// </summary>
        public Distance R2
        {
            get
            {
                return this.r2Field;
            }
            set
            {
                if (this.r2Field != value)
                {
                    this.r2Field = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  A
        /// </summary>
        public double? A
        {
            get
            {
                return aField;
            }
            set
            {
                if (this.aField != value)
                {
                    this.aField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  Length
        /// </summary>
        public Distance Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                if (this.lengthField != value)
                {
                    this.lengthField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  LengthExport
        /// </summary>
        public bool LengthExport
        {
            get
            {
                return this.lengthExportField;
            }
            set
            {
                if (this.lengthExportField != value)
                {
                    this.lengthExportField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  TangentAngle
        /// </summary>
        public Angle TangentAngle
        {
            get
            {
                return this.tangentAngleField;
            }
            set
            {
                if (this.tangentAngleField != value)
                {
                    this.tangentAngleField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// フィールド -  TangentAngleInputed
        /// </summary>
        public bool TangentAngleInputed
        {
            get
            {
                return this.tangentAngleInputedField;
            }
            set
            {
                if (this.tangentAngleInputedField != value)
                {
                    this.tangentAngleInputedField = value;
                    Modified = true;
                }
            }
        }

        #endregion


        #region データベース アクセス

        /// <summary>
        /// GmElementオブジェット 新規追加
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="list">保存するリスト</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblGmElement> list)
        {
            TblGmElement work = new TblGmElement();
            // The column list leaves out GmElementID, so the database assigns the key.
            // OnSetupLastIndentity later copies the new value back into the object. Every @name
            // here must also be bound in OnSetupParameters and filled in OnSetupDatas.
            const string sqlAddToDB = "INSERT INTO GmElement (HorizontalID, ElementName, StartPntID, EndPntID, CumulativeDist, PI_ID, LineType, LineName, Direction, R1, R2, A, Length, LengthExport, TangentAngle, TangentAngleInputed) " +
                                "VALUES (@HorizontalID, @ElementName, @StartPntID, @EndPntID, @CumulativeDist, @PI_ID, @LineType, @LineName, @Direction, @R1, @R2, @A, @Length, @LengthExport, @TangentAngle, @TangentAngleInputed)";

            // The instance made here only gives access to the inherited generic method and carries
            // no row data. The rows come from list.
            return work.AddToDB<TblGmElement>(dbConnection, list, sqlAddToDB);
        }

        /// <summary>
        /// GmElementオブジェクト 全てのフィールドをコピーして保存する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="list">保存するリスト</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblGmElement> list)
        {
            TblGmElement work = new TblGmElement();
            // The static method groups CalcDiffID, AddToDB and DeleteFromDB are passed into the
            // base copy routine, which decides how and when to call them.
            return work.CopyToDB<TblGmElement>(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// 差分IDを求める 
        /// </summary>
        /// <param name="item">GmElement</param>
        /// <param name="id">基準ID</param>
        /// <returns>GmElementID - 基準ID</returns>
        private static int CalcDiffID(TblGmElement item, int id)
        {
            // This gives the offset of a row's key from a base key. For example, GmElementID 15
            // with id 10 returns 5, and GmElementID 8 with id 10 returns -3. No range check is
            // done.
            return item.GmElementID - id;
        }

        /// <summary>
        /// GmElementテーブルから取得する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="gmElementID">GmElementID</param>
        /// <returns>GmElement, 存在しない場合はnull</returns>
        public static TblGmElement ReadFromDB(DBConnection dbConnection, int gmElementID)
        {
            TblGmElement work = new TblGmElement();
            return work.ReadFromDB<TblGmElement>(dbConnection, gmElementID);
        }

        /// <summary>
        /// GmElementテーブルを検索する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <returns>検索結果リスト</returns>
        public static List<TblGmElement> SearchDB(DBConnection dbConnection)
        {
            TblGmElement work = new TblGmElement();
            // A null search condition means no filter. The ordering string comes from
            // GetOrderCommandUp on the throwaway instance.
            return work.SearchDB<TblGmElement>(dbConnection, null, work.GetOrderCommandUp());
        }

        /// <summary>
        /// GmElementテーブルを検索する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="searchCondition">検索条件(AND OR 演算子を含む)、nullの場合は検索条件なし</param>
        /// <param name="orderCondition">並び順、ソートの列名のみOrderDescで昇順、OrderAscで降順、nullで並び順を規定しない</param>
        /// <returns>検索結果リスト</returns>
        public static List<TblGmElement> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblGmElement work = new TblGmElement();
            // searchCondition and orderCondition are passed through unchanged to the base method,
            // so their text goes into whatever SQL that method builds.
            return work.SearchDB<TblGmElement>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// GmElementテーブルの件数を検索する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="searchCondition">検索条件(AND OR 演算子を含む)、nullの場合は検索条件なし</param>
        /// <returns>件数, 失敗の場合は-1</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblGmElement work = new TblGmElement();
            // Like the other static helpers, this one only supplies the concrete type to the
            // inherited generic method.
            return work.Count<TblGmElement>(dbConnection, searchCondition);
        }

        /// <summary>
        /// GmElementの情報を削除する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="gmElementID">GmElementID</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int gmElementID)
        {
            TblGmElement work = new TblGmElement();
            // This overload deletes by key. The overload below deletes by condition and returns a
            // count rather than a bool.
            return work.DeleteFromDB<TblGmElement>(dbConnection, gmElementID);
        }

        /// <summary>
        /// GmElementの情報を削除する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="searchCondition">検索条件(AND OR 演算子を含む)、nullの場合は検索条件なし</param>
        /// <returns>削除した件数(失敗の場合は-1)</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblGmElement work = new TblGmElement();
            // A null searchCondition means no condition, per the comment above. What that deletes
            // depends on the base method.
            return work.DeleteFromDB<TblGmElement>(dbConnection, searchCondition);
        }

        /// <summary>
        /// PKキーのリストを取得する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <param name="searchCondition">検索条件(AND OR 演算子を含む)、nullの場合は検索条件なし</param>
        /// <param name="desc">true: 降順, false: 昇順</param>
        /// <returns>PKIDリスト、I失敗の場合はnull</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblGmElement work = new TblGmElement();
            // desc picks the sort direction of the returned key list. The base method does the
            // query.
            return work.GetPrimarykeyList<TblGmElement>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// GmElementオブジェクトを保存する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // This is the only SQL text here that names GmElementID, and it appears in the WHERE
            // clause. For that reason OnSetupParameters and OnSetupDatas add @GmElementID only
            // when isUpdate is true. The SET list must stay in step with the INSERT column list.
            const string sqlUpdateToDB = "UPDATE GmElement " +
                                         "SET HorizontalID = @HorizontalID, ElementName = @ElementName, StartPntID = @StartPntID, EndPntID = @EndPntID, CumulativeDist = @CumulativeDist, PI_ID = @PI_ID, LineType = @LineType," +
                                         " LineName = @LineName, Direction = @Direction, R1 = @R1, R2 = @R2, A = @A, Length = @Length, LengthExport = @LengthExport, TangentAngle = @TangentAngle, TangentAngleInputed = @TangentAngleInputed " +
                                         "WHERE GmElementID = @GmElementID";

            // This calls the inherited instance UpdateToDB with the SQL text, not this method
            // again, because the argument types select the base overload.
            return UpdateToDB(dbConnection, sqlUpdateToDB);
        }

        /// <summary>
        /// GmElementオブジェット 新規追加
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // With a null connection, false is returned at once and nothing else is touched.
            if (dbConnection != null)
            {
                // A one-item list lets a single object go through the same static batch insert
                // that AddToDB(dbConnection, list) uses.
                List<TblGmElement> work = new List<TblGmElement>(1);
                work.Add(this);

                return AddToDB(dbConnection, work);
            }

            return false;
        }

        /// <summary>
        /// GmElementの情報を削除する
        /// </summary>
        /// <param name="dbConnection">DB接続</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of 0 or less, such as the constructor default of 0 on an object never saved or
            // read, returns false without calling the database.
            if ((dbConnection != null) && (this.gmElementIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, this.gmElementIDField);
                // Modified is raised whatever ret holds, including when the delete fails. The
                // in-memory key is left as it was.
                Modified = true;

                return ret;
            }

            return false;
        }
        #endregion

    
        #region データベース アクセスのオーバーライド

        /// <summary>
        /// 保存/更新用のパラメータを準備
        /// </summary>
        /// <param name="dbConnection">DB情報</param>
        /// <param name="sqlCommand">SQLコマンド</param>
        /// <param name="isUpdate">true:更新時</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // 更新の場合のみパラメータ設定
            if (isUpdate)
            {
                // The key parameter is bound only for updates, where it feeds the WHERE clause.
                // The INSERT text has no @GmElementID.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GmElementID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ElementName", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StartPntID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EndPntID", SqlTool.DBItemType.Int);
            // Distance values are bound as Double, matching the Double column type declared in
            // GetCreateTable.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            // The trailing true is passed for exactly six parameters: PI_ID, LineName, Direction,
            // R1, R2 and A. GetCreateTable passes true for the same six columns. Keep both lists
            // matched when a column's nullability changes.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PI_ID", SqlTool.DBItemType.Int, true);
            // LineType and Direction are enums but are bound as Int. OnReadFromDB casts the stored
            // integers back to the enum types.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LineType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LineName", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Direction", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@R1", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@R2", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@A", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Length", SqlTool.DBItemType.Double);
            // Both bool fields go in as Bit, matching their declared column type.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LengthExport", SqlTool.DBItemType.Bit);
            // TangentAngle is bound as Double and filled through SetAngle in OnSetupDatas.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TangentAngle", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TangentAngleInputed", SqlTool.DBItemType.Bit);
    }

        /// <summary>
        /// 保存/更新用のデータを準備
        /// </summary>
        /// <typeparam name="T">対象のオブジェクト</typeparam>
        /// <param name="dbConnection">DB情報</param>
        /// <param name="sqlCommand">SQLコマンド</param>
        /// <param name="isUpdate">true:更新時</param>
        /// <param name="input">入力するオブジェクト</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter turns the generic input into this type. The values are then taken from
            // item, not from this, so one instance can fill a command for any row in a batch.
            TblGmElement item = this.TConverter<T, TblGmElement>(input);

            // 更新の場合のみパラメータ設定
            if (isUpdate)
            {
                // This fill mirrors the bind in OnSetupParameters. A name filled without a
                // matching bind, or bound without a fill, would leave the two methods out of step.
                SqlTool.SetObject(sqlCommand, "@GmElementID", item.gmElementIDField);
            }
            SqlTool.SetObject(sqlCommand, "@HorizontalID", item.horizontalIDField);
            SqlTool.SetObject(sqlCommand, "@ElementName", item.elementNameField);
            SqlTool.SetObject(sqlCommand, "@StartPntID", item.startPntIDField);
            SqlTool.SetObject(sqlCommand, "@EndPntID", item.endPntIDField);
            // Distance and Angle fields go through SetDistance and SetAngle rather than SetObject.
            // How the DataEmpty markers are written is decided by those helpers.
            SqlTool.SetDistance(sqlCommand, "@CumulativeDist", item.cumulativeDistField);
            // Nullable ints, enums, doubles and strings are passed to SetObject as they are, so a
            // null field reaches SetObject as null.
            SqlTool.SetObject(sqlCommand, "@PI_ID", item.pI_IDField);
            SqlTool.SetObject(sqlCommand, "@LineType", item.lineTypeField);
            SqlTool.SetObject(sqlCommand, "@LineName", item.lineNameField);
            SqlTool.SetObject(sqlCommand, "@Direction", item.directionField);
            SqlTool.SetDistance(sqlCommand, "@R1", item.r1Field);
            SqlTool.SetDistance(sqlCommand, "@R2", item.r2Field);
            SqlTool.SetObject(sqlCommand, "@A", item.aField);
            SqlTool.SetDistance(sqlCommand, "@Length", item.lengthField);
            SqlTool.SetObject(sqlCommand, "@LengthExport", item.lengthExportField);
            SqlTool.SetAngle(sqlCommand, "@TangentAngle", item.tangentAngleField);
            SqlTool.SetObject(sqlCommand, "@TangentAngleInputed", item.tangentAngleInputedField);
        }

        /// <summary>
        /// DBから読み出した内容を変数に格納
        /// </summary>
        /// <param name="reader">読み出したデータ</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first, and every field below is assigned directly rather than
            // through a setter. That way a freshly read row stays unmodified.
            Modified = false;
            // Every getter receives KeyName from the base class along with the column name.
            this.gmElementIDField = SqlTool.GetInt(reader, this.KeyName, "GmElementID");
            this.horizontalIDField = SqlTool.GetInt(reader, this.KeyName, "HorizontalID");
            this.elementNameField = SqlTool.GetString(reader, this.KeyName, "ElementName");
            this.startPntIDField = SqlTool.GetInt(reader, this.KeyName, "StartPntID");
            this.endPntIDField = SqlTool.GetInt(reader, this.KeyName, "EndPntID");
            this.cumulativeDistField = SqlTool.GetDistance(reader, this.KeyName, "CumulativeDist");
            this.pI_IDField = SqlTool.GetIntNull(reader, this.KeyName, "PI_ID");
            // The integer is cast to LineElementType without a range check. C# allows any integer
            // in an enum cast, so an unknown stored value becomes an unnamed enum value rather
            // than an error.
            this.lineTypeField = (LineElementType)SqlTool.GetInt(reader, this.KeyName, "LineType");
            // The extra null argument is the value used for LineName. ElementName's read above
            // passes no such argument.
            this.lineNameField = SqlTool.GetString(reader, this.KeyName, "LineName", null);
            // Direction is read as a nullable int first, so a null column stays null instead of
            // being cast.
            int? direction = SqlTool.GetIntNull(reader, this.KeyName, "Direction");
            // A stored 2, for example, becomes (DirectionType)2, while null stays null, keeping
            // the optional direction intact.
            this.directionField = direction == null ? (DirectionType?)null : (DirectionType)direction;
            // R1 and R2 are read with GetDistance, the same getter as the non-nullable distance
            // columns, even though their columns accept null.
            this.r1Field = SqlTool.GetDistance(reader, this.KeyName, "R1");
            this.r2Field = SqlTool.GetDistance(reader, this.KeyName, "R2");
            // A is read with the nullable double getter, matching its double? field.
            this.aField = SqlTool.GetDoubleNull(reader, this.KeyName, "A");
            this.lengthField = SqlTool.GetDistance(reader, this.KeyName, "Length");
            // LengthExport and TangentAngleInputed are Bit columns read back as bool.
            this.lengthExportField = SqlTool.GetBool(reader, this.KeyName, "LengthExport");
            this.tangentAngleField = SqlTool.GetAngle(reader, this.KeyName, "TangentAngle");
            this.tangentAngleInputedField = SqlTool.GetBool(reader, this.KeyName, "TangentAngleInputed");
        }

        /// <summary>
        /// DBに保存した場合の最後の自動インクリメントの値を取得して、入力オブジェクトに反映する
        /// </summary>
        /// <typeparam name="T">入力オブジェクト</typeparam>
        /// <param name="dbConnection">DB情報</param>
        /// <param name="input">入力するオブジェクト</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // The identity comes from GetLastIndentity on the same connection. The key is written
            // into the converted input object, not into this throwaway instance, so the caller's
            // object ends up with its new GmElementID.
            this.TConverter<T, TblGmElement>(input).gmElementIDField = GetLastIndentity(dbConnection);
        }

        #endregion

        #region テーブルの作成

        /// <summary>
        /// テーブルの作成
        /// </summary>
        /// <param name="type">DBタイプ</param>
        /// <returns>テーブルの作成SQL, SQLコマンド</returns>
        internal static string GetCreateTable(DataBaseType type)
        {
            // The primary key, the columns and the foreign-key constraints are collected in order
            // into one list and turned into a single CREATE TABLE text at the end.
            List<SqlCreate> items = new List<SqlCreate>();
            // GmElementID is declared as the primary key. The INSERT text never supplies it, so
            // its value comes from the database.
            SqlCreate.AddPrimaryKey(ref items, "GmElementID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref items, "HorizontalID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref items, "ElementName", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref items, "StartPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref items, "EndPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref items, "CumulativeDist", SqlTool.DBItemType.Double);
            // PI_ID, LineName, Direction, R1, R2 and A are declared nullable. Every other column,
            // including Length and TangentAngle, is added without that flag.
            SqlCreate.AddItem(ref items, "PI_ID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref items, "LineType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref items, "LineName", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref items, "Direction", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref items, "R1", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref items, "R2", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref items, "A", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref items, "Length", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref items, "LengthExport", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref items, "TangentAngle", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref items, "TangentAngleInputed", SqlTool.DBItemType.Bit);
            // HorizontalID is tied to the Horizontal table. The two-argument form names no
            // referenced column.
            SqlCreate.AddConstraint(ref items, "HorizontalID", "Horizontal");
            // Both endpoint columns reference ElementPnt through ElementPntID, so each element row
            // points to two point rows.
            SqlCreate.AddConstraint(ref items, "EndPntID", "ElementPnt", "ElementPntID");
            SqlCreate.AddConstraint(ref items, "StartPntID", "ElementPnt", "ElementPntID");
            // PI_ID references PI and is also a nullable column, so an element can be stored
            // without a PI link.
            SqlCreate.AddConstraint(ref items, "PI_ID", "PI");

            // The finished text is returned rather than run here. The caller decides when to
            // execute it against the database of the given type.
            return SqlCreate.GetCreateTable("GmElement", items);
        }

        #endregion
    }
}
