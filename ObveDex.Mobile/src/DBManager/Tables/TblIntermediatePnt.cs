/*
 * Maps one row of the IntermediatePnt table onto an object and moves it to and from the database
 * through BaseTables. Each row refers to a Horizontal row through HorizontalID. Setters set
 * Modified only on a real change, while OnReadFromDB clears Modified and assigns the fields
 * directly. Static members use a throwaway instance to reach the base-class generic helpers, and
 * the instance AddToDB, UpdateToDB and DeleteFromDB act on this row. The INSERT and UPDATE text,
 * OnSetupParameters, OnSetupDatas and GetCreateTable all name the same five columns and must
 * change together.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// IntermediatePntテーブル処理を行なう
    /// </summary>
    internal class TblIntermediatePnt : BaseTables
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblIntermediatePnt() : base("IntermediatePnt", "IntermediatePntID")
        {
            // Both IDs and Attributes start at 0, and the distance and angle start at their
            // DataEmpty markers.
            intermediatePntIDField = 0;
            horizontalIDField = 0;
            cumulativeDistField = Distance.DataEmpty;
            tangentAngleField = Angle.DataEmpty;
            attributesField = 0;
        }

        /// <summary>
        /// IP点ID
        /// </summary>
        public int IntermediatePntID
        {
            get
            {
                return intermediatePntIDField;
            }

            set
            {
                // Setting the ID already held, for example 3 over 3, leaves Modified untouched.
                if (intermediatePntIDField != value)
                {
                    intermediatePntIDField = value;
                    Modified = true;
                }
            }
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
                // HorizontalID refers to a row of the Horizontal table through the constraint
                // added in GetCreateTable.
                if (horizontalIDField != value)
                {
                    horizontalIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// IP点累積距離
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                return cumulativeDistField;
            }

            set
            {
                // CumulativeDist is one of the two columns given the extra true argument in
                // parameter and schema setup.
                if (cumulativeDistField != value)
                {
                    cumulativeDistField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// IP点接線角の角度
        /// </summary>
        public Angle TangentAngle
        {
            get
            {
                return tangentAngleField;
            }

            set
            {
                // The comparison uses Angle's != operator, and only a differing value flags
                // Modified.
                if (tangentAngleField != value)
                {
                    tangentAngleField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        public int Attributes
        {
            get
            {
                return attributesField;
            }

            set
            {
                // A NULL Attributes column is read back as 0, so after a read, 0 cannot tell a
                // stored 0 from a missing value.
                if (attributesField != value)
                {
                    attributesField = value;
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
        public static bool AddToDB(DBConnection dbConnection, List<TblIntermediatePnt> list)
        {
            // The throwaway instance only gives access to the base-class AddToDB, which receives
            // the list and the INSERT text.
            TblIntermediatePnt search = new TblIntermediatePnt();
            // All five columns, including the key, are inserted, so IntermediatePntID must be set
            // before saving.
            string createCommand =
                "INSERT INTO IntermediatePnt (IntermediatePntID, HorizontalID, CumulativeDist, TangentAngle, Attributes) " +
                "VALUES (@IntermediatePntID, @HorizontalID, @CumulativeDist, @TangentAngle, @Attributes)";

            return search.AddToDB(dbConnection, list, createCommand);
        }

        /// <summary>
        /// DBから読込み
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="intermediatePntID"></param>
        /// <returns></returns>
        public static TblIntermediatePnt ReadFromDB(DBConnection dbConnection, int intermediatePntID)
        {
            TblIntermediatePnt search = new TblIntermediatePnt();
            // The cast calls the base class's generic ReadFromDB instead of this class's static
            // overload.
            return ((BaseTables)search).ReadFromDB<TblIntermediatePnt>(dbConnection, intermediatePntID);
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public static List<TblIntermediatePnt> SearchDB(DBConnection dbConnection)
        {
            TblIntermediatePnt search = new TblIntermediatePnt();
            // With no condition, the order comes from GetOrderCommandUp.
            return ((BaseTables)search).SearchDB<TblIntermediatePnt>(dbConnection, null, search.GetOrderCommandUp());
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <param name="orderCondition"></param>
        /// <returns></returns>
        public static List<TblIntermediatePnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblIntermediatePnt search = new TblIntermediatePnt();
            // Both condition strings are passed through unchanged to the base search.
            return ((BaseTables)search).SearchDB<TblIntermediatePnt>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblIntermediatePnt search = new TblIntermediatePnt();
            return ((BaseTables)search).Count<TblIntermediatePnt>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="intermediatePntID"></param>
        /// <returns></returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int intermediatePntID)
        {
            TblIntermediatePnt search = new TblIntermediatePnt();
            // This deletes by key; the instance DeleteFromDB calls it with its own
            // IntermediatePntID.
            return ((BaseTables)search).DeleteFromDB<TblIntermediatePnt>(dbConnection, intermediatePntID);
        }

        /// <summary>
        /// DBから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblIntermediatePnt search = new TblIntermediatePnt();
            return ((BaseTables)search).DeleteFromDB<TblIntermediatePnt>(dbConnection, searchCondition);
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
            TblIntermediatePnt search = new TblIntermediatePnt();
            // When desc is true the keys come back in descending order, and when it is false in
            // ascending order.
            return ((BaseTables)search).GetPrimarykeyList<TblIntermediatePnt>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // Unlike in TblHorizontal, the parent HorizontalID is in the SET list, so reassigning
            // it and saving moves the point to another Horizontal row. Only IntermediatePntID
            // stays fixed as the WHERE key.
            string updateCommand =
                "UPDATE IntermediatePnt SET HorizontalID = @HorizontalID, CumulativeDist = @CumulativeDist, " +
                "TangentAngle = @TangentAngle, Attributes = @Attributes " +
                "WHERE IntermediatePntID = @IntermediatePntID";
            return UpdateToDB(dbConnection, updateCommand);
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false. Otherwise this object is wrapped in a one-item list
            // and goes through the static batch insert.
            if (dbConnection != null)
            {
                List<TblIntermediatePnt> tblHorizontals = new List<TblIntermediatePnt>(1);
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
                // A key of 0 or less, such as a new object's 0, returns false without a delete.
                if (intermediatePntIDField > 0)
                {
                    bool isDel = DeleteFromDB(dbConnection, intermediatePntIDField);
                    // Modified becomes true after the delete whether it succeeded or not.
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
            // Parameter names and types must match the INSERT and UPDATE text. The isUpdate
            // argument is not consulted, so both commands share this setup.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@IntermediatePntID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
            // CumulativeDist and TangentAngle take the extra true argument here, as they do in
            // GetCreateTable.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TangentAngle", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);

        }

        /// <summary>
        /// データの設定処理
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="isUpdate">検索オブジェクトの為、updateはありません</param>
        /// <param name="input"></param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values come from the converted object's private fields, so setting parameters does
            // not touch Modified.
            TblIntermediatePnt data = TConverter<T, TblIntermediatePnt>(input);
            SqlTool.SetObject(sqlCommand, "@IntermediatePntID", data.intermediatePntIDField);
            SqlTool.SetObject(sqlCommand, "@HorizontalID", data.horizontalIDField);
            // The two flagged columns are written with SetDistance and SetAngle, while the others
            // use SetObject.
            SqlTool.SetDistance(sqlCommand, "@CumulativeDist", data.cumulativeDistField);
            SqlTool.SetAngle(sqlCommand, "@TangentAngle", data.tangentAngleField);
            SqlTool.SetObject(sqlCommand, "@Attributes", data.attributesField);
        }

        /// <summary>
        /// DBアクセスした結果の代入処理（派生先で実装）
        /// </summary>
        /// <param name="reader"></param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;
            this.intermediatePntIDField = SqlTool.GetInt(reader, KeyName, "IntermediatePntID");
            this.horizontalIDField = SqlTool.GetInt(reader, KeyName, "HorizontalID");
            this.cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            this.tangentAngleField = SqlTool.GetAngle(reader, KeyName, "TangentAngle");
            // Attributes alone is read with GetIntNull. For example, a NULL column yields null and
            // becomes 0, while a stored 4 stays 4.
            int? tmpInt = SqlTool.GetIntNull(reader, KeyName, "Attributes");
            this.attributesField = tmpInt == null ? 0 : (int)tmpInt;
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
            // The columns and their true flags mirror OnSetupParameters in the same order.
            List<SqlCreate> sqlCreates = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref sqlCreates, "IntermediatePntID", SqlTool.DBItemType.Int, false);
            SqlCreate.AddItem(ref sqlCreates, "HorizontalID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlCreates, "CumulativeDist", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref sqlCreates, "TangentAngle", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref sqlCreates, "Attributes", SqlTool.DBItemType.Int);

            // Ties HorizontalID to the Horizontal table. No column name is passed here, unlike the
            // Coordinate constraint below.
            SqlCreate.AddConstraint(ref sqlCreates, "HorizontalID", "Horizontal");
            // Ties this table's own key to the CoordID column of the Coordinate table, so a
            // point's ID is shared with a Coordinate row.
            SqlCreate.AddConstraint(ref sqlCreates, "IntermediatePntID", "Coordinate", "CoordID");

            return SqlCreate.GetCreateTable("IntermediatePnt", sqlCreates);
        }

        /// <summary>
        /// IP点ID
        /// </summary>
        private int intermediatePntIDField;

        /// <summary>
        /// 水平ID
        /// </summary>
        private int horizontalIDField;

        /// <summary>
        /// IP点累積距離
        /// </summary>
        private Distance cumulativeDistField;

        /// <summary>
        /// IP点接線角の角度
        /// </summary>
        private Angle tangentAngleField;

        /// <summary>
        /// 属性
        /// </summary>
        private int attributesField;
    }
}
