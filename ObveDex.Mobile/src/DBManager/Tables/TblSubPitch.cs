/*
 * Maps a SubPitch row, a pitch value over a start-to-end cumulative distance range of a Horizontal
 * row, to an object with change tracking. Setters raise the base Modified flag only on a real
 * change, and OnReadFromDB loads fields directly with Modified false. The database generates
 * SubPitchID: INSERT omits it, the identity hook copies it back, and the key parameter is added
 * only for UPDATE. The static methods use a throwaway instance to reach the inherited generic
 * helpers, and CopyToDB hands the base class a key-difference function plus this class's add and
 * delete methods.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>平面線形区間ピッチ情報テーブル</summary>
    internal class TblSubPitch : BaseTables
    {
        /// <summary>
        /// Database-generated key with an internal setter; after INSERT it is filled by
        /// OnSetupLastIndentity.
        /// </summary>
        private int subPitchIDField;
        private int horizontalIDField;
        /// <summary>
        /// Start of the range, as a cumulative distance; the constructor leaves it as DataEmpty.
        /// </summary>
        private Distance startCumulativeDistField;
        private Distance endCumulativeDistField;
        /// <summary>
        /// The only nullable column here, written through SetDistance.
        /// </summary>
        private Distance pitchField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblSubPitch() : base("SubPitch", "SubPitchID")
        {
            // A key of 0 means the object has not been saved or read yet.
            this.subPitchIDField = 0;
            this.horizontalIDField = 0;
            this.startCumulativeDistField = Distance.DataEmpty;
            this.endCumulativeDistField = Distance.DataEmpty;
            this.pitchField = Distance.DataEmpty;
        }
        #region プロパティ
        /// <summary>区間ピッチ情報ID</summary>
        public int SubPitchID
        {
            get
            {
                return this.subPitchIDField;
            }
            internal set
            {
                // The flag is set only when the key really changes.
                if ((this.subPitchIDField != value))
                {
                    this.subPitchIDField = value;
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

        /// <summary>開始距離(累加)</summary>
        public Distance StartCumulativeDist
        {
            get
            {
                return this.startCumulativeDistField;
            }
            set
            {
                // Distance's != operator decides whether this counts as an edit.
                if ((this.startCumulativeDistField != value))
                {
                    this.startCumulativeDistField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>終了距離(累加)</summary>
        public Distance EndCumulativeDist
        {
            get
            {
                return this.endCumulativeDistField;
            }
            set
            {
                if ((this.endCumulativeDistField != value))
                {
                    this.endCumulativeDistField = value;
                    this.Modified = true;
                }
            }
        }

        /// <summary>ピッチ</summary>
        public Distance Pitch
        {
            get
            {
                return this.pitchField;
            }
            set
            {
                // Assigning the same Pitch leaves Modified as it was.
                if ((this.pitchField != value))
                {
                    this.pitchField = value;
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
        public static bool AddToDB(DBConnection dbConnection, List<TblSubPitch> list)
        {
            // A blank instance gives the base insert helper this table's name and key.
            TblSubPitch item = new TblSubPitch();
            // SubPitchID is omitted so the database assigns it.
            string sqlText = "INSERT INTO SubPitch (HorizontalID, StartCumulativeDist, EndCumulativeDist, Pitch) VALUES (@HorizontalID, @StartCumulativeDist, @EndCumulativeDist, @Pitch)";
            return item.AddToDB(dbConnection, list, sqlText);
        }
        /// <summary>
        /// データベースに保存する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="list">保存対象のリスト</param>
        /// <returns>True=成功</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblSubPitch> list)
        {
            TblSubPitch instance = new TblSubPitch();
            // Method groups are passed; the base CopyToDB's delegate types choose the AddToDB and
            // DeleteFromDB overloads.
            return instance.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// IDの差を計算する処理
        /// </summary>
        /// <param name="item">新しいID</param>
        /// <param name="id">古いID</param>
        /// <returns>差の値</returns>
        private static int CalcDiffID(TblSubPitch item, int id)
        {
            // Example: item SubPitchID 40 and id 37 give 3; a larger id gives a negative result.
            return item.SubPitchID - id;
        }
        /// <summary>
        /// データベースから読み込む
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="subPitchID">キー項目</param>
        /// <returns>該当する部分的なデーブル</returns>
        public static TblSubPitch ReadFromDB(DBConnection dbConnection, int subPitchID)
        {
            TblSubPitch item = new TblSubPitch();
            // The cast selects the base generic ReadFromDB over this class's same-named members.
            return ((BaseTables)item).ReadFromDB<TblSubPitch>(dbConnection, subPitchID);
        }

        /// <summary>
        /// データベースを検索する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>該当する部分的なデーブルリスト</returns>
        public static List<TblSubPitch> SearchDB(DBConnection dbConnection)
        {
            TblSubPitch item = new TblSubPitch();
            // A null condition reads every row in GetOrderCommandUp order.
            return ((BaseTables)item).SearchDB<TblSubPitch>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// データベースを検索する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び順条件</param>
        /// <returns>該当する部分的なデーブルリスト</returns>
        public static List<TblSubPitch> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblSubPitch item = new TblSubPitch();
            return ((BaseTables)item).SearchDB<TblSubPitch>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// レコード件数を返す
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>レコード件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblSubPitch item = new TblSubPitch();
            // Row count for the given condition.
            return ((BaseTables)item).Count<TblSubPitch>(dbConnection, searchCondition);
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="subPitchID">キー条件</param>
        /// <returns>True=成功</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int subPitchID)
        {
            TblSubPitch item = new TblSubPitch();
            return ((BaseTables)item).DeleteFromDB<TblSubPitch>(dbConnection, subPitchID);
        }

        /// <summary>
        /// データベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <param name="searchCondition">削除条件</param>
        /// <returns>0以上=成功、-1=失敗</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblSubPitch item = new TblSubPitch();
            // Returns a count, or -1 on failure according to the summary.
            return ((BaseTables)item).DeleteFromDB<TblSubPitch>(dbConnection, searchCondition);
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
            TblSubPitch item = new TblSubPitch();
            return ((BaseTables)item).GetPrimarykeyList<TblSubPitch>(dbConnection, searchCondition, desc);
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
            // The WHERE clause depends on @SubPitchID, which is added only when isUpdate is true.
            string sqlText = "UPDATE SubPitch SET HorizontalID = @HorizontalID, StartCumulativeDist = @StartCumulativeDist, EndCumulativeDist = @EndCumulativeDist, Pitch = @Pitch WHERE SubPitchID = @SubPitchID";
            return this.UpdateToDB(dbConnection, sqlText);
        }

        /// <summary>
        /// データベースに保存する
        /// </summary>
        /// <param name="dbConnection">データベースの接続情報</param>
        /// <returns>True=成功</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                // The single object goes through the list-based INSERT, and then receives its
                // generated key.
                List<TblSubPitch> list = new List<TblSubPitch>(1); list.Add(this);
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
            // A key of 0 or less, or a null connection, returns false without a database call.
            if ((dbConnection != null) && (this.subPitchIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, this.subPitchIDField);
                // Marked modified whether or not the delete succeeded.
                this.Modified = true;
                return ret;
            }
            return false;
        }
        #endregion
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key is registered only for UPDATE, because the INSERT text has no @SubPitchID.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SubPitchID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HorizontalID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StartCumulativeDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EndCumulativeDist", SqlTool.DBItemType.Double);
            // Pitch is the only parameter marked nullable.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Pitch", SqlTool.DBItemType.Double, true);
        }
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblSubPitch item = TConverter<T, TblSubPitch>(input);
            // Must match the isUpdate branch in OnSetupParameters.
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@SubPitchID", item.subPitchIDField);
            }
            SqlTool.SetObject(sqlCommand, "@HorizontalID", item.horizontalIDField);
            SqlTool.SetObject(sqlCommand, "@StartCumulativeDist", item.startCumulativeDistField);
            SqlTool.SetObject(sqlCommand, "@EndCumulativeDist", item.endCumulativeDistField);
            // Pitch goes through SetDistance, while the two range ends use SetObject.
            SqlTool.SetDistance(sqlCommand, "@Pitch", item.pitchField);
        }

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Clearing Modified and then writing fields directly keeps a freshly read row
            // unmodified.
            this.Modified = false;
            this.subPitchIDField = SqlTool.GetInt(reader, KeyName, "SubPitchID");
            this.horizontalIDField = SqlTool.GetInt(reader, KeyName, "HorizontalID");
            this.startCumulativeDistField = SqlTool.GetDistance(reader, KeyName, "StartCumulativeDist");
            this.endCumulativeDistField = SqlTool.GetDistance(reader, KeyName, "EndCumulativeDist");
            this.pitchField = SqlTool.GetDistance(reader, KeyName, "Pitch");
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TblSubPitch updateItem = TConverter<T, TblSubPitch>(input);
            // Writes the generated key into the inserted item's private field, so the setter and
            // Modified are bypassed.
            updateItem.subPitchIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// テーブルを作成するSQLのテキストを返す
        /// </summary>
        /// <param name="type">データベースの種類</param>
        /// <returns>SQLのテキスト</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> createList = new List<SqlCreate>();
            // The key is declared without PI's extra argument and is generated on insert.
            SqlCreate.AddPrimaryKey(ref createList, "SubPitchID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "HorizontalID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref createList, "StartCumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref createList, "EndCumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref createList, "Pitch", SqlTool.DBItemType.Double, true);
            // Ties HorizontalID to the Horizontal table.
            SqlCreate.AddConstraint(ref createList, "HorizontalID", "Horizontal");
            return SqlCreate.GetCreateTable("SubPitch", createList);
        }
    }
}
