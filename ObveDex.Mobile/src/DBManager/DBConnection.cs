/*
 * Wraps a single SQLite connection. Opening an existing file brings its schema forward by adding
 * missing tables, columns and definition rows. Opening or creating a new file builds every table
 * from the CreateTableCmd generators. The public Open, Create, Close, Dispose and transaction
 * calls dispatch on DBType, which the latest Open, Create or OpenReg sets. Transactions nest
 * through a shared counter: only the outermost Begin starts a real SqliteTransaction, and only the
 * matching outermost Commit or Rollback ends it. The schema helpers begin and commit on the same
 * instance, so they join any transaction already in progress, while OpenReg skips migration and
 * creates only the definition table for a new file.
 */
using Mono.Data.Sqlite;
using ObveDex.Mobile.DBManager.Tables;
using static ObveDex.Mobile.DBManager.SqlTool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// DBコネクションクラス
    /// </summary>
    public class DBConnection : IDisposable
    {
        #region "Internal const"
        internal const string PassWord = "<PASSWORD>";
        #endregion
        #region "Member"
        // DBタイプ
        private DataBaseType m_DBType = DataBaseType.SQLight;
        // DBパス
        private string m_DBPath = string.Empty;
        #endregion
        #region "Property"

        /// <summary>
        /// オープンチェック
        /// </summary>
        public bool IsOpen { get { return this.IsOpenSQLite; } }

        /// <summary>
        /// DBタイプ
        /// </summary>
        public DataBaseType DBType
        {
            // DBType defaults to SQLight and is rewritten by Open, Create and OpenReg; Close,
            // Dispose and the transaction methods route on whatever value it holds at the moment
            // they are called.
            get { return this.m_DBType; }
            private set { this.m_DBType = value; }
        }

        /// <summary>
        /// DBパス
        /// </summary>
        public string DBPath
        {
            // DBPath is assigned only after a successful open or create, so a failed open leaves
            // the previous value in place; CloseSQLite resets it to an empty string.
            get { return this.m_DBPath; }
            private set { this.m_DBPath = value; }
        }

        #region "Internal Property"
        /// <summary>
        /// コネクション
        /// </summary>
        internal SqliteConnection SqlConnection
        {
            // IsTable below reaches the live connection through this property; it is null before
            // any open attempt and after Close.
            get { return this.SqlConnectionSQLite; }
        }

        /// <summary>
        /// トランザクション
        /// </summary>
        internal SqliteTransaction Transaction
        {
            // Returns the outermost SqliteTransaction while the nesting level is above zero and
            // null otherwise, because the field is cleared whenever the level drops back to zero.
            get { return this.TransactionSQLite; }
        }
        #endregion
        #region "private static const"
        // 各テーブル生成メソッドの集合
        private static readonly Dictionary<string, CmdProc> CreateTableCmd = new Dictionary<string, CmdProc>
        {
			{"TblAlignment", TblAlignment.GetCreateTable},
			{"TblPointNameControl", TblPointNameControl.GetCreateTable},
			{"TblCoordinate", TblCoordinate.GetCreateTable},
			{"TblGPSRawData", TblGPSRawData.GetCreateTable},
			{"TblStation", TblStation.GetCreateTable},
			{"TblTSRawData", TblTSRawData.GetCreateTable},
			{"TblBasicMeasurePnt", TblBasicMeasurePnt.GetCreateTable},
			{"TblBenchMark", TblBenchMark.GetCreateTable},
			{"TblHorizontal", TblHorizontal.GetCreateTable},
			{"TblBrake", TblBrake.GetCreateTable},
			{"TblBSRawData", TblBSRawData.GetCreateTable},
			{"TblVertical", TblVertical.GetCreateTable},
			{"TblXSections", TblXSections.GetCreateTable},
			{"TblBuildFormTemplate", TblBuildFormTemplate.GetCreateTable},
			{"TblXSection", TblXSection.GetCreateTable},
			{"TblXSectType", TblXSectType.GetCreateTable},
			{"TblBuildForm", TblBuildForm.GetCreateTable},
			{"TblCrossPnt", TblCrossPnt.GetCreateTable},
			{"TblTemplatePnt", TblTemplatePnt.GetCreateTable},
			{"TblComposedPnt", TblComposedPnt.GetCreateTable},
			{"TblControlPoint", TblControlPoint.GetCreateTable},
			{"TblCRS", TblCRS.GetCreateTable},
			{"TblDefinitionList", TblDefinitionList.GetCreateTable},
			{"TblDesignFileInfo", TblDesignFileInfo.GetCreateTable},
			{"TblElementPnt", TblElementPnt.GetCreateTable},
			{"TblExistingBuildForm", TblExistingBuildForm.GetCreateTable},
			{"TblExistingComposedPnt", TblExistingComposedPnt.GetCreateTable},
			{"TblExistingMeasurePnts", TblExistingMeasurePnts.GetCreateTable},
			{"TblExistingMeasurePnt", TblExistingMeasurePnt.GetCreateTable},
			{"TblFormControlMeasurePnts", TblFormControlMeasurePnts.GetCreateTable},
			{"TblImpRawData", TblImpRawData.GetCreateTable},
			{"TblFormControlMeasurePnt", TblFormControlMeasurePnt.GetCreateTable},
			{"TblFormCtrlTarget", TblFormCtrlTarget.GetCreateTable},
			{"TblFormCtrlTargetPnt", TblFormCtrlTargetPnt.GetCreateTable},
			{"TblPI", TblPI.GetCreateTable},
			{"TblGmElement", TblGmElement.GetCreateTable},
			{"TblIntermediatePnt", TblIntermediatePnt.GetCreateTable},
			{"TblPVIPnt", TblPVIPnt.GetCreateTable},
			{"TblRoad", TblRoad.GetCreateTable},
			{"TblStakeOut", TblStakeOut.GetCreateTable},
			{"TblSoCoordItemInfo", TblSoCoordItemInfo.GetCreateTable},
			{"TblSoItemInfo", TblSoItemInfo.GetCreateTable},
			{"TblStationRefPnt", TblStationRefPnt.GetCreateTable},
			{"TblStructureInfo", TblStructureInfo.GetCreateTable},
			{"TblSubPitch", TblSubPitch.GetCreateTable},
			{"TblTkStation", TblTkStation.GetCreateTable},
			{"TblTkMeasuringCondition", TblTkMeasuringCondition.GetCreateTable},
			{"TblTkDirectionPoint", TblTkDirectionPoint.GetCreateTable},
			{"TblTkMeasureData", TblTkMeasureData.GetCreateTable},
			{"TblXMeasurePnts", TblXMeasurePnts.GetCreateTable},
			{"TblXMeasurePnt", TblXMeasurePnt.GetCreateTable},
			{"TblXMeasureTapeOffset", TblXMeasureTapeOffset.GetCreateTable},
			{"TblXRadialMeasurePnt", TblXRadialMeasurePnt.GetCreateTable},
			{"TblXRadialMeasurePnts", TblXRadialMeasurePnts.GetCreateTable},
			{"TblXRadialMeasurePole", TblXRadialMeasurePole.GetCreateTable},
			{"TblXSecCoordMeasurePnt", TblXSecCoordMeasurePnt.GetCreateTable},
			{"TblXSectionRefPnt", TblXSectionRefPnt.GetCreateTable},
			{"TblTransCoord", TblTransCoord.GetCreateTable},
			{"TblTransCoordInfo", TblTransCoordInfo.GetCreateTable},
			{"TblRTKBaseData", TblRTKBaseData.GetCreateTable},
		};
        /// <summary>
        /// These are table names without the Tbl prefix, and AddTables checks them on every open of
        /// an existing file. Each missing one is created from the CreateTableCmd entry keyed by
        /// "Tbl" plus the name, so every name here needs a matching key there.
        /// </summary>
        private static readonly string[] sqlQuerysXRadialMeasureRoad =
        {
            "XRadialMeasurePnts",
            "XRadialMeasurePnt",
            "XRadialMeasurePole",
            "TransCoordInfo",
            "TransCoord",
            "RTKBaseData"
        };
        #endregion

        #region "SQLite"
        // コネクション
        private SqliteConnection sqlConnectionSQLiteField;
        // トランザクション
        private SqliteTransaction transactionSQLiteField;
        // トランザクション階層数
        private int transactionLevelSQLiteField;
        #endregion

        /// <summary>
        /// A value of -1 marks that the version has not been read yet. GetDatabaseVersion fills it
        /// once and nothing in this class resets it, so the cached value survives Close and
        /// reopening on the same instance.
        /// </summary>
        private int dbVersionField = -1;
        #endregion
        #region "Methods"
        /// <summary>
        /// DB接続
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool Open(String dbPath, DataBaseType type)
        {
            // Any value other than SQLight, SqlCompact included, takes the SqlCe branch.
            if (type == DataBaseType.SQLight)
            {
                this.DBType = DataBaseType.SQLight;
                return this.OpenSQLite(dbPath);
            }
            else
            {
                this.DBType = DataBaseType.SqlCompact;
                return this.OpenSqlCe(dbPath);
            }
        }
        /// <summary>
        /// DBファイル作成
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool Create(String dbPath, DataBaseType type)
        {
            // Only SQLight creates a file; any other type records SqlCompact as the type and
            // returns false without touching the disk.
            if (type == DataBaseType.SQLight)
            {
                this.DBType = DataBaseType.SQLight;
                return this.CreateSQLite(dbPath);
            }
            else
            {
                this.DBType = DataBaseType.SqlCompact;
                //この記述はまだ使われてない。
                return false;
            }
        }
        /// <summary>
        /// 切断
        /// </summary>
        public void Close()
        {
            if (this.DBType == DataBaseType.SQLight)
            {
                this.CloseSQLite();
            }
            else
            {
                this.CloseSqlCe();
            }
        }

        /// <summary>
        /// 終了処理（使用されたリソースをすべてアンマネージコードに戻します）
        /// </summary>
        public void Dispose()
        {
            // For SQLite this rolls back any open transaction before disposing the connection. The
            // connection field is not cleared, so IsOpen still reports true afterwards.
            if (this.DBType == DataBaseType.SQLight)
            {
                this.DisposeSQLite();
            }
            else
            {
                this.DisposeSqlCe();
            }
        }

        /// <summary>
        /// トランザクション開始
        /// </summary>
        public void BeginTransaction()
        {
            // Calls nest, so each BeginTransaction must be paired with exactly one
            // CommitTransaction or RollBackTransaction. The SQLite path counts levels and acts
            // only at the outermost one.
            if (this.DBType == DataBaseType.SQLight)
            {
                this.BeginTransactionSQLite();
            }
            else
            {
                this.BeginTransactionSqlCe();
            }
        }

        /// <summary>
        /// トランザクション確定
        /// </summary>
        public void CommitTransaction()
        {
            if (this.DBType == DataBaseType.SQLight)
            {
                this.CommitTransactionSQLite();
            }
            else
            {
                this.CommitTransactionSqlCe();
            }
        }

        /// <summary>
        /// トランザクション中断
        /// </summary>
        public void RollBackTransaction()
        {
            // On SQLite an inner rollback only lowers the level; nothing is undone until the level
            // reaches zero. For example, Begin, Begin (level 2), RollBack (level 1, nothing
            // undone), Commit (level 0) commits all the work, the inner part included.
            if (this.DBType == DataBaseType.SQLight)
            {
                this.RollBackTransactionSQLite();
            }
            else
            {
                this.RollBackTransactionSqlCe();
            }
        }

        /// <summary>
        /// DB バージョンを取得
        /// </summary>
        /// <returns>バージョン</returns>
        public int GetDatabaseVersion()
        {
            // Returns the cached value when one is set; otherwise it reads the version through
            // JobVersion.ReadFromDB and caches it. A read that yields -1 looks the same as the
            // unset marker, so it is read again on the next call.
            if (this.dbVersionField != -1)
            {
                return this.dbVersionField;
            }
            //DB Version
            int ver = JobVersion.ReadFromDB(this);
            this.dbVersionField = ver;
            return ver;
        }

        /// <summary>
        /// DB接続（レジストレーションキージョブ用）
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool OpenReg(String path)
        {
            // Always switches to SQLite whatever the earlier type was, and uses OpenSQLiteReg,
            // which skips the table and column migration that OpenSQLite performs.
            this.DBType = DataBaseType.SQLight;
            return this.OpenSQLiteReg(path);
        }
        #endregion

        #region "SqlCe"
        private bool OpenSqlCe(String dbPath)
        {
            return true;
        }

        private void CloseSqlCe()
        {
        }

        /// <summary>
        /// 終了処理（使用されたリソースをすべてアンマネージコードに戻します）
        /// </summary>
        public void DisposeSqlCe()
        {
        }

        private void BeginTransactionSqlCe()
        {
        }

        private void CommitTransactionSqlCe()
        {
        }

        private void RollBackTransactionSqlCe()
        {
        }
        #endregion

        #region "SQLite methods"
        /// <summary>
        /// Backing accessor for the connection. IsOpenSQLite below tests only that this reference
        /// is non-null, not the connection State, so it turns true as soon as a connection object
        /// is assigned, even if Open on it then throws.
        /// </summary>
        private SqliteConnection SqlConnectionSQLite
        {
            get { return this.sqlConnectionSQLiteField; }
            set { this.sqlConnectionSQLiteField = value; }
        }
        /// <summary>
        /// オープンチェック
        /// </summary>
        private bool IsOpenSQLite { get { return (this.SqlConnectionSQLite != null); } }

        /// <summary>
        /// DB接続
        /// </summary>
        /// <param name="dbPath">DBパス</param>
        /// <returns>true:成功、false:失敗</returns>
        private bool OpenSQLite(String dbPath)
        {
            // The path goes through SqlHelper.ConvertSpecialChar before it is placed in the
            // connection string, while the File.Exists test below uses the raw path.
            String ConnectionString = String.Format("Data Source={0}", SqlHelper.ConvertSpecialChar(dbPath));
            try
            {
                // Existence must be tested before Open, because opening a SQLite connection on a
                // missing path creates an empty file, and the new-file case would then look like
                // an existing one.
                bool flag = File.Exists(dbPath);
                // コネクション生成
                this.SqlConnectionSQLite = new SqliteConnection(ConnectionString);
                if (this.SqlConnectionSQLite != null)
                {
                    if (flag)
                    {
                        //既存ファイルを開く
                        this.SqlConnectionSQLite.Open();
                        // An existing file is brought forward. AddTables creates any missing table
                        // named in sqlQuerysXRadialMeasureRoad, then AddColumn adds columns and
                        // definition rows. This order matters because it guarantees TransCoord
                        // exists before its column count is read.
                        DBConnection.AddTables(this);
                        DBConnection.AddColumn(this);//列追加
                        this.DBPath = dbPath;
                        return true;	// 成功
                    }
                    else
                    {
                        //新規生成
                        this.SqlConnectionSQLite.Open();
                        // A file that did not exist gets every table from CreateTableCmd and skips
                        // both AddTables and AddColumn.
                        DBConnection.CreateTables(this);
                        this.DBPath = dbPath;
                        return true;	// 成功
                    }
                }
            }
#pragma warning disable 0168
            catch (Exception ex)
#pragma warning restore 0168
            {
            }

            // Any exception during connection or schema work ends up here with no message and
            // yields false; the connection field may still hold the object created above.
            return false;	// 失敗
        }

        private bool CreateSQLite(String dbPath)
        {
            String ConnectionString = String.Format("Data Source={0}", SqlHelper.ConvertSpecialChar(dbPath));
            try
            {
                // Create never overwrites: an existing file returns false and leaves the
                // connection field unchanged.
                if (new FileInfo(dbPath).Exists == true)
                {
                    return false;
                }


                // コネクション生成
                this.SqlConnectionSQLite = new SqliteConnection(ConnectionString);
                if (this.SqlConnectionSQLite != null)
                {
                    this.SqlConnectionSQLite.Open();
                    // Builds every table, then JobVersion.AddtoDB records the value 420 as the
                    // file's version. Unlike OpenSQLite, a failure here is passed to
                    // Common.MesBox.ShowUnexpected before the method returns false.
                    DBConnection.CreateTables(this);
                    //バージョン情報の追加
                    JobVersion.AddtoDB(this, 420);
                    this.DBPath = dbPath;
                    return true;	// 成功
                }
            }
            catch (Exception ex)
            {
                Common.MesBox.ShowUnexpected(ex);
            }

            return false;	// 失敗
        }

        /// <summary>
        /// Runs every create command inside one transaction, joined through this instance's nesting
        /// counter. If any command throws, the whole batch is rolled back and the exception is
        /// dropped. The method still returns true whenever dbConnection is non-null, so the result
        /// does not distinguish a rollback from success.
        /// </summary>
        private static bool CreateTables(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand Command = dbConnection.SqlConnectionSQLite.CreateCommand())
                {
                    try
                    {
                        dbConnection.BeginTransaction();

                        DBConnection.CreateTableMain(Command);

                        dbConnection.CommitTransaction();
                    }
#pragma warning disable 0168
                    catch (Exception ex)
#pragma warning restore 0168
                    {
                        dbConnection.RollBackTransaction();
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the dictionary keys into a list and runs each entry's generator with SQLight,
        /// executing the returned text on the one shared command. The first failing statement
        /// throws out of the loop, leaving the remaining statements unrun, and the caller's
        /// rollback undoes the earlier ones.
        /// </summary>
        private static bool CreateTableMain(DbCommand command)
        {
            var dic = DBConnection.CreateTableCmd;
            var names = new List<string>(dic.Keys);
            Int32 namesLength = names.Count;
            for (int lp = 0; lp < namesLength; lp++)
            {
                command.CommandText = dic[names[lp]](DataBaseType.SQLight);
                command.ExecuteNonQuery();
            }

            return true;
        }

        /// <summary>
        /// Checks each name in sqlQuerysXRadialMeasureRoad and creates only the absent ones. Each
        /// creation runs in its own transaction through AddTable, so a failure on one table does
        /// not undo the others.
        /// </summary>
        private static bool AddTables(DBConnection dbConnection)
        {
            Int32 length = sqlQuerysXRadialMeasureRoad.Length;
            for (Int32 lp = 0; lp < length; lp++)
            {
                if (IsTable(dbConnection, sqlQuerysXRadialMeasureRoad[lp]) == false)
                {
                    AddTable(dbConnection, "Tbl" + sqlQuerysXRadialMeasureRoad[lp]);
                }
            }
            return true;
        }

        /// <summary>
        /// Looks the table up in sqlite_master by a bound parameter holding the name with any
        /// leading Tbl removed; ExecuteScalar yields null when no row matches. This means the
        /// SQLite table names are expected without the prefix.
        /// </summary>
        private static bool IsTable(DBConnection dbConnection, string tableName)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand Command = dbConnection.SqlConnection.CreateCommand())
                {
                    Command.CommandText = "SELECT * FROM sqlite_master WHERE TYPE='table' AND NAME=@name";
                    string name = GetTableName(tableName);
                    Command.Parameters.AddWithValue("@name", name);
                    return (Command.ExecuteScalar() != null);
                }
            }
            return false;
        }

        /// <summary>
        /// Strips Tbl only when it starts the string. For example, "TblTransCoord" becomes
        /// "TransCoord", while "TransCoord" and "MyTblX" come back unchanged; null or empty input
        /// is returned as is.
        /// </summary>
        private static string GetTableName(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                if (input.IndexOf("Tbl", 0) == 0)
                {
                    return input.Substring("Tbl".Length, input.Length - "Tbl".Length);
                }
            }
            return input;
        }

        /// <summary>
        /// Follows the same transaction pattern as CreateTables but for one table. It returns true
        /// even when AddTableMain found no matching key or the create was rolled back.
        /// </summary>
        private static bool AddTable(DBConnection dbConnection, String tableName)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand Command = dbConnection.SqlConnectionSQLite.CreateCommand())
                {
                    try
                    {
                        dbConnection.BeginTransaction();

                        DBConnection.AddTableMain(Command, tableName);

                        dbConnection.CommitTransaction();
                    }
#pragma warning disable 0168
                    catch (Exception ex)
#pragma warning restore 0168
                    {
                        dbConnection.RollBackTransaction();
                    }
                    return true;
                }
            }
            return false;
        }

        private static bool AddTableMain(DbCommand command, string tableName)
        {
            if (command != null && !string.IsNullOrEmpty(tableName))
            {
                var dic = DBConnection.CreateTableCmd;
                var names = new List<string>(dic.Keys);
                // An exact, case-sensitive match against the CreateTableCmd keys, so tableName
                // must carry the Tbl prefix; AddTables supplies it by prepending "Tbl". An unknown
                // name makes the method return false without running anything.
                var name = names.Find(new Predicate<string>(input => input == tableName));
                if (name != null)
                {
                    command.CommandText = dic[name](DataBaseType.SQLight);
                    command.ExecuteNonQuery();

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the three migrations in a fixed order. Each one catches its own exceptions, so a
        /// failure in one does not stop the next, and this method always returns true.
        /// </summary>
        private static bool AddColumn(DBConnection dbConnection)
        {
            // GPSRawDataテーブルの情報量を増やすカラム追加
            AddColumnGPSRawDataTable(dbConnection);
            // 座標変換テーブルのRawIDカラム追加
            AddColumnTransCoordTable(dbConnection);
            // TblDefinitionList
            AddColumnDefinitionTable(dbConnection);
            return true;
        }

        /// <summary>
        /// GPSRawDataテーブルの情報量を増やすカラム追加
        /// </summary>
        /// <param name="dbConnection"></param>
        internal static void AddColumnGPSRawDataTable(DBConnection dbConnection)
        {
            //バージョンを調べて、存在しない列を追加する
            try
            {
                // The column count is the only marker of schema age. Each branch below matches a
                // count reached after a known set of additions; any other count, a fully migrated
                // table of 48 included, matches no branch and adds nothing.
                int NowColumn = BaseTables.GetColumnCounts(dbConnection, "GPSRawData");
                //GPSRawDataのカラム数を数える
                String tableName = "GPSRawData";

                // The counts trace the additions: 10 base columns, the seven added here for 17,
                // Ver1's 11 for 28, then Ver2's 14 and VCV's 6. A table at 10 therefore receives
                // everything and ends at 48. If an addition throws, the catch below stops the
                // rest.
                if (10 == NowColumn)
                {
                    //WgsHgt以下はまだ追加されていないので、それより新しい追加分もすべて追加する
                    //WGSHGT
                    BaseTables.AddColumn(dbConnection, tableName, "WgsHgt", DBItemType.Double);
                    //アンテナID
                    BaseTables.AddColumn(dbConnection, tableName, "AntennaID", DBItemType.Int);
                    //アンテナ高
                    BaseTables.AddColumn(dbConnection, tableName, "AntennaHeight", DBItemType.Double);
                    //アンテナ高（総合）
                    BaseTables.AddColumn(dbConnection, tableName, "AntennaTotalHeight", DBItemType.Double);
                    //PDOP
                    BaseTables.AddColumn(dbConnection, tableName, "PDOP", DBItemType.Double);
                    //HDOP
                    BaseTables.AddColumn(dbConnection, tableName, "HDOP", DBItemType.Double);
                    //VDOP
                    BaseTables.AddColumn(dbConnection, tableName, "VDOP", DBItemType.Double);

                    AddColumnGPSRawDataTable_Ver1(dbConnection, tableName);
                    AddColumnGPSRawDataTable_Ver2(dbConnection, tableName);
                    AddColumnGPSRawDataTable_VCV(dbConnection, tableName);
                }
                else if (NowColumn == 10 + 7)
                {
                    AddColumnGPSRawDataTable_Ver1(dbConnection, tableName);
                    AddColumnGPSRawDataTable_Ver2(dbConnection, tableName);
                    AddColumnGPSRawDataTable_VCV(dbConnection, tableName);
                }
                else if (NowColumn == 10 + 7 + 11)
                {
                    AddColumnGPSRawDataTable_Ver2(dbConnection, tableName);
                    AddColumnGPSRawDataTable_VCV(dbConnection, tableName);
                }
                else if (NowColumn == 10 + 7 + 11 + 6)
                {
                    // Thirty-four columns means Ver1 and VCV are present but Ver2 is not, so only
                    // Ver2 is added, which again ends at 48.
                    AddColumnGPSRawDataTable_Ver2(dbConnection, tableName);
                }
                else if (NowColumn == 10 + 7 + 11 + 14)
                {
                    // Forty-two columns means Ver2 is present without VCV, so only the six VCV
                    // columns remain to be added.
                    AddColumnGPSRawDataTable_VCV(dbConnection, tableName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// VersionにVer1が追加される際、GPSRawDataテーブルの情報量を増やすカラム追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="tableName"></param>
        internal static void AddColumnGPSRawDataTable_Ver1(DBConnection dbConnection, string tableName)
        {
            //使用衛星数G
            BaseTables.AddColumn(dbConnection, tableName, "SatelliteG", DBItemType.Int);

            //使用衛星数J
            BaseTables.AddColumn(dbConnection, tableName, "SatelliteJ", DBItemType.Int);

            //使用衛星数R
            BaseTables.AddColumn(dbConnection, tableName, "SatelliteR", DBItemType.Int);

            //使用衛星数E
            BaseTables.AddColumn(dbConnection, tableName, "SatelliteE", DBItemType.Int);

            //受信器ID
            BaseTables.AddColumn(dbConnection, tableName, "ReceiverID", DBItemType.Int);

            //受信器名
            BaseTables.AddColumn(dbConnection, tableName, "ReceiverName", DBItemType.String);

            //仰角マスク
            BaseTables.AddColumn(dbConnection, tableName, "ElevationMask", DBItemType.Int);

            //MinSVs
            BaseTables.AddColumn(dbConnection, tableName, "MinSVs", DBItemType.Int);

            //EnableL5
            BaseTables.AddColumn(dbConnection, tableName, "EnableL5", DBItemType.Bit);

            //GNSSType
            BaseTables.AddColumn(dbConnection, tableName, "GNSSType", DBItemType.Int);

            //RTKBaseID
            BaseTables.AddColumn(dbConnection, tableName, "RTKBaseID", DBItemType.Int);
        }

        /// <summary>
        /// VersionにVer2が追加される際、GPSRawDataテーブルの情報量を増やすカラム追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="tableName"></param>
        internal static void AddColumnGPSRawDataTable_Ver2(DBConnection dbConnection, string tableName)
        {
            //AlignmentStatus
            BaseTables.AddColumn(dbConnection, tableName, "AlignmentStatus", DBItemType.Int);

            //VelocityHeading
            BaseTables.AddColumn(dbConnection, tableName, "VelocityHeading", DBItemType.Double);

            //VelocityHorizontal
            BaseTables.AddColumn(dbConnection, tableName, "VelocityHorizontal", DBItemType.Double);

            //VelocityVertical
            BaseTables.AddColumn(dbConnection, tableName, "VelocityVertical", DBItemType.Double);

            //MotionState
            BaseTables.AddColumn(dbConnection, tableName, "MotionState", DBItemType.Int);

            //TiltPitch
            BaseTables.AddColumn(dbConnection, tableName, "TiltPitch", DBItemType.Double);

            //TiltRoll
            BaseTables.AddColumn(dbConnection, tableName, "TiltRoll", DBItemType.Double);

            //TiltYaw
            BaseTables.AddColumn(dbConnection, tableName, "TiltYaw", DBItemType.Double);

            //TiltPitchPrecision
            BaseTables.AddColumn(dbConnection, tableName, "TiltPitchPrecision", DBItemType.Double);

            //TiltRollPrecision
            BaseTables.AddColumn(dbConnection, tableName, "TiltRollPrecision", DBItemType.Double);

            //TiltYawPrecision
            BaseTables.AddColumn(dbConnection, tableName, "TiltYawPrecision", DBItemType.Double);

            //GroundLatitude
            BaseTables.AddColumn(dbConnection, tableName, "GroundLatitude", DBItemType.Double);

            //GroundLongitude
            BaseTables.AddColumn(dbConnection, tableName, "GroundLongitude", DBItemType.Double);

            //GroundWgsHgt
            BaseTables.AddColumn(dbConnection, tableName, "GroundWgsHgt", DBItemType.Double);
        }

        /// <summary>
        /// VersionにVCVが追加される際、GPSRawDataテーブルの情報量を増やすカラム追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="tableName"></param>
        internal static void AddColumnGPSRawDataTable_VCV(DBConnection dbConnection, string tableName)
        {
            // These six Double columns take the table from 28 to 34 when VCV runs before Ver2, or
            // from 42 to 48 when Ver2 ran first.
            BaseTables.AddColumn(dbConnection, tableName, "VCVxx", DBItemType.Double);            //VCVxx
            BaseTables.AddColumn(dbConnection, tableName, "VCVxy", DBItemType.Double);            //VCVxy
            BaseTables.AddColumn(dbConnection, tableName, "VCVxz", DBItemType.Double);            //VCVxz
            BaseTables.AddColumn(dbConnection, tableName, "VCVyy", DBItemType.Double);            //VCVyy
            BaseTables.AddColumn(dbConnection, tableName, "VCVyz", DBItemType.Double);            //VCVyz
            BaseTables.AddColumn(dbConnection, tableName, "VCVzz", DBItemType.Double);            //VCVzz
        }

        /// <summary>
        /// 座標変換テーブルのRawIDカラム追加
        /// </summary>
        /// <param name="dbConnection"></param>
        internal static void AddColumnTransCoordTable(DBConnection dbConnection)
        {
            //バージョンを調べて、存在しない列を追加する
            try
            {
                // TransCoord is migrated the same way: exactly 8 columns means RawID is absent,
                // and any other count leaves the table untouched. Exceptions are swallowed so that
                // the definition migration still runs.
                int NowColumn = BaseTables.GetColumnCounts(dbConnection, "TransCoord");
                String tableName = "TransCoord";

                if (NowColumn == 8)
                {
                    //RawIDカラムを追加
                    BaseTables.AddColumn(dbConnection, tableName, "RawID", DBItemType.Int);
                }
            }
            catch
            {
            }
        }

        // 平面直角を追加したときにカラムを足す
        /// <summary>
        /// 平面直角を追加したときにカラムを足す
        /// </summary>
        /// <param name="dbConnection"></param>
        private static void AddColumnDefinitionTable(DBConnection dbConnection)
        {
            try
            {
                // Reads the existing definition rows once, and every AddColumnMain call checks
                // this same snapshot. Items inserted during this pass are not seen by later
                // checks, but the fourteen names all differ, so none is inserted twice. Each
                // missing item is added as a row, not as a table column.
                var list = TblDefinitionList.SearchDB(dbConnection);

                AddColumnMain(dbConnection, list, "JobType");
                AddColumnMain(dbConnection, list, "AzimuthNorth");
                AddColumnMain(dbConnection, list, "UseCRCorrection");
                AddColumnMain(dbConnection, list, "CRConst");
                AddColumnMain(dbConnection, list, "MapScale");
                AddColumnMain(dbConnection, list, "UseProjectionCorrection");
                AddColumnMain(dbConnection, list, "PointDspStyle");
                AddColumnMain(dbConnection, list, "JobNote");
                AddColumnMain(dbConnection, list, "SchemaVersion");
                AddColumnMain(dbConnection, list, "XmlPath");
                AddColumnMain(dbConnection, list, "CoordinateSystemNo");
                AddColumnMain(dbConnection, list, "GeoidFilePath");
                AddColumnMain(dbConnection, list, "SearchRefCoordID");
                AddColumnMain(dbConnection, list, "SearchRange");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Inserts a TblJobInfo row with Term set to itemName and IntData 0, but only when no
        /// TblDefinitionList entry has that exact Term. A null list adds nothing.
        /// </summary>
        private static void AddColumnMain(DBConnection dbConnection, List<TblDefinitionList> list, string itemName)
        {
            if (list != null)
            {
                if (list.Find(new Predicate<TblDefinitionList>(input =>
                {
                    return input.Term == itemName;
                })) == null)
                {
                    var ls = new List<TblJobInfo>();
                    var item = new TblJobInfo();
                    item.Term = itemName;
                    item.IntData = 0;
                    ls.Add(item);
                    TblJobInfo.AddToDB(dbConnection, ls);
                }
            }
        }
        #endregion

        #region "SQLite Internal methods"
        /// <summary>
        /// Closes the connection, clears DBPath, forces a garbage collection and waits for pending
        /// finalizers, then drops the reference so IsOpen turns false. The transaction level is not
        /// reset here, so every transaction should be ended before Close.
        /// </summary>
        private void CloseSQLite()
        {
            if (this.SqlConnectionSQLite != null)
            {
                this.SqlConnectionSQLite.Close();
                this.DBPath = String.Empty;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                this.SqlConnectionSQLite = null;
            }
        }

        private void DisposeSQLite()
        {
            if (this.SqlConnectionSQLite != null)
            {
                // Forcing the level to 1 makes the single RollBackTransaction call reach zero and
                // roll back the outer transaction however deep the nesting was; for example, a
                // level of 3 becomes 1, then 0.
                if (this.transactionLevelSQLiteField > 0)
                {
                    //トランザクションが残っていたら、Rollbackする
                    this.transactionLevelSQLiteField = 1;
                    this.RollBackTransaction();
                }
                this.SqlConnectionSQLite.Dispose();
            }
        }
        #region "SQLite Transaction system"
        private void BeginTransactionSQLite()
        {
            // Only the outermost call opens a real transaction on the connection. Inner calls just
            // raise the level, so every command in between runs under that one transaction.
            if (this.transactionLevelSQLiteField == 0)
            {
                this.transactionSQLiteField = this.SqlConnectionSQLite.BeginTransaction();
            }
            this.transactionLevelSQLiteField++;
        }

        private void CommitTransactionSQLite()
        {
            // A commit with no open level does nothing. When the level reaches zero the commit
            // runs; if it throws, the transaction is rolled back and the exception is rethrown,
            // and the finally block clears the field either way.
            if (this.transactionLevelSQLiteField > 0)
            {
                this.transactionLevelSQLiteField--;

                if (this.transactionLevelSQLiteField == 0)
                {
                    try
                    {
                        this.transactionSQLiteField.Commit();
                    }
                    catch
                    {
                        this.transactionSQLiteField.Rollback();
                        throw;
                    }
                    finally
                    {
                        this.transactionSQLiteField = null;
                    }
                }
            }
        }

        private void RollBackTransactionSQLite()
        {
            // A rollback with no open level does nothing; at zero the field is cleared even if
            // Rollback throws.
            if (this.transactionLevelSQLiteField > 0)
            {
                this.transactionLevelSQLiteField--;

                if (this.transactionLevelSQLiteField == 0)
                {
                    try
                    {
                        this.transactionSQLiteField.Rollback();
                    }
                    finally
                    {
                        this.transactionSQLiteField = null;
                    }
                }
            }
        }

        private SqliteTransaction TransactionSQLite
        {
            get { return this.transactionSQLiteField; }
            set { this.transactionSQLiteField = value; }
        }
        #endregion
        #endregion

        #region "SQLite Reg methods"
        /// <summary>
        /// If a connection is already open this returns true at once without comparing dbPath, so
        /// the earlier file stays in use. Otherwise it opens like OpenSQLite but without AddTables
        /// or AddColumn: an existing file is opened as is, and a missing one gets only the
        /// definition table.
        /// </summary>
        private bool OpenSQLiteReg(String dbPath)
        {
            if (this.SqlConnectionSQLite != null)
            {
                if (this.SqlConnectionSQLite.State == ConnectionState.Open)
                {
                    return true;
                }
            }

            String ConnectionString = String.Format("Data Source={0}", SqlHelper.ConvertSpecialChar(dbPath));
            try
            {
                bool flag = File.Exists(dbPath);
                // コネクション生成
                this.SqlConnectionSQLite = new SqliteConnection(ConnectionString);
                if (this.SqlConnectionSQLite != null)
                {
                    if (flag)
                    {
                        // 成功
                        this.SqlConnectionSQLite.Open();
                        this.DBPath = dbPath;
                        return true;
                    }
                    else
                    {
                        this.SqlConnectionSQLite.Open();
                        DBConnection.CreateTablesForReg(this);
                        this.DBPath = dbPath;
                        return true;
                        // 成功
                    }
                }
            }
#pragma warning disable 0168
            catch (Exception ex)
#pragma warning restore 0168
            {
            }
            // 失敗
            return false;
        }

        /// <summary>
        /// Follows the same transaction pattern as CreateTables but returns no result. A failure is
        /// rolled back and swallowed, and OpenSQLiteReg still reports success.
        /// </summary>
        private static void CreateTablesForReg(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                using (SqliteCommand Command = dbConnection.SqlConnectionSQLite.CreateCommand())
                {
                    try
                    {
                        dbConnection.BeginTransaction();

                        DBConnection.CreateTableRegMain(Command);

                        dbConnection.CommitTransaction();
                    }
#pragma warning disable 0168
                    catch (Exception ex)
#pragma warning restore 0168
                    {
                        dbConnection.RollBackTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only the TblDefinitionList generator; the dictionary indexer throws
        /// KeyNotFoundException if that key is ever removed from CreateTableCmd.
        /// </summary>
        private static bool CreateTableRegMain(DbCommand command)
        {
            var dic = DBConnection.CreateTableCmd;
            command.CommandText = dic["TblDefinitionList"](DataBaseType.SQLight);
            command.ExecuteNonQuery();

            return true;
        }
        #endregion
        #region "Type define"

        /// <summary>
        /// Signature shared by every CreateTableCmd entry: given a database type, it returns the
        /// SQL text that callers run with ExecuteNonQuery.
        /// </summary>
        private delegate string CmdProc(DataBaseType type);
        /// <summary>
        /// 対応DB
        /// </summary>
        public enum DataBaseType
        {
            /// <summary>
            /// SqlCompact(SQLServerCompact」
            /// </summary>
            SqlCompact,
            /// <summary>
            /// SQLite
            /// </summary>
            SQLight,
        }
        #endregion
    }
}
