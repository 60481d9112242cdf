/*
 * Maps cross-section reference points onto three linked records: a point name control, a
 * coordinate, and a reference-point row whose XSectionRefPntID equals the coordinate's CoordID.
 * Static search methods build a WHERE condition through SqlHelper and pass it to SearchDB.
 * SearchDB picks one joined SELECT by database type and version, and readFunction turns each
 * returned row into an object. Instance AddToDB and UpdateToDB write the three records in order
 * inside one transaction. Deletes gather the matching rows first, then remove each reference row
 * along with its coordinate.
 */
namespace ObveDex.Mobile.DBManager
{
    using ObveDex.Mobile.DBManager.Tables;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    public class DbXSectionRefPnt : DbCoordBase
    {
        /// <summary>
        /// Holds the reference-point row. Every constructor sets it, and ReadFromDB replaces it
        /// only after all three records have been found.
        /// </summary>
        private TblXSectionRefPnt tblXSectionRefPntField;

        public DbXSectionRefPnt()
        {
            this.tblXSectionRefPntField = new TblXSectionRefPnt();
        }

        public DbXSectionRefPnt(DbPointNameControl pointCtrl) : base(pointCtrl)
        {
            this.tblXSectionRefPntField = new TblXSectionRefPnt();
        }

        /// <summary>
        /// Hands the other object's point control and coordinate fields to the base constructor,
        /// but starts with a new, empty reference-point row.
        /// </summary>
        public DbXSectionRefPnt(DbCoordBase coord) : base(coord.dbPointCtrlField, coord.tblCoordinateField)
        {
            this.tblXSectionRefPntField = new TblXSectionRefPnt();
        }

        /// <summary>
        /// Used by the readers in this class once all three records are in hand.
        /// </summary>
        internal DbXSectionRefPnt(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate, TblXSectionRefPnt tblXSectionRefPnt) : base(dbPointCtrl, tblCoordinate)
        {
            this.tblXSectionRefPntField = tblXSectionRefPnt;
        }

        public int XSectionRefPntID
        {
            get
            {
                return this.tblXSectionRefPntField.XSectionRefPntID;
            }
            internal set
            {
                this.tblXSectionRefPntField.XSectionRefPntID = value;
            }
        }

        public int XSectionID
        {
            get
            {
                return this.tblXSectionRefPntField.XSectionID;
            }
            set
            {
                this.tblXSectionRefPntField.XSectionID = value;
            }
        }

        public string GroupName
        {
            get
            {
                return this.tblXSectionRefPntField.GroupName;
            }
            set
            {
                this.tblXSectionRefPntField.GroupName = value;
            }
        }

        public DateTime MsrDate
        {
            get
            {
                return this.tblXSectionRefPntField.MsrDate;
            }
            set
            {
                this.tblXSectionRefPntField.MsrDate = value;
            }
        }

        /// <summary>
        /// Calls instance AddToDB once per element, so each element gets its own transaction. A
        /// failure part way through leaves the earlier elements committed and rethrows.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbXSectionRefPnt> list)
        {
            foreach (DbXSectionRefPnt pnt in list)
            {
                pnt.AddToDB(dbConnection);
            }
        }

        /// <summary>
        /// Reads the chain reference row, then coordinate, then point control, and returns null if
        /// any link is missing. The coordinate is looked up by XSectionRefPntID because AddToDB
        /// stores the CoordID in that field.
        /// </summary>
        public static DbXSectionRefPnt SearchDB(DBConnection dbConnection, int id)
        {
            DbXSectionRefPnt pnt = null;
            TblXSectionRefPnt tblXSectionRefPnt = TblXSectionRefPnt.ReadFromDB(dbConnection, id);
            if (tblXSectionRefPnt != null)
            {
                TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblXSectionRefPnt.XSectionRefPntID);
                if (tblCoordinate != null)
                {
                    DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (dbPointCtrl != null)
                    {
                        pnt = new DbXSectionRefPnt(dbPointCtrl, tblCoordinate, tblXSectionRefPnt);
                    }
                }
            }
            return pnt;
        }

