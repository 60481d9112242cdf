/*
 * Represents one row of the Road table: a route name plus an optional classification, design
 * speed, traffic volume and CrsID. The setters raise the inherited Modified flag only on a real
 * change. Static methods create a throwaway instance, whose constructor gives BaseTables the table
 * name Road and the key column RoadID, and forward to the typed BaseTables operations. The
 * overrides supply the per-column parameter declarations, parameter values, reader loading and key
 * write-back, and they must use the same names as the INSERT and UPDATE text and GetCreateTable.
 * RoadID is left out of the INSERT and taken from GetLastIndentity afterwards.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    internal class TblRoad : BaseTables
    {
        /// <summary>
        /// Primary key. It stays 0 until OnReadFromDB or OnSetupLastIndentity fills it, and the
        /// instance DeleteFromDB does nothing while it is not above 0.
        /// </summary>
        private int roadIDField;
        private string routeNameField;
        private string classificationField;
        private int? designSpeedField;
        private int? trafficVolumeField;
        private int? crsIDField;

        public TblRoad() : base("Road", "RoadID")
        {
            // テーブルの初期化
            // 作成したソースにはテーブルの内容に基づきテーブル項目の各値の初期化を行う。
            roadIDField = 0; // 道線ID
            // RouteName starts as an empty string rather than null, and its column has no nullable
            // flag; Classification, by contrast, starts as null and is nullable.
            routeNameField = ""; // 路線名
            classificationField = null; // 道路の格付け
            designSpeedField = null; // 設計速度
            trafficVolumeField = null; // 交通量
            crsIDField = null; // CRS情報
        }

        #region プロパティ
        /// <summary>
        /// 道線ID
        /// </summary>
        public int RoadID
        {
            get
            {
                return roadIDField;
            }
            // Only code in this assembly can change the key, and Modified is raised only when the
            // new key differs.
            internal set
            {
                if (roadIDField != value)
                {
                    roadIDField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 路線名
        /// </summary>
        public string RouteName
        {
            get
            {
                return routeNameField;
            }
            set
            {
                // String != compares contents ordinally, so Road and road count as different, and
                // switching between null and an empty string also sets Modified.
                if (routeNameField != value)
                {
                    routeNameField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 道路の格付け
        /// </summary>
        public string Classification
        {
            get
            {
                return classificationField;
            }
            set
            {
                if (classificationField != value)
                {
                    classificationField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 設計速度
        /// </summary>
        public int? DesignSpeed
        {
            get
            {
                return designSpeedField;
            }
            set
            {
                // This is a lifted int? comparison: moving between null and a number sets
                // Modified, but null to null does not.
                if (designSpeedField != value)
                {
                    designSpeedField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 交通量
        /// </summary>
        public int? TrafficVolume
        {
            get
            {
                return trafficVolumeField;
            }
            set
            {
                if (trafficVolumeField != value)
                {
                    trafficVolumeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// CRS情報
        /// </summary>
        public int? CrsID
        {
            get
            {
                return crsIDField;
            }
            set
            {
                if (crsIDField != value)
                {
                    crsIDField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region インターフェース
        /// <summary>
        /// リストをデータベースにAddする
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="list">道線情報のリスト</param>
        /// <returns>false: エラー</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblRoad> list)
        {
            TblRoad instance = new TblRoad();
            // RoadID is not listed, because it is set afterwards from GetLastIndentity in
            // OnSetupLastIndentity. Each @name here must be declared in OnSetupParameters.
            string sql = "INSERT INTO Road (RouteName, Classification, DesignSpeed, TrafficVolume, CrsID) " +
                "VALUES (@RouteName, @Classification, @DesignSpeed, @TrafficVolume, @CrsID)";

            return instance.AddToDB(dbConnection, list, sql);
        }
        /// <summary>
        /// テンポラリテーブルにKeyの無いテーブルをコピーする
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="list">道線情報のリスト</param>
        /// <returns>false: エラー</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblRoad> list)
        {
            TblRoad instance = new TblRoad();
            // Passes CalcDiffID, the static list AddToDB and a DeleteFromDB overload as callbacks
            // to BaseTables.CopyToDB. Overload choice follows the delegate types that method
            // declares.
            return instance.CopyToDB(dbConnection, list, CalcDiffID,
                AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// Where条件で指定する前にIDの差分を計算して変更する
        /// </summary>
        /// <param name="item">差分計算するテーブル</param>
        /// <param name="id">Whereで指定する前に指定した差分</param>
        /// <returns></returns>
        private static int CalcDiffID(TblRoad item, int id)
        {
            // For RoadID 42 and id 40 this returns 2, and an id above the key gives a negative
            // result.
            return item.RoadID - id;
        }
        /// <summary>
        /// 指定のIDをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="roadID">道線ID</param>
        /// <returns>Nullまたは読み込んだデータ</returns>
        public static TblRoad ReadFromDB(DBConnection dbConnection, int roadID)
        {
            TblRoad instance = new TblRoad();
            // The cast makes the call bind to the generic BaseTables member, not to this static
            // method of the same name.
            return ((BaseTables)instance).ReadFromDB<TblRoad>(dbConnection, roadID);
        }
        /// <summary>
        /// データベースに格納されているTblRoadテーブルの全情報を取得する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <returns>条件に合致した値 データで見つからない場合は0行のリストが帰る。エラー発生時はNulを返す</returns>
        public static List<TblRoad> SearchDB(DBConnection dbConnection)
        {
            TblRoad instance = new TblRoad();
            // The order text is fixed to RoadID ASC here instead of coming from GetOrderCommandUp.
            return ((BaseTables)instance).SearchDB<TblRoad>(dbConnection, null, "RoadID ASC");
        }
        /// <summary>
        /// DBのTblRoadテーブルから指定条件に合致したフィールド情報をリストで返す
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <param name="orderCondition">並び替えの条件 ただし'ORDER BY'は含まない</param>
        /// <returns>指定条件に合致した値 データで見つからない場合は0行のリストが帰る。エラー発生時はNulを返す</returns>
        public static List<TblRoad> SearchDB(DBConnection dbConnection, string searchCondition,
            string orderCondition)
        {
            TblRoad instance = new TblRoad();
            // orderCondition has no default in this overload, so callers must pass it, even if
            // only as null.
            return ((BaseTables)instance).SearchDB<TblRoad>(dbConnection, searchCondition, orderCondition);
        }
        /// <summary>
        /// 指定条件に合致したデータ数を返す
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <returns>-1 エラー発生 検索条件に合致したデータ数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblRoad instance = new TblRoad();
            return ((BaseTables)instance).Count<TblRoad>(dbConnection, searchCondition);
        }
        /// <summary>
        /// 指定のデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="roadID">道線ID</param>
        /// <returns>false エラー</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int roadID)
        {
            TblRoad instance = new TblRoad();
            // Neither checks the key nor changes Modified, unlike the instance DeleteFromDB.
            return ((BaseTables)instance).DeleteFromDB<TblRoad>(dbConnection, roadID);
        }
        /// <summary>
        /// 指定した検索条件と合致したデータを削除する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <returns>-1 エラー</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblRoad instance = new TblRoad();
            return ((BaseTables)instance).DeleteFromDB<TblRoad>(dbConnection, searchCondition);
        }
        /// <summary>
        /// プライマリーキーのリストを返す関数
        /// </summary>
        /// <param name="dbConnection">データベースのコネクション</param>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="desc">降順で出力する場合はtrue</param>
        /// <returns>プライマリーキーのリスト</returns>
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblRoad instance = new TblRoad();
            return ((BaseTables)instance).GetPrimarykeyList<TblRoad>(dbConnection, searchCondition, desc);
        }
        /// <summary>
        /// クラスの値をデータベースに反映させる。
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // @RoadID is declared and set only in the isUpdate branches of the overrides, which
            // this statement relies on. All five data columns are written back each time.
            string sql = "UPDATE Road SET RouteName = @RouteName, Classification = @Classification, "
                + "DesignSpeed = @DesignSpeed, TrafficVolume = @TrafficVolume, CrsID = @CrsID"
                + " WHERE RoadID = @RoadID";
            return UpdateToDB(dbConnection, sql);
        }
        /// <summary>
        /// クラスの値をデータベースにAddする。
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection gives false. Otherwise this object goes through the list insert as
            // a one-element list.
            if (dbConnection != null)
            {
                List<TblRoad> list = new List<TblRoad>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }
        /// <summary>
        /// クラスの値をデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of 0 or below skips the delete and returns false.
            if ((dbConnection != null) && (roadIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, roadIDField);
                // Modified becomes true even when the delete fails.
                Modified = true;
                return result;
            }
            return false;
        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// SQLコマンド作成時のパラメータ設定
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="sqlCommand">設定するDbCommand</param>
        /// <param name="isUpdate">Update時はtrue</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // Update時はプライマリキーにパラメータを追加する
            if (isUpdate)
            {
                // Only UPDATE carries the key parameter, because the INSERT text has no @RoadID.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RoadID", SqlTool.DBItemType.Int);
            }

            // テーブルで設定した内容でParameterを指定する
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RouteName", SqlTool.DBItemType.String);
            // Classification, DesignSpeed, TrafficVolume and CrsID get the trailing true, which is
            // the same set that is nullable in the fields and in GetCreateTable; RouteName above
            // does not.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Classification", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DesignSpeed", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TrafficVolume", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CrsID", SqlTool.DBItemType.Int, true);
        }

        /// <summary>
        /// SQLコマンド作成時のテーブルデータの設定
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="sqlCommand">設定するDbCommand</param>
        /// <param name="isUpdate">Update時はtrue</param>
        /// <param name="input">入力パラメータ</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values come from the converted input, not from this instance, which in the static
            // methods is a blank throwaway.
            var data = TConverter<T, TblRoad>(input);

            // Update時は追加でプライマリキーの設定をする
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@RoadID", data.roadIDField);
            }

            // テーブルで設定した内容でParameterに値を設定する
            SqlTool.SetObject(sqlCommand, "@RouteName", data.routeNameField);
            // A null Classification or a null int? field is handed to SetObject as is.
            SqlTool.SetObject(sqlCommand, "@Classification", data.classificationField);
            SqlTool.SetObject(sqlCommand, "@DesignSpeed", data.designSpeedField);
            SqlTool.SetObject(sqlCommand, "@TrafficVolume", data.trafficVolumeField);
            SqlTool.SetObject(sqlCommand, "@CrsID", data.crsIDField);
        }

        /// <summary>
        /// データベースからテーブルへ読み込む
        /// </summary>
        /// <param name="reader">読み込んだDbDataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // テーブルで設定した内容でデータ代入
            Modified = false;
            // Modified is cleared and the fields are assigned directly, so a freshly loaded row
            // reports no changes.
            roadIDField = SqlTool.GetInt(reader, KeyName, "RoadID");
            routeNameField = SqlTool.GetString(reader, KeyName, "RouteName");
            // Classification passes null as the extra argument, matching its null start value,
            // while RouteName above uses the overload without it.
            classificationField = SqlTool.GetString(reader, KeyName, "Classification", null);
            designSpeedField = SqlTool.GetIntNull(reader, KeyName, "DesignSpeed");
            trafficVolumeField = SqlTool.GetIntNull(reader, KeyName, "TrafficVolume");
            crsIDField = SqlTool.GetIntNull(reader, KeyName, "CrsID");
        }
        /// <summary>
        /// 最後のプライマリーキーを代入する
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <param name="input">入力パラメータ</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            var data = TConverter<T, TblRoad>(input);
            // Stores the key from GetLastIndentity directly in the field of the converted input,
            // so Modified is not raised by the write-back.
            data.roadIDField = GetLastIndentity(dbConnection);
        }
        #endregion

        #region データベース操作
        /// <summary>
        /// データーベーステーブル作成コマンド
        /// </summary>
        /// <param name="type">入力パラメータ</param>
        /// <returns>作成したコマンド</returns>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> list = new List<SqlCreate>();
            // Column names and nullable flags here must stay in step with the SQL text,
            // OnSetupParameters and OnReadFromDB.
            SqlCreate.AddPrimaryKey(ref list, "RoadID", SqlTool.DBItemType.Int); // 道線ID
            SqlCreate.AddItem(ref list, "RouteName", SqlTool.DBItemType.String); // 路線名
            SqlCreate.AddItem(ref list, "Classification", SqlTool.DBItemType.String, true); // 道路の格付け
            SqlCreate.AddItem(ref list, "DesignSpeed", SqlTool.DBItemType.Int, true); // 設計速度
            SqlCreate.AddItem(ref list, "TrafficVolume", SqlTool.DBItemType.Int, true); // 交通量
            SqlCreate.AddItem(ref list, "CrsID", SqlTool.DBItemType.Int, true); // CRS情報

            // 制約としてKeyを持つフィールド列の制約の設定
            SqlCreate.AddConstraint(ref list, "CrsID", "CRS");

            // CrsID is the only column linked to another table, to CRS through AddConstraint on
            // the line above, before the CREATE text is built.
            return SqlCreate.GetCreateTable("Road", list);
        }
        #endregion
    }
}
