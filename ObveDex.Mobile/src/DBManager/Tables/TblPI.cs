/*
 * Maps one row of the PI table to an object and back, keyed by PI_ID and linked to a Horizontal
 * row through HorizontalID. Each property setter stores a value and sets the base Modified flag
 * only when the value really changes. OnReadFromDB fills the fields from a reader row and leaves
 * Modified false. The static methods build a throwaway instance so the inherited generic helpers
 * know the table and key. Those helpers drive the parameter, data and identity hooks overridden at
 * the end. PI_ID comes from the caller: the INSERT names it, and the identity hook does nothing,
 * so it must be set before AddToDB.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>平面線形中PI(交点)情報テーブル</summary>
    internal class TblPI : BaseTables
    {
        /// <summary>
        /// Primary key. It is written as given on INSERT and is never read back from the database,
        /// so the caller must assign it first. A value of 0 is the constructor default, and the
        /// instance DeleteFromDB refuses to act on it.
        /// </summary>
        private int pI_IDField;
        private int horizontalIDField;
        private IPType iPTypeField;
        /// <summary>
        /// Nullable, so a missing direction is stored as NULL; the Direction column and its
        /// parameter are both declared nullable.
        /// </summary>
        private DirectionType? directionField;

        /// <summary>
        /// Nullable double; null is sent as-is through SetObject, while R, IA and Distance use
        /// their own DataEmpty defaults.
        /// </summary>
        private double? a1Field;

        /// <summary>
        /// Starts as Distance.DataEmpty rather than null, and is written through
        /// SqlTool.SetDistance instead of SetObject.
        /// </summary>
        private Distance rField;

        private double? a2Field;

        private Angle iAField;

        private Distance distanceField;

        /// <summary>
        /// Plain int whose stored NULL or int.MinValue is normalised to 0 on read (see
        /// OnReadFromDB).
        /// </summary>
        private int attributesField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblPI() : base("PI", "PI_ID")
        {
            // Fields are set directly, not through the properties, so building a fresh object does
            // not itself raise Modified.
            this.pI_IDField = 0;
            this.horizontalIDField = 0;
            this.iPTypeField = IPType.Normal;
            this.directionField = null;
            this.a1Field = null;
            this.rField = Distance.DataEmpty;
            this.a2Field = null;
            this.iAField = Angle.DataEmpty;
            this.distanceField = Distance.DataEmpty;
            this.attributesField = 0;
        }
        #region プロパティ
        /// <summary>PI(交点)ID</summary>
        public int PI_ID
        {
            get
            {
                return this.pI_IDField;
            }
            set
            {
                // Comparing first means that assigning the current value leaves Modified
                // untouched, so only real edits flag the row.
                if ((this.pI_IDField != value))
                {
                    this.pI_IDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>平面線形情報テーブルID</summary>
        public int HorizontalID
        {
            get
            {
                return this.horizontalIDField;
            }
            set
            {
                if ((this.horizontalIDField != value))
                {
                    this.horizontalIDField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>IP種別</summary>
        public IPType IPType
        {
            get
            {
                return this.iPTypeField;
            }
            set
            {
                if ((this.iPTypeField != value))
                {
                    this.iPTypeField = value;
                    this.Modified = true;
                }
            }
        }
        /// <summary>平面線形の方向</summary>
        public DirectionType? Direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                // Nullable equality is checked by hand: values must match and both must have, or
                // both lack, a value. Example: stored null, new 0 gives GetValueOrDefault 0 == 0
                // but HasValue false != true, so the change is recorded.
                DirectionType? a = this.directionField;
                DirectionType? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    this.directionField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>緩和半径A</summary>
        public double? A1
        {
            get
            {
                return this.a1Field;
            }
            set
            {
                // Same two-part test as Direction. For example, 0.0 replacing null still counts as
                // a change because HasValue differs.
                double? a = this.a1Field;
                double? b = value;
                if (!((a.GetValueOrDefault() == b.GetValueOrDefault()) & (a.HasValue == b.HasValue)))
                {
                    this.a1Field = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>曲線半径R</summary>
        public Distance R
        {
            get
            {
                return this.rField;
            }
            set
            {
                // Uses the Distance type's own != operator, so what counts as "changed" depends on
                // that type's equality.
                if ((this.rField != value))
                {
                    this.rField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>緩和半径B、緩和半径C</summary>
        public double? A2
        {
            get
            {
                return this.a2Field;
            }
            set
            {
                // Same null-aware comparison as A1, applied to the second parameter value.
                double? a = this.a2Field;
                double? b = value;
                if (!((a.GetValueOrDefault() == b.GetValueOrDefault()) & (a.HasValue == b.HasValue)))
                {
                    this.a2Field = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>偏角IA</summary>
        public Angle IA
        {
            get
            {
                return this.iAField;
            }
            set
            {
                // Relies on Angle's != operator; Angle.DataEmpty is the unset value from the
                // constructor.
                if ((this.iAField != value))
                {
                    this.iAField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>距離</summary>
        public Distance Distance
        {
            get
            {
                return this.distanceField;
            }
            set
            {
                if ((this.distanceField != value))
                {
                    this.distanceField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>属性</summary>
        public int Attributes
        {
            get
            {
                return this.attributesField;
            }
            set
            {
                // A read of int.MinValue never reaches here as such, because OnReadFromDB turns it
                // into 0 first.
                if ((this.attributesField != value))
                {
                    this.attributesField = value;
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
        public static bool AddToDB(DBConnection dbConnection, List<TblPI> list)
        {
            // A blank instance exists only to reach the inherited instance helper with this
            // table's name and key; its own field values are not the ones saved.
            TblPI item = new TblPI();
            // PI_ID is part of the column list, so each item in the list must already carry its
            // key; the parameter names must match those registered in OnSetupParameters.
            string sqlText = "INSERT INTO PI (PI_ID, HorizontalID, IPType, Direction, A1, R, A2, IA, Distance, Attributes) VALUES (@PI_ID, @HorizontalID, @IPType, @Direction, @A1, @R, @A2, @IA, @Distance, @Attributes)";
            // Resolves to the inherited three-argument AddToDB, which receives the list and the
            // SQL text.
            return item.AddToDB(dbConnection, list, sqlText);
        }

        /// <summary>
        /// データベースから読み込む
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="pI_ID">キー項目</param>
        /// <returns>該当する部分的なデーブル</returns>
        public static TblPI ReadFromDB(DBConnection dbConnection, int pI_ID)
        {
            TblPI item = new TblPI();
            // The cast makes name lookup use the base class's generic member, not this class's
            // same-named static and instance methods.
            return ((BaseTables)item).ReadFromDB<TblPI>(dbConnection, pI_ID);
        }

        /// <summary>
        /// データベースを検索する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>該当する部分的なデーブルリスト</returns>
        public static List<TblPI> SearchDB(DBConnection dbConnection)
        {
            TblPI item = new TblPI();
            // A null condition with the order text from GetOrderCommandUp asks for every row of
            // the table.
            return ((BaseTables)item).SearchDB<TblPI>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// データベースを検索する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び順条件</param>
        /// <returns>該当する部分的なデーブルリスト</returns>
        public static List<TblPI> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblPI item = new TblPI();
            // Both condition strings are passed through unchanged to the base search.
            return ((BaseTables)item).SearchDB<TblPI>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード件数を返す
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>レコード件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblPI item = new TblPI();
            // The condition is passed straight through; the count comes from the base helper for
            // this table.
            return ((BaseTables)item).Count<TblPI>(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="pI_ID">キー条件</param>
        /// <returns>True=成功</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int pI_ID)
        {
            TblPI item = new TblPI();
            // Deletes by key and returns the helper's success flag.
            return ((BaseTables)item).DeleteFromDB<TblPI>(dbConnection, pI_ID);
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">削除条件</param>
        /// <returns>0以上=成功、-1=失敗</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblPI item = new TblPI();
            // Returns a number rather than a flag: per the summary, 0 or more means success and -1
            // means failure.
            return ((BaseTables)item).DeleteFromDB<TblPI>(dbConnection, searchCondition);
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
            TblPI item = new TblPI();
            // Returns only key values; desc chooses the sort direction, as the parameter summary
            // states.
            return ((BaseTables)item).GetPrimarykeyList<TblPI>(dbConnection, searchCondition, desc);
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
            // Every non-key column is rewritten, and the row is picked by @PI_ID, which
            // OnSetupParameters always registers.
            string sqlText = "UPDATE PI SET HorizontalID = @HorizontalID, IPType = @IPType, Direction = @Direction, A1 = @A1, R = @R, A2 = @A2, IA = @IA, Distance = @Distance, Attributes = @Attributes WHERE PI_ID = @PI_ID";
            // Calls the inherited two-argument UpdateToDB with this object as the row source.
            return this.UpdateToDB(dbConnection, sqlText);
        }

        /// <summary>
        /// データベースに保存する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>True=成功</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // With no connection the method returns false and no database call is made.
            if (dbConnection != null)
            {
                // A one-item list lets the single-row save reuse the list-based INSERT path.
                List<TblPI> list = new List<TblPI>(1); list.Add(this);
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
            // A key of 0 or less is the unassigned default, so nothing is deleted and false comes
            // back.
            if ((dbConnection != null) && (this.pI_IDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, this.pI_IDField);
                // Modified is set whether or not the delete succeeded.
                this.Modified = true;
                return ret;
            }
            return false;
        }
        #endregion
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PI_ID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@IPType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Direction", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@A1", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@R", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@A2", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@IA", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Distance", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int, true);
        }
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Views the generic input as a TblPI so its private fields can be read directly.
            TblPI item = TConverter<T, TblPI>(input);
            SqlTool.SetObject(sqlCommand, "@PI_ID", item.pI_IDField);
            SqlTool.SetObject(sqlCommand, "@HorizontalID", item.horizontalIDField);
            // The enum value is handed over as an object; the parameter was registered as Int.
            SqlTool.SetObject(sqlCommand, "@IPType", item.iPTypeField);
            SqlTool.SetObject(sqlCommand, "@Direction", item.directionField);
            SqlTool.SetObject(sqlCommand, "@A1", item.a1Field);
            // Distance and Angle values go through dedicated setters, while plain and nullable
            // values use SetObject.
            SqlTool.SetDistance(sqlCommand, "@R", item.rField);
            SqlTool.SetObject(sqlCommand, "@A2", item.a2Field);
            SqlTool.SetAngle(sqlCommand, "@IA", item.iAField);
            SqlTool.SetDistance(sqlCommand, "@Distance", item.distanceField);
            SqlTool.SetObject(sqlCommand, "@Attributes", item.attributesField);
        }

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first, and the fields below are assigned directly rather than
            // through the setters, so a freshly read object stays unmodified.
            this.Modified = false;
            this.pI_IDField = SqlTool.GetInt(reader, KeyName, "PI_ID");
            this.horizontalIDField = SqlTool.GetInt(reader, KeyName, "HorizontalID");
            // Direct cast from the stored int; an integer outside the enum's named values is kept
            // without a check.
            this.iPTypeField = (IPType)SqlTool.GetInt(reader, KeyName, "IPType");
            // A NULL column gives a null Direction through the nullable int read.
            this.directionField = (DirectionType?)SqlTool.GetIntNull(reader, KeyName, "Direction");
            this.a1Field = SqlTool.GetDoubleNull(reader, KeyName, "A1");
            this.rField = SqlTool.GetDistance(reader, KeyName, "R");
            this.a2Field = SqlTool.GetDoubleNull(reader, KeyName, "A2");
            this.iAField = SqlTool.GetAngle(reader, KeyName, "IA");
            this.distanceField = SqlTool.GetDistance(reader, KeyName, "Distance");
            this.attributesField = SqlTool.GetInt(reader, KeyName, "Attributes");
            // Turns int.MinValue into 0, the same default the constructor uses.
            if (this.attributesField == int.MinValue)
            {
                this.attributesField = 0;
            }
        }

        /// <summary>
        /// Left empty on purpose: no identity is read back after INSERT, because PI_ID is supplied
        /// by the caller.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {

        }

        /// <summary>
        /// テーブルを作成するSQLのテキストを返す
        /// </summary>
        /// <param name="type">データベースの種類</param>
        /// <returns>SQLのテキスト</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            // Builds the column list that GetCreateTable turns into CREATE TABLE text; the columns
            // match the INSERT list.
            List<SqlCreate> createList = new List<SqlCreate>();
            // Unlike the other tables, the key is added with an extra false argument, which goes
            // with the caller-supplied PI_ID.
            SqlCreate.AddPrimaryKey(ref createList, "PI_ID", SqlTool.DBItemType.Int, false);
            SqlCreate.AddItem(ref createList, "HorizontalID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "IPType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "Direction", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref createList, "A1", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref createList, "R", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref createList, "A2", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref createList, "IA", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref createList, "Distance", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref createList, "Attributes", SqlTool.DBItemType.Int, true);
            // Links HorizontalID to the Horizontal table.
            SqlCreate.AddConstraint(ref createList, "HorizontalID", "Horizontal");
            // Also ties PI_ID to CoordID in Coordinate, so each PI key relates to a coordinate
            // row.
            SqlCreate.AddConstraint(ref createList, "PI_ID", "Coordinate", "CoordID");
            return SqlCreate.GetCreateTable("PI", createList);
        }
    }
}
