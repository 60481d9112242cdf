/*
 * Represents a control point stored across three tables. These are a ControlPoint row keyed by the
 * ID of its Coordinate row, the Coordinate row itself, and a PointNameControl row found through
 * the coordinate's PointID. The class extends DbCoordBase, which holds the point-name and
 * coordinate parts, and adds the ControlPoint table object. Reads either chain three single-row
 * lookups or run one joined SELECT, whose text depends on the database type and on whether the
 * database version is at most 205. Deletes select rows by a condition, remove each ControlPoint
 * row and then pass the coordinate to DelCoordinate. Adding writes the coordinate first so that
 * its CoordID can become the ControlPointID, and updating runs all three writes inside one
 * transaction.
 */
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 基準点クラス
    /// </summary>
    public class DbControlPoint : DbCoordBase
    {
        /// <summary>
        /// DB基準点を初期化
        /// </summary>
        public DbControlPoint()
        {
            // A fresh ControlPoint table object. The base parts come from DbCoordBase's
            // parameterless constructor.
            this.tblControlPointField = new TblControlPoint();
        }

        /// <summary>
        /// DB基準点を初期化
        /// </summary>
        /// <param name="pointCtrl">DB点名管理</param>
        public DbControlPoint(DbPointNameControl pointCtrl)
            : base(pointCtrl)
        {
            // The point-name part comes from pointCtrl. The ControlPoint part starts empty and
            // gets its ID only in AddToDB.
            this.tblControlPointField = new TblControlPoint();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="coord">座標情報</param>
        public DbControlPoint(DbCoordBase coord)
            : base(coord.dbPointCtrlField, coord.tblCoordinateField)
        {
            // The base gets coord's point-name and coordinate fields, and only the ControlPoint
            // part is new and empty.
            this.tblControlPointField = new TblControlPoint();
        }

        /// <summary>
        /// DB基準点を初期化
        /// </summary>
        /// <param name="dbPointCtrl">DB点名管理</param>
        /// <param name="tblCoordinate">座標情報</param>
        /// <param name="tblControlPoint">基準点情報</param>
        internal DbControlPoint(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate, TblControlPoint tblControlPoint)
            : base(dbPointCtrl, tblCoordinate)
        {
            // Used by the read paths, which already have all three parts loaded.
            this.tblControlPointField = tblControlPoint;
        }

        /// <summary>
        /// 基準点をロードする
        /// </summary>
        private TblControlPoint tblControlPointField;

        #region Properties

        /// <summary>
        /// 基準点ID
        /// </summary>
        public int ControlPointID
        {
            get
            {
                return tblControlPointField.ControlPointID;
            }
            // Only code in this assembly can set the ID. AddToDB also overwrites it with the
            // coordinate's CoordID.
            internal set
            {
                tblControlPointField.ControlPointID = value;
            }
        }

        /// <summary>
        /// 種別名
        /// </summary>
        public string ClassName
        {
            get
            {
                return tblControlPointField.ClassName;
            }
            set
            {
                tblControlPointField.ClassName = value;
            }
        }

        #endregion

        #region 基準点のデータベース処理

        #region static functions
        /// <summary>
        /// 基準点データをデータベースへ登録を行う
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbControlPoint> list)
        {
            // Each item goes through its own instance AddToDB. The items are therefore written one
            // after another, each as coordinate then ControlPoint row, not as one batch.
            foreach (DbControlPoint item in list)
            {
                item.AddToDB(dbConnection);
            }
        }

        /// <summary>
        /// 基準点データをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        /// <param name="id">　         基準点情報を探す対象ID</param>
        /// <returns>DB基準点クラス、失敗はnull</returns>
        public static DbControlPoint SearchDB(DBConnection dbConnection, int id)
        {
            // Stays null unless all three lookups below succeed.
            DbControlPoint controlPoint = null;
             Tables.TblControlPoint tblControlPoint = Tables.TblControlPoint.ReadFromDB(dbConnection, id);
            if (tblControlPoint != null)
            {
                // 基準点座標Modelからデータを取得
                Tables.TblCoordinate tblCoordinate = Tables.TblCoordinate.ReadFromDB(dbConnection, tblControlPoint.ControlPointID);
                // The coordinate is looked up with ControlPointID as its ID. This works because
                // AddToDB sets ControlPointID to the coordinate's CoordID.
                if (tblCoordinate != null)
                {
                    // 座標Modelから点名を絞って取得
                    DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    // The point name is found through the coordinate's PointID. A missing name row
                    // also makes the result null.
                    if (dbPointCtrl != null)
                    {
                        // 全くからのない情報は入らないようにしている　ので、情報のあるデータだけしかDBControlPointに格納されない
                        controlPoint = new DbControlPoint(dbPointCtrl, tblCoordinate, tblControlPoint);
                    }
                }
            }

            return controlPoint;
        }

        /// <summary>
        /// 点名から基準点情報を取得する
        /// </summary>
        /// <param name="dbConnection">DB接続クラス</param>
        /// <param name="name">探す基準点の名前</param>
        /// <returns>成功:基準点情報、失敗:null</returns>
        public static List<DbControlPoint> SearchDbByName(DBConnection dbConnection, string name)
        {
            // SqlHelper.CommandPointName builds the condition for the joined search, which can
            // return several control points or null.
            return SearchDB(dbConnection, SqlHelper.CommandPointName(name));
        }

        /// <summary>
        /// コードから基準点情報を取得する
        /// </summary>
        /// <param name="dbConnection">DB接続クラス</param>
        /// <param name="code">探す基準点のコード</param>
        /// <returns>成功:基準点情報、失敗:null</returns>
        public static List<DbControlPoint> SearchDbByCode(DBConnection dbConnection, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandFCode(code));
        }

        /// <summary>
        /// 名前とコードを完全一致してから基準点情報を取得
        /// </summary>
        public static List<DbControlPoint> SearchDbByNameAndCode(DBConnection dbConnection, string name, string code)
        {
            // CommandPointName_FCode gets true for this name-and-code search. The name-or-code
            // search below gives it false.
            return SearchDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, true));
        }

        /// <summary>
        /// どっちかを基準としてサーチしてかぶったものを情報を取得
        /// </summary>
        public static List<DbControlPoint> SearchDbByNameOrCode(DBConnection dbConnection, string name, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, false));
        }

        /// <summary>
        /// ポイントIDから基準点情報を取得する
        /// </summary>
        /// <param name="dbConnection">DB接続クラス</param>
        /// <param name="pointID">     ポイントID</param>
        /// <returns>成功:基準点情報、失敗:null</returns>
        public static List<DbControlPoint> SearchDbByPointID(DBConnection dbConnection, int pointID)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointID(pointID));
        }

        /// <summary>
        /// ポイントID、コードから完全一致よるかぶった情報を取得
        /// </summary>
        public static List<DbControlPoint> SearchDbByPointIDAndCode(DBConnection dbConnection, int pointID, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, true));
        }

        /// <summary>
        /// どっちかを基準としてサーチしてかぶったものを情報を取得
        /// </summary>
        public static List<DbControlPoint> SearchDbByPointIDOrCode(DBConnection dbConnection, int pointID, string code)
        {
            // Joins the point-ID and code conditions with a literal OR. The name-or-code search
            // instead uses CommandPointName_FCode with false.
            return SearchDB(dbConnection, SqlHelper.CommandPointID(pointID) + " OR " + SqlHelper.CommandFCode(code));
        }

        /// <summary>
        /// 取得元から基準点情報を取得する
        /// </summary>
        /// <param name="dbConnection">DB接続クラス</param>
        /// <param name="dataSource">   取得元</param>
        /// <returns>成功:基準点情報、失敗:null</returns>
        public static List<DbControlPoint> SearchDbByDataSource(DBConnection dbConnection, DataSource dataSource)
        {
            // The DataSource enum value is cast to int for the condition.
            return SearchDB(dbConnection, SqlHelper.MakeID("DataSource", (int)dataSource));
        }

        /// <summary>
        /// 基準点データをデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">　DB接続クラス</param>
        /// <param name="id">　基準点情報を探す対象ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deleting by ID always passes autoCoordDelete as true.
            DeleteFromDB(dbConnection, SqlHelper.MakeID("ControlPointID", id), true);
        }

        /// <summary>
        /// 基準点データをデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">　DB接続クラス</param>
        /// <param name="id">　         基準点情報を探す対象ID</param>
        /// <param name="autoCoordDelete">Coordinateを自動で削除するか。TRUEは削除する。</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id, bool autoCoordDelete)
        {
            // The only ID overload that lets the caller pass false for autoCoordDelete.
            DeleteFromDB(dbConnection, SqlHelper.MakeID("ControlPointID", id), autoCoordDelete);
        }

        /// <summary>
        /// 点名から基準点データを削除する
        /// </summary>
        public static void DeleteFromDbByName(DBConnection dbConnection, string name)
        {
            // This delete and the name, code and point-ID variants below all pass true for
            // autoCoordDelete.
            DeleteFromDB(dbConnection, SqlHelper.CommandPointName(name), true);
        }

        /// <summary>
        /// 基準点のコードでデータを削除
        /// </summary>
        public static void DeleteFromDbByCode(DBConnection dbConnection, string code)
        {
            DeleteFromDB(dbConnection, SqlHelper.CommandFCode(code), true);
        }

        /// <summary>
        /// 基準点の名前、コードから削除(一致も含む)
        /// </summary>
        public static void DeleteFromDbByNameAndCode(DBConnection dbConnection, string name, string code)
        {
            DeleteFromDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, true), true);
        }

        /// <summary>
        /// 基準点の名前、コードから削除()
        /// </summary>
        public static void DeleteFromDbByNameOrCode(DBConnection dbConnection, string name, string code)
        {
            DeleteFromDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, false), true);
        }

        /// <summary>
        /// 基準点データをポイントIDで削除する
        /// </summary>
        public static void DeleteFromDbByPointID(DBConnection dbConnection, int pointID)
        {
            DeleteFromDB(dbConnection, SqlHelper.CommandPointID(pointID), true);
        }

        /// <summary>
        /// 基準点の名前ポイントIDコードから削除(一致も含む)
        /// </summary>
        public static void DeleteFromDbByPointIDAndCode(DBConnection dbConnection, int pointID, string code)
        {
            DeleteFromDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, true), true);
        }

        /// <summary>
        /// 基準点のポイントIDとコードから削除(一致も含む)
        /// </summary>
        public static void DeleteFromDbByPointIDOrCode(DBConnection dbConnection, int pointID, string code)
        {
            DeleteFromDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, false), true);
        }

        /// <summary>
        /// 基準点リストをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        /// <returns>成功:基準点情報のリスト、失敗:null</returns>
        public static List<DbControlPoint> GetControlPointListFromDB(DBConnection dbConnection)
        {
            // With a null condition, every SQL builder below leaves out the WHERE clause.
            return SearchDB(dbConnection, null);
        }

        /// <summary>
        /// 基準点を、条件を絞って読み込み
        /// </summary>
        internal static List<DbControlPoint> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // Stays null when the connection is null or when readFunction never adds an item,
            // because the list is created only on the first call.
            List<DbControlPoint> controlPointList = null;

            if (dbConnection != null)
            {
                string strSqlCommand = GetSqlCommand(dbConnection, searchCondition);

                // controlPointList is passed by ref so that readFunction can create the list and
                // add one control point on each call.
                BaseTables.ReadFromDB<List<DbControlPoint>>(dbConnection, strSqlCommand, readFunction, ref controlPointList);
            }

            return controlPointList;
        }

        /// <summary>
        /// 基準点のデータベース読み込み時の動作
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbControlPoint> list)
        {
            // All three table objects read their columns from the same reader row. For that reason
            // every SELECT here lists ControlPoint, Coordinate and PointNameControl columns
            // together.
            TblPointNameControl tblPointNameControl = new TblPointNameControl();
            tblPointNameControl.OnReadFromDB(reader);

            TblCoordinate tblCoordinate = new TblCoordinate();
            tblCoordinate.OnReadFromDB(reader);

            TblControlPoint tblControlPoint = new TblControlPoint();
            tblControlPoint.OnReadFromDB(reader);

            // The list is created lazily here, so it stays null until the first row is read.
            if (list == null)
            {
                list = new List<DbControlPoint>();
            }
            // The point-name table object is wrapped in a new DbPointNameControl, so each control
            // point gets its own point-name wrapper.
            list.Add(new DbControlPoint(new DbPointNameControl(tblPointNameControl), tblCoordinate, tblControlPoint));
        }

        /// <summary>
        /// SQLコマンドを取得
        /// </summary>
        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            // Only the SQLight database type goes through GetCommand. Every other type uses the
            // hand-written statements below, which differ from each other only in the WHERE clause
            // and the RecordedFunction column.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return GetCommand(dbConnection, searchCondition);
            }
            else if (searchCondition == null)
            {
                // At version 205 or lower, Coordinate.RecordedFunction is left out of the SELECT.
                // Above 205 it is listed just before Coordinate.Note.
                if (dbConnection.GetDatabaseVersion() <= 205)
                {
                    return "SELECT " +
                        "ControlPoint.ControlPointID, " +
                        "ControlPoint.ClassName, " +
                        "Coordinate.CoordID, " +
                        "Coordinate.PointID, " +
                        "Coordinate.N, " +
                        "Coordinate.E, " +
                        "Coordinate.Z, " +
                        "Coordinate.PointType, " +
                        "Coordinate.DataSource, " +
                        "Coordinate.Note, " +
                        "PointNameControl.PointName, " +
                        "PointNameControl.FCode " +
                        "FROM ControlPoint INNER JOIN " +
                        "(Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) " +
                        "ON Coordinate.CoordID = ControlPoint.ControlPointID";
                }
                else
                {
                    return "SELECT " +
                        "ControlPoint.ControlPointID, " +
                        "ControlPoint.ClassName, " +
                        "Coordinate.CoordID, " +
                        "Coordinate.PointID, " +
                        "Coordinate.N, " +
                        "Coordinate.E, " +
                        "Coordinate.Z, " +
                        "Coordinate.PointType, " +
                        "Coordinate.DataSource, " +
                        "Coordinate.RecordedFunction, " +
                        "Coordinate.Note, " +
                        "PointNameControl.PointName, " +
                        "PointNameControl.FCode " +
                        "FROM ControlPoint INNER JOIN " +
                        "(Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) " +
                        "ON Coordinate.CoordID = ControlPoint.ControlPointID";
                }
            }
            else
            {
                // The same two statements as above, with " WHERE " and the condition appended
                // exactly as given.
                if (dbConnection.GetDatabaseVersion() <= 205)
                {
                    return "SELECT " +
                        "ControlPoint.ControlPointID, " +
                        "ControlPoint.ClassName, " +
                        "Coordinate.CoordID, " +
                        "Coordinate.PointID, " +
                        "Coordinate.N, " +
                        "Coordinate.E, " +
                        "Coordinate.Z, " +
                        "Coordinate.PointType, " +
                        "Coordinate.DataSource, " +
                        "Coordinate.Note, " +
                        "PointNameControl.PointName, " +
                        "PointNameControl.FCode " +
                        "FROM ControlPoint INNER JOIN " +
                        "(Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) " +
                        "ON Coordinate.CoordID = ControlPoint.ControlPointID WHERE " + searchCondition;
                }
                else
                {
                    return "SELECT " +
                        "ControlPoint.ControlPointID, " +
                        "ControlPoint.ClassName, " +
                        "Coordinate.CoordID, " +
                        "Coordinate.PointID, " +
                        "Coordinate.N, " +
                        "Coordinate.E, " +
                        "Coordinate.Z, " +
                        "Coordinate.PointType, " +
                        "Coordinate.DataSource, " +
                        "Coordinate.RecordedFunction, " +
                        "Coordinate.Note, " +
                        "PointNameControl.PointName, " +
                        "PointNameControl.FCode " +
                        "FROM ControlPoint INNER JOIN " +
                        "(Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) " +
                        "ON Coordinate.CoordID = ControlPoint.ControlPointID WHERE " + searchCondition;
                }
            }
        }

        /// <summary>
        /// SQLコマンドを取得
        /// </summary>
        private static string GetCommand(DBConnection dbConnection, string searchCondition)
        {
            // A null connection gives an empty string rather than SQL.
            if (dbConnection != null)
            {
                string main = GetCommandMain(dbConnection);

                if (searchCondition == null)
                {
                    return main;
                }
                else
                {
                    // For a condition "X", the result is the main SELECT followed by " WHERE X".
                    return string.Format("{0} WHERE {1}", main, searchCondition);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// メイン文の取得
        /// </summary>
        private static string GetCommandMain(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                // The trailing comma is needed because GetCommandCommon places this head directly
                // before the Coordinate columns.
                string headStr = "SELECT ControlPoint.ControlPointID, ControlPoint.ClassName,";

                string commonStr = GetCommandCommon(dbConnection, headStr);

                // ControlPoint is joined to Coordinate on CoordID = ControlPointID, then to
                // PointNameControl on PointID. These are the same links the non-SQLight statements
                // use.
                string tailStr = "FROM (ControlPoint INNER JOIN Coordinate " +
                    "ON Coordinate.CoordID = ControlPoint.ControlPointID) " +
                    "INNER JOIN PointNameControl ON Coordinate.PointID = PointNameControl.PointID";
                // A single space joins the column list to the FROM part.
                return string.Format("{0} {1}", commonStr, tailStr);
            }
            return string.Empty;
        }

        /// <summary>
        /// SQLしてのコマンドの取得
        /// </summary>
        /// <param name="strHead">先頭のSELECT文</param>
        private static string GetCommandCommon(DBConnection dbConnection, string strHead)
        {
            // Each part ends with a comma, except tailStr, so the joined list stays valid SQL.
            string headStr1 = "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource,";
            string headStr2 = "Coordinate.RecordedFunction, Coordinate.Note,";
            string headStr3 = "Coordinate.Note,";
            string tailStr = "PointNameControl.PointName, PointNameControl.FCode";
            if (dbConnection != null)
            {
                // At version 205 or lower, headStr3 supplies only Note; above 205, headStr2 adds
                // RecordedFunction. With version 206 the list ends "Coordinate.DataSource,
                // Coordinate.RecordedFunction, Coordinate.Note, PointNameControl.PointName,
                // PointNameControl.FCode".
                if (dbConnection.GetDatabaseVersion() <= 205)
                {
                    return string.Format("{0} {1} {2} {3}", strHead, headStr1, headStr3, tailStr);
                }
                else
                {
                    return string.Format("{0} {1} {2} {3}", strHead, headStr1, headStr2, tailStr);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 基準点データをデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">　DB接続クラス</param>
        /// <param name="searchCondition">削除する対象の探索条件</param>
        /// <param name="autoCoordDelete">Coordinateを自動で削除するか。TRUEは削除する。</param>
        /// <returns>true 成功</returns>
        internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition, bool autoCoordDelete)
        {
            // The delete command and GetCoordDeleteParams pick the rows to remove. Each
            // DeleteParams supplies the coordID used below.
            string command = GetDelCommand(dbConnection, "ControlPoint", "ControlPointID", searchCondition);

            List<DeleteParams> Params = Tables.BaseTables.GetCoordDeleteParams(dbConnection, command, "ControlPoint", "ControlPointID");
            // Ends as true only if the coordinate step succeeded for at least one row. No matching
            // rows, or only failed ControlPoint deletes, return false.
            bool ret = false;
            if (Params != null)
            {
                foreach (DeleteParams param in Params)
                {
                    // DelCoordinate runs only when the ControlPoint row was deleted. It receives
                    // autoCoordDelete and the ControlPoint point type.
                    if (Tables.TblControlPoint.DeleteFromDB(dbConnection, param.coordID))
                    {
                        // Because of |=, the result stays true once any coordinate step has
                        // succeeded.
                        ret |= DelCoordinate(dbConnection, param, autoCoordDelete, App.SurveyCoordinate.PointType.ControlPoint);
                    }
                }
            }

            return ret;
        }
        #endregion

        #region object functions
        /// <summary>
        /// 基準点データをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        /// <param name="id">           基準点情報を探す対象ID</param>
        /// <returns>判定結果：true（読み込み成功）、false（読み込み失敗）</returns>
        public override bool ReadFromDB(DBConnection dbConnection, int id)
        {
            //  基準点情報から基準点データを読み込む
            Tables.TblControlPoint tblControlPoint = Tables.TblControlPoint.ReadFromDB(dbConnection, id);
            // Follows the same three-step chain as the static SearchDB(int). The fields are
            // assigned only after all three lookups succeed, so a failed read leaves this object
            // unchanged.
            if (tblControlPoint != null)
            {
                //  基準点情報から座標情報を読み込む
                Tables.TblCoordinate tblCoordinate = Tables.TblCoordinate.ReadFromDB(dbConnection, tblControlPoint.ControlPointID);
                if (tblCoordinate != null)
                {
                    // 基準点情報から、座標情報の点名を読み込む
                    DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (dbPointCtrl != null)
                    {
                        this.dbPointCtrlField = dbPointCtrl;
                        this.tblCoordinateField = tblCoordinate;
                        this.tblControlPointField = tblControlPoint;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 基準点データをデータベースから追加を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public override void AddToDB(DBConnection dbConnection)
        {
            // 座標Modelに追加
            AddCoordinate(dbConnection, App.SurveyCoordinate.PointType.ControlPoint, this.tblControlPointField.ControlPointID);

            // すべて追加したと思われる、修了したら、独自IDにセットして管理点に残す
            this.tblControlPointField.ControlPointID = this.tblCoordinateField.CoordID;

            // 管理点ModelでAddToDB
            this.tblControlPointField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 追加、特性がある基準点附加を追加
        /// </summary>
        public void AddToDB(DBConnection dbConnection, int pointType)
        {
            // 座標Modelに追加
            AddCoordinate(dbConnection, App.SurveyCoordinate.PointType.ControlPoint | pointType, this.tblControlPointField.ControlPointID);

            // すべて追加したと思われる、修了したら、独自IDにセットして管理点に残す
            this.tblControlPointField.ControlPointID = this.tblCoordinateField.CoordID;

            // 管理点ModelでAddToDB
            this.tblControlPointField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 基準点データをデータベースから更新を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public override void UpdateToDB(DBConnection dbConnection)
        {
            try
            {
                // All three writes share one transaction. The point names are updated first, so
                // the PointID check below sees their state after that update.
                dbConnection.BeginTransaction();

                // 点名管理情報のアップデート
                this.dbPointCtrlField.UpdateToDB(dbConnection);

                //  ポイントIDが違ったら
                if (this.tblCoordinateField.PointID != this.dbPointCtrlField.PointID)
                {
                    // ポイントIDを再登録
                    this.tblCoordinateField.PointID = this.dbPointCtrlField.PointID;
                }
                // 座標Modelのアップデート
                this.tblCoordinateField.UpdateToDB(dbConnection);

                // 基準点Modelのアップデート
                this.tblControlPointField.UpdateToDB(dbConnection);

                // すべて登録したコミットする
                dbConnection.CommitTransaction();
            }
            catch
            {
                // Any failure undoes all three updates, and the exception is rethrown to the
                // caller.
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// 基準点データをデータベースから削除を行う
        /// </summary>
        /// <param name="dbConnection"> DB接続クラス</param>
        public override void DeleteFromDB(DBConnection dbConnection)
        {
            // 座標モデルから基準点を削除
            DbControlPoint.DeleteFromDB(dbConnection, this.ControlPointID);

            // 基準点はなくなったので、座標Modelから基準点のポイントビットを削除する。
            this.tblCoordinateField.PointType &= ~(App.SurveyCoordinate.PointType.ControlPoint);
        }

        #endregion
        #endregion


    }
}
