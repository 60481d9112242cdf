/*
 * Represents one row of the StructureInfo table, holding a structure type, work name, company name
 * and a StationType enum value. The setters raise the inherited Modified flag only on a real
 * change. Static methods create a throwaway instance, whose constructor names the table and its
 * StructureInfoID key for BaseTables, and then forward to the typed BaseTables operations. The
 * overrides declare and fill command parameters and load fields from a reader, using the names in
 * the INSERT and UPDATE text and GetCreateTable. Unlike the other two row types, its key
 * write-back override is empty, its key setter is public, and an extra ReadFromDB overload takes
 * no key.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    internal class TblStructureInfo : BaseTables
    {
        /// <summary>
        /// Primary key. OnReadFromDB fills it, but nothing in this type assigns it after an insert,
        /// because OnSetupLastIndentity has an empty body.
        /// </summary>
        private int structureInfoIDField;
        private string structureTypeField;
        private string workNameField;
        private string companyNameField;
        private StationType stationTypeField;

        public TblStructureInfo() : base("StructureInfo", "StructureInfoID")
        {
            // テーブルの初期化
            // 作成したソースにはテーブルの内容に基づきテーブル項目の各値の初期化を行う。
            structureInfoIDField = 0; // 計測点計算情報ID
            // All three strings start as empty strings rather than null, and none of their columns
            // carries a nullable flag.
            structureTypeField = string.Empty; // 設置タイプ
            workNameField = string.Empty; // 工事名
            companyNameField = string.Empty; // 会社名PC
            // Stored as an int column: written by handing the enum value to SetObject and read
            // back by casting GetInt, so a stored number with no matching member still loads
            // without error.
            stationTypeField = StationType.NO; // 計算方法(1:Hz/V 2:角 3:辺)
        }

        #region プロパティ
        /// <summary>
        /// 計測点計算情報ID
        /// </summary>
        public int StructureInfoID
        {
            get
            {
                return structureInfoIDField;
            }
            // This key setter is public, unlike the internal key setters of TblImpRawData and
            // TblRoad, so any caller can assign the key, and doing so raises Modified.
            set
            {
                if (structureInfoIDField != value)
                {
                    structureInfoIDField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 設置タイプ
        /// </summary>
        public string StructureType
        {
            get
            {
                return structureTypeField;
            }
            set
            {
                // String != compares contents, so switching between null and an empty string also
                // sets Modified.
                if (structureTypeField != value)
                {
                    structureTypeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 工事名
        /// </summary>
        public string WorkName
        {
            get
            {
                return workNameField;
            }
            set
            {
                if (workNameField != value)
                {
                    workNameField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 会社名PC
        /// </summary>
        public string CompanyName
        {
            get
            {
                return companyNameField;
            }
            set
            {
                if (companyNameField != value)
                {
                    companyNameField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 計算方法(1:Hz/V 2:角 3:辺)
        /// </summary>
        public StationType StationType
        {
            get
            {
                return stationTypeField;
            }
            set
            {
                // Enum values are compared by their underlying number.
                if (stationTypeField != value)
                {
                    stationTypeField = value;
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
        /// <param name="list">構造物情報のリスト</param>
        /// <returns>false: エラー</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblStructureInfo> list)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // StructureInfoID is not listed. Because OnSetupLastIndentity is empty, an inserted
            // object keeps whatever key it held before the insert.
            string sql = "INSERT INTO StructureInfo (StructureType, WorkName, CompanyName, StationType) " +
                "VALUES (@StructureType, @WorkName, @CompanyName, @StationType)";

            return instance.AddToDB(dbConnection, list, sql);
        }
        /// <summary>
        /// テンポラリテーブルにKeyの無いテーブルをコピーする
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="list">構造物情報のリスト</param>
        /// <returns>false: エラー</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblStructureInfo> list)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // Passes CalcDiffID, the static list AddToDB and a DeleteFromDB overload as callbacks
            // to BaseTables.CopyToDB. Overload choice follows that method's delegate types.
            return instance.CopyToDB(dbConnection, list, CalcDiffID,
                AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// Where条件で指定する前にIDの差分を計算して変更する
        /// </summary>
        /// <param name="item">差分計算するテーブル</param>
        /// <param name="id">Whereで指定する前に指定した差分</param>
        /// <returns></returns>
        private static int CalcDiffID(TblStructureInfo item, int id)
        {
            // For StructureInfoID 8 and id 3 this returns 5.
            return item.StructureInfoID - id;
        }
        /// <summary>
        /// 指定のIDをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="structureInfoID">計測点計算情報ID</param>
        /// <returns>Nullまたは読み込んだデータ</returns>
        public static TblStructureInfo ReadFromDB(DBConnection dbConnection, int structureInfoID)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // The cast binds the call to the generic BaseTables member rather than to this static
            // method of the same name.
            return ((BaseTables)instance).ReadFromDB<TblStructureInfo>(dbConnection, structureInfoID);
        }
        /// <summary>
        /// データベースのコードの格納データを読み込む
        /// </summary>
        /// <param name="dbConnection">データベースのコネクション</param>
        /// <returns>格納場所のデータ</returns>
        public static TblStructureInfo ReadFromDB(DBConnection dbConnection)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // Calls the BaseTables overload that takes only the connection, for callers without a
            // key. Which row it returns is settled inside that overload.
            return ((BaseTables)instance).ReadFromDB<TblStructureInfo>(dbConnection);
        }
        /// <summary>
        /// データベースに格納されているTblStructureInfoテーブルの全情報を取得する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <returns>条件に合致した値 データで見つからない場合は0行のリストが帰る。エラー発生時はNulを返す</returns>
        public static List<TblStructureInfo> SearchDB(DBConnection dbConnection)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // Order comes from GetOrderCommandUp, with no search condition.
            return ((BaseTables)instance).SearchDB<TblStructureInfo>(dbConnection, null, instance.GetOrderCommandUp());
        }
        /// <summary>
        /// DBのTblStructureInfoテーブルから指定条件に合致したフィールド情報をリストで返す
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <param name="orderCondition">並び替えの条件 ただし'ORDER BY'は含まない</param>
        /// <returns>指定条件に合致した値 データで見つからない場合は0行のリストが帰る。エラー発生時はNulを返す</returns>
        public static List<TblStructureInfo> SearchDB(DBConnection dbConnection, string searchCondition,
            string orderCondition)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // orderCondition has no default here, so it must be passed, even if only as null.
            return ((BaseTables)instance).SearchDB<TblStructureInfo>(dbConnection, searchCondition, orderCondition);
        }
        /// <summary>
        /// 指定条件に合致したデータ数を返す
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <returns>-1 エラー発生 検索条件に合致したデータ数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblStructureInfo instance = new TblStructureInfo();
            return ((BaseTables)instance).Count<TblStructureInfo>(dbConnection, searchCondition);
        }
        /// <summary>
        /// 指定のデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="structureInfoID">計測点計算情報ID</param>
        /// <returns>false エラー</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int structureInfoID)
        {
            TblStructureInfo instance = new TblStructureInfo();
            // Neither checks the key nor changes Modified, unlike the instance overload.
            return ((BaseTables)instance).DeleteFromDB<TblStructureInfo>(dbConnection, structureInfoID);
        }
        /// <summary>
        /// 指定した検索条件と合致したデータを削除する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <returns>-1 エラー</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblStructureInfo instance = new TblStructureInfo();
            return ((BaseTables)instance).DeleteFromDB<TblStructureInfo>(dbConnection, searchCondition);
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
            TblStructureInfo instance = new TblStructureInfo();
            return ((BaseTables)instance).GetPrimarykeyList<TblStructureInfo>(dbConnection, searchCondition, desc);
        }
        /// <summary>
        /// クラスの値をデータベースに反映させる。
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // @StructureInfoID is declared and filled only in the isUpdate branches of the
            // overrides. All four data columns are rewritten each time.
            string sql = "UPDATE StructureInfo SET StructureType = @StructureType, WorkName = @WorkName, " +
                "CompanyName = @CompanyName, StationType = @StationType WHERE StructureInfoID = @StructureInfoID";
            return UpdateToDB(dbConnection, sql);
        }
        /// <summary>
        /// クラスの値をデータベースにAddする。
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection gives false. Otherwise this object is inserted through the list
            // path as a one-element list.
            if (dbConnection != null)
            {
                List<TblStructureInfo> list = new List<TblStructureInfo>(1);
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
            // A key of 0 or below skips the delete. An object inserted without reassigning its key
            // still holds 0 here, so this returns false for it.
            if ((dbConnection != null) && (structureInfoIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, structureInfoIDField);
                // Modified is set to true whatever the delete returned.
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
                // Only UPDATE carries the key parameter, because the INSERT text has no
                // @StructureInfoID.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StructureInfoID", SqlTool.DBItemType.Int);
            }

            // テーブルで設定した内容でParameterを指定する
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StructureType", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WorkName", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CompanyName", SqlTool.DBItemType.String);
            // StationType is declared as Int while the field is an enum, and every parameter here
            // lacks the nullable flag.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationType", SqlTool.DBItemType.Int);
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
            var data = TConverter<T, TblStructureInfo>(input);

            // Update時は追加でプライマリキーの設定をする
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@StructureInfoID", data.structureInfoIDField);
            }

            // テーブルで設定した内容でParameterに値を設定する
            SqlTool.SetObject(sqlCommand, "@StructureType", data.structureTypeField);
            SqlTool.SetObject(sqlCommand, "@WorkName", data.workNameField);
            SqlTool.SetObject(sqlCommand, "@CompanyName", data.companyNameField);
            // The enum value itself is given to SetObject for the parameter declared as Int in
            // OnSetupParameters.
            SqlTool.SetObject(sqlCommand, "@StationType", data.stationTypeField);
        }

        /// <summary>
        /// データベースからテーブルへ読み込む
        /// </summary>
        /// <param name="reader">読み込んだDbDataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // テーブルで設定した内容でデータ代入
            Modified = false;
            // Modified is cleared and the fields are set directly, so a freshly loaded row reports
            // no changes.
            structureInfoIDField = SqlTool.GetInt(reader, KeyName, "StructureInfoID");
            structureTypeField = SqlTool.GetString(reader, KeyName, "StructureType");
            workNameField = SqlTool.GetString(reader, KeyName, "WorkName");
            companyNameField = SqlTool.GetString(reader, KeyName, "CompanyName");
            // The int read from the column is cast to StationType with no range check, so the
            // constructor default NO applies only to objects that are not read from the database.
            stationTypeField = (StationType)SqlTool.GetInt(reader, KeyName, "StationType");
        }
        /// <summary>
        /// 最後のプライマリーキーを代入する
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <param name="input">入力パラメータ</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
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
            // Names and types here must stay in step with the SQL text and the overrides.
            // StationType is stored as Int, and no AddConstraint call links this table to another.
            SqlCreate.AddPrimaryKey(ref list, "StructureInfoID", SqlTool.DBItemType.Int); // 計測点計算情報ID
            SqlCreate.AddItem(ref list, "StructureType", SqlTool.DBItemType.String); // 設置タイプ
            SqlCreate.AddItem(ref list, "WorkName", SqlTool.DBItemType.String); // 工事名
            SqlCreate.AddItem(ref list, "CompanyName", SqlTool.DBItemType.String); // 会社名PC
            SqlCreate.AddItem(ref list, "StationType", SqlTool.DBItemType.Int); // 計算方法(1:Hz/V 2:角 3:辺)

            // Builds the CREATE text for StructureInfo from the collected column list.
            return SqlCreate.GetCreateTable("StructureInfo", list);
        }
        #endregion
    }
}
