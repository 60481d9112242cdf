/*
 * Wraps one direction-point table row (TblTkDirectionPoint) and passes reads, writes and deletes
 * through to that table class, turning raw rows into wrapper objects. All state lives in the
 * single wrapped row, so every property and instance method works on that one object. Static
 * helpers build SQL condition strings for one instrument station (StationID) and return lists of
 * wrappers ordered by DirPntID. The station's lowest DirPntID is treated as its backsight, and
 * several queries here and in DbTkMeasureData depend on that. Deleting with related data removes
 * the measurement rows first and then the direction point.
 */
using System.Collections.Generic;

using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager {
    /// <summary>
    /// 方向点マネージャー
    /// </summary>
    public class DbTkDirectionPoint {
        /// <summary>
        /// The wrapped row holds all of this object's data; each property below reads or writes it
        /// directly, so the wrapper has no state of its own.
        /// </summary>
        TblTkDirectionPoint tblTkDirectionPointField;

        // datasheet required

        /// <summary>
        /// 方向点ID。主キー
        /// </summary>
        public int DirPntID {
            get { return tblTkDirectionPointField.DirPntID; }
            // The primary key can be set only from inside the assembly, so outside callers cannot
            // re-key a row.
            internal set { tblTkDirectionPointField.DirPntID = value; }
        }
        /// <summary>
        /// 器械点ID。
        /// </summary>
        public int StationID {
            get { return tblTkDirectionPointField.StationID; }
            set { tblTkDirectionPointField.StationID = value; }
        }
        /// <summary>
        /// 測定条件ID。
        /// </summary>
        public int MsrCndID {
            get { return tblTkDirectionPointField.MsrCndID; }
            set { tblTkDirectionPointField.MsrCndID = value; }
        }
        /// <summary>
        /// 点種。1:後視、2:前視、3:中間視、4:水準
        /// </summary>
        public TkPointType PointType {
            get { return tblTkDirectionPointField.PointType; }
            set { tblTkDirectionPointField.PointType = value; }
        }

        // datasheet option

        /// <summary>
        /// 点名。
        /// </summary>
        public string PointName {
            get { return tblTkDirectionPointField.PointName; }
            set { tblTkDirectionPointField.PointName = value; }
        }
        /// <summary>
        /// 符号。
        /// </summary>
        public string FCode {
            get { return tblTkDirectionPointField.FCode; }
            set { tblTkDirectionPointField.FCode = value; }
        }

        /// <summary>
        /// デフォルト コンストラクタ
        /// </summary>
        public DbTkDirectionPoint() {
            // Starts with a fresh, unsaved row, so the properties can be filled in before AddToDB
            // is called.
            this.tblTkDirectionPointField = new TblTkDirectionPoint();
        }

        /// <summary>
        /// Table型からのコンストラクタ
        /// </summary>
        /// <param name="tblTkDirectionPoint"></param>
        internal DbTkDirectionPoint (TblTkDirectionPoint tblTkDirectionPoint) {
            // Keeps the caller's row object itself rather than a copy, so later property changes
            // also show up in that object.
            this.tblTkDirectionPointField = tblTkDirectionPoint;
        }

        /// <summary>
        /// 方向点情報を読み込み
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        /// <param name="id">方向点ID</param>
        /// <returns>true:正常、false:異常</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id) {
            // A null result leaves the current row untouched and makes the method return false, so
            // a failed read never clears data already loaded.
            TblTkDirectionPoint tblTkDirectionPoint = TblTkDirectionPoint.ReadFromDB(dbConnection, id);
            if (tblTkDirectionPoint != null) {
                tblTkDirectionPointField = tblTkDirectionPoint;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 方向点情報検索
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="id">方向点ID</param>
        /// <returns>検索結果</returns>
        public static DbTkDirectionPoint SearchDB(DBConnection dbConnection, int id) {
            DbTkDirectionPoint dbTkDirectionPoint = null;
            // Returns null rather than an empty wrapper when no row has this ID.
            TblTkDirectionPoint tblTkDirectionPoint = TblTkDirectionPoint.ReadFromDB(dbConnection, id);
            if (tblTkDirectionPoint != null) {
                dbTkDirectionPoint = new DbTkDirectionPoint(tblTkDirectionPoint);
            }

            return dbTkDirectionPoint;
        }

        /// <summary>
        /// 方向点情報を追加
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        public void AddToDB(DBConnection dbConnection) {
            tblTkDirectionPointField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 方向点情報群を追加
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        /// <param name="list">方向点情報リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbTkDirectionPoint> list) {
            // Unwraps each wrapper to its row object and sends them all in one batch call; the
            // list is sized to the input count up front.
            List<TblTkDirectionPoint> tableList = new List<TblTkDirectionPoint>(list.Count);
            foreach (DbTkDirectionPoint directionPoint in list) {
                tableList.Add(directionPoint.tblTkDirectionPointField);
            }

            TblTkDirectionPoint.AddToDB(dbConnection, tableList);
        }

        /// <summary>
        /// 方向点情報を保存
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        public void UpdateToDB(DBConnection dbConnection) {
            tblTkDirectionPointField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 方向点情報を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続・トランザクション情報</param>
        public void DeleteFromDB(DBConnection dbConnection) {
            tblTkDirectionPointField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// 方向点情報を削除
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="id">方向点ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id) {
            // Deletes by ID alone, without loading the row, and leaves the measurement rows that
            // point to it in place; DeleteRelatedDataFromDB handles those.
            TblTkDirectionPoint.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 方向点情報削除(紐付く観測情報も削除)
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="id">方向点ID</param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id) {
            // Collects the MsrPntID of every measurement row whose DirPntID matches, whether or
            // not it is marked valid.
            List<int> list = TblTkMeasureData.GetPrimarykeyList(
                dbConnection, string.Format("DirPntID={0}", id), true);

            foreach (int measurePointID in list) {
                // Each measurement row is deleted one at a time through DbTkMeasureData; no
                // transaction is opened here.
                DbTkMeasureData.DeleteFromDB(dbConnection, measurePointID);
            }

            // The direction point goes last, after every measurement row that refers to it has
            // been removed.
            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 方向点数
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <returns>方向点数</returns>
        public static int Count(DBConnection dbConnection, int stationID) {
            // Counts all direction points whose StationID matches, for example 3 when a station
            // has one backsight and two foresights.
            return TblTkDirectionPoint.Count(dbConnection, string.Format("StationID = {0}", stationID));
        }

        /// <summary>
        /// PK情報取得
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="searchCondition">抽出条件</param>
        /// <returns>方向点情報リスト</returns>
        public static List<DbTkDirectionPoint> SearchDB(DBConnection dbConnection, string searchCondition) {
            // Rows come back sorted by DirPntID, so the first entry is always the station's
            // backsight when the condition includes it.
            List<TblTkDirectionPoint> list = TblTkDirectionPoint.SearchDB(
                dbConnection, searchCondition, "DirPntID");
            // A null table result is passed on as null rather than an empty list, so callers must
            // check for both.
            if (list != null) {
                List<DbTkDirectionPoint> directionPointList = new List<DbTkDirectionPoint>(list.Count);
                if (directionPointList != null) {
                    foreach (TblTkDirectionPoint dbTkDirectionPoint in list) {
                        directionPointList.Add(new DbTkDirectionPoint(dbTkDirectionPoint));
                    }

                    return directionPointList;
                }
            }

            return null;
        }

        /// <summary>
        /// 器械点に対する方向点情報リストの取得
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <returns>方向点情報リスト</returns>
        public static List<DbTkDirectionPoint> SearchDbByStationID(DBConnection dbConnection, int stationID) {
            // For example, stationID 5 produces the condition "StationID=5".
            return SearchDB(dbConnection, string.Format("StationID={0}", stationID));
        }

        /// <summary>
        /// 測設点を除く方向点リスト
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <param name="surveyType">測量の種類</param>
        /// <returns>方向点情報リスト</returns>
        public static List<DbTkDirectionPoint> SearchDbBySurveyType(DBConnection dbConnection, int stationID, TkSurveyType surveyType) {
            // A point passes either through the first branch, which compares DirPntID with the
            // lowest DirPntID of the station, or through a TkMeasuringCondition row with the same
            // MsrCndID, the same station and the given survey type.
            return SearchDB(dbConnection, string.Format("EXISTS(SELECT 1 FROM TkMeasuringCondition WHERE DirPntID IN " +
                    "(SELECT MIN(DirPntID) FROM TkDirectionPoint WHERE StationID={0}) OR (StationID={0} AND SurveyType={1} AND" +
                    " TkDirectionPoint.MsrCndID=TkMeasuringCondition.MsrCndID))", stationID, (int)surveyType));
        }

        /// <summary>
        /// 器械点に対する方向点情報リストから後視を取得
        /// </summary>
        /// <param name="dbConnection">データベース接続情報</param>
        /// <param name="stationID">器械点ID</param>
        /// <returns>後視の方向点情報</returns>
        public static DbTkDirectionPoint GetBackSightFromDB(DBConnection dbConnection, int stationID) {
            // MIN yields a single ID and DirPntID is the primary key, so this search matches at
            // most one row: the station's lowest-ID point.
            List<DbTkDirectionPoint> list = SearchDB(dbConnection, string.Format(
                "DirPntID IN (SELECT MIN(DirPntID) FROM TkDirectionPoint WHERE StationID={0})", stationID));

            // Takes the first element of the result, which is the backsight when the station has
            // any direction points.
            return Common.Util.Find(list, 0);
        }
    }
}
