/*
 * Wraps one measurement row (TblTkMeasureData) and adds rules to keep valid data unique on top of
 * plain table access. Inserting or saving a row marked valid first clears ValidData on every other
 * valid row with the same DirPntID, TsuikaiNumber and Face2, inside one transaction. That way at
 * most one valid measurement exists for each direction point, round and face along those paths.
 * The static InvalidateAll and InvalidateOne helpers clear the flag in bulk for a station, round
 * or survey type, and all of them go through InvalidateData_, which runs an UPDATE and never
 * removes rows. Search helpers build SQL conditions that join to TkDirectionPoint by DirPntID to
 * filter by station.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager {
    /// <summary>
    /// 観測情報取得マネージャー
    /// </summary>
    public class DbTkMeasureData : ITSMsrDistDetail {
        /// <summary>
        /// The wrapped row holds all of this object's data; the properties below are direct
        /// pass-throughs to it.
        /// </summary>
        TblTkMeasureData tblTkMeasureDataField;

        // datasheet required

        /// <summary>
        /// 観測点ID。主キー
        /// </summary>
        public int MsrPntID {
            get { return tblTkMeasureDataField.MsrPntID; }
            // The primary key can be set only from inside the assembly.
            internal set { tblTkMeasureDataField.MsrPntID = value; }
        }
        /// <summary>
        /// 方向点ID。
        /// </summary>
        public int DirPntID {
            get { return tblTkMeasureDataField.DirPntID; }
            set { tblTkMeasureDataField.DirPntID = value; }
        }

        // datasheet option

        /// <summary>
        /// 追加回数。
        /// </summary>
        public int TsuikaiNumber {
            get { return tblTkMeasureDataField.TsuikaiNumber; }
            set { tblTkMeasureDataField.TsuikaiNumber = value; }
        }
        /// <summary>
        /// 2面目測定時はTrue。
        /// </summary>
        public bool Face2 {
            get { return tblTkMeasureDataField.Face2; }
            set { tblTkMeasureDataField.Face2 = value; }
        }
        /// <summary>
        /// データ有効性。0:無効、1:有効
        /// </summary>
        public bool ValidData {
            get { return tblTkMeasureDataField.ValidData; }
            set { tblTkMeasureDataField.ValidData = value; }
        }
        /// <summary>
        /// リトライシータ使用の予備データはTrue。
        /// </summary>
        public bool RetryData {
            get { return tblTkMeasureDataField.RetryData; }
            set { tblTkMeasureDataField.RetryData = value; }
        }
        /// <summary>
        /// 入力方式。
        /// </summary>
        public TkInputCode InputCode {
            get { return tblTkMeasureDataField.InputCode; }
            set { tblTkMeasureDataField.InputCode = value; }
        }
        /// <summary>
        /// 水平角。0〜360°未満。
        /// </summary>
        public Angle HA {
            get { return tblTkMeasureDataField.HA; }
            set { tblTkMeasureDataField.HA = value; }
        }
        /// <summary>
        /// 垂直角。
        /// </summary>
        public Angle VA {
            get { return tblTkMeasureDataField.VA; }
            set { tblTkMeasureDataField.VA = value; }
        }
        /// <summary>
        /// 観測データ1。
        /// </summary>
        public Distance SD1 {
            get { return tblTkMeasureDataField.SD1; }
            set { tblTkMeasureDataField.SD1 = value; }
        }
        /// <summary>
        /// 観測データ2。
        /// </summary>
        public Distance SD2 {
            get { return tblTkMeasureDataField.SD2; }
            set { tblTkMeasureDataField.SD2 = value; }
        }
        /// <summary>
        /// 器械高。
        /// </summary>
        public Distance Ht {
            get { return tblTkMeasureDataField.Ht; }
            set { tblTkMeasureDataField.Ht = value; }
        }
        /// <summary>
        /// プリズム定数
        /// </summary>
        public Distance PrismConst {
            get { return tblTkMeasureDataField.PrismConst; }
            set { tblTkMeasureDataField.PrismConst = value; }
        }
        /// <summary>
        /// 観測日時。
        /// </summary>
        public DateTime MsrDate {
            get { return tblTkMeasureDataField.MsrDate; }
            set { tblTkMeasureDataField.MsrDate = value; }
        }
        /// <summary>
        /// 観測精度。0:標準、1:高精度
        /// </summary>
        public int Accuracy {
            get { return tblTkMeasureDataField.Accuracy; }
            set { tblTkMeasureDataField.Accuracy = value; }
        }
        /// <summary>
        /// 観測点プリズムタイプ。0:タイプ無し、1:ダブルプリズム、2:リフレクタレス
        /// </summary>
        public int TargetType {
            get { return tblTkMeasureDataField.TargetType; }
            set { tblTkMeasureDataField.TargetType = value; }
        }

        public TkSurveyType SurveyType {
            get { return tblTkMeasureDataField.SurveyType; }
            set { tblTkMeasureDataField.SurveyType = value; }
        }

        /// <summary>
        /// デフォルト コンストラクタ
        /// </summary>
        public DbTkMeasureData() {
            this.tblTkMeasureDataField = new TblTkMeasureData();
        }

        /// <summary>
        /// Table型からのコンストラクタ
        /// </summary>
        /// <param name="tblTkMeasureData"></param>
        internal DbTkMeasureData (TblTkMeasureData tblTkMeasureData) {
            // Keeps the given row object itself, not a copy, so edits through this wrapper also
            // change the caller's row.
            this.tblTkMeasureDataField = tblTkMeasureData;
        }

        /// <summary>
        /// 観測情報を読み込み
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        /// <param name="id">観測点ID</param>
        /// <returns>true:正常、false:異常</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id) {
            TblTkMeasureData tblTkMeasureData = TblTkMeasureData.ReadFromDB(dbConnection, id);
            if (tblTkMeasureData != null) {
                // Replaces the row only on a successful read; on a null result the old data stays
                // and false is returned.
                tblTkMeasureDataField = tblTkMeasureData;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 観測情報を検索
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="id">観測点ID</param>
        /// <returns>検索結果</returns>
        public static DbTkMeasureData SearchDB(DBConnection dbConnection, int id) {
            DbTkMeasureData dbTkMeasureData = null;
            // Returns null when no row has this MsrPntID.
            TblTkMeasureData tblTkMeasureData = TblTkMeasureData.ReadFromDB(dbConnection, id);
            if (tblTkMeasureData != null) {
                dbTkMeasureData = new DbTkMeasureData(tblTkMeasureData);
            }

            return dbTkMeasureData;
        }

        /// <summary>
        /// 観測情報を追加
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        public void AddToDB(DBConnection dbConnection) {
            // A valid row must become the only valid one for its direction point, round and face,
            // so the old valid rows are cleared first and the insert follows in the same
            // transaction.
            if (ValidData) {
                dbConnection.BeginTransaction();
                try {
                    // No exclusion by MsrPntID is needed here because the new row does not exist
                    // yet when the others are cleared.
                    InvalidateOne(dbConnection, DirPntID, TsuikaiNumber, Face2);

                    tblTkMeasureDataField.AddToDB(dbConnection);

                    dbConnection.CommitTransaction();
                }
                catch {
                    // Rolls back so the cleared flags are restored if the insert fails, then
                    // rethrows the original exception to the caller.
                    dbConnection.RollBackTransaction();
                    throw;
                }
            }
            else {
                // Rows marked invalid do not compete with others, so they are inserted directly
                // with no transaction and no clearing step.
                tblTkMeasureDataField.AddToDB(dbConnection);
            }
        }

        /// <summary>
        /// 観測情報群を追加
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        /// <param name="list">観測情報リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbTkMeasureData> list) {
            // Each item goes through the instance AddToDB, so each valid item gets its own
            // begin/commit pair; an exception from one item stops the loop, and the items after it
            // are not added.
            foreach (DbTkMeasureData tkMeasureData in list) {
                tkMeasureData.AddToDB(dbConnection);
            }
        }

        /// <summary>
        /// 観測情報を保存
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        public void UpdateToDB(DBConnection dbConnection) {
            if (ValidData) {
                // Excludes this row's own MsrPntID so that saving does not clear the row being
                // saved; for example DirPntID 7, round 2, face 2 and MsrPntID 40 give "DirPntID=7
                // AND TsuikaiNumber=2 AND Face2=1 AND ValidData=1 AND MsrPntID<>40".
                string condition = string.Format("DirPntID={0} AND TsuikaiNumber={1} AND Face2={2} AND ValidData=1 AND MsrPntID<>{3}",
                    DirPntID, TsuikaiNumber, Face2 ? '1' : '0', MsrPntID);

                dbConnection.BeginTransaction();
                try {
                    InvalidateData_(dbConnection, condition);

                    // Clearing the other rows and writing this one share one transaction, so a
                    // failed write rolls back the clearing too.
                    tblTkMeasureDataField.UpdateToDB(dbConnection);

                    dbConnection.CommitTransaction();
                }
                catch {
                    dbConnection.RollBackTransaction();
                    throw;
                }
            }
            else {
                // An invalid row cannot conflict with valid ones, so it is saved without clearing
                // anything.
                tblTkMeasureDataField.UpdateToDB(dbConnection);
            }
        }

        /// <summary>
        /// 観測情報を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        public void DeleteFromDB(DBConnection dbConnection) {
            tblTkMeasureDataField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// 観測情報を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="id">観測点ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id) {
            TblTkMeasureData.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定された器械点の指定された追加回数の観測点をすべて無効にする
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <param name="tsuikaiNumber">追加回数</param>
        public static void InvalidateAll(DBConnection dbConnection, int stationID, int tsuikaiNumber) {
            // Matches every still-valid measurement in the given round whose direction point
            // belongs to the station, regardless of face or survey type.
            string condition = string.Format("EXISTS (SELECT 1 FROM TkDirectionPoint WHERE StationID={0} AND TkDirectionPoint.DirPntID=TkMeasureData.DirPntID) AND TsuikaiNumber={1} AND ValidData=1",
                stationID, tsuikaiNumber);
            InvalidateData_(dbConnection, condition);
        }

        /// <summary>
        /// 観測条件に基づいて観測点をすべて無効にする
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <param name="surveyType">測量の種類</param>
        /// <param name="tsuikaiNumber">追加回数</param>
        public static void InvalidateAll(DBConnection dbConnection, int stationID, TkSurveyType surveyType, int tsuikaiNumber) {
            // Without a backsight the station has no direction points, and nothing is invalidated.
            DbTkDirectionPoint dbTkDirectionPoint = DbTkDirectionPoint.GetBackSightFromDB(dbConnection, stationID);
            if (dbTkDirectionPoint != null) {
                // Limits the clearing to measurements of the backsight point or of points whose
                // measuring condition has the given survey type, within the given round and
                // station.
                string condition = string.Format("EXISTS(SELECT 1 FROM TkDirectionPoint WHERE StationID={0} AND TkDirectionPoint.DirPntID=" +
                        "TkMeasureData.DirPntID AND (DirPntID={1} OR MsrCndID IN (SELECT MsrCndID FROM TkMeasuringCondition " +
                        "WHERE SurveyType={2})) AND TsuikaiNumber={3} AND ValidData=1)", 
                        stationID, dbTkDirectionPoint.DirPntID,  (int)surveyType, tsuikaiNumber);
                
                InvalidateData_(dbConnection, condition);
            }
        }

        /// <summary>
        /// 指定された方向点の、指定された追加回数、面で観測したデータかを無効にする
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="dirPntID">方向点ID</param>
        /// <param name="tsuikaiNumber">追加回数</param>
        /// <param name="face2">2面目で観測した観測点の場合はTrue</param>
        public static void InvalidateOne(DBConnection dbConnection, int dirPntID, int tsuikaiNumber, bool face2) {
            // Face2 is written as the character 1 or 0 to match the stored flag; for example
            // direction point 7, round 1, face 1 gives "DirPntID=7 AND TsuikaiNumber=1 AND Face2=0
            // AND ValidData=1".
            string condition = string.Format("DirPntID={0} AND TsuikaiNumber={1} AND Face2={2} AND ValidData=1",
                dirPntID, tsuikaiNumber, face2 ? '1' : '0');
            InvalidateData_(dbConnection, condition);
        }

        /// <summary>
        /// 指定条件のデータに対して、観測データ有効フラグをオフにする
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="condition">検索条件</param>
        private static void InvalidateData_(DBConnection dbConnection, string condition) {
            // The condition is appended as given, with no extra parentheses, and matched rows keep
            // all their data; only their ValidData flag becomes 0.
            string sql = "UPDATE TkMeasureData SET ValidData=0 WHERE " + condition;
            // The UPDATE statement is run through the shared BaseTables helper.
            BaseTables.DeleteFromDB(dbConnection, sql);
        }

        /// <summary>
        /// 観測後数
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <returns>観測後数</returns>
        public static int Count(DBConnection dbConnection, int stationID) {

            // Counts every measurement row tied to the station's direction points, both valid and
            // invalid.
            return TblTkMeasureData.Count(dbConnection, string.Format(
                "EXISTS (SELECT 1 FROM TkDirectionPoint WHERE StationID={0} AND " +
                "TkDirectionPoint.DirPntID=TkMeasureData.DirPntID)", stationID ));
        }

        /// <summary>
        /// 観測情報検索
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="searchCondition">抽出条件</param>
        /// <returns>観測情報リスト</returns>
        public static List<DbTkMeasureData> SearchDB(DBConnection dbConnection, string searchCondition) {
            // Results are sorted by MsrPntID, and the wrappers below keep that order.
            List<TblTkMeasureData> list = TblTkMeasureData.SearchDB(
                dbConnection, searchCondition, "MsrPntID");
            List<DbTkMeasureData> measureDataList = new List<DbTkMeasureData>(list.Count);
            foreach (TblTkMeasureData dbTkMeasureData in list) {
                measureDataList.Add(new DbTkMeasureData(dbTkMeasureData));
            }

            return measureDataList;
        }

        /// <summary>
        /// 器械点情報から観測情報リスト取得
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <returns>観測情報リスト</returns>
        public static List<DbTkMeasureData> SearchDbByStationID(DBConnection dbConnection, int stationID) {
            // For example, stationID 5 keeps only measurements whose DirPntID belongs to a
            // direction point with StationID=5.
            return SearchDB(dbConnection, 
                string.Format("EXISTS (SELECT 1 FROM TkDirectionPoint WHERE StationID={0} AND" +
                " TkDirectionPoint.DirPntID=TkMeasureData.DirPntID)", stationID));
        }

        /// <summary>
        /// 器械点情報、測量種類による観測情報リスト取得
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <param name="surveyType">測量の種類</param>
        /// <returns>観測情報リスト</returns>
        public static List<DbTkMeasureData> SearchDbBySurveyType(DBConnection dbConnection, int stationID, TkSurveyType surveyType) {
            // Keeps measurements of the station's backsight or of survey-type points whose round
            // is 1 or does not exceed some HTsuikai of a matching condition; with HTsuikai values
            // 2 and 3, rounds 1 to 3 are kept and round 4 is dropped.
            return SearchDB(dbConnection, string.Format("EXISTS(SELECT 1 FROM TkDirectionPoint WHERE StationID={0} AND " +
                "TkDirectionPoint.DirPntID=TkMeasureData.DirPntID AND (DirPntID IN (SELECT MIN(DirPntID) FROM " +
                "TkDirectionPoint WHERE StationID={0}) OR MsrCndID IN (SELECT MsrCndID FROM TkMeasuringCondition " +
                "WHERE SurveyType={1})) AND (TsuikaiNumber=1 OR TsuikaiNumber <= ANY (SELECT HTsuikai FROM " +
                "TkMeasuringCondition WHERE StationID={0} AND SurveyType={1})))", stationID, (int)surveyType));
        }
    }
}