        /// <summary>
        /// Builds an XSectionID condition and a point-name condition, then joins them through
        /// SqlHelper.CommandLink before running the shared SearchDB.
        /// </summary>
        public static List<DbXSectionRefPnt> SearchDbByName(DBConnection dbConnection, int xsectionID, string name)
        {
            string arg = SqlHelper.MakeID("XSectionID", xsectionID);
            string str2 = SqlHelper.CommandPointName(name);
            string searchCondition = SqlHelper.CommandLink(arg, str2, true);
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// Filters by point name alone, across every cross section.
        /// </summary>
        public static List<DbXSectionRefPnt> SearchDbByName(DBConnection dbConnection, string name)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName(name));
        }

        public static List<DbXSectionRefPnt> SearchDbByPointID(DBConnection dbConnection, int xsectionID, int pointID)
        {
            string arg = SqlHelper.MakeID("XSectionID", xsectionID);
            string str2 = SqlHelper.CommandPointID(pointID);
            string searchCondition = SqlHelper.CommandLink(arg, str2, true);
            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// Deletes by reference-point ID and always passes true for autoCoordDelete.
        /// </summary>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            DeleteFromDB(dbConnection, SqlHelper.MakeID("XSectionRefPntID", id), true);
        }

        public static void DeleteFromDB(DBConnection dbConnection, int id, bool autoCoordDelete)
        {
            DeleteFromDB(dbConnection, SqlHelper.MakeID("XSectionRefPntID", id), autoCoordDelete);
        }

        /// <summary>
        /// horizontalID is used as the XSectionID in the condition.
        /// </summary>
        public static void DeleteFromDbByName(DBConnection dbConnection, int horizontalID, string name)
        {
            string arg = SqlHelper.MakeID("XSectionID", horizontalID);
            string str2 = SqlHelper.CommandPointName(name);
            string searchCondition = SqlHelper.CommandLink(arg, str2, true);
            DeleteFromDB(dbConnection, searchCondition, true);
        }

        public static void DeleteFromDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
        {
            string arg = SqlHelper.MakeID("XSectionID", horizontalID);
            string str2 = SqlHelper.CommandPointID(pointID);
            string searchCondition = SqlHelper.CommandLink(arg, str2, true);
            DeleteFromDB(dbConnection, searchCondition, true);
        }

        /// <summary>
        /// Returns every reference point belonging to one cross section, or whatever SearchDB
        /// returns when there are none.
        /// </summary>
        public static List<DbXSectionRefPnt> GetXSectionRefPntListFromDB(DBConnection dbConnection, int xsectionID)
        {
            return SearchDB(dbConnection, SqlHelper.MakeID("XSectionID", xsectionID));
        }

        /// <summary>
        /// Starts with a null list. readFunction creates the list only the first time it runs, so a
        /// query that yields no rows returns null, not an empty list.
        /// </summary>
        public static List<DbXSectionRefPnt> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            string cmd = GetSqlCommand(dbConnection, searchCondition);
            List<DbXSectionRefPnt> list = null;
            BaseTables.ReadFromDB<List<DbXSectionRefPnt>>(dbConnection, cmd, new BaseTables.OnRead<List<DbXSectionRefPnt>>(DbXSectionRefPnt.readFunction), ref list);
            return list;
        }

        /// <summary>
        /// Callback given to BaseTables.ReadFromDB. Each call fills a point name control, a
        /// coordinate and a reference-point row from the same reader row, then wraps them as a new
        /// DbXSectionRefPnt.
        /// </summary>
        private static void readFunction(DbDataReader reader, ref List<DbXSectionRefPnt> list)
        {
            TblPointNameControl tblCtrl = new TblPointNameControl();
            tblCtrl.OnReadFromDB(reader);
            TblCoordinate tblCoord = new TblCoordinate();
            tblCoord.OnReadFromDB(reader);
            TblXSectionRefPnt tbl = new TblXSectionRefPnt();
            tbl.OnReadFromDB(reader);
            // Creates the list lazily on the first row, which leaves SearchDB's result null when
            // nothing is read.
            if (list == null)
            {
                list = new List<DbXSectionRefPnt>();
            }
            list.Add(new DbXSectionRefPnt(new DbPointNameControl(tblCtrl), tblCoord, tbl));
        }

        /// <summary>
        /// SQLight connections get a command assembled by GetCommand. Any other type gets one of
        /// four fixed strings, chosen by whether a condition exists and by the database version.
        /// </summary>
        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return GetCommand(dbConnection, searchCondition);
            }
            if (searchCondition == null)
            {
                // At version 0xcd or below the column list leaves out Coordinate.RecordedFunction
                // and Coordinate.RecDate. Above it, both are selected.
                if (dbConnection.GetDatabaseVersion() <= 0xcd)
                {
                    return "SELECT XSectionRefPnt.XSectionRefPntID, XSectionRefPnt.XSectionID, XSectionRefPnt.GroupName, XSectionRefPnt.MsrDate, Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.Note, PointNameControl.PointName, PointNameControl.FCode FROM XSectionRefPnt INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = XSectionRefPnt.XSectionRefPntID";
                }
                return "SELECT XSectionRefPnt.XSectionRefPntID, XSectionRefPnt.XSectionID, XSectionRefPnt.GroupName, XSectionRefPnt.MsrDate, Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate, PointNameControl.PointName, PointNameControl.FCode FROM XSectionRefPnt INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = XSectionRefPnt.XSectionRefPntID";
            }
            // searchCondition is appended verbatim after WHERE, so callers must pass a complete
            // SQL condition.
            if (dbConnection.GetDatabaseVersion() <= 0xcd)
            {
                return ("SELECT XSectionRefPnt.XSectionRefPntID, XSectionRefPnt.XSectionID, XSectionRefPnt.GroupName, XSectionRefPnt.MsrDate, Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.Note, PointNameControl.PointName, PointNameControl.FCode FROM XSectionRefPnt INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = XSectionRefPnt.XSectionRefPntID WHERE " + searchCondition);
            }
            return ("SELECT XSectionRefPnt.XSectionRefPntID, XSectionRefPnt.XSectionID, XSectionRefPnt.GroupName, XSectionRefPnt.MsrDate, Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate, PointNameControl.PointName, PointNameControl.FCode FROM XSectionRefPnt INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = XSectionRefPnt.XSectionRefPntID WHERE " + searchCondition);
        }

        /// <summary>
        /// Returns the bare query when searchCondition is null. Otherwise it appends " WHERE " and
        /// the condition. With a null connection it gives an empty string.
        /// </summary>
        private static string GetCommand(DBConnection dbConnection, string searchCondition)
        {    
            if(dbConnection != null)
            {
                string commandMain = GetCommandMain(dbConnection);

                if(searchCondition == null)
                {
                    return commandMain;
                }
                return string.Format("{0} WHERE {1}", commandMain, searchCondition);
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins XSectionRefPnt to Coordinate on CoordID = XSectionRefPntID, then joins
        /// PointNameControl on PointID. The first join is parenthesised, unlike the nested form in
        /// GetSqlCommand.
        /// </summary>
        private static string GetCommandMain(DBConnection dbConnection)
        {
            if(dbConnection != null)
            {
                string commandCommon = GetCommandCommon(dbConnection);
                // Each fragment ends with a space, so the plain concatenation below yields valid
                // separation between clauses.
                string str2 = 
                "FROM (XSectionRefPnt " +
                    "INNER JOIN Coordinate " +
                    "ON Coordinate.CoordID = XSectionRefPnt.XSectionRefPntID) ";

                string str3 = 
                "INNER JOIN PointNameControl " +
                    "ON PointNameControl.PointID = Coordinate.PointID ";

                return commandCommon + str2 + str3;
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the {0} and {1} slots with optional columns. At version 0xcd or below both become
        /// empty, giving "...Coordinate.DataSource, Coordinate.Note,
        /// PointNameControl.PointName...". Above it they become "Coordinate.RecordedFunction, " and
        /// "Coordinate.RecDate, ", placed before Note and PointName respectively.
        /// </summary>
        private static string GetCommandCommon(DBConnection dbConnection)
        {
            string str = 
                "SELECT XSectionRefPnt.XSectionRefPntID, XSectionRefPnt.XSectionID, XSectionRefPnt.GroupName, XSectionRefPnt.MsrDate, Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, {0}Coordinate.Note, {1}PointNameControl.PointName, PointNameControl.FCode ";
            if(dbConnection != null)
            {
                if(dbConnection.GetDatabaseVersion() <= 0xcd)
                {
                    return string.Format(str, string.Empty, string.Empty);
                }
                return string.Format(str, "Coordinate.RecordedFunction, ", "Coordinate.RecDate, ");
            }
            return string.Empty;
        }

        /// <summary>
        /// First turns the condition into a delete command for the XSectionRefPnt table keyed by
        /// XSectionRefPntID. Then it asks BaseTables for the matching rows' delete parameters
        /// before removing anything.
        /// </summary>
        internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition, bool autoCoordDelete)
        {
            string delCommand = GetDelCommand(dbConnection, "XSectionRefPnt", "XSectionRefPntID", searchCondition);
            List<DeleteParams> coordDeleteParams = BaseTables.GetCoordDeleteParams(dbConnection, delCommand, "XSectionRefPnt", "XSectionRefPntID");
            bool ret = false;
            if (coordDeleteParams != null)
            {
                // Every matching row is visited. It returns false when nothing matched or no
                // delete succeeded.
                foreach (DeleteParams paramsList in coordDeleteParams)
                {
                    // The coordinate cleanup runs only after the reference row with that coordID
                    // is deleted. Only DelCoordinate's result feeds the return value.
                    if (TblXSectionRefPnt.DeleteFromDB(dbConnection, paramsList.coordID))
                    {
                        ret |= DelCoordinate(dbConnection, paramsList, autoCoordDelete, 4);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Unlike static SearchDB, this method changes none of the three fields unless the whole
        /// chain is found. On any missing record it returns false and leaves the object as it was.
        /// </summary>
        public override bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblXSectionRefPnt tblXSectionRefPnt = TblXSectionRefPnt.ReadFromDB(dbConnection, id);
            if (tblXSectionRefPnt != null)
            {
                TblCoordinate tblCoordinate = TblCoordinate.ReadFromDB(dbConnection, tblXSectionRefPnt.XSectionRefPntID);
                if (tblCoordinate != null)
                {
                    DbPointNameControl control = DbPointNameControl.SearchDB(dbConnection, tblCoordinate.PointID);
                    if (control != null)
                    {
                        this.dbPointCtrlField = control;
                        this.tblCoordinateField = tblCoordinate;
                        this.tblXSectionRefPntField = tblXSectionRefPnt;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes in dependency order: point control, then coordinate, then reference row. The
        /// coordinate needs the PointID, and the reference row needs the CoordID as its own ID.
        /// </summary>
        public override void AddToDB(DBConnection dbConnection)
        {
            // The original PointType is kept so the catch block can undo the 0x800 flag. On
            // success the flag stays set in memory and in the saved coordinate.
            int pointType = this.tblCoordinateField.PointType;
            this.tblCoordinateField.PointType |= 0x800;
            try
            {
                dbConnection.BeginTransaction();
                // A PointID of 0 means the point control is not yet stored, so it is inserted.
                // Otherwise it is updated.
                if (this.dbPointCtrlField.PointID == 0)
                {
                    this.dbPointCtrlField.AddToDB(dbConnection);
                }
                else
                {
                    this.dbPointCtrlField.UpdateToDB(dbConnection);
                }
                this.tblCoordinateField.PointID = this.dbPointCtrlField.PointID;
                // A new reference point built on an already stored coordinate reuses that
                // coordinate by updating it. In every other case a new coordinate row is inserted,
                // including an object that already has an XSectionRefPntID.
                if ((this.tblXSectionRefPntField.XSectionRefPntID == 0) && (this.tblCoordinateField.CoordID != 0))
                {
                    this.tblCoordinateField.UpdateToDB(dbConnection);
                }
                else
                {
                    this.tblCoordinateField.AddToDB(dbConnection);
                }
                // Ties the reference row's key to the coordinate just written, the link SearchDB
                // and ReadFromDB follow back.
                this.tblXSectionRefPntField.XSectionRefPntID = this.tblCoordinateField.CoordID;
                this.tblXSectionRefPntField.AddToDB(dbConnection);
                dbConnection.CommitTransaction();
            }
            catch
            {
                // Restores the in-memory PointType before rolling back, so the object matches the
                // unchanged database, then rethrows the original exception.
                this.tblCoordinateField.PointType = pointType;
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Updates all three records in one transaction. The point control comes first so its
        /// PointID can be copied onto the coordinate before the coordinate is saved.
        /// </summary>
        public override void UpdateToDB(DBConnection dbConnection)
        {
            try
            {
                dbConnection.BeginTransaction();
                this.dbPointCtrlField.UpdateToDB(dbConnection);
                if (this.tblCoordinateField.PointID != this.dbPointCtrlField.PointID)
                {
                    this.tblCoordinateField.PointID = this.dbPointCtrlField.PointID;
                }
                this.tblCoordinateField.UpdateToDB(dbConnection);
                this.tblXSectionRefPntField.UpdateToDB(dbConnection);
                dbConnection.CommitTransaction();
            }
            catch
            {
                dbConnection.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Deletes this object's row by ID through the static path, which always removes the
        /// coordinate too. -2049 is the bitwise complement of 0x800, so the next step clears only
        /// the flag that AddToDB set.
        /// </summary>
        public override void DeleteFromDB(DBConnection dbConnection)
        {
            DeleteFromDB(dbConnection, this.XSectionRefPntID);
            this.tblCoordinateField.PointType &= -2049;
        }
    }
}
