/*
 * Pairs one row of the Coordinate table with the point-name object it belongs to, and moves that
 * pair to and from the database through a DBConnection. DbCoordBase holds the two objects, exposes
 * the row's columns as properties, and holds the shared helpers that add a coordinate while
 * merging point-type bits, clear bits or delete rows, and build the SELECT used to find what to
 * delete. DbCoordinate adds the instance read/add/update/delete calls and many static searches and
 * deletes. Each search or delete builds a WHERE condition with SqlHelper and wraps it in a SELECT
 * that joins Coordinate to PointNameControl. On every write the point-name record is saved first
 * so its PointID can be copied into the coordinate row before that row is written.
 * DbCheckCoordinate wraps an existing coordinate together with a checked flag.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;
namespace ObveDex.Mobile.DBManager
{
    #region DbCoord
    /// <summary>
    /// Holds the two objects that make up one stored coordinate; derived classes supply the read,
    /// add, update and delete steps.
    /// </summary>
    public abstract class DbCoordBase
    {
        /// <summary>
        /// The coordinate row itself; every coordinate property below reads or writes this object
        /// directly, so the values it holds are the values the next add or update writes.
        /// </summary>
        internal TblCoordinate tblCoordinateField;
        /// <summary>
        /// The point-name record this coordinate hangs off; its PointID is the foreign key that
        /// must be copied into tblCoordinateField.PointID before the row is written.
        /// </summary>
        internal DbPointNameControl dbPointCtrlField;

        public abstract bool ReadFromDB(DBConnection dbConnection, int id);
        public abstract void AddToDB(DBConnection dbConnection);
        public abstract void UpdateToDB(DBConnection dbConnection);
        public abstract void DeleteFromDB(DBConnection dbConnection);
    #region ####  <<<Constructors>>>  ####
        /// <summary>
        /// Starts with an empty point-name record and an empty row, so PointID and CoordID are at
        /// their defaults until something is read or saved.
        /// </summary>
        public DbCoordBase()
        {
            dbPointCtrlField = new DbPointNameControl();
            tblCoordinateField = new TblCoordinate();
        }

        /// <summary>
        /// Uses the caller's point-name object, not a copy, with a new empty row; unlike the
        /// PointCtrl setter it does not copy PointID into the row, so that copy happens later in
        /// the add or update step.
        /// </summary>
        public DbCoordBase(DbPointNameControl dbPointCtrl)
        {
            dbPointCtrlField = dbPointCtrl;
            tblCoordinateField = new TblCoordinate();
        }

        /// <summary>
        /// Adopts both objects as given, so the new instance and the caller share them and a change
        /// made through one is seen by the other; DbCheckCoordinate relies on this.
        /// </summary>
        internal DbCoordBase(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate)
        {
            dbPointCtrlField = dbPointCtrl;
            tblCoordinateField = tblCoordinate;
        }
    #endregion ####  <<<Constructors>>>  ####
    #region [PROPERTY] - Interface
    #region [PROPERTY] - Table.Coordinate
        #region (1) Auto Created.
        /// <summary>
        /// The row's key; callers can read it, but only code in this assembly can set it.
        /// </summary>
        public int CoordID
        { get { return tblCoordinateField.CoordID; } internal set { tblCoordinateField.CoordID = value; } }
        #endregion
        #region (2) User Created.
        /// <summary>
        /// Replacing the point-name object also copies its current PointID into the row, so that
        /// the two stay linked even before the next save.
        /// </summary>
        public DbPointNameControl PointCtrl
        {
            get
            {
                return dbPointCtrlField;
            }
            set
            {
                dbPointCtrlField = value;
                tblCoordinateField.PointID = dbPointCtrlField.PointID;
            }
        }

        /// <summary>
        /// The getter builds a new Coordinate from the row's N, E and Z on each call, so changing
        /// the returned object does not change the row; assign the whole value back through the
        /// setter instead.
        /// </summary>
        public Coordinate CoordValue
        {
            get
            {
                return new Coordinate((double)tblCoordinateField.N, (double)tblCoordinateField.E, (double)tblCoordinateField.Z);
            }
            set
            {
                // The setter copies all three components at once, so a partial change must start
                // from a value read through the getter.
                tblCoordinateField.N = value.N;
                tblCoordinateField.E = value.E;
                tblCoordinateField.Z = value.Z;
            }
        }

        /// <summary>
        /// The point type is a bit set: AddCoordinate ORs bits into it and DelCoordinate clears
        /// bits from it, so one row can carry several kinds at once.
        /// </summary>
        public int PointType
        {
            get
            {
                return tblCoordinateField.PointType;
            }
            set
            {
                // The new value replaces the stored point type as a whole.
                tblCoordinateField.PointType = value;
            }
        }

        /// <summary>
        /// Maps straight to the row's DataSource column; SearchDbInputPoint and
        /// SearchDbByDataSourceAndType filter on this column.
        /// </summary>
        public DataSource DataSource
        {
            get
            {
                return tblCoordinateField.DataSource;
            }
            set
            {
                tblCoordinateField.DataSource = value;
            }
        }

        public string Note
        {
            get
            {
                return tblCoordinateField.Note;
            }
            set
            {
                tblCoordinateField.Note = value;
            }
        }

        /// <summary>
        /// Stored in the row's RecordedFunction column, which GetSqlCommand selects only when the
        /// database version is above 205.
        /// </summary>
        public RecordedFunction RecordedFunction
        {
            get
            {
                return tblCoordinateField.RecordedFunction;
            }
            set
            {
                tblCoordinateField.RecordedFunction = value;
            }
        }

        /// <summary>
        /// Nullable because a row may have no recording date; like RecordedFunction it is selected
        /// only for database versions above 205.
        /// </summary>
        public DateTime? RecDate
        {
            get
            {
                return tblCoordinateField.RecDate;
            }
            set
            {
                tblCoordinateField.RecDate = value;
            }
        }

	#endregion
        /// <summary>
        /// Saves this coordinate while merging the type bits in pointTypeT into the existing point
        /// type, and returns false without touching anything when there is no connection.
        /// </summary>
        internal bool AddCoordinate(DBConnection dbConnection, int pointTypeT, int id)
        {
            if (dbConnection != null)
            {
                int pointType = tblCoordinateField.PointType;

                // The new bits are ORed in, so bits already set survive; for example, a stored
                // type of 1 with pointTypeT 4 becomes 5.
                tblCoordinateField.PointType = (pointType | pointTypeT);

                // A PointID of 0 means the point-name record has not been stored yet, so it is
                // inserted; otherwise the stored record is updated with the current values.
                if (dbPointCtrlField.PointID == 0)
                {
                    dbPointCtrlField.AddToDB(dbConnection);
                }
                else
                {
                    // 項目9.36　――　ＰＣからの構造化データ読込み高速化サポートのためmod by 2007/09/20
                    dbPointCtrlField.UpdateToDB(dbConnection);
                }

                // This has to come after the point-name save, because an insert is what gives the
                // point-name record its PointID.
                tblCoordinateField.PointID = dbPointCtrlField.PointID;

                // When the caller passes id 0 and this row already has a CoordID, the existing row
                // is updated in place; any other combination inserts a new row.
                if (id == 0 && tblCoordinateField.CoordID != 0)
                {
                    // 項目9.36　――　ＰＣからの構造化データ読込み高速化サポートのためmod by 2007/09/20
			        tblCoordinateField.UpdateToDB(dbConnection);
                }
                else
                {
                    tblCoordinateField.AddToDB(dbConnection);
                }

		        // True only means that a connection was present and the save steps were run; a
		        // failed save does not return false here.
		        return true;
            }

            return false;

        }

        /// <summary>
        /// Holds one row of the delete query: the coordinate's key, the point it belongs to and its
        /// point-type bits.
        /// </summary>
        internal struct DeleteParams
        {
            public int coordID;
            public int pointID;
            public int pointType;

            internal DeleteParams(int cid, int pid, int ptype)
            {
                coordID = cid;
                pointID = pid;
                pointType = ptype;
            }
        }

        // [項目 1.68 (b)] mod st by 2009/06/18 --->>>
        internal static bool DelCoordinate(DBConnection dbConnection, DeleteParams delParam, bool autoCoordDelete, int pointTypeT)
        {
            // Returns true only when the coordinate row was deleted and the point-name record was
            // then deleted as well; clearing bits always returns false.
            bool del = false;
            // 祇测点/后视点に대한　余剰应答　削除판定이　「없다」<--この条件に합치하는　경우이고，　
            //　であれ，　祇测点/后视点种别을　그대로　残하고，　응답만　삭제한다. <--「있다」
            //　응답을　삭제이입는　경우，　今度은　测点 으로서　削除의　対상이　있는지　조사한다.
            if (!autoCoordDelete || (delParam.pointType & ~pointTypeT) != 0)
	        {
                // Reads the row again by key, so the update works from the stored type, not from
                // the one captured in delParam.
                TblCoordinate tblCoord = TblCoordinate.ReadFromDB(dbConnection, delParam.coordID);
                // 测点种别을　수정하여，　갱신한다.
                tblCoord.PointType &= ~pointTypeT;
                tblCoord.UpdateToDB(dbConnection);
	        }
            else
	        {
                // 삭제에 성공하였는지 판정하여，　実际　削除이었던　应答에 성공하고　있는경우뿐，　
                // 测点의　약속명도　削除이입는　경우가　있다.
                if (TblCoordinate.DeleteFromDB(dbConnection, delParam.coordID))
		        {
                    // 测点에　대한　다른　참조가　없는지　판정하여，　이상 없으면　测点를　削除한다.
                    del = DbPointNameControl.DeleteFromDbIfNoRef(dbConnection, delParam.pointID);
                }
            }

            return del;
        }
        // [項目 1.68 (b)] mod ed by 2009/06/18 <<<---

        internal static string GetDelCommand(DBConnection dbConnection, string keyName, string keyNameID, string searchCondition)
        {
            // Builds the SELECT that lists the key, point ID and point type of the rows to delete;
            // keyName is the table that refers to Coordinate and keyNameID is its column that
            // holds the CoordID.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                // 项目49.6　――　データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01
                return GetCommand(keyName, keyNameID, searchCondition);
                // 项目49.6　――　データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
            }

            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01

            // 基準點計算座標一括削除で使用のため
            if (searchCondition == null)
            {
                // With no condition the query skips PointNameControl and returns every row of
                // keyName that has a matching coordinate.
                return string.Format("SELECT {0}.{1}, Coordinate.PointID, Coordinate.PointType FROM {0} INNER JOIN Coordinate ON Coordinate.CoordID = {0}.{1}", keyName, keyNameID);
            }
            // The condition is pasted in after WHERE as it is, so it may refer to keyName,
            // Coordinate or PointNameControl columns.
            return string.Format("SELECT {0}.{1}, Coordinate.PointID, Coordinate.PointType FROM {0} INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = {0}.{1} WHERE {2}", keyName, keyNameID, searchCondition);
            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
        }

        /// <summary>
        /// Builds the same SELECT as the other branch, but with the joins written one after the
        /// other instead of nested.
        /// </summary>
        private static string GetCommand(string keyName, string keyNameID, string searchCondition)
        {
            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01
            //データベースエラー調査　mod st by 2009/06/16
            string commandMain = GetCommandMain(keyName, keyNameID);

            // 基準點計算座標一括削除で使用
            if (searchCondition == null)
            {
                // With no condition, every row of keyName joined to a coordinate and a point name
                // is returned; unlike the other branch, the PointNameControl join stays in place
                // here.
                return commandMain;
            }
             // For example, the condition "A = 1" gives the main command followed by " WHERE A =
             // 1"; each fragment above ends in a space, so the parts join correctly.
             return string.Format("{0} WHERE {1}", commandMain, searchCondition);
            //データベースエラー調査　mod ed by 2009/06/16
            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
        }

        //データベースエラー調査　st by 2009/07/24
        private static string GetCommandMain(string keyName, string keyNameID)
        {
            // The three fragments are joined and then formatted once, so {0} and {1} in every
            // fragment get the same table and column names.
            string selectCommand    = "SELECT {0}.{1}, Coordinate.PointID, Coordinate.PointType ";
            string joinCommandT     = "FROM ({0} INNER JOIN Coordinate ON Coordinate.CoordID = {0}.{1}) ";
            string joinCommandP     = "INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID ";

            // For keyName "T" and keyNameID "TID" this gives SELECT T.TID, Coordinate.PointID,
            // Coordinate.PointType FROM (T INNER JOIN Coordinate ON Coordinate.CoordID = T.TID)
            // INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID.
            return string.Format(selectCommand + joinCommandT + joinCommandP, keyName, keyNameID);
        }
       //データベースエラー調査　ed by 2009/07/24
    #endregion
    #endregion
    }

    #region DbCoordinate
    /// <summary>
    /// The concrete coordinate: the instance methods save or load one object, and the static
    /// methods search and delete sets of coordinates by condition.
    /// </summary>
    public class DbCoordinate : DbCoordBase
    {
        /// <summary>
        /// Point-type bits as the GNSS ledger export names them, taken from SurveyCoordinate.PointType:
        /// a known control point, a point measured on it, and a stakeout point.
        /// </summary>
        public enum ePointType
        {
            CONTROL_KNOWN_TARGET = App.SurveyCoordinate.PointType.ControlPoint,
            CONTROL_TARGET = App.SurveyCoordinate.PointType.MeasurePoint,
            STAKEOUT = App.SurveyCoordinate.PointType.StakeoutPoint,
        }

        /// <summary>
        /// Point-type bits as the coordinate export's filters name them. A control point is fixed in
        /// plan and height, a benchmark in height; the road's element, intersection and intermediate
        /// points are the plan-fixed, adjusted and offset points. A GNSS ledger point is a control
        /// point with bit 8192, as the GNSS control-point CSV import stores it (CoordinateControl
        /// draws 8193 as an RTK control point); a mark centre takes the next bit that no kind uses.
        /// </summary>
        [Flags]
        public enum PointTypes
        {
            /// <summary>
            /// Control and FixedControlPoint share a value, as do BMLink and FixHeightPoint, so
            /// turning such a value into text may give either name.
            /// </summary>
            Control = App.SurveyCoordinate.PointType.ControlPoint,
            FixedControlPoint = App.SurveyCoordinate.PointType.ControlPoint,
            BMLink = App.SurveyCoordinate.PointType.BenchMarkPoint,
            FixHeightPoint = App.SurveyCoordinate.PointType.BenchMarkPoint,
            FixPlanPoint = App.SurveyCoordinate.PointType.ElementPoint,
            Adjusted = App.SurveyCoordinate.PointType.IntersectionPoint,
            PtOff = App.SurveyCoordinate.PointType.IntermediatePoint,
            CalcResult = App.SurveyCoordinate.PointType.CalculatedPoint,
            GnssLedger = (1 << 13),
            MarkCenter = (1 << 15),
        }

        /// <summary>
        /// Whole point types that the raw export tells apart: a control point, the two kinds of the
        /// measured-point list (measured and stakeout), and an invisible point, which the point lists
        /// leave out.
        /// </summary>
        public enum PointTypeSet
        {
            /// <summary>
            /// Unlike PointTypes this enum is not marked as flags, so each member stands for one
            /// single value.
            /// </summary>
            TypeCP = App.SurveyCoordinate.PointType.ControlPoint,
            TypeSS = App.SurveyCoordinate.PointType.MeasurePoint,
            TypeMC = App.SurveyCoordinate.PointType.StakeoutPoint,
            TypeUP = App.SurveyCoordinate.PointType.InvisiblePoint,
        }

        #region ####  <<<Constructors>>>  ####
        /// <summary>
        /// Same defaults as the base: empty point-name record and empty row.
        /// </summary>
        public DbCoordinate(): base()
        {}

        /// <summary>
        /// Shares the given point-name object; its PointID reaches the row when the coordinate is
        /// added or updated.
        /// </summary>
        public DbCoordinate(DbPointNameControl dbPointCtrl): base(dbPointCtrl)
        {}

        /// <summary>
        /// Shares both objects; the searches use this constructor to wrap what they have read.
        /// </summary>
        internal DbCoordinate(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate)
            : base(dbPointCtrl, tblCoordinate)
        {}
        #endregion
        #region ####  <<<Public Static>>>  ####
        /// <summary>
        /// Each coordinate is added in its own transaction, so if one fails, those before it stay
        /// committed and the exception stops the loop.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbCoordinate> list)
        {
            foreach (DbCoordinate dbCoord in list)
            {
                dbCoord.AddToDB(dbConnection);
            }
        }

        public static DbCoordinate SearchDB(DBConnection dbConnection, int id)
        {
            DbCoordinate dbCoord = null;
            // Looks up the row first and the point-name record second as two separate reads, and
            // returns null if either is missing, so a row whose point is gone is not returned.
            TblCoordinate tblCoord = TblCoordinate.ReadFromDB(dbConnection, id);
            if (tblCoord != null)
            {
                DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoord.PointID);
                if (dbPointCtrl != null)
                {
                    dbCoord = new DbCoordinate(dbPointCtrl, tblCoord);
                }
            }
            return dbCoord;
        }

        // Search
        public static List<DbCoordinate>    SearchDbByName(DBConnection dbConnection, string name)
        {
            // Each search below only builds a WHERE condition and hands it to SearchDB(string),
            // which returns null rather than an empty list when no row matches.
            return SearchDB(dbConnection, SqlHelper.CommandPointName(name));
        }

        public static List<DbCoordinate>    SearchDbByCode(DBConnection dbConnection, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandFCode(code));
        }

        public static List<DbCoordinate>    SearchDbByNameAndCode(DBConnection dbConnection, string name, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, true));
        }

        public static List<DbCoordinate>    SearchDbByNameOrCode(DBConnection dbConnection, string name, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, false));
        }

        public static List<DbCoordinate>    SearchDbByType(DBConnection dbConnection, int pointType)
        {
            return SearchDB(dbConnection, SqlHelper.MakeTypeCondition(pointType));
        }

        public static List<DbCoordinate>    SearchDbByNameAndType(DBConnection dbConnection, string name, int pointType)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName_PointType(name, pointType, true));
        }

        public static List<DbCoordinate>    SearchDbByCodeAndType(DBConnection dbConnection, string code, int pointType)
        {
            return SearchDB(dbConnection, SqlHelper.CommandFCode_PointType(code, pointType, true));
        }

        public static List<DbCoordinate>    SearchDbByNameAndCodeAndType(DBConnection dbConnection, string name, string code, int pointType)
        {
            // The name condition and the code-and-type condition are built separately and then
            // joined by CommandLink.
            string selectCommand = SqlHelper.CommandPointName(name);
            string searchCommand = SqlHelper.CommandFCode_PointType(code, pointType, true);

            // Passes true to CommandLink, which is the flag the name/code pair uses in the And
            // search; the Or variant below passes false.
            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            return SearchDB(dbConnection, joinCommand);
        }

        public static List<DbCoordinate>    SearchDbByNameOrCodeAndType(DBConnection dbConnection, string name, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointName(name);
            string searchCommand = SqlHelper.CommandFCode_PointType(code, pointType, true);

            // Same two conditions as above, but linked with false, so the name condition and the
            // code-and-type condition are combined the way the Or searches combine theirs.
            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, false);

            return SearchDB(dbConnection, joinCommand);
        }

        public static List<DbCoordinate>    SearchDbByPointID(DBConnection dbConnection, int pointID)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointID(pointID));
        }

        public static List<DbCoordinate>    SearchDbByCoordID(DBConnection dbConnection, int coordID)
        {
			// データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01
            string searchCommand = string.Format("CoordID == {0}", coordID.ToString());
            // The condition is written by hand instead of through SqlHelper; for coordID 42 it is
            // "CoordID == 42".
            return SearchDB(dbConnection, searchCommand);
			// データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
		}

		// Search
        public static List<DbCoordinate>    SearchDbByPointIDAndCode(DBConnection dbConnection, int pointID, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, true));
        }

        public static List<DbCoordinate>    SearchDbByPointIDOrCode(DBConnection dbConnection, int pointID, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, false));
        }

        public static List<DbCoordinate>    SearchDbByPointIDAndType(DBConnection dbConnection, int pointID, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointID(pointID);
            string searchCommand = SqlHelper.MakeTypeCondition(pointType);
            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            // The point-ID condition and the type condition are linked with true, so they are
            // combined the way the And searches combine theirs.
            return SearchDB(dbConnection, joinCommand);
			// データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
        }

        public static List<DbCoordinate>    SearchDbByPointIDAndCodeAndType(DBConnection dbConnection, int pointID, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointID_FCode(pointID, code, true);
            string searchCommand = SqlHelper.MakeTypeCondition(pointType);

            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01
            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            return SearchDB(dbConnection, joinCommand);
			// データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
        }

        public static List<DbCoordinate>    SearchDbByPointIDOrCodeAndType(DBConnection dbConnection, int pointID, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointID(pointID);
            string searchCommand = SqlHelper.CommandFCode_PointType(code, pointType, true);

            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, false);

            return SearchDB(dbConnection, joinCommand);
			// データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
        }

        public static List<DbCoordinate>    SearchDbByDataSourceAndType(DBConnection dbConnection, DataSource dataSource, int pointType)
        {
            // Builds the DataSource condition from the enum's integer value, the same way the
            // RecordedFunction search below builds its condition.
            string selectCommand = SqlHelper.MakeID("DataSource", (int)dataSource);
            string searchCommand = SqlHelper.MakeTypeCondition(pointType);
            // データベースエラー「条件の複雑さに起因するもの」の解消のため mod st by 2008/02/01

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            return SearchDB(dbConnection, joinCommand);
			// データベースエラー「条件の複雑さに起因するもの」の解消のため mod ed by 2008/02/01
        }

        // [1.68 (aa) add 2009/11/26]
        public static List<DbCoordinate>    SearchDbInputPoint(DBConnection dbConnection)
        {
            // Leaves out rows whose DataSource code is 3 or 5; the codes are written as literal
            // numbers here, not as DataSource members.
            string searchCommand = string.Format(
                                    "DataSource != {0} AND DataSource != {1}", 3, 5);
	        return SearchDB(dbConnection, searchCommand);
        }
        
        public static List<DbCoordinate>    SearchDbByRecordedFunction(DBConnection dbConnection, RecordedFunction recordFunc)
        {
            string searchCommand = SqlHelper.MakeID("RecordedFunction", (int)recordFunc);
            return SearchDB(dbConnection, searchCommand);
        }
        // Delete
        public static bool DeleteFromDbByName(DBConnection dbConnection, string name)
        {
            // Each delete below builds a condition and passes it to DeleteFromDB(string), which
            // removes the matching coordinate rows and then any point-name records they leave
            // unreferenced.
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointName(name));
        }

        public static bool DeleteFromDbByCode(DBConnection dbConnection, string code)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandFCode(code));
        }

        public static bool DeleteFromDbByNameAndCode(DBConnection dbConnection, string name, string code)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, true));
        }

        public static bool DeleteFromDbByNameOrCode(DBConnection dbConnection, string name, string code)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, false));
        }

        /// <summary>
        /// This overload filters by point type alone; no name is part of the condition.
        /// </summary>
        public static bool DeleteFromDbByNameAndType(DBConnection dbConnection, int pointType)
        {
            return DeleteFromDB(dbConnection, SqlHelper.MakeTypeCondition(pointType));
        }

        public static bool DeleteFromDbByNameAndType(DBConnection dbConnection, string name, int pointType)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointName_PointType(name, pointType, true));
        }

        public static bool DeleteFromDbByCodeAndType(DBConnection dbConnection, string code, int pointType)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandFCode_PointType(code, pointType, true));
        }

        /// <summary>
        /// Links the name condition with the code-and-type condition using true; the Or variant
        /// below uses false.
        /// </summary>
        public static bool DeleteFromDbByNameAndCodeAndType(DBConnection dbConnection, string name, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointName(name);
            string searchCommand = SqlHelper.CommandFCode_PointType(code, pointType, true);

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            return DeleteFromDB(dbConnection, joinCommand);
        }

        public static bool DeleteFromDbByNameOrCodeAndType(DBConnection dbConnection, string name, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointName(name);
            string searchCommand = SqlHelper.CommandFCode_PointType(code, pointType, true);

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, false);

            return DeleteFromDB(dbConnection, joinCommand);
        }

        public static bool DeleteFromDbByPointID(DBConnection dbConnection, int pointID)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointID(pointID));
        }

        public static bool DeleteFromDbByPointIDAndCode(DBConnection dbConnection, int pointID, string code)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, true));
        }

        public static bool DeleteFromDbByPointIDOrCode(DBConnection dbConnection, int pointID, string code)
        {
            return DeleteFromDB(dbConnection, SqlHelper.CommandPointID_FCode(pointID, code, false));
        }

        public static bool DeleteFromDbByPointIDAndType(DBConnection dbConnection, int pointID, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointID(pointID);
            string searchCommand = SqlHelper.MakeTypeCondition(pointType);

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            return DeleteFromDB(dbConnection, joinCommand);
        }

        public static bool DeleteFromDbByPointIDAndCodeAndType(DBConnection dbConnection, int pointID, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointID_FCode(pointID, code, true);
            string searchCommand = SqlHelper.MakeTypeCondition(pointType);

            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, true);

            return DeleteFromDB(dbConnection, joinCommand);
        }

        public static bool DeleteFromDbByPointIDOrCodeAndType(DBConnection dbConnection, int pointID, string code, int pointType)
        {
            string selectCommand = SqlHelper.CommandPointID(pointID);
            string searchCommand = SqlHelper.CommandFCode_PointType(code, pointType, true);


            string joinCommand = SqlHelper.CommandLink(selectCommand, searchCommand, false);

            return DeleteFromDB(dbConnection, joinCommand);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Even a delete by key goes through the joined SELECT, so a coordinate whose PointID
            // has no PointNameControl row is not found and not deleted.
            string searchCommand = SqlHelper.MakeID("CoordID", id);
            return DeleteFromDB(dbConnection, searchCommand);
        }

        public static int Count(DBConnection dbConnection)
        {
            // A null condition counts all coordinate rows.
            return TblCoordinate.Count(dbConnection, null);
        }
        #endregion
        #region  ####  <<<Private Static>>>  ####
        // Search DB
        internal static List<DbCoordinate> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // Stays null when there is no connection or when no row is read, because the list is
            // created only in readFunction.
            List<DbCoordinate> dbCoordList = null;
            if (dbConnection != null)
            {
                // The SELECT is chosen by database version, so the columns read depend on the
                // schema.
                string commandText = GetSqlCommand(dbConnection, searchCondition);

                // readFunction is passed in as the per-row callback and builds the list through
                // the ref argument.
                BaseTables.ReadFromDB<List<DbCoordinate>>(dbConnection, commandText, readFunction, ref dbCoordList);
            }
            return dbCoordList;
        }

        /// <summary>
        /// Reads both the point-name columns and the coordinate columns from the same joined row of
        /// the reader.
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbCoordinate> list)
        {
            TblPointNameControl tblPoint = new TblPointNameControl();
            tblPoint.OnReadFromDB(reader);

            TblCoordinate tblCoordinate = new TblCoordinate();
            tblCoordinate.OnReadFromDB(reader);

            // The list is created on the first row, which is why a search with no hits returns
            // null.
            if (list == null)
            {
                list = new List<DbCoordinate>();
            }

            // Each row gets its own new point-name object, so two coordinates on the same point do
            // not share one instance.
            list.Add(new DbCoordinate(new DbPointNameControl(tblPoint), tblCoordinate));
        }

        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            // 項目7.11(Ⅳ) mod 2001.12.20
            if (searchCondition == null)
            {
                // For databases at version 205 or below, the RecordedFunction and RecDate columns
                // are left out of the SELECT.
                if (dbConnection.GetDatabaseVersion() <= 205)
                {
                    return ("SELECT Coordinate.CoordID, Coordinate.PointID,"
                            + " Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType,"
                            + " Coordinate.DataSource, Coordinate.Note, PointNameControl.PointName, PointNameControl.FCode"
                            + " FROM Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID");
                }

                // Newer databases also select RecordedFunction and RecDate; with no condition,
                // every coordinate that has a point-name record is returned.
                return ("SELECT Coordinate.CoordID, Coordinate.PointID,"
                           + " Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType,"
                           + " Coordinate.DataSource, Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate,"
                           + " PointNameControl.PointName, PointNameControl.FCode"
                           + " FROM Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID");
            }

            // The same two column lists as above, with the caller's condition added after WHERE as
            // it stands.
            if (dbConnection.GetDatabaseVersion() <= 205)
            {
                return ("SELECT Coordinate.CoordID, Coordinate.PointID,"
                        + " Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType,"
                        + " Coordinate.DataSource, Coordinate.Note, PointNameControl.PointName, PointNameControl.FCode"
                        + " FROM Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID"
                        + " WHERE " + searchCondition);
            }

            return ("SELECT Coordinate.CoordID, Coordinate.PointID,"
                    + " Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType,"
                    + " Coordinate.DataSource, Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate,"
                    + " PointNameControl.PointName, PointNameControl.FCode"
                    + " FROM Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID"
                    + " WHERE " + searchCondition);
        }

        // Delete DB
        internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            // First lists the key, point ID and point type of every match, then deletes them row
            // by row.
            string commandText = GetDeleteSqlCommand(dbConnection, searchCondition);

            // The table and key column names are passed through to BaseTables.GetCoordDeleteParams
            // together with the SELECT.
            List<DbCoordBase.DeleteParams> coordParams = BaseTables.GetCoordDeleteParams(dbConnection, commandText, "Coordinate", "CoordID");

            if (coordParams != null)
            {
                foreach (DbCoordBase.DeleteParams delParam in coordParams)
                {
                    // Unlike DelCoordinate, this ignores the point-type bits and removes the whole
                    // row; the point-name record is checked only when the row delete reported
                    // success.
                    if (TblCoordinate.DeleteFromDB(dbConnection, delParam.coordID))
                    {
                        DbPointNameControl.DeleteFromDbIfNoRef(dbConnection, delParam.pointID);
                    }
                }
                // True whenever the match list exists, even if it was empty or some row deletes
                // failed; false only when no list came back.
                return true;
            }
            return false;
        }

        private static string GetDeleteSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            // 項目7.11(Ⅳ) mod 2001.12.20
            if (searchCondition == null)
            {
                // With no condition the join is left out, so every Coordinate row is listed,
                // including rows with no point-name record.
                return ("SELECT Coordinate.CoordID, Coordinate.PointID, Coordinate.PointType"
                        + " FROM Coordinate");
            }

            // With a condition the join is kept, so the condition can refer to PointNameControl
            // columns as well as Coordinate columns.
            return ("SELECT Coordinate.CoordID, Coordinate.PointID, Coordinate.PointType"
                    + " FROM Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID"
                    + " WHERE " + searchCondition);
        }
        #endregion
        #region ####  <<<Public DB>>>  ####
        /// <summary>
        /// Loads by CoordID, and only if both the row and its point-name record are found; on false
        /// this object is left as it was.
        /// </summary>
        public override bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, id);
            if (tblCoordinate != null)
            {
                DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                if (dbPointCtrl != null)
                {
                    // Both fields are replaced together, so the object never ends up holding a new
                    // row with an old point.
                    dbPointCtrlField = dbPointCtrl;
                    tblCoordinateField = tblCoordinate;
                    return true;
                }
            }
            return false;
        }

        public override void AddToDB(DBConnection dbConnection)
        {
            // The point-name save and the row insert run in one transaction, so a failure rolls
            // back both.
            dbConnection.BeginTransaction();
            try
            {
                // As in AddCoordinate, a PointID of 0 inserts the point-name record and any other
                // value updates it.
                if (dbPointCtrlField.PointID == 0)
                {
                    dbPointCtrlField.AddToDB(dbConnection);
                }
                else
                {
                    // 項目9.36　――　ＰＣからの構造化データ読込み高速化サポートのためmod by 2007/09/20
                    dbPointCtrlField.UpdateToDB(dbConnection);
                }

                // Copied only after the point-name save, because an insert is what assigns the
                // PointID.
                tblCoordinateField.PointID = dbPointCtrlField.PointID;

                // Always inserts a new coordinate row, even if this object already has a CoordID;
                // AddCoordinate is the path that updates in place.
                tblCoordinateField.AddToDB(dbConnection);

                dbConnection.CommitTransaction();
            }
            catch
            {
                // Rolls back, then rethrows the original exception so the caller still sees the
                // failure.
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        public override void UpdateToDB(DBConnection dbConnection)
        {
            dbConnection.BeginTransaction();
            try
            {
                // The point-name record is updated, not added, so this method expects it to exist
                // already.
                dbPointCtrlField.UpdateToDB(dbConnection);

                // Keeps the row pointing at the current point-name record, for example after
                // PointCtrl was set to another point's record.
                if (tblCoordinateField.PointID != dbPointCtrlField.PointID)
                {
                    tblCoordinateField.PointID = dbPointCtrlField.PointID;
                }

                // The row is written last, so it is saved with the PointID just checked.
                tblCoordinateField.UpdateToDB(dbConnection);

                dbConnection.CommitTransaction();
            }
            catch
            {
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Deletes by this object's CoordID through the static path, which may also remove the
        /// point-name record; the fields of this object are left unchanged.
        /// </summary>
        public override void DeleteFromDB(DBConnection dbConnection)
        {
            DeleteFromDB(dbConnection, this.CoordID);
        }
        #endregion

        #region Exist
        public bool Exists(DBConnection dbConnection, string name)
        {
            // ConvertWildCardLike supplies everything after PointName, both the comparison and the
            // value; the EXISTS subquery keeps only points that have at least one coordinate.
            string searchCommand = "SELECT 1 FROM PointNameControl WHERE PointName"
                                    + SqlHelper.ConvertWildCardLike(name)
                                    + " AND EXISTS (SELECT 1 FROM Coordinate WHERE PointNameControl.PointID = Coordinate.PointID)";

            // Any returned value means at least one such point exists; no row gives null and so
            // false.
            return BaseTables.GetObject(dbConnection, searchCommand) != null;
        }

        public bool Exists(DBConnection dbConnection, string name, int pointType)
        {
            // The type condition is placed inside the subquery, so the same coordinate row must
            // match both the point and the type.
            string typeCommand = SqlHelper.MakeTypeCondition(pointType);
            string searchCommand = "SELECT 1 FROM PointNameControl WHERE PointName"
                                    + SqlHelper.ConvertWildCardLike(name)
                                    + " AND EXISTS (SELECT 1 FROM Coordinate WHERE PointNameControl.PointID = Coordinate.PointID"
                                    + " AND " + typeCommand +")";

            return BaseTables.GetObject(dbConnection, searchCommand) != null;
        }
        #endregion
    }
    #endregion
    #region DbCheckCoordinate
    // 基準点計算
    // 計算に使う座標群
    public class DbCheckCoordinate : DbCoordinate
    {
        /// <summary>
        /// A flag for the caller to set; it is not stored in the database.
        /// </summary>
        public bool IsChecked { get; set; }

        // 不要な関数を除いたDbCoordinateのラッパークラスを作る
        public DbCheckCoordinate(DbCoordBase coord)
            : base(coord.dbPointCtrlField, coord.tblCoordinateField)
        {
            // The base constructor shares coord's point-name object and row, so edits made through
            // either wrapper or source are seen by both; only IsChecked is new, and it starts
            // unchecked.
            IsChecked = false;
        }
    }
    #endregion
    #endregion
}
