/*
 * Represents a point placed along a horizontal alignment as three linked rows: a point name
 * control, a coordinate and an intermediate-point row whose IntermediatePntID equals the
 * coordinate's CoordID. Static searches build a WHERE condition and pass it to SearchDB, which
 * selects the joined columns, and readFunction turns each result row into one object. The SELECT
 * text depends on the connection type and on the database version, because versions of 205 or
 * lower lack the Attributes, RecordedFunction and RecDate columns. Adding writes the coordinate
 * first so its CoordID can key the intermediate row, and deleting removes the intermediate row
 * before its coordinate.
 */
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbIntermediatePnt : DbCoordBase
    {
        /// <summary>Attributes bit of a point worked out on the centre line (AttributeData.CL).</summary>
        public const int ATR_USE_CENTERLINE = (int)App.AttributeData.CL;
        /// <summary>Attributes bit of a plus point, one between the numbered stations (AttributeData.PlusStake).</summary>
        public const int ATR_NO_NUMBER = (int)App.AttributeData.PlusStake;

        /// <summary>
        /// Holds the alignment-specific values; the point name and coordinate parts live in the
        /// base class fields dbPointCtrlField and tblCoordinateField.
        /// </summary>
        private TblIntermediatePnt tblIntermediatePntField;

        public DbIntermediatePnt()
        {
            tblIntermediatePntField = new TblIntermediatePnt();
        }

        public DbIntermediatePnt(DbPointNameControl dbPointCtrl)
            : base(dbPointCtrl)
        {
            tblIntermediatePntField = new TblIntermediatePnt();
        }

        /// <summary>
        /// Shares the given object's point control and coordinate row instead of loading them, and
        /// starts a blank intermediate row.
        /// </summary>
        public DbIntermediatePnt(DbCoordBase coord)
            : base(coord.dbPointCtrlField, coord.tblCoordinateField)
        {
            tblIntermediatePntField = new TblIntermediatePnt();
        }

        /// <summary>
        /// Used when all three parts are already loaded, as by SearchDB and readFunction.
        /// </summary>
        internal DbIntermediatePnt(
            DbPointNameControl dbPointCtrl,
            TblCoordinate tblCoordinate,
            TblIntermediatePnt tblIntermediatePnt)
            : base(dbPointCtrl, tblCoordinate)
        {
            tblIntermediatePntField = tblIntermediatePnt;
        }

        public int IntermediatePntID
        {
            get { return tblIntermediatePntField.IntermediatePntID; }
            internal set { tblIntermediatePntField.IntermediatePntID = value; }
        }

        public int HorizontalID
        {
            get { return tblIntermediatePntField.HorizontalID; }
            set { tblIntermediatePntField.HorizontalID = value; }
        }

        public Distance CumulativeDist
        {
            get { return tblIntermediatePntField.CumulativeDist; }
            set { tblIntermediatePntField.CumulativeDist = value; }
        }

        public Angle TangentAngle
        {
            get { return tblIntermediatePntField.TangentAngle; }
            set { tblIntermediatePntField.TangentAngle = value; }
        }

        public int Attributes
        {
            get { return tblIntermediatePntField.Attributes; }
            set { tblIntermediatePntField.Attributes = value; }
        }

        public static void AddToDB(DBConnection dbConnection, List<DbIntermediatePnt> list)
        {
            foreach (DbIntermediatePnt dbIntermediatePnt in list)
            {
                dbIntermediatePnt.AddToDB(dbConnection);
            }
        }

        /// <summary>
        /// Loads in three steps: the intermediate row, then the coordinate under the same ID, then
        /// the point name control by the coordinate's PointID. If any step reads nothing the result
        /// is null, so a caller never gets an object with a missing part.
        /// </summary>
        public static DbIntermediatePnt SearchDB(DBConnection dbConnection, int id)
        {
            DbIntermediatePnt dbIntermediatePnt = null;
            TblIntermediatePnt tblIntermediatePnt = TblIntermediatePnt.ReadFromDB(dbConnection, id);
            if (tblIntermediatePnt != null)
            {
                TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblIntermediatePnt.IntermediatePntID);
                if (tblCoordinate != null)
                {
                    DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (dbPointCtrl != null)
                    {
                        dbIntermediatePnt =
                            new DbIntermediatePnt(dbPointCtrl, tblCoordinate, tblIntermediatePnt);
                    }
                }
            }
            return dbIntermediatePnt;
        }

        public static List<DbIntermediatePnt> SearchDbByName(DBConnection dbConnection, int horizontalID, string name)
        {
            string horizontalCommand = SqlHelper.CommandHorizontalID(horizontalID);
            string nameCmd = SqlHelper.CommandPointName(name);
            string searchCondition = SqlHelper.CommandLink(horizontalCommand, nameCmd, true);
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// Uses a bitwise AND on the stored Attributes, so a row matches when it shares any bit
        /// with the argument; passing ATR_USE_CENTERLINE | ATR_NO_NUMBER matches rows that have
        /// either bit set. Only points of the given horizontal are searched.
        /// </summary>
        public static List<DbIntermediatePnt> SearchDbByAttributes(DBConnection dbConnection, int horizontalID, int attribute)
        {
            string attributeCmd = string.Format("AND Attributes & {0} != 0", attribute);
            string searchCondition = SqlHelper.CommandHorizontalID(horizontalID) + attributeCmd;
            return SearchDB(dbConnection, searchCondition);
        }

        public static List<DbIntermediatePnt> SearchDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
        {
            string horizontalCommand = SqlHelper.CommandHorizontalID(horizontalID);
            string nameCmd = SqlHelper.CommandPointID(pointID);
            string searchCondition = SqlHelper.CommandLink(horizontalCommand, nameCmd, true);
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// Filters only on the coordinate's DataSource, so the result can span every horizontal.
        /// </summary>
        public static List<DbIntermediatePnt> SearchDbByDataSource(DBConnection dbConnection, DataSource dataSource)
        {
            string searchCondition = SqlHelper.MakeID("DataSource", (int)dataSource);
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// Deletes the coordinate as well as the intermediate row, because autoCoordDelete is
        /// passed as true.
        /// </summary>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            return DeleteFromDB(dbConnection, SqlHelper.MakeID("IntermediatePntID", id), true);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int id, bool autoCoordDelete)
        {
            return DeleteFromDB(dbConnection, SqlHelper.MakeID("IntermediatePntID", id), autoCoordDelete);
        }

        public static bool DeleteFromDbByName(DBConnection dbConnection, int horizontalID, string name)
        {
            string horizontalCommand = SqlHelper.CommandHorizontalID(horizontalID);
            string nameCmd = SqlHelper.CommandPointName(name);
            string searchCondition = SqlHelper.CommandLink(horizontalCommand, nameCmd, true);
            return DeleteFromDB(dbConnection, searchCondition, true);
        }

        public static bool DeleteFromDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
        {
            string horizontalCommand = SqlHelper.CommandHorizontalID(horizontalID);
            string nameCmd = SqlHelper.CommandPointID(pointID);
            string searchCondition = SqlHelper.CommandLink(horizontalCommand, nameCmd, true);
            return DeleteFromDB(dbConnection, searchCondition, true);
        }

        public static List<DbIntermediatePnt> GetIntermediatePntListFromDB(DBConnection dbConnection, int horizontalID)
        {
            string searchCondition = SqlHelper.CommandHorizontalID(horizontalID);
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// Sort order for lists: null sorts before any point, then a smaller CumulativeDist comes
        /// first, and equal distances fall back to IntermediatePntID. Example: both at 12.5 with
        /// IDs 7 and 9 gives 7 - 9 = -2, so ID 7 comes first. When both IDs are zero the point IDs
        /// of their name controls decide instead.
        /// </summary>
        public static int CompareByCumulativeDist(DbIntermediatePnt lhs, DbIntermediatePnt rhs)
        {
            if (lhs == null)
            {
                return rhs == null ? 0 : -1;
            }
            if (rhs == null)
            {
                return 1;
            }

            if ((double)lhs.CumulativeDist < (double)rhs.CumulativeDist)
            {
                return -1;
            }
            if ((double)lhs.CumulativeDist > (double)rhs.CumulativeDist)
            {
                return 1;
            }
            if (lhs.IntermediatePntID == 0 && rhs.IntermediatePntID == 0)
            {
                return lhs.PointCtrl.PointID - rhs.PointCtrl.PointID;
            }
            return lhs.IntermediatePntID - rhs.IntermediatePntID;
        }

        /// <summary>
        /// Returns null for a null connection, and also when no result row adds anything to the
        /// list, since readFunction creates the list only on its first row.
        /// </summary>
        internal static List<DbIntermediatePnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            if (dbConnection == null)
            {
                return null;
            }
            string sqlCommand = GetSqlCommand(dbConnection, searchCondition);

            List<DbIntermediatePnt> retList = null;
            BaseTables.ReadFromDB(dbConnection, sqlCommand, new BaseTables.OnRead<List<DbIntermediatePnt>>(readFunction), ref retList);
            return retList;
        }

        /// <summary>
        /// Called per result row; each table object reads its own columns from the same reader row,
        /// so the column names produced by GetSqlCommand must match what these readers expect. The
        /// list is created lazily here, which is why a search with no matches yields null rather
        /// than an empty list.
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbIntermediatePnt> list)
        {
            TblPointNameControl tblPointNameControl = new TblPointNameControl();
            tblPointNameControl.OnReadFromDB(reader);
            TblCoordinate tblCoordinate = new TblCoordinate();
            tblCoordinate.OnReadFromDB(reader);
            TblIntermediatePnt tblIntermediatePnt = new TblIntermediatePnt();
            tblIntermediatePnt.OnReadFromDB(reader);

            if (list == null)
            {
                list = new List<DbIntermediatePnt>();
            }
            list.Add(
                new DbIntermediatePnt(
                    new DbPointNameControl(tblPointNameControl), tblCoordinate, tblIntermediatePnt));
        }

        //Accoding to the database mak the sql command
        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            // Both branches give the same column order for a given database version: four
            // intermediate columns, Attributes when the version is above 205, seven coordinate
            // columns, then Note (with RecordedFunction and RecDate above 205), and finally
            // PointName and FCode. The SQLight branch composes the text from pieces, while the
            // other uses full literals whose joins are nested differently on the same keys.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return GetCommand(dbConnection, searchCondition);
            }
            else
            {
                if (searchCondition == null)
                {
                    // A null condition produces the query with no WHERE clause, so every
                    // intermediate point is selected.
                    if (dbConnection.GetDatabaseVersion() <= 205)
                    {
                        return "SELECT IntermediatePnt.IntermediatePntID, "
                                   + "IntermediatePnt.HorizontalID, "
                                   + "IntermediatePnt.CumulativeDist, "
                                   + "IntermediatePnt.TangentAngle, "
                                   + "Coordinate.CoordID, "
                                   + "Coordinate.PointID, "
                                   + "Coordinate.N, "
                                   + "Coordinate.E, "
                                   + "Coordinate.Z, "
                                   + "Coordinate.PointType, "
                                   + "Coordinate.DataSource, "
                                   + "Coordinate.Note, "
                                   + "PointNameControl.PointName, "
                                   + "PointNameControl.FCode "
                                   + "FROM IntermediatePnt INNER JOIN "
                                   + "(Coordinate INNER JOIN "
                                   + "PointNameControl ON PointNameControl.PointID = Coordinate.PointID) "
                                   + "ON Coordinate.CoordID = IntermediatePnt.IntermediatePntID";
                    }
                    else
                    {
                        return "SELECT IntermediatePnt.IntermediatePntID, "
                                   + "IntermediatePnt.HorizontalID, "
                                   + "IntermediatePnt.CumulativeDist, "
                                   + "IntermediatePnt.TangentAngle, "
                                   + "IntermediatePnt.Attributes, "
                                   + "Coordinate.CoordID, "
                                   + "Coordinate.PointID, "
                                   + "Coordinate.N, "
                                   + "Coordinate.E, "
                                   + "Coordinate.Z, "
                                   + "Coordinate.PointType, "
                                   + "Coordinate.DataSource, "
                                   + "Coordinate.RecordedFunction, "
                                   + "Coordinate.Note, "
                                   + "Coordinate.RecDate, "
                                   + "PointNameControl.PointName, "
                                   + "PointNameControl.FCode "
                                   + "FROM IntermediatePnt INNER JOIN "
                                   + "(Coordinate INNER JOIN "
                                   + "PointNameControl ON PointNameControl.PointID = Coordinate.PointID) "
                                   + "ON Coordinate.CoordID = IntermediatePnt.IntermediatePntID";
                    }
                }
                else
                {
                    if (dbConnection.GetDatabaseVersion() <= 205)
                    {
                        return "SELECT IntermediatePnt.IntermediatePntID, "
                                   + "IntermediatePnt.HorizontalID, "
                                   + "IntermediatePnt.CumulativeDist, "
                                   + "IntermediatePnt.TangentAngle, "
                                   + "Coordinate.CoordID, "
                                   + "Coordinate.PointID, "
                                   + "Coordinate.N, "
                                   + "Coordinate.E, "
                                   + "Coordinate.Z, "
                                   + "Coordinate.PointType, "
                                   + "Coordinate.DataSource, "
                                   + "Coordinate.Note, "
                                   + "PointNameControl.PointName, "
                                   + "PointNameControl.FCode "
                                   + "FROM IntermediatePnt INNER JOIN "
                                   + "(Coordinate INNER JOIN "
                                   + "PointNameControl ON PointNameControl.PointID = Coordinate.PointID) "
                                   + "ON Coordinate.CoordID = IntermediatePnt.IntermediatePntID "
                                   + "WHERE " + searchCondition;
                    }
                    else
                    {
                        return "SELECT IntermediatePnt.IntermediatePntID, "
                                   + "IntermediatePnt.HorizontalID, "
                                   + "IntermediatePnt.CumulativeDist, "
                                   + "IntermediatePnt.TangentAngle, "
                                   + "IntermediatePnt.Attributes, "
                                   + "Coordinate.CoordID, "
                                   + "Coordinate.PointID, "
                                   + "Coordinate.N, "
                                   + "Coordinate.E, "
                                   + "Coordinate.Z, "
                                   + "Coordinate.PointType, "
                                   + "Coordinate.DataSource, "
                                   + "Coordinate.RecordedFunction, "
                                   + "Coordinate.Note, "
                                   + "Coordinate.RecDate, "
                                   + "PointNameControl.PointName, "
                                   + "PointNameControl.FCode "
                                   + "FROM IntermediatePnt INNER JOIN "
                                   + "(Coordinate INNER JOIN "
                                   + "PointNameControl ON PointNameControl.PointID = Coordinate.PointID) "
                                   + "ON Coordinate.CoordID = IntermediatePnt.IntermediatePntID "
                                   + "WHERE " + searchCondition;
                    }
                }
            }
        }

        private static string GetCommand(DBConnection dbConnection, string searchCondition)
        {
            if (dbConnection != null)
            {
                string command = GetCommandMain(dbConnection);
                if (searchCondition == null)
                {
                    return command;
                }
                return string.Format("{0} WHERE {1}", command, searchCondition);
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the intermediate row to its coordinate by CoordID and the coordinate to its name
        /// control by PointID; rows missing either link are dropped by the inner joins.
        /// </summary>
        private static string GetCommandMain(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                string strHead = "SELECT IntermediatePnt.IntermediatePntID, IntermediatePnt.HorizontalID, IntermediatePnt.CumulativeDist, IntermediatePnt.TangentAngle,";
                string strCommon = GetCommandCommon(dbConnection, strHead);
                string strFoot = "FROM (IntermediatePnt INNER JOIN Coordinate ON Coordinate.CoordID = IntermediatePnt.IntermediatePntID) INNER JOIN PointNameControl ON Coordinate.PointID = PointNameControl.PointID";
                return string.Format("{0} {1}", strCommon, strFoot);
            }
            return string.Empty;
        }

        private static string GetCommandCommon(DBConnection dbConnection, string strHead)
        {
            string attributes = "IntermediatePnt.Attributes,";
            string coordinate = "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource,";
            string coordinateVer3 = "Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate,";
            string note = "Coordinate.Note,";
            string pointName = "PointNameControl.PointName, PointNameControl.FCode";

            if (dbConnection != null)
            {
                // For versions of 205 or lower, Attributes, RecordedFunction and RecDate are left
                // out so the query does not name columns those databases lack; Note is then added
                // on its own to keep the column order of the newer query.
                if (dbConnection.GetDatabaseVersion() <= 205)
                {
                    return string.Format("{0} {1} {2} {3}", strHead, coordinate, note, pointName);
                }
                else
                {
                    return string.Format("{0} {1} {2} {3} {4}", strHead, attributes, coordinate, coordinateVer3, pointName);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the condition to coordinate delete parameters, then for each match deletes the
        /// intermediate row first and, only if that succeeds, calls DelCoordinate with the
        /// IntermediatePoint type and the autoCoordDelete choice. The result is true when at least
        /// one DelCoordinate call returned true, and false when nothing matched or the parameter
        /// list is null.
        /// </summary>
        internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition, bool autoCoordDelete)
        {
            string sqCmd = GetDelCommand(dbConnection,
                "IntermediatePnt", "IntermediatePntID", searchCondition);
            List<DeleteParams> deleteParams = BaseTables.GetCoordDeleteParams(dbConnection, sqCmd,
                "IntermediatePnt", "IntermediatePntID");
            bool ret = false;
            if (deleteParams != null)
            {
                foreach (DeleteParams deleteParam in deleteParams)
                {
                    if (TblIntermediatePnt.DeleteFromDB(dbConnection, deleteParam.coordID))
                    {
                        ret |= DbCoordBase.DelCoordinate(dbConnection, deleteParam,
                            autoCoordDelete, App.SurveyCoordinate.PointType.IntermediatePoint);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// All three parts must load before any field is set, so a failure at any step leaves this
        /// object unchanged and returns false.
        /// </summary>
        public override bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblIntermediatePnt tblIntermediatePnt = TblIntermediatePnt.ReadFromDB(dbConnection, id);
            if (tblIntermediatePnt != null)
            {
                TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblIntermediatePnt.IntermediatePntID);
                if (tblCoordinate != null)
                {
                    DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (dbPointCtrl != null)
                    {
                        dbPointCtrlField = dbPointCtrl;
                        tblCoordinateField = tblCoordinate;
                        tblIntermediatePntField = tblIntermediatePnt;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The coordinate is written first because the intermediate row takes its key from the
        /// coordinate's CoordID; reversing the order would store the intermediate row under the old
        /// ID, which the join on CoordID would no longer find.
        /// </summary>
        public override void AddToDB(DBConnection dbConnection)
        {
            AddCoordinate(dbConnection, App.SurveyCoordinate.PointType.IntermediatePoint, tblIntermediatePntField.IntermediatePntID);
            tblIntermediatePntField.IntermediatePntID = tblCoordinateField.CoordID;
            tblIntermediatePntField.AddToDB(dbConnection);
        }

        /// <summary>
        /// All three writes share one transaction, so either every part is stored or, on any
        /// exception, all are rolled back and the exception is rethrown. The name control is saved
        /// first and its PointID is then copied into the coordinate, so the coordinate row written
        /// next refers to the current point.
        /// </summary>
        public override void UpdateToDB(DBConnection dbConnection)
        {
            try
            {
                dbConnection.BeginTransaction();

                dbPointCtrlField.UpdateToDB(dbConnection);
                if (tblCoordinateField.PointID != dbPointCtrlField.PointID)
                {
                    tblCoordinateField.PointID = dbPointCtrlField.PointID;
                }
                tblCoordinateField.UpdateToDB(dbConnection);
                tblIntermediatePntField.UpdateToDB(dbConnection);

                dbConnection.CommitTransaction();
            }
            catch
            {
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Deletes by this object's ID with the coordinate included, then clears the
        /// IntermediatePoint bit from the coordinate's PointType held in memory so the object no
        /// longer carries that type.
        /// </summary>
        public override void DeleteFromDB(DBConnection dbConnection)
        {
            DeleteFromDB(dbConnection, IntermediatePntID);
            tblCoordinateField.PointType &= ~App.SurveyCoordinate.PointType.IntermediatePoint;
        }
    }
}
