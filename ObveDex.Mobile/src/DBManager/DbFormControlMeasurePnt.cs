//==========================================================================
//
//  ファイル名  : MeasurePointDB.cs
//
//  業務名      : 出来形管理応用ソフト
//  説  明      : 計測点情報の入出力を行うクラスファイル
//
//==========================================================================
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    // 出来形管理計測点情報を管理するクラス
    public class DbFormControlMeasurePnt
    {
		// ==========  フィールド変数  ==========
        // 出来形管理計測点を保持するテーブルオブジェクト
        TblFormControlMeasurePnt tblFormControlMeasurePntField;

        // ========== コンストラクタ処理 ==========
        public DbFormControlMeasurePnt()
        {
            // Starts with a fresh table object, so every property reads whatever defaults
            // TblFormControlMeasurePnt gives until it is set or loaded by ReadFromDB; the class
            // keeps no state of its own beyond this one table object, and every property and
            // database call goes through it.
            tblFormControlMeasurePntField = new TblFormControlMeasurePnt();
        }
        // 出来形管理計測点を保持するテーブルオブジェクトを取り込むコンストラクタ
        internal DbFormControlMeasurePnt( TblFormControlMeasurePnt tblFormControlMeasurePnt )
        {
            // Wraps the given table object itself, not a copy, so the wrapper and whoever passed
            // it share one record; the search methods use this to wrap rows they have just read.
            tblFormControlMeasurePntField = tblFormControlMeasurePnt;
        }
        // コピーコンストラクタ
        public DbFormControlMeasurePnt( DbFormControlMeasurePnt dbFormControlMeasurePnt )
        {
            // Builds a separate table object from the source's, so assigning a property on the
            // copy leaves the source's fields untouched; a null argument throws
            // NullReferenceException when its field is read.
            tblFormControlMeasurePntField = new TblFormControlMeasurePnt( dbFormControlMeasurePnt.tblFormControlMeasurePntField );
        }

        
		// ==========  プロパティ  ==========
        // 出来形管理計測点ID
        public int FCMsrPntID
        {
            // The primary key: any caller can read it, but only code in this assembly can assign
            // it.
            get { return tblFormControlMeasurePntField.FCMsrPntID; }
            internal set { tblFormControlMeasurePntField.FCMsrPntID = value; }
        }
		// ==========  プロパティ  ==========
        // 出来形管理計測点群ID
        public int FCMsrPntsID
        {
            // Every property below forwards straight to the same field of the wrapped table
            // object, with no checks or conversion, so a value set here is exactly what AddToDB or
            // UpdateToDB later writes.
            get { return tblFormControlMeasurePntField.FCMsrPntsID; }
            set { tblFormControlMeasurePntField.FCMsrPntsID = value; }
        }
        // 横断ID
        public int? XSectionID
        {
            // SearchDbByXSectionID matches on this column, with or without a point group
            // condition.
            get { return tblFormControlMeasurePntField.XSectionID; }
            set { tblFormControlMeasurePntField.XSectionID = value; }
        }
        // 平面座標ID
        public int? TargetPointID
        {
            get { return tblFormControlMeasurePntField.TargetPointID; }
            set { tblFormControlMeasurePntField.TargetPointID = value; }
        }
        // ユーザーコード
        public string UserCode
        {
            get { return tblFormControlMeasurePntField.UserCode; }
            set { tblFormControlMeasurePntField.UserCode = value; }
        }
        // 追加距離
        public Distance CumulativeDist
        {
            get { return tblFormControlMeasurePntField.CumulativeDist; }
            set { tblFormControlMeasurePntField.CumulativeDist = value; }
        }
        // 中心線からのオフセット
		public Distance CLOffset
        {
            get { return tblFormControlMeasurePntField.CLOffset; }
            set { tblFormControlMeasurePntField.CLOffset = value; }
        }
        // TSの生データID
        public int? TSRawID
        {
            // TSRawID, GPSRawID and ImpRawID each link the point to one raw-data row;
            // SearchDbByName and SearchDbByCoordID reach the point through any of the three, and
            // DeleteRelatedDataFromDB deletes whichever of them are set.
            get { return tblFormControlMeasurePntField.TSRawID; }
            set { tblFormControlMeasurePntField.TSRawID = value; }
        }
        // GPSの生データID
        public int? GPSRawID
        {
            get { return tblFormControlMeasurePntField.GPSRawID; }
            set { tblFormControlMeasurePntField.GPSRawID = value; }
        }
        // Impの生データID
        public int? ImpRawID
        {
            get { return tblFormControlMeasurePntField.ImpRawID; }
            set { tblFormControlMeasurePntField.ImpRawID = value; }
        }
        // メモ
        public string Note
        {
            get { return tblFormControlMeasurePntField.Note; }
            set { tblFormControlMeasurePntField.Note = value; }
        }
        // 写真計測ID
        public int? BuildFormID
        {
            get { return tblFormControlMeasurePntField.BuildFormID; }
            set { tblFormControlMeasurePntField.BuildFormID = value; }
        }
        // 出来型テンプレート種別ID
        public int TemplateID
        {
            get { return tblFormControlMeasurePntField.TemplateID; }
            set { tblFormControlMeasurePntField.TemplateID = value; }
        }
        // 対応する設計出来形取得の取得元との差
        public Distance ControlDist
        {
            get { return tblFormControlMeasurePntField.ControlDist; }
            set { tblFormControlMeasurePntField.ControlDist = value; }
        }
        //属性フラグ
        public int Attributes
        {
            get { return tblFormControlMeasurePntField.Attributes; }
            set { tblFormControlMeasurePntField.Attributes = value; }
        }

		// ========== SQLLightのテーブルにオブジェクトを書き出す処理 ==========
		// 複数オブジェクトの書き込み専用処理
        // 指定した出来形管理計測点のオブジェクトをテーブルに書き込む
        public static void AddToDB( DBConnection dbConnection, List<DbFormControlMeasurePnt> list )
        {
            // Capacity is preset to list.Count; a null list throws here before anything is
            // written.
            List<TblFormControlMeasurePnt> tblList = new List<TblFormControlMeasurePnt>( list.Count );
            foreach ( DbFormControlMeasurePnt item in list )
            {
                // Collects the wrapped table objects themselves, not copies, so anything the table
                // layer sets on them during the write is also seen through these wrappers.
                tblList.Add( item.tblFormControlMeasurePntField );
            }
            // All rows go to the table layer in one call, so how a failure part way through is
            // handled is up to TblFormControlMeasurePnt.AddToDB.
            TblFormControlMeasurePnt.AddToDB( dbConnection, tblList );
        }
		// ========== SQLLightのテーブルにオブジェクトを読み込む処理 ==========
        // 指定した出来形管理計測点のオブジェクトをテーブルから読み出す（主キーで検索）
        public static DbFormControlMeasurePnt SearchDB( DBConnection dbConnection, int id )
        {
            // Stays null when no row has the given primary key, so callers get null rather than an
            // exception.
            DbFormControlMeasurePnt obj = null;
            TblFormControlMeasurePnt tbl = TblFormControlMeasurePnt.ReadFromDB( dbConnection, id );
            if ( tbl != null )
            {
                obj = new DbFormControlMeasurePnt( tbl );
            }
            return obj;
        }
        // テーブルのレコードをOR条件で読み出す処理
        internal static List<DbFormControlMeasurePnt> SearchDB( DBConnection dbConnection, string searchCondition )
        {
            List<DbFormControlMeasurePnt> objList = null;
            // searchCondition is passed to the table layer as a ready-made condition string, with
            // the column name FCMsrPntID as the third argument; every SearchDbBy overload that
            // filters on plain columns ends up here.
            List<TblFormControlMeasurePnt> tblList = TblFormControlMeasurePnt.SearchDB( dbConnection, searchCondition, "FCMsrPntID" );
            // When the table layer returns null, objList stays null, so callers of this and of the
            // overloads built on it must check for null as well as for an empty list.
            if ( tblList != null )
            {
                objList = new List<DbFormControlMeasurePnt>( tblList.Count );
                foreach ( TblFormControlMeasurePnt item in tblList )
                {
                    // Each row's table object is wrapped without copying.
                    objList.Add( new DbFormControlMeasurePnt( item ) );
                }
            }
            return objList;
        }
        // 指定したXSectionIDを持つ出来形管理計測点群の計測点オブジェクトのリストを返す。
        public static List<DbFormControlMeasurePnt> SearchDbByXSectionID(DBConnection dbConnection, int measurePntsID, int xSectionID)
        {
            // SqlHelper.MakeID builds one column condition per ID, for example FCMsrPntsID for
            // group 3 and XSectionID for section 12.
            string conditionByMeasurePntID = SqlHelper.MakeID( "FCMsrPntsID", measurePntsID );
            string conditionByXSectionID = SqlHelper.MakeID( "XSectionID", xSectionID );
            // CommandLink joins the group condition and the cross-section condition, with true as
            // its third argument; the overload below uses the cross-section condition alone.
            string condition = SqlHelper.CommandLink( conditionByMeasurePntID, conditionByXSectionID, true );
            return SearchDB( dbConnection, condition );
        }
        // 指定したXSectionIDを持つ計測点オブジェクトのリストを返す。
        public static List<DbFormControlMeasurePnt> SearchDbByXSectionID( DBConnection dbConnection, int xSectionID )
        {
            // Only XSectionID is tested, so points from every point group that share this
            // cross-section come back together.
            string condition = SqlHelper.MakeID( "XSectionID", xSectionID );
            return SearchDB( dbConnection, condition );
        }
        // 指定したTargetPointIDを持つ出来形管理計測点群の計測点オブジェクトのリストを返す。
        public static List<DbFormControlMeasurePnt> SearchDbByTargetPointID( DBConnection dbConnection, int measurePntsID, int targetPointID )
        {
            // Same two-condition pattern as the cross-section search, with TargetPointID in place
            // of XSectionID.
            string conditionByMeasurePntID = SqlHelper.MakeID( "FCMsrPntsID", measurePntsID );
            string conditionByTargetPointID = SqlHelper.MakeID( "TargetPointID", targetPointID );
            string condition = SqlHelper.CommandLink( conditionByMeasurePntID, conditionByTargetPointID, true );
            return SearchDB( dbConnection, condition );
        }
        // 指定したTargetPointIDを持つ計測点オブジェクトのリストを返す。
        public static List<DbFormControlMeasurePnt> SearchDbByTargetPointID( DBConnection dbConnection, int targetPointID )
        {
            // Matches TargetPointID across all point groups.
            string condition = SqlHelper.MakeID( "TargetPointID", targetPointID );
            return SearchDB( dbConnection, condition );
        }
        // 指定したTSRawIDを持つ計測点オブジェクトを返す。
        public static DbFormControlMeasurePnt SearchDbByTSRawID( DBConnection dbConnection, int tsRawID )
        {
            // SqlTool.GetListHead reduces the possibly null list from SearchDB to the single point
            // this method returns; the GPS, Imp and BuildForm lookups below follow the same
            // pattern on their own columns.
            string condition = SqlHelper.MakeID( "TSRawID", tsRawID );
            return SqlTool.GetListHead( SearchDB( dbConnection, condition ) );
        }
        // 指定したGPSRawIDを持つ計測点オブジェクトを返す。
        public static DbFormControlMeasurePnt SearchDbByGPSRawID( DBConnection dbConnection, int gpsRawID )
        {
            string condition = SqlHelper.MakeID( "GPSRawID", gpsRawID );
            return SqlTool.GetListHead( SearchDB( dbConnection, condition ) );
        }
        // 指定したImpRawIDを持つ計測点オブジェクトを返す。
        public static DbFormControlMeasurePnt SearchDbByImpRawID( DBConnection dbConnection, int impRawID )
        {
            string condition = SqlHelper.MakeID( "ImpRawID", impRawID );
            return SqlTool.GetListHead( SearchDB( dbConnection, condition ) );
        }
        // 指定したBuildFormIDを持つ計測点オブジェクトを返す。
        public static DbFormControlMeasurePnt SearchDbByBuildFormID( DBConnection dbConnection, int buildFormID )
        {
            string condition = SqlHelper.MakeID( "BuildFormID", buildFormID );
            return SqlTool.GetListHead( SearchDB( dbConnection, condition ) );
        }
        // 指定したCoordIDを持つ計測点オブジェクトを返す。
        public static DbFormControlMeasurePnt SearchDbByCoordID( DBConnection dbConnection, int coordID )
        {
            // Three SELECTs joined by UNION find points whose TS, GPS or Imp raw row carries this
            // CoordID, and {0} is filled in all three with the same integer; UNION drops duplicate
            // rows, so a point reached through more than one raw table comes back once.
            string commandText =
                string.Format(  "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN TSRawData ON FormControlMeasurePnt.TSRawID = TSRawData.TSRawID " +
                                    "AND TSRawData.CoordID = {0} " +
                                "UNION SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN GPSRawData ON FormControlMeasurePnt.GPSRawID = GPSRawData.GPSRawID " +
                                    "AND GPSRawData.CoordID = {0} "+
                                "UNION SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN ImpRawData ON FormControlMeasurePnt.ImpRawID = ImpRawData.ImpRawID " +
                                    "AND ImpRawData.CoordID = {0}", coordID );
            // The query has no ORDER BY, so when several points match, which one GetListHead gets
            // is not fixed by it; this goes through SearchDb rather than SearchDB because the text
            // is a whole statement, not a condition.
            return SqlTool.GetListHead( SearchDb( dbConnection, commandText ) );
        }
        // データベースからデータセットを返除するための処理
		private static List<DbFormControlMeasurePnt> SearchDb( DBConnection dbConnection, string commandText )
        {
            // メモリーの領域を作って返却用のオブジェクトとする
            List<DbFormControlMeasurePnt> objList = null;
            // 読み込んだ情報を受け取る処理
            BaseTables.ReadFromDB<List<DbFormControlMeasurePnt>>( dbConnection, commandText, readFunction, ref objList );
            // objList starts null and only readFunction creates it, so when no row is read this
            // returns null.
            return objList;
        }
        /// <summary>
        /// Row callback for BaseTables.ReadFromDB: it gets the reader positioned on one row and the
        /// result list by ref, so the list it creates on the first call is the one SearchDb
        /// returns.
        /// </summary>
        private static void readFunction( System.Data.Common.DbDataReader reader, ref List<DbFormControlMeasurePnt> list )
        {
            // テーブルオブジェクトを作って読み込み処理を行う
            TblFormControlMeasurePnt tblMeasurePnt = new TblFormControlMeasurePnt();
            // The table object fills its own fields from the current row, which is why every
            // statement passed to SearchDb selects FormControlMeasurePnt.* and nothing else.
            tblMeasurePnt.OnReadFromDB( reader );
            // リストがなかったときはオブジェクトを作る
            if ( list == null )
            {
                // Created on the first row only; later rows are appended to the same list.
                list = new List<DbFormControlMeasurePnt>();
            }
            // オブジェクトに変換して登録
            list.Add( new DbFormControlMeasurePnt( tblMeasurePnt ) );
        }
        // 指定した計測点名を持つ出来形管理計測点群の計測点オブジェクトのリストを返す。
        public static List<DbFormControlMeasurePnt> SearchDbByName( DBConnection dbConnection, int measurePntsID, string name )
        {
            // 検索するためのコマンド。計測点名は計測に基づいて生データから探す必要がある
            string commandText = string.Format(
                    // ①生データからPointIDを探し、PointNameControlで名前を調べる
                    // で、結果がTSRawIDである計測点を探す
                    "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN (TSRawData INNER JOIN PointNameControl ON TSRawData.PointID = PointNameControl.PointID) " +
                                "ON FormControlMeasurePnt.TSRawID = TSRawData.TSRawID " +
                                "WHERE FormControlMeasurePnt.FCMsrPntsID = {0} AND PointNameControl.PointName{1} UNION " +
                    // ②GPSRawDataからPointIDを探し、PointNameControlで名前を調べる
                    // で、結果がGPSRawIDである計測点を探す
                                "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN (GPSRawData INNER JOIN PointNameControl ON GPSRawData.PointID = PointNameControl.PointID) " +
                                "ON FormControlMeasurePnt.GPSRawID = GPSRawData.GPSRawID " +
                                "WHERE FormControlMeasurePnt.FCMsrPntsID = {0} AND PointNameControl.PointName{1} UNION " +
                    // ③ImpRawDataからPointIDを探し、PointNameControlで名前を調べる
                    // で、結果がImpRawIDである計測点を探す
                                "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN (ImpRawData INNER JOIN PointNameControl ON ImpRawData.PointID = PointNameControl.PointID) " +
                                "ON FormControlMeasurePnt.ImpRawID = ImpRawData.ImpRawID " +
                                "WHERE FormControlMeasurePnt.FCMsrPntsID = {0} AND PointNameControl.PointName{1} " +
                    "ORDER BY FCMsrPntID", measurePntsID, SqlHelper.ConvertWildCard( name ) );

            // DBの種類によって、コマンドを変更する
            commandText = GetCommandText( dbConnection, commandText, measurePntsID, name );

            // For group 3, {0} becomes 3 and {1} the ConvertWildCard output, which sits right
            // after PointName and so must carry its own comparison as well as the value;
            // GetCommandText may replace the whole text before it runs, and the final ORDER BY
            // sorts the merged UNION result by FCMsrPntID.
            return SearchDb( dbConnection, commandText );
        }
        // DBの種類によって、コマンドを変更する
        private static string GetCommandText( DBConnection dbConnection, string commandText, int measurePntsID, string name )
        {
            // SQLiteの場合は、独自の命令から取得するようにする
            if ( dbConnection.DBType == DBConnection.DataBaseType.SQLight )
            {
                // Only the SQLight type gets the rebuilt command, which chains its joins one after
                // another with the first in parentheses instead of nesting the raw-data join
                // inside the ON clause; filters, union and ordering are the same.
                return GetCommonCommand( measurePntsID, name );
            }
            else
            {
                // これ以外は、変更しない
                return commandText;
            }
        }
        // SQLiteで動作するコマンド
        private static string GetCommonCommand( int measurePntsID, string name )
        {
            // 名前を持つ計測点を探す命令を作る
            const string SELECT0 = "SELECT FormControlMeasurePnt.* ";
            // Blocks 0, 1 and 2 cover TS, GPS and Imp raw data, each joining the raw table to
            // FormControlMeasurePnt by raw ID and then PointNameControl by PointID.
            const string FROM0 = "FROM (FormControlMeasurePnt INNER JOIN TSRawData ON TSRawData.TSRawID = FormControlMeasurePnt.TSRawID) ";
            const string INNERJOIN0 = "INNER JOIN PointNameControl ON PointNameControl.PointID = TSRawData.PointID ";
            // {0} is the point group ID and {1} the converted name, both filled in by
            // string.Format below.
            const string WHERE0 = "WHERE FormControlMeasurePnt.FCMsrPntsID = {0} ";
            // Each block except the last ends in UNION, so the three results are merged and
            // duplicate rows removed.
            const string PointNameControl0 = "AND PointNameControl.PointName{1} UNION ";
            const string SELECT1 = "SELECT FormControlMeasurePnt.* ";
            const string FROM1 = "FROM (FormControlMeasurePnt INNER JOIN GPSRawData ON GPSRawData.GPSRawID = FormControlMeasurePnt.GPSRawID) ";
            const string INNERJOIN1 = "INNER JOIN PointNameControl ON PointNameControl.PointID = GPSRawData.PointID ";
            const string WHERE1 = "WHERE FormControlMeasurePnt.FCMsrPntsID = {0} ";
            const string PointNameControl1 = "AND PointNameControl.PointName{1} UNION ";
            const string SELECT2 = "SELECT FormControlMeasurePnt.* ";
            const string FROM2 = "FROM (FormControlMeasurePnt INNER JOIN ImpRawData ON ImpRawData.ImpRawID = FormControlMeasurePnt.ImpRawID) ";
            const string INNERJOIN2 = "INNER JOIN PointNameControl ON PointNameControl.PointID = ImpRawData.PointID ";
            const string WHERE2 = "WHERE FormControlMeasurePnt.FCMsrPntsID = {0} ";
            // The ORDER BY after the last block applies to the merged result, sorting it by
            // FCMsrPntID.
            const string PointNameControl2 = "AND PointNameControl.PointName{1} ORDER BY FCMsrPntID";
            
            // The concatenation order is the statement order; dropping or reordering a constant
            // would leave a dangling UNION or a WHERE in the wrong place.
            string commandFormat = SELECT0 + FROM0 + INNERJOIN0 +
                WHERE0 + PointNameControl0 +
                SELECT1 + FROM1 + INNERJOIN1 +
                WHERE1 + PointNameControl1 +
                SELECT2 + FROM2 + INNERJOIN2 +
                WHERE2 + PointNameControl2;

            // Only the format string is scanned for placeholders; the arguments are inserted as
            // they are.
            return string.Format( commandFormat, measurePntsID, SqlHelper.ConvertWildCard( name ) );
        }
        // 指定した名前を持つ計測点オブジェクトのリストを返す。
        public static List<DbFormControlMeasurePnt> SearchDbByName( DBConnection dbConnection, string name )
        {
            // 検索するためのコマンド。計測点名は計測に基づいて生データから探す必要がある
            string commandText = string.Format(
                    // ①生データからPointIDを探し、PointNameControlで名前を調べる
                    // で、結果がTSRawIDである計測点を探す
                    "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN (TSRawData INNER JOIN PointNameControl ON TSRawData.PointID = PointNameControl.PointID) " +
                                "ON FormControlMeasurePnt.TSRawID = TSRawData.TSRawID " +
                                "WHERE PointNameControl.PointName{0} UNION " +
                    // ②GPSRawDataからPointIDを探し、PointNameControlで名前を調べる
                    // で、結果がGPSRawIDである計測点を探す
                                "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN (GPSRawData INNER JOIN PointNameControl ON GPSRawData.PointID = PointNameControl.PointID) " +
                                "ON FormControlMeasurePnt.GPSRawID = GPSRawData.GPSRawID " +
                                "WHERE PointNameControl.PointName{0} UNION " +
                    // ③ImpRawDataからPointIDを探し、PointNameControlで名前を調べる
                    // で、結果がImpRawIDである計測点を探す
                                "SELECT FormControlMeasurePnt.* " +
                                "FROM FormControlMeasurePnt " +
                                "INNER JOIN (ImpRawData INNER JOIN PointNameControl ON ImpRawData.PointID = PointNameControl.PointID) " +
                                "ON FormControlMeasurePnt.ImpRawID = ImpRawData.ImpRawID " +
                                "WHERE PointNameControl.PointName{0} " +
                    "ORDER BY FCMsrPntID", SqlHelper.ConvertWildCard(name));

            // DBの種類によって、コマンドを変更する
            commandText = GetCommandText(dbConnection, commandText, name);

            // Same three-way search as the group overload but without the FCMsrPntsID filter, so
            // {0} is the converted name and matching points from every group come back, sorted by
            // FCMsrPntID.
            return SearchDb( dbConnection, commandText );
        }
        // DBの種類によって、コマンドを変更する
        private static string GetCommandText( DBConnection dbConnection, string commandText, string name )
        {
            // SQLiteの場合は、独自の命令から取得するようにする
            if ( dbConnection.DBType == DBConnection.DataBaseType.SQLight )
            {
                // Same SQLight switch as the group overload, with the name-only command.
                return GetCommonCommand(name);
            }
            else
            {
                // これ以外は、変更しない
                return commandText;
            }
        }

        // SQLiteで動作するコマンド
        private static string GetCommonCommand( string name )
        {
            // 名前を持つ計測点を探す命令を作る
            const string SELECT0 = "SELECT FormControlMeasurePnt.* ";
            const string FROM0 = "FROM (FormControlMeasurePnt INNER JOIN TSRawData ON TSRawData.TSRawID = FormControlMeasurePnt.TSRawID) ";
            const string INNERJOIN0 = "INNER JOIN PointNameControl ON PointNameControl.PointID = TSRawData.PointID ";
            // Without a group condition, the name comparison is the whole WHERE clause and takes
            // placeholder {0}.
            const string WHERE0 = "WHERE PointNameControl.PointName{0} UNION ";
            const string SELECT1 = "SELECT FormControlMeasurePnt.* ";
            const string FROM1 = "FROM (FormControlMeasurePnt INNER JOIN GPSRawData ON GPSRawData.GPSRawID = FormControlMeasurePnt.GPSRawID) ";
            const string INNERJOIN1 = "INNER JOIN PointNameControl ON PointNameControl.PointID = GPSRawData.PointID ";
            const string WHERE1 = "WHERE PointNameControl.PointName{0} UNION ";
            const string SELECT2 = "SELECT FormControlMeasurePnt.* ";
            const string FROM2 = "FROM (FormControlMeasurePnt INNER JOIN ImpRawData ON ImpRawData.ImpRawID = FormControlMeasurePnt.ImpRawID) ";
            const string INNERJOIN2 = "INNER JOIN PointNameControl ON PointNameControl.PointID = ImpRawData.PointID ";
            const string WHERE2 = "WHERE PointNameControl.PointName{0} ";
            // Kept as its own constant because the last WHERE has no trailing UNION.
            const string ORDERBY2 = "ORDER BY FCMsrPntID";

            string commandFormat = SELECT0 + FROM0 + INNERJOIN0 +
                WHERE0 +
                SELECT1 + FROM1 + INNERJOIN1 +
                WHERE1 +
                SELECT2 + FROM2 + INNERJOIN2 +
                WHERE2 +
                ORDERBY2;

            // The single argument fills all three {0} placeholders.
            return string.Format( commandFormat, SqlHelper.ConvertWildCard( name ) );
        }

        // ========== ほかのテーブルにオブジェクトを読み込む処理 ==========

        // 指定した計測点IDの計測点を削除する処理
        public static bool DeleteFromDB( DBConnection dbConnection, int id )
        {
            // Removes only the point row and returns the table layer's result; raw data linked to
            // it stays, unlike with DeleteRelatedDataFromDB.
            return TblFormControlMeasurePnt.DeleteFromDB( dbConnection, id );
        }
        /// <summary>
        /// Deletes a point and, when deleteRaw is true, the TS, GPS and Imp raw rows it links to;
        /// the raw IDs must be read first because they are only reachable through the point row
        /// that is about to go.
        /// </summary>
        public static void DeleteRelatedDataFromDB( DBConnection dbConnection, int id, bool deleteRaw )
        {
            int? tsRawID = null;
            int? gpsRawID = null;
            int? impRawID = null;
            if ( deleteRaw )
            {
                // Read only when raw data is to be deleted; if no point has this id, the IDs stay
                // null and only the point delete is attempted.
                TblFormControlMeasurePnt tblMeasurePnt = TblFormControlMeasurePnt.ReadFromDB( dbConnection, id );
                if ( tblMeasurePnt != null )
                {
                    tsRawID = tblMeasurePnt.TSRawID;
                    gpsRawID = tblMeasurePnt.GPSRawID;
                    impRawID = tblMeasurePnt.ImpRawID;
                }
            }
            // まず親を削除
            TblFormControlMeasurePnt.DeleteFromDB( dbConnection, id );
            // 生データの削除
            if ( deleteRaw )
            {
                // Each raw table is touched only if the point held a link to it; for example a
                // point with TSRawID 7 and no GPS or Imp link deletes only TS raw row 7.
                if ( tsRawID != null )
                {
                    DbTSRawData.DeleteFromDB( dbConnection, (int)tsRawID );
                }
                if ( gpsRawID != null )
                {
                    DbGPSRawData.DeleteFromDB( dbConnection, (int)gpsRawID );
                }
                if ( impRawID != null )
                {
                    DbImpRawData.DeleteFromDB( dbConnection, (int)impRawID );
                }
            }
        }
        // 指定した計測点群IDを持つ出来形管理計測点群の、計測点のリストを取得する。
        public static List<DbFormControlMeasurePnt> GetMeasurePntListFromDB( DBConnection dbConnection, int measurePntsID )
        {
            // Lists all points of one point group through SearchDB, so the result can be null as
            // described there.
            return SearchDB( dbConnection, SqlHelper.MakeID( "FCMsrPntsID", measurePntsID ) );
        }

        // ========== 呼ぶと処理が発生する関数 ==========
		// ----------  数を読みとる処理  ----------
        // 出来形管理計測点群から同じ種類の計測点が何かけあるかを返す処理
        public static int Count( DBConnection dbConnection, int alignmentID, string classification )
        {
            // アライメントIDを持つ計測点群から、指摘分類を持つ計測点群IDを探す
            string commandText = string.Format( "SELECT COUNT(*) " +
                                                "FROM FormControlMeasurePnt " +
                                                "INNER JOIN FormControlMeasurePnts " + 
                                                    "ON FormControlMeasurePnt.FCMsrPntsID = FormControlMeasurePnts.FCMsrPntsID " +
                                                    "AND FormControlMeasurePnts.AlignmentID = {0} " +
                                                    "AND FormControlMeasurePnts.Classification{1}",
                                                    alignmentID, SqlHelper.ConvertWildCard( classification ) );
            // Counts points whose group has this alignmentID and whose group Classification
            // matches the ConvertWildCard output appended after the column; the filters sit in the
            // ON clause, which for an INNER JOIN limits rows the same way a WHERE would.
            object retObj = BaseTables.GetObject( dbConnection, commandText );
            // 返却する値から、計測点の数を返す
            if ( retObj == null )
            {
                // A null scalar is reported as zero points.
                return 0;
            }
            else
            {
                // Convert.ToInt32 accepts the scalar whatever numeric type the provider returns
                // for COUNT, such as a long.
                return Convert.ToInt32( retObj );
            }
        }
		// ==========  テーブルに対してデータ処理を行う処理  ==========
		// ----------  主キーを使ったアクセス処理  ----------
        // テーブルからオブジェクトを取り出して書き込む処理
        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            // On success the loaded table object replaces the wrapped one, so the earlier object
            // is no longer linked to this instance; on failure the current fields are kept and
            // false is returned.
            TblFormControlMeasurePnt tbl = TblFormControlMeasurePnt.ReadFromDB( dbConnection, id );
            if ( tbl != null )
            {
                tblFormControlMeasurePntField = tbl;
                return true;
            }
            return false;
        }
        // テーブルにオブジェクトを書き込む処理
        public void AddToDB( DBConnection dbConnection )
        {
            // AddToDB, UpdateToDB and DeleteFromDB act on the wrapped table object, so the values
            // written are those last set through the properties or loaded by ReadFromDB.
            tblFormControlMeasurePntField.AddToDB( dbConnection );
        }
        // テーブルデータを更新する処理
        public void UpdateToDB( DBConnection dbConnection )
        {
            tblFormControlMeasurePntField.UpdateToDB( dbConnection );
        }
        // テーブルからデータを削除する処理
        public bool DeleteFromDB( DBConnection dbConnection )
        {
            // Like the static DeleteFromDB, this removes only the point row and leaves linked raw
            // data in place.
            return tblFormControlMeasurePntField.DeleteFromDB( dbConnection );
        }
    }      
} // ここまで、出来形管理計測点クラスの内容
