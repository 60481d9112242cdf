/*
 * Maps one row of the Horizontal table onto an object and moves it to and from the database
 * through BaseTables. Each property setter sets Modified only when the new value differs.
 * OnReadFromDB fills the fields directly and then leaves Modified false, so a freshly read object
 * counts as unchanged. Static members create a throwaway instance to reach the base-class generic
 * read, search, count, delete and key-list helpers, while the instance AddToDB, UpdateToDB and
 * DeleteFromDB act on this row. Writes use SQL text with named parameters that OnSetupParameters
 * declares and OnSetupDatas fills, so the names must agree across the command strings, both hooks
 * and GetCreateTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// Horizontalテーブル処理を行なう
    /// </summary>
    internal class TblHorizontal : BaseTables
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblHorizontal() : base("Horizontal", "HorizontalID")
        {
            // Integer values start at 0 and every Distance and Angle at its DataEmpty marker, so a
            // new object holds no measured value. Name starts as an empty string but Note as null,
            // and Method and InputStat start at Element and Undone.
            horizontalIDField = 0;
            nameField = "";
            startStationNOField = 0;
            startAddDistField = Distance.DataEmpty;
            cumulativeDistField = Distance.DataEmpty;
            tangentAngleField = Angle.DataEmpty;
            lengthToIPField = Distance.DataEmpty;
            endStationNOField = 0;
            endAddDistField = Distance.DataEmpty;
            lengthField = Distance.DataEmpty;
            methodField = HorizontalMethod.Element;
            noteField = null;
            intervalMainField = Distance.DataEmpty;
            intervalSubField = Distance.DataEmpty;
            inputStatField = InputStat.Undone;
        }

        /// <summary>
        /// 水平ID
        /// </summary>
        public int HorizontalID
        {
            get
            {
                return horizontalIDField;
            }

            set
            {
                // Assigning the value already held leaves Modified as it is. For example, setting
                // 7 over 7 marks nothing, while setting 8 over 7 stores 8 and sets Modified.
                if (horizontalIDField != value)
                {
                    horizontalIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return nameField;
            }

            set
            {
                // String != compares content, so assigning an equal string, or null over null,
                // leaves Modified unchanged.
                if (nameField != value)
                {
                    nameField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 始点STA
        /// </summary>
        public int StartStationNO
        {
            get
            {
                return startStationNOField;
            }

            set
            {
                if (startStationNOField != value)
                {
                    startStationNOField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 始点STA加算距離
        /// </summary>
        public Distance StartAddDist
        {
            get
            {
                return startAddDistField;
            }

            set
            {
                // The test uses Distance's != operator, and only a value that differs by that
                // operator is stored and flags Modified.
                if (startAddDistField != value)
                {
                    startAddDistField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// IPの累積距離
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                return cumulativeDistField;
            }

            set
            {
                if (cumulativeDistField != value)
                {
                    cumulativeDistField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// IP接線角
        /// </summary>
        public Angle TangentAngle
        {
            get
            {
                return tangentAngleField;
            }

            set
            {
                // Like the Distance properties, this relies on Angle's != operator to decide
                // whether Modified is set.
                if (tangentAngleField != value)
                {
                    tangentAngleField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// IPまでの距離
        /// </summary>
        public Distance LengthToIP
        {
            get
            {
                return lengthToIPField;
            }

            set
            {
                if (lengthToIPField != value)
                {
                    lengthToIPField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 終了STA
        /// </summary>
        public int EndStationNO
        {
            get
            {
                return endStationNOField;
            }

            set
            {
                if (endStationNOField != value)
                {
                    endStationNOField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 終了STA加算距離
        /// </summary>
        public Distance EndAddDist
        {
            get
            {
                return endAddDistField;
            }

            set
            {
                if (endAddDistField != value)
                {
                    endAddDistField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 測設ライン長さ
        /// </summary>
        public Distance Length
        {
            get
            {
                return lengthField;
            }

            set
            {
                // Length is saved as a Double column, the same type as the other Distance
                // properties.
                if (lengthField != value)
                {
                    lengthField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 測設設定方式
        /// </summary>
        public HorizontalMethod Method
        {
            get
            {
                return methodField;
            }

            set
            {
                // The enum value is written and read as an integer column named Method.
                if (methodField != value)
                {
                    methodField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 備考
        /// </summary>
        public string Note
        {
            get
            {
                return noteField;
            }

            set
            {
                // Null is Note's starting value, and null is also the last argument passed to
                // GetString when Note is read back.
                if (noteField != value)
                {
                    noteField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// STA間隔(メイン)
        /// </summary>
        public Distance IntervalMain
        {
            get
            {
                return intervalMainField;
            }

            set
            {
                if (intervalMainField != value)
                {
                    intervalMainField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// STA間隔（補足）
        /// </summary>
        public Distance IntervalSub
        {
            get
            {
                return intervalSubField;
            }

            set
            {
                // IntervalSub is one of two columns given the extra true argument in both
                // parameter and schema setup, and it is written with SetDistance rather than
                // SetObject.
                if (intervalSubField != value)
                {
                    intervalSubField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 入力状況
        /// </summary>
        public InputStat InputStat
        {
            get
            {
                return inputStatField;
            }

            set
            {
                // InputStat is stored in an Int column and cast back to the enum on reading.
                if (inputStatField != value)
                {
                    inputStatField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// DBに追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblHorizontal> list)
        {
            // The new instance only gives access to the base-class AddToDB, which receives the
            // whole list together with the INSERT text.
            TblHorizontal search = new TblHorizontal();
            // The fifteen columns and @names here must match OnSetupParameters and OnSetupDatas.
            // The CreateMethod column from GetCreateTable is not among them.
            string createCommand =
                "INSERT INTO Horizontal (HorizontalID, Name, StartStationNO, StartAddDist, " +
                "CumulativeDist, TangentAngle, LengthToIP, EndStationNO, EndAddDist, Length, Method, " +
                "Note, IntervalMain, IntervalSub, InputStat) " +
                "VALUES (@HorizontalID, @Name, @StartStationNO, @StartAddDist, @CumulativeDist, @TangentAngle, @LengthToIP, " +
                "@EndStationNO, @EndAddDist, @Length, @Method, @Note, @IntervalMain, @IntervalSub, @InputStat)";

            // The list can hold one or many objects; the instance AddToDB wraps a single object in
            // a one-item list and reaches the database through this same path.
            return search.AddToDB(dbConnection, list, createCommand);
        }

        /// <summary>
        /// DBから読込み
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="horizontalID"></param>
        /// <returns></returns>
        public static TblHorizontal ReadFromDB(DBConnection dbConnection, int horizontalID)
        {
            TblHorizontal search = new TblHorizontal();
            // The cast calls the base class's generic ReadFromDB by key, not this class's static
            // method of the same name.
            return ((BaseTables)search).ReadFromDB<TblHorizontal>(dbConnection, horizontalID);
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public static List<TblHorizontal> SearchDB(DBConnection dbConnection)
        {
            TblHorizontal search = new TblHorizontal();
            // With a null search condition, the sort order comes from the throwaway instance's
            // GetOrderCommandUp.
            return ((BaseTables)search).SearchDB<TblHorizontal>(dbConnection, null, search.GetOrderCommandUp());
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <param name="orderCondition"></param>
        /// <returns></returns>
        public static List<TblHorizontal> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblHorizontal search = new TblHorizontal();
            // Both condition strings pass through unchanged as SQL fragments to the base search.
            return ((BaseTables)search).SearchDB<TblHorizontal>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblHorizontal search = new TblHorizontal();
            // The base-class Count receives the condition text as given and returns an int.
            return ((BaseTables)search).Count<TblHorizontal>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="horizontalID"></param>
        /// <returns></returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int horizontalID)
        {
            TblHorizontal search = new TblHorizontal();
            // This deletes by key; the instance DeleteFromDB calls this overload with its own
            // HorizontalID.
            return ((BaseTables)search).DeleteFromDB<TblHorizontal>(dbConnection, horizontalID);
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblHorizontal search = new TblHorizontal();
            // This overload deletes by condition text and returns an int from the base class
            // instead of a bool.
            return ((BaseTables)search).DeleteFromDB<TblHorizontal>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DBの表示しているプライマリーキーの一覧を取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <param name="desc">trueで降順、falseで昇順</param>
        /// <returns></returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, Boolean desc)
        {
            TblHorizontal search = new TblHorizontal();
            // The desc flag picks the order of the returned keys: true gives descending and false
            // gives ascending.
            return ((BaseTables)search).GetPrimarykeyList<TblHorizontal>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // HorizontalID appears only in the WHERE clause, so an update never changes a row's
            // key. The row written is the one whose key equals this object's current HorizontalID.
            string updateCommand =
                "UPDATE Horizontal SET Name = @Name, StartStationNO = @StartStationNO, StartAddDist = @StartAddDist, " +
                "CumulativeDist = @CumulativeDist, TangentAngle = @TangentAngle, LengthToIP = @LengthToIP, EndStationNO = @EndStationNO, " +
                "EndAddDist = @EndAddDist, Length = @Length, Method = @Method, Note = @Note, IntervalMain = @IntervalMain, IntervalSub = @IntervalSub, " +
                "InputStat = @InputStat " +
                "WHERE HorizontalID = @HorizontalID";
            // The base-class overload that takes a command string runs the update for this object.
            return UpdateToDB(dbConnection, updateCommand);
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false without touching the database.
            if (dbConnection != null)
            {
                // Wrapping this object in a one-item list lets single inserts share the batch path
                // of the static AddToDB.
                List<TblHorizontal> tblHorizontals = new List<TblHorizontal>(1);
                tblHorizontals.Add(this);
                return AddToDB(dbConnection, tblHorizontals);
            }
            return false;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                // An ID of 0 or less issues no delete. For example, a new object with HorizontalID
                // 0 returns false, while ID 5 deletes by key 5.
                if (horizontalIDField > 0)
                {
                    bool isDel = DeleteFromDB(dbConnection, horizontalIDField);
                    // Modified becomes true after the call whether isDel is true or false.
                    Modified = true;
                    return isDel;
                }
            }
            return false;
        }

        /// <summary>
        /// パラメータの設定処理（派生先で実装）
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="isUpdate">検索オブジェクトの為、updateはありません</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate)
        {
            // Declares each @name used by the INSERT and UPDATE text with its column type. The
            // isUpdate argument is not consulted, so one set of parameters serves both commands.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StartStationNO", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StartAddDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TangentAngle", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@LengthToIP", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EndStationNO", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EndAddDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Length", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Method", SqlTool.DBItemType.Int);
            // Note and IntervalSub take an extra true argument, and the same two columns get true
            // in GetCreateTable, so the two lists line up column for column.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@IntervalMain", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@IntervalSub", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@InputStat", SqlTool.DBItemType.Int);

        }

        /// <summary>
        /// データの設定処理
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="isUpdate">検索オブジェクトの為、updateはありません</param>
        /// <param name="input"></param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref System.Data.Common.DbCommand sqlCommand, bool isUpdate, T input)
        {
            // The input arrives as T and is converted to TblHorizontal. Values are taken from its
            // private fields, not its properties, so Modified is neither read nor changed.
            TblHorizontal data = TConverter<T, TblHorizontal>(input);
            SqlTool.SetObject(sqlCommand, "@HorizontalID", data.horizontalIDField);
            SqlTool.SetObject(sqlCommand, "@Name", data.nameField);
            SqlTool.SetObject(sqlCommand, "@StartStationNO", data.startStationNOField);
            SqlTool.SetObject(sqlCommand, "@StartAddDist", data.startAddDistField);
            SqlTool.SetObject(sqlCommand, "@CumulativeDist", data.cumulativeDistField);
            SqlTool.SetObject(sqlCommand, "@TangentAngle", data.tangentAngleField);
            SqlTool.SetObject(sqlCommand, "@LengthToIP", data.lengthToIPField);
            SqlTool.SetObject(sqlCommand, "@EndStationNO", data.endStationNOField);
            SqlTool.SetObject(sqlCommand, "@EndAddDist", data.endAddDistField);
            SqlTool.SetObject(sqlCommand, "@Length", data.lengthField);
            SqlTool.SetObject(sqlCommand, "@Method", data.methodField);
            SqlTool.SetObject(sqlCommand, "@Note", data.noteField);
            SqlTool.SetObject(sqlCommand, "@IntervalMain", data.intervalMainField);
            // IntervalSub alone goes through SetDistance instead of SetObject, in line with its
            // extra flag in OnSetupParameters.
            SqlTool.SetDistance(sqlCommand, "@IntervalSub", data.intervalSubField);
            SqlTool.SetObject(sqlCommand, "@InputStat", data.inputStatField);
        }

        /// <summary>
        /// DBアクセスした結果の代入処理（派生先で実装）
        /// </summary>
        /// <param name="reader"></param>
        internal override void OnReadFromDB(System.Data.Common.DbDataReader reader)
        {
            // Modified is cleared first, and the fields below are assigned directly rather than
            // through the setters, so the object leaves this method marked as unchanged.
            Modified = false;
            this.horizontalIDField = SqlTool.GetInt(reader, KeyName, "HorizontalID");
            this.nameField = SqlTool.GetString(reader, KeyName, "Name");
            this.startStationNOField = SqlTool.GetInt(reader, KeyName, "StartStationNO");
            this.startAddDistField = SqlTool.GetDistance(reader, KeyName, "StartAddDist");
            this.cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            this.tangentAngleField = SqlTool.GetAngle(reader, KeyName, "TangentAngle");
            this.lengthToIPField = SqlTool.GetDistance(reader, KeyName, "LengthToIP");
            this.endStationNOField = SqlTool.GetInt(reader, KeyName, "EndStationNO");
            this.endAddDistField = SqlTool.GetDistance(reader, KeyName, "EndAddDist");
            this.lengthField = SqlTool.GetDistance(reader, KeyName, "Length");
            // The stored integer is cast back to the enum, and a C# enum cast accepts any integer,
            // including one that has no named member.
            this.methodField = (HorizontalMethod)SqlTool.GetInt(reader, KeyName, "Method");
            // Note alone passes null as an extra argument to GetString, which matches its null
            // starting value in the constructor.
            this.noteField = SqlTool.GetString(reader, KeyName, "Note", null);
            this.intervalMainField = SqlTool.GetDistance(reader, KeyName, "IntervalMain");
            // IntervalSub is read with the same GetDistance call as the other distances, even
            // though it is written with SetDistance.
            this.intervalSubField = SqlTool.GetDistance(reader, KeyName, "IntervalSub");
            this.inputStatField = (InputStat)SqlTool.GetInt(reader, KeyName, "InputStat");
        }

        /// <summary>
        /// End処理をしていない変数を取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="input"></param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
        }

        /// <summary>
        /// DB作成コマンド出力
        /// </summary>
        /// <param name="type">出力DBのタイプ</param>
        /// <returns></returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            // Schema entries are added in column order, and the types and true flags mirror
            // OnSetupParameters. CreateMethod is an extra column that this class's INSERT, UPDATE
            // and read do not mention.
            List<SqlCreate> sqlCreates = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref sqlCreates, "HorizontalID", SqlTool.DBItemType.Int, false);
            SqlCreate.AddItem(ref sqlCreates, "Name", SqlTool.DBItemType.String);
            SqlCreate.AddItem(ref sqlCreates, "StartStationNO", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlCreates, "StartAddDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "CumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "TangentAngle", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "LengthToIP", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "EndStationNO", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlCreates, "EndAddDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "Length", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "Method", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlCreates, "Note", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref sqlCreates, "IntervalMain", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlCreates, "IntervalSub", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref sqlCreates, "InputStat", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlCreates, "CreateMethod", SqlTool.DBItemType.Int, true);

            // Passes HorizontalID, the Alignment table and its AlignmentID column to
            // AddConstraint, tying each Horizontal key to that table.
            SqlCreate.AddConstraint(ref sqlCreates, "HorizontalID", "Alignment", "AlignmentID");
            // The finished column and constraint list is turned into CREATE TABLE text for the
            // table name Horizontal.
            return SqlCreate.GetCreateTable("Horizontal", sqlCreates);
        }

        /// <summary>
        /// 水平ID
        /// </summary>
        private int horizontalIDField;

        /// <summary>
        /// 名称
        /// </summary>
        private string nameField;

        /// <summary>
        /// 始点STA
        /// </summary>
        private int startStationNOField;

        /// <summary>
        /// 始点STA加算距離
        /// </summary>
        private Distance startAddDistField;

        /// <summary>
        /// IPの累積距離
        /// </summary>
        private Distance cumulativeDistField;

        /// <summary>
        /// IP接線角
        /// </summary>
        private Angle tangentAngleField;

        /// <summary>
        /// IPまでの距離
        /// </summary>
        private Distance lengthToIPField;

        /// <summary>
        /// 終了STA
        /// </summary>
        private int endStationNOField;

        /// <summary>
        /// 終了STA加算距離
        /// </summary>
        private Distance endAddDistField;

        /// <summary>
        /// 測設ライン長さ
        /// </summary>
        private Distance lengthField;

        /// <summary>
        /// 測設設定方式
        /// </summary>
        private HorizontalMethod methodField;

        /// <summary>
        /// 備考
        /// </summary>
        private string noteField;

        /// <summary>
        /// STA間隔(メイン)
        /// </summary>
        private Distance intervalMainField;

        /// <summary>
        /// STA間隔（補足）
        /// </summary>
        private Distance intervalSubField;

        /// <summary>
        /// 入力状況フラグ
        /// </summary>
        private InputStat inputStatField;
    }
}
