//==========================================================================
//
//  ファイル名  : MeasurePntsDB.cs
//
//  業務名      : 出来形管理応用ソフト
//  説  明      : 出来形管理計測点群の入出力を行うクラスファイル
//
//==========================================================================
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Wraps one measurement point group record, a TblFormControlMeasurePnts row object, and
    /// exposes its columns as properties that read and write that row directly. Static search
    /// methods build a text condition through AddCondition, run it through the table class, and
    /// wrap each returned row in a new instance. Instance methods read, add, update or delete
    /// through the held row. DeleteRelatedDataFromDB first removes every measurement point
    /// belonging to the group through DbFormControlMeasurePnt, and only then removes the group row
    /// itself.
    /// </summary>
    public class DbFormControlMeasurePnts
    {
		// ==========  フィールド変数  ==========
        // 出来形管理計測点群を保持するテーブルオブジェクト
        TblFormControlMeasurePnts tblFormControlMeasurePntsField;

		// ==========  定数プロパティ  ==========
		// 区分定義(出来形管理基準より)
		public const string ClassControl           = "FormControl";	// 出来形管理
		/// <summary>
		/// Deliverable still counts this value as deliverable, so removing it from that check
		/// changes which records qualify.
		/// </summary>
		public const string ClassQualityInspection = "QualityInspection";	// 使用しない
		public const string ClassBySupervisor      = "bySupervisor";	// 監督職員
		public const string ClassByInspector       = "byInspector";		// 検査職員
		public const string ClassExtraFormControl  = "ExtraFormControl";	// 出来形管理外
		public const string ClassAny               = "Any";			// 工事主任(このアプリのみ)20120507追加
		
		public const string CommentMismatched    = "CumulativeDist_Mismatched";
        // ========== コンストラクタ処理 ==========
        public DbFormControlMeasurePnts()
        {
            // A fresh row object is created here so that the properties can be used before
            // anything is read from the database.
            tblFormControlMeasurePntsField = new TblFormControlMeasurePnts();
        }
        // 出来形管理を保持するテーブルオブジェクトを取り込むコンストラクタ
        internal DbFormControlMeasurePnts( TblFormControlMeasurePnts tblFormControlMeasurePnts )
        {
            // Keeps the given row object itself rather than a copy, so property changes made
            // through this wrapper land on that same object.
            tblFormControlMeasurePntsField = tblFormControlMeasurePnts;
        }
        
		// ==========  プロパティ  ==========
        // 出来形管理計測点群ID
        public int FCMsrPntsID
        {
            get { return tblFormControlMeasurePntsField.FCMsrPntsID; }
            // Outside this assembly the ID can be read but not assigned.
            internal set { tblFormControlMeasurePntsField.FCMsrPntsID = value; }
        }
        // アライメントID
        public int AlignmentID
        {
            get { return tblFormControlMeasurePntsField.AlignmentID; }
            set { tblFormControlMeasurePntsField.AlignmentID = value; }
        }
        // 区分
        public string Classification
        {
            get { return tblFormControlMeasurePntsField.Classification; }
            set { tblFormControlMeasurePntsField.Classification = value; }
        }
        // 工事名
        public string WorkName
        {
            get { return tblFormControlMeasurePntsField.WorkName; }
            set { tblFormControlMeasurePntsField.WorkName = value; }
        }
        // 観測者
        public string Observer
        {
            get { return tblFormControlMeasurePntsField.Observer; }
            set { tblFormControlMeasurePntsField.Observer = value; }
        }
        // メモ
        public string Note
        {
            get { return tblFormControlMeasurePntsField.Note; }
            set { tblFormControlMeasurePntsField.Note = value; }
        }
        // 成果物として出力できるかどうかのフラグ
        public bool Deliverable
        {
            get
            {
                // Returns true only when the classification exactly matches one of the six class
                // constants, using case-sensitive string equality; for example "formcontrol", null
                // or an empty value all give false.
                string classification = tblFormControlMeasurePntsField.Classification;
                if ( classification == ClassControl ||
                    classification == ClassQualityInspection ||
                    classification == ClassBySupervisor ||
                     classification == ClassByInspector ||
                     classification == ClassExtraFormControl ||
                     classification == ClassAny )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

		// ========== SQLLightのテーブルにオブジェクトを書き出す処理 ==========
        // 指定した出来形管理計測点群のオブジェクトをテーブルに書き込む
        public static void AddToDB( DBConnection dbConnection, List<DbFormControlMeasurePnts> list )
        {
            // The list holds the wrapped row objects themselves, so the whole batch is written in
            // one table call; a null list fails at list.Count.
            List<TblFormControlMeasurePnts> tblList = new List<TblFormControlMeasurePnts>( list.Count );
            foreach ( DbFormControlMeasurePnts item in list )
            {
                tblList.Add( item.tblFormControlMeasurePntsField );
            }
            TblFormControlMeasurePnts.AddToDB( dbConnection, tblList );
        }
		// ========== SQLLightのテーブルにオブジェクトを読み込む処理 ==========
        // 指定した出来形管理計測点群のオブジェクトをテーブルから読み出す（主キーで検索）
        public static DbFormControlMeasurePnts SearchDB( DBConnection dbConnection, int id )
        {
            DbFormControlMeasurePnts obj = null;
            TblFormControlMeasurePnts tbl = TblFormControlMeasurePnts.ReadFromDB( dbConnection, id );
            // No row with that key gives null, not an empty instance.
            if ( tbl != null )
            {
                obj = new DbFormControlMeasurePnts( tbl );
            }
            return obj;
        }
        // テーブルのレコードをOR条件で読み出す処理
        internal static List<DbFormControlMeasurePnts> SearchDB( DBConnection dbConnection, string searchCondition )
        {
            List<DbFormControlMeasurePnts> objList = null;
            // A null condition is passed straight through; GetMeasurePntsListFromDB relies on this
            // to fetch every row.
            List<TblFormControlMeasurePnts> tblList = TblFormControlMeasurePnts.SearchDB( dbConnection, searchCondition, "AlignmentID" );
            // A null table result stays null, while an empty result gives an empty list, so
            // callers must check for both.
            if ( tblList != null )
            {
                objList = new List<DbFormControlMeasurePnts>( tblList.Count );
                foreach ( TblFormControlMeasurePnts item in tblList )
                {
                    objList.Add( new DbFormControlMeasurePnts( item ) );
                }
            }
            return objList;
        }
        // 指定した区分を持つ出来形管理計測点群のリストを返す。
        public static List<DbFormControlMeasurePnts> SearchDbByClassification( DBConnection dbConnection, string classification )
        {
            // The condition starts as null so that the first clause gets no leading AND; if
            // classification is the ignore marker, the condition stays null and all rows come
            // back.
            string condition = null;
            AddCondition( ref condition, "Classification", classification );
            return SearchDB( dbConnection, condition );
        }
        // 指定した区分を持つ指定したアライメントに属する出来形管理計測点群のリストを返す。
        public static List<DbFormControlMeasurePnts> SearchDbByClassification( DBConnection dbConnection, int alignmentID, string classification )
        {
            // Every clause added afterwards is ANDed onto the AlignmentID clause; for example,
            // alignment 3 with "byInspector" gives the MakeID text, then " AND Classification",
            // then the converted value.
            string condition = SqlHelper.MakeID( "AlignmentID", alignmentID );
            AddCondition( ref condition, "Classification", classification );
            return SearchDB( dbConnection, condition );
        }
        // 指定した条件を元に検索する処理
        public static List<DbFormControlMeasurePnts> SearchDbByCompoundCondition( DBConnection dbConnection, string classification, string workName, string observer, string note )
        {
            // Any argument equal to "_ThisConditionIsIgnored" adds no clause; for example,
            // "FormControl" with the marker for the other three filters on Classification only.
            string condition = null;
            AddCondition( ref condition, "Classification", classification );
            AddCondition( ref condition, "WorkName", workName );
            AddCondition( ref condition, "Observer", observer );
            AddCondition( ref condition, "Note", note );
            return SearchDB( dbConnection, condition );
        }
        // 指定した条件を元に検索する処理
        // LINQで検索すると、その後DBが壊れる
        // いったんLINQ検索はやめて、SQLでselect * from formcontrolmeasurepnts where という感じで実現する
        public static List<DbFormControlMeasurePnts> SearchDbByCompoundCondition( DBConnection dbConnection, int alignmentID, string classification, string workName, string observer, string note )
        {
            // Works the same way, except that every search is also limited to the given alignment.
            string condition = SqlHelper.MakeID( "AlignmentID", alignmentID );
            AddCondition( ref condition, "Classification", classification );
            AddCondition( ref condition, "WorkName", workName );
            AddCondition( ref condition, "Observer", observer );
            AddCondition( ref condition, "Note", note );
            return SearchDB( dbConnection, condition );
        }
        /// <summary>
        /// Builds the condition through ref, so the null-or-not state of the caller's string
        /// decides whether " AND " is needed.
        /// </summary>
        private static void AddCondition( ref string condition, string dbFieldName, string addCondition )
        {
            // Only this exact marker text skips a field; null or empty values are not skipped and
            // go on to ConvertWildCard.
            if ( addCondition != "_ThisConditionIsIgnored" )
            {
                if ( condition == null )
                {
                    // Nothing is put between the field name and the ConvertWildCard result, so
                    // that result has to supply the comparison operator and the value.
                    condition = dbFieldName + SqlHelper.ConvertWildCard( addCondition );
                }
                else
                {
                    condition = condition + " AND " + dbFieldName + SqlHelper.ConvertWildCard( addCondition );
                }
            }
        }

		// ========== ほかのテーブルにオブジェクトを読み込む処理 ==========
        // 指定した出来形管理計測点群をテーブルから削除する（主キーで検索）
        public static bool DeleteFromDB( DBConnection dbConnection, int id )
        {
            // Removes only the group row; its measurement points stay in place unless
            // DeleteRelatedDataFromDB is used.
            return TblFormControlMeasurePnts.DeleteFromDB( dbConnection, id );
        }
        // 指定した出来形管理計測点群IDを持つ計測点群と、その計測点を削除する。
        public static bool DeleteRelatedDataFromDB( DBConnection dbConnection, int id, bool deleteRaw )
        {
            // まずPK(出来形計測用のID)を集めて、出来形を削除できるようにする
            // 変数の初期化
            List<int> primaryKeys = null;
            // PKの取得
            string condition = SqlHelper.MakeID( "FCMsrPntsID", id );
            // Collects the keys of the point rows whose FCMsrPntsID equals id before the group row
            // is removed, so they can still be found.
            primaryKeys = TblFormControlMeasurePnt.GetPrimarykeyList( dbConnection, condition, true );
            // 取得したPKをもとに出来形を削除していく
            if ( primaryKeys != null )
            {
                foreach ( int currentCtrlMeasurePntID in primaryKeys )
                {
                    // deleteRaw is forwarded to each point deletion, and their results are
                    // ignored, so the value returned reflects only the deletion of the group row.
                    DbFormControlMeasurePnt.DeleteRelatedDataFromDB( dbConnection, currentCtrlMeasurePntID, deleteRaw );
                }
            }

            // 最後に出来形を削除する
            return DeleteFromDB( dbConnection, id );
        }

        // すべての出来形管理計測点群リストをDBから取得する。
        public static List<DbFormControlMeasurePnts> GetMeasurePntsListFromDB(DBConnection dbConnection)
        {
            return SearchDB( dbConnection, null );
        }
        // 指定したアライメントに属する出来形管理計測点群リストをDBから取得する。
        public static List<DbFormControlMeasurePnts> GetMeasurePntsListFromDB( DBConnection dbConnection, int alignmentID )
        {
            // Same query as the alignment-only search form, with no other filters.
            return SearchDB( dbConnection, SqlHelper.MakeID( "AlignmentID", alignmentID ) );
        }
		// ==========  テーブルに対してデータ処理を行う処理  ==========
		// ----------  主キーを使ったアクセス処理  ----------
        // テーブルからオブジェクトを取り出して書き込む処理
        public bool ReadFromDB( DBConnection dbConnection, int id )
        {
            TblFormControlMeasurePnts tbl = TblFormControlMeasurePnts.ReadFromDB( dbConnection, id );
            if ( tbl != null )
            {
                // The held row is replaced only when the read succeeds; on failure the current
                // data is kept and false is returned.
                tblFormControlMeasurePntsField = tbl;
                return true;
            }
            return false;
        }
        // テーブルにオブジェクトを書き込む処理
        public void AddToDB( DBConnection dbConnection )
        {
            // Writes the held row as a new record; FCMsrPntsID can only be assigned inside this
            // assembly.
            tblFormControlMeasurePntsField.AddToDB( dbConnection );
        }
        // テーブルデータを更新する処理
        public void UpdateToDB( DBConnection dbConnection )
        {
            // Writes the current property values of the held row back to its existing record.
            tblFormControlMeasurePntsField.UpdateToDB( dbConnection );
        }
        // テーブルからデータを削除する処理
        public bool DeleteFromDB( DBConnection dbConnection )
        {
            // Deletes only the held row, not its measurement points.
            return tblFormControlMeasurePntsField.DeleteFromDB( dbConnection );
        }
    }      
} // ここまで、出来形管理計測点群クラスの内容
