/*
 * Represents one row of the ImpRawData table as an object. Its private fields mirror the columns,
 * and its property setters raise the inherited Modified flag only when a value really changes.
 * Each static method creates a throwaway instance, whose constructor gives BaseTables the table
 * name and key column, and forwards to the matching BaseTables operation typed to TblImpRawData.
 * The overrides do the per-column work: declaring command parameters, copying field values into
 * them, loading fields from a reader and storing the key read back after an insert. The parameter
 * names in the INSERT and UPDATE text, the override methods and the columns in GetCreateTable must
 * stay in step with each other.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// An instance whose ImpRawID is still 0 has not received a key, and the instance DeleteFromDB
    /// treats any key not above 0 as not stored.
    /// </summary>
    internal class TblImpRawData : BaseTables
    {
        /// <summary>
        /// Primary key. It starts at 0 and is filled either from a reader in OnReadFromDB or from
        /// GetLastIndentity in OnSetupLastIndentity, because the INSERT text leaves this column
        /// out.
        /// </summary>
        private int impRawIDField;
        private int pointIDField;
        private DateTime msrDateField;
        /// <summary>
        /// The nullable fields are exactly the columns that get the extra true argument in
        /// OnSetupParameters and GetCreateTable, and a null held here is passed to SetObject
        /// unchanged.
        /// </summary>
        private int? coordIDField;
        private int? targetTypeField;
        private int? numSatelliteField;
        private double? rmsField;
        private int? epocNumField;
        private int? stationIDField;

        /// <summary>
        /// The table and key names passed to the base must match the names used in the SQL text and
        /// in GetCreateTable.
        /// </summary>
        public TblImpRawData() : base("ImpRawData", "ImpRawID")
        {
            // テーブルの初期化
            // 作成したソースにはテーブルの内容に基づきテーブル項目の各値の初期化を行う。
            impRawIDField = 0; // 測点毎の計測データID
            pointIDField = 0; // 計測点ID
            // new DateTime() equals DateTime.MinValue, so a row inserted without setting MsrDate
            // carries that value rather than null, because this column has no nullable flag.
            msrDateField = new DateTime(); // 測定日時
            coordIDField = null; // 座標ID
            targetTypeField = null; // ターゲットタイプ
            numSatelliteField = null; // 衛星使用数
            rmsField = null; // 標準偏差
            epocNumField = null; // 計測点更新数
            stationIDField = null; // 設置ID
        }

        #region プロパティ
        /// <summary>
        /// 測点毎の計測データID
        /// </summary>
        public int ImpRawID
        {
            get
            {
                return impRawIDField;
            }
            // The key setter is internal, so only code inside this assembly can reassign it, and
            // like the other setters it raises Modified only on a real change.
            internal set
            {
                // Comparing before assigning keeps Modified untouched when the same value is set
                // again, for example setting ImpRawID to 7 when it already holds 7.
                if (impRawIDField != value)
                {
                    impRawIDField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 計測点ID
        /// </summary>
        public int PointID
        {
            get
            {
                return pointIDField;
            }
            set
            {
                if (pointIDField != value)
                {
                    pointIDField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 測定日時
        /// </summary>
        public DateTime MsrDate
        {
            get
            {
                return msrDateField;
            }
            set
            {
                if (msrDateField != value)
                {
                    msrDateField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 座標ID
        /// </summary>
        public int? CoordID
        {
            get
            {
                return coordIDField;
            }
            set
            {
                // This is a lifted comparison on int?: null against 3 counts as a change, but null
                // against null does not, so clearing a value that is already null leaves Modified
                // as it was.
                if (coordIDField != value)
                {
                    coordIDField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// ターゲットタイプ
        /// </summary>
        public int? TargetType
        {
            get
            {
                return targetTypeField;
            }
            set
            {
                if (targetTypeField != value)
                {
                    targetTypeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 衛星使用数
        /// </summary>
        public int? NumSatellite
        {
            get
            {
                return numSatelliteField;
            }
            set
            {
                if (numSatelliteField != value)
                {
                    numSatelliteField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 標準偏差
        /// </summary>
        public double? RMS
        {
            get
            {
                return rmsField;
            }
            set
            {
                // With double?, NaN never equals itself, so assigning NaN sets Modified every
                // time, even when the field already holds NaN.
                if (rmsField != value)
                {
                    rmsField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 計測点更新数
        /// </summary>
        public int? EpocNum
        {
            get
            {
                return epocNumField;
            }
            set
            {
                if (epocNumField != value)
                {
                    epocNumField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// 設置ID
        /// </summary>
        public int? StationID
        {
            get
            {
                return stationIDField;
            }
            set
            {
                if (stationIDField != value)
                {
                    stationIDField = value;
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
        /// <param name="list">計測データのリスト</param>
        /// <returns>false: エラー</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblImpRawData> list)
        {
            // The instance exists only to call the BaseTables list insert with this SQL. ImpRawID
            // is not in the column list; its value is taken afterwards from GetLastIndentity in
            // OnSetupLastIndentity. Each @name here must be one that OnSetupParameters declares.
            TblImpRawData instance = new TblImpRawData();
            string sql = "INSERT INTO ImpRawData (PointID, MsrDate, CoordID, TargetType, NumSatellite, RMS, EpocNum, StationID) " +
                "VALUES (@PointID, @MsrDate, @CoordID, @TargetType, @NumSatellite, @RMS, @EpocNum, @StationID)";

            return instance.AddToDB(dbConnection, list, sql);
        }
        /// <summary>
        /// テンポラリテーブルにKeyの無いテーブルをコピーする
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="list">計測データのリスト</param>
        /// <returns>false: エラー</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblImpRawData> list)
        {
            TblImpRawData instance = new TblImpRawData();
            // Hands BaseTables.CopyToDB three callbacks: CalcDiffID for key offsets, the static
            // list AddToDB for inserting and a DeleteFromDB overload for removing. The compiler
            // picks whichever AddToDB and DeleteFromDB overloads fit the delegate types that
            // CopyToDB declares.
            return instance.CopyToDB(dbConnection, list, CalcDiffID,
                AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// Where条件で指定する前にIDの差分を計算して変更する
        /// </summary>
        /// <param name="item">差分計算するテーブル</param>
        /// <param name="id">Whereで指定する前に指定した差分</param>
        /// <returns></returns>
        private static int CalcDiffID(TblImpRawData item, int id)
        {
            // Returns the key shifted down by id: for ImpRawID 15 and id 10 the result is 5, and
            // an id larger than the key gives a negative value.
            return item.ImpRawID - id;
        }
        /// <summary>
        /// 指定のIDをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="impRawID">測点毎の計測データID</param>
        /// <returns>Nullまたは読み込んだデータ</returns>
        public static TblImpRawData ReadFromDB(DBConnection dbConnection, int impRawID)
        {
            TblImpRawData instance = new TblImpRawData();
            // The cast binds the call to the generic BaseTables member instead of this static
            // method of the same name.
            return ((BaseTables)instance).ReadFromDB<TblImpRawData>(dbConnection, impRawID);
        }
        /// <summary>
        /// データベースに格納されているTblImpRawDataテーブルの全情報を取得する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <returns>条件に合致した値 データで見つからない場合は0行のリストが帰る。エラー発生時はNulを返す</returns>
        public static List<TblImpRawData> SearchDB(DBConnection dbConnection)
        {
            TblImpRawData instance = new TblImpRawData();
            // Takes its ordering from GetOrderCommandUp, whereas TblRoad passes the literal order
            // text RoadID ASC.
            return ((BaseTables)instance).SearchDB<TblImpRawData>(dbConnection, null, instance.GetOrderCommandUp());
        }
        /// <summary>
        /// DBのTblImpRawDataテーブルから指定条件に合致したフィールド情報をリストで返す
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <param name="orderCondition">並び替えの条件 ただし'ORDER BY'は含まない</param>
        /// <returns>指定条件に合致した値 データで見つからない場合は0行のリストが帰る。エラー発生時はNulを返す</returns>
        public static List<TblImpRawData> SearchDB(DBConnection dbConnection, string searchCondition,
            string orderCondition = null)
        {
            TblImpRawData instance = new TblImpRawData();
            // orderCondition is optional here, so SearchDB(conn, cond) compiles, while the same
            // call does not compile against TblRoad, whose overload requires the argument.
            return ((BaseTables)instance).SearchDB<TblImpRawData>(dbConnection, searchCondition, orderCondition);
        }
        /// <summary>
        /// 指定条件に合致したデータ数を返す
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <returns>-1 エラー発生 検索条件に合致したデータ数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblImpRawData instance = new TblImpRawData();
            return ((BaseTables)instance).Count<TblImpRawData>(dbConnection, searchCondition);
        }
        /// <summary>
        /// 指定のデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="impRawID">測点毎の計測データID</param>
        /// <returns>false エラー</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int impRawID)
        {
            TblImpRawData instance = new TblImpRawData();
            // Deletes by key through BaseTables. Unlike the instance overload further down, it
            // neither checks that the key is above 0 nor touches Modified.
            return ((BaseTables)instance).DeleteFromDB<TblImpRawData>(dbConnection, impRawID);
        }
        /// <summary>
        /// 指定した検索条件と合致したデータを削除する
        /// </summary>
        /// <param name="dbConnection">データーベースのコネクション</param>
        /// <param name="searchCondition">取得条件ただし'WHERE'は含まない</param>
        /// <returns>-1 エラー</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblImpRawData instance = new TblImpRawData();
            // Returns an int, with -1 on error, rather than the bool returned by the key-based
            // overload.
            return ((BaseTables)instance).DeleteFromDB<TblImpRawData>(dbConnection, searchCondition);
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
            TblImpRawData instance = new TblImpRawData();
            return ((BaseTables)instance).GetPrimarykeyList<TblImpRawData>(dbConnection, searchCondition, desc);
        }
        /// <summary>
        /// クラスの値をデータベースに反映させる。
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // @ImpRawID in the WHERE clause is declared and filled only in the isUpdate branches
            // of OnSetupParameters and OnSetupDatas, so this statement needs those to run with
            // isUpdate true. Every column except the key is rewritten, including columns that were
            // left unchanged.
            string sql = "UPDATE ImpRawData SET PointID = @PointID, MsrDate = @MsrDate, CoordID = @CoordID, " +
                "TargetType = @TargetType, NumSatellite = @NumSatellite, RMS = @RMS, EpocNum = @EpocNum, " +
                "StationID = @StationID WHERE ImpRawID = @ImpRawID";
            return UpdateToDB(dbConnection, sql);
        }
        /// <summary>
        /// クラスの値をデータベースにAddする。
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <returns>false: エラー</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false at once. Otherwise this object is wrapped in a
            // one-element list, so a single insert goes through the same static path and SQL as a
            // batch.
            if (dbConnection != null)
            {
                List<TblImpRawData> list = new List<TblImpRawData>(1);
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
            // A key of 0 or below means the row was never read or inserted, so nothing is sent and
            // false is returned.
            if ((dbConnection != null) && (impRawIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, impRawIDField);
                // Modified is set to true whether or not the delete succeeded, which marks the
                // object as no longer matching a stored row.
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
                // The key parameter is added only for UPDATE, because the INSERT text has no
                // @ImpRawID.
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ImpRawID", SqlTool.DBItemType.Int);
            }

            // テーブルで設定した内容でParameterを指定する
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrDate", SqlTool.DBItemType.DateTime);
            // The trailing true appears on the same six columns that are nullable fields and
            // nullable in GetCreateTable, while PointID and MsrDate above omit it.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CoordID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetType", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@NumSatellite", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RMS", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EpocNum", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int, true);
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
            // TConverter turns the generic input into a TblImpRawData, so the values come from the
            // converted input rather than from this instance, which in the static methods is a
            // blank throwaway.
            var data = TConverter<T, TblImpRawData>(input);

            // Update時は追加でプライマリキーの設定をする
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@ImpRawID", data.impRawIDField);
            }

            // テーブルで設定した内容でParameterに値を設定する
            SqlTool.SetObject(sqlCommand, "@PointID", data.pointIDField);
            SqlTool.SetObject(sqlCommand, "@MsrDate", data.msrDateField);
            // Nullable fields that hold null are handed to SetObject as null, and their parameters
            // were declared with the matching flag in OnSetupParameters.
            SqlTool.SetObject(sqlCommand, "@CoordID", data.coordIDField);
            SqlTool.SetObject(sqlCommand, "@TargetType", data.targetTypeField);
            SqlTool.SetObject(sqlCommand, "@NumSatellite", data.numSatelliteField);
            SqlTool.SetObject(sqlCommand, "@RMS", data.rmsField);
            SqlTool.SetObject(sqlCommand, "@EpocNum", data.epocNumField);
            SqlTool.SetObject(sqlCommand, "@StationID", data.stationIDField);
        }

        /// <summary>
        /// データベースからテーブルへ読み込む
        /// </summary>
        /// <param name="reader">読み込んだDbDataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // テーブルで設定した内容でデータ代入
            Modified = false;
            // Modified is cleared first and the fields are assigned directly rather than through
            // the setters, so a freshly read object reports no changes. Column names here must
            // match GetCreateTable: non-null columns use GetInt and GetDateTime, and nullable ones
            // use the Null variants.
            impRawIDField = SqlTool.GetInt(reader, KeyName, "ImpRawID");
            pointIDField = SqlTool.GetInt(reader, KeyName, "PointID");
            msrDateField = SqlTool.GetDateTime(reader, KeyName, "MsrDate");
            coordIDField = SqlTool.GetIntNull(reader, KeyName, "CoordID");
            targetTypeField = SqlTool.GetIntNull(reader, KeyName, "TargetType");
            numSatelliteField = SqlTool.GetIntNull(reader, KeyName, "NumSatellite");
            // RMS is the only double column, so it is read with GetDoubleNull to match its double?
            // field.
            rmsField = SqlTool.GetDoubleNull(reader, KeyName, "RMS");
            epocNumField = SqlTool.GetIntNull(reader, KeyName, "EpocNum");
            stationIDField = SqlTool.GetIntNull(reader, KeyName, "StationID");
        }
        /// <summary>
        /// 最後のプライマリーキーを代入する
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <param name="input">入力パラメータ</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            var data = TConverter<T, TblImpRawData>(input);
            // The key from GetLastIndentity goes straight into the field of the converted input,
            // bypassing the internal setter, so storing it does not raise Modified.
            data.impRawIDField = GetLastIndentity(dbConnection);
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
            // Columns are listed key first, and the true flag on the nullable ones mirrors
            // OnSetupParameters. Renaming a column here needs the same change in the SQL text and
            // in OnReadFromDB.
            SqlCreate.AddPrimaryKey(ref list, "ImpRawID", SqlTool.DBItemType.Int); // 測点毎の計測データID
            SqlCreate.AddItem(ref list, "PointID", SqlTool.DBItemType.Int); // 計測点ID
            SqlCreate.AddItem(ref list, "MsrDate", SqlTool.DBItemType.DateTime); // 測定日時
            SqlCreate.AddItem(ref list, "CoordID", SqlTool.DBItemType.Int, true); // 座標ID
            SqlCreate.AddItem(ref list, "TargetType", SqlTool.DBItemType.Int, true); // ターゲットタイプ
            SqlCreate.AddItem(ref list, "NumSatellite", SqlTool.DBItemType.Int, true); // 衛星使用数
            SqlCreate.AddItem(ref list, "RMS", SqlTool.DBItemType.Double, true); // 標準偏差
            SqlCreate.AddItem(ref list, "EpocNum", SqlTool.DBItemType.Int, true); // 計測点更新数
            SqlCreate.AddItem(ref list, "StationID", SqlTool.DBItemType.Int, true); // 設置ID

            // 制約としてKeyを持つフィールド列の制約の設定
            SqlCreate.AddConstraint(ref list, "CoordID", "Coordinate");
            // Together with the line above, AddConstraint links CoordID to the Coordinate table
            // and PointID to PointNameControl, and these are the only two columns given a
            // constraint.
            SqlCreate.AddConstraint(ref list, "PointID", "PointNameControl");

            // Builds the CREATE text for ImpRawData from the collected column and constraint list.
            return SqlCreate.GetCreateTable("ImpRawData", list);
        }
        #endregion
    }
}
