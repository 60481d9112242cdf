/*
 * Wraps one stored horizontal alignment record so callers work with typed properties, while a
 * single TblHorizontal row holds all the state and every property reads or writes straight through
 * to it. Static members add batches, find or delete records by ID, and DeleteRelatedDataFromDB
 * clears each related table keyed by HorizontalID before removing the horizontal row itself.
 * Instance methods forward add, update and delete to the row, and ReadFromDB swaps in a freshly
 * loaded row. The two centre-line tests compare a cumulative distance with the span that starts at
 * CumulativeDist and runs for Length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbHorizontal
    {
        /// <summary>
        /// Backing row for every property and every instance database call; ReadFromDB can replace
        /// it, after which all properties reflect the newly loaded values.
        /// </summary>
        private TblHorizontal tblHorizontalField;

        public DbHorizontal()
        {
            tblHorizontalField = new TblHorizontal();
        }

        /// <summary>
        /// Wraps an existing row by reference, so later property writes change that same row
        /// object.
        /// </summary>
        internal DbHorizontal(TblHorizontal tblHorizontal)
        {
            tblHorizontalField = tblHorizontal;
        }

        public int HorizontalID
        {
            get { return tblHorizontalField.HorizontalID; }
            set { tblHorizontalField.HorizontalID = value; }
        }

        public string Name
        {
            get { return tblHorizontalField.Name; }
            set { tblHorizontalField.Name = value; }
        }

        public int StartStationNO
        {
            get { return tblHorizontalField.StartStationNO; }
            set { tblHorizontalField.StartStationNO = value; }
        }

        public Distance StartAddDist
        {
            get { return tblHorizontalField.StartAddDist; }
            set { tblHorizontalField.StartAddDist = value; }
        }

        public Distance CumulativeDist
        {
            get { return tblHorizontalField.CumulativeDist; }
            set { tblHorizontalField.CumulativeDist = value; }
        }

        public Angle TangentAngle
        {
            get { return tblHorizontalField.TangentAngle; }
            set { tblHorizontalField.TangentAngle = value; }
        }

        public Distance LengthToIP
        {
            get { return tblHorizontalField.LengthToIP; }
            set { tblHorizontalField.LengthToIP = value; }
        }

        public int EndStationNO
        {
            get { return tblHorizontalField.EndStationNO; }
            set { tblHorizontalField.EndStationNO = value; }
        }

        public Distance EndAddDist
        {
            get { return tblHorizontalField.EndAddDist; }
            set { tblHorizontalField.EndAddDist = value; }
        }

        public Distance Length
        {
            get { return tblHorizontalField.Length; }
            set { tblHorizontalField.Length = value; }
        }

        public HorizontalMethod Method
        {
            get { return tblHorizontalField.Method; }
            set { tblHorizontalField.Method = value; }
        }

        public string Note
        {
            get { return tblHorizontalField.Note; }
            set { tblHorizontalField.Note = value; }
        }

        public Distance IntervalMain
        {
            get { return tblHorizontalField.IntervalMain; }
            set { tblHorizontalField.IntervalMain = value; }
        }

        public Distance IntervalSub
        {
            get { return tblHorizontalField.IntervalSub; }
            set { tblHorizontalField.IntervalSub = value; }
        }

        public InputStat InputStat
        {
            get { return tblHorizontalField.InputStat; }
            set { tblHorizontalField.InputStat = value; }
        }

        /// <summary>
        /// Collects the backing rows of all wrappers and hands them to TblHorizontal.AddToDB as one
        /// list; the list holds references, so anything that call writes to the rows is visible
        /// through the wrappers afterwards.
        /// </summary>
        public static void AddToDB(DBConnection dbConnection, List<DbHorizontal> list)
        {
            var tables = new List<TblHorizontal>(list.Count);
            foreach (DbHorizontal dbHorizontal in list)
            {
                tables.Add(dbHorizontal.tblHorizontalField);
            }
            TblHorizontal.AddToDB(dbConnection, tables);
        }

        /// <summary>
        /// Returns null when no row with this ID is read, otherwise a wrapper around the loaded
        /// row.
        /// </summary>
        public static DbHorizontal SearchDB(DBConnection dbConnection, int id)
        {
            DbHorizontal dbHorizontal = null;
            TblHorizontal tblHorizontal = TblHorizontal.ReadFromDB(dbConnection, id);
            if (tblHorizontal != null)
            {
                dbHorizontal = new DbHorizontal(tblHorizontal);
            }
            return dbHorizontal;
        }

        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblHorizontal.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// Deletes children before the parent row: sub pitches, brakes, intermediate points and GM
        /// elements are deleted record by record, while element points and PIs go through their own
        /// DeleteRelatedDataFromDB so their dependants are cleared too. A null key list for any
        /// table skips only that table. The horizontal row is deleted last.
        /// </summary>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id)
        {
            string sqID = SqlHelper.MakeID("HorizontalID", id);
            // TblSubPitch
            List<int> primaryKeyList = TblSubPitch.GetPrimarykeyList(dbConnection, sqID, true);
            if (primaryKeyList != null)
            {
                foreach (int primaryKey in primaryKeyList)
                {
                    DbSubPitch.DeleteFromDB(dbConnection, primaryKey);
                }
            }
            // TblBrake
            primaryKeyList = TblBrake.GetPrimarykeyList(dbConnection, sqID, true);
            if (primaryKeyList != null)
            {
                foreach (int primaryKey in primaryKeyList)
                {
                    DbBrake.DeleteFromDB(dbConnection, primaryKey);
                }
            }
            // TblIntermediatePnt
            primaryKeyList = TblIntermediatePnt.GetPrimarykeyList(dbConnection, sqID, true);
            if (primaryKeyList != null)
            {
                foreach (int primaryKey in primaryKeyList)
                {
                    DbIntermediatePnt.DeleteFromDB(dbConnection, primaryKey);
                }
            }
            // TblGmElement
            primaryKeyList = TblGmElement.GetPrimarykeyList(dbConnection, sqID, true);
            if (primaryKeyList != null)
            {
                foreach (int primaryKey in primaryKeyList)
                {
                    DbGmElement.DeleteFromDB(dbConnection, primaryKey);
                }
            }
            // TblElementPnt
            primaryKeyList = TblElementPnt.GetPrimarykeyList(dbConnection, sqID, true);
            if (primaryKeyList != null)
            {
                foreach (int primaryKey in primaryKeyList)
                {
                    DbElementPnt.DeleteRelatedDataFromDB(dbConnection, primaryKey);
                }
            }
            // TblPI
            primaryKeyList = TblPI.GetPrimarykeyList(dbConnection, sqID, true);
            if (primaryKeyList != null)
            {
                foreach (int primaryKey in primaryKeyList)
                {
                    DbPI.DeleteRelatedDataFromDB(dbConnection, primaryKey);
                }
            }
            // TblHorizontal
            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// On success the loaded row replaces the current one and true is returned; if nothing is
        /// read the object keeps its previous values and false is returned.
        /// </summary>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblHorizontal retVal = TblHorizontal.ReadFromDB(dbConnection, id);
            if (retVal != null)
            {
                tblHorizontalField = retVal;
                return true;
            }
            return false;
        }

        public void AddToDB(DBConnection dbConnection)
        {
            tblHorizontalField.AddToDB(dbConnection);
        }

        public void UpdateToDB(DBConnection dbConnection)
        {
            tblHorizontalField.UpdateToDB(dbConnection);
        }

        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblHorizontalField.DeleteFromDB(dbConnection);
        }

        public bool IsOnCenterLine(Distance cumulativeDist)
        {
            return IsOnCenterLineMain(cumulativeDist, CumulativeDist, Length);
        }

        /// <summary>
        /// Both input and start are rounded to 0.0001 so tiny floating-point residue does not
        /// decide the result. When length equals Distance.DataEmpty the input must match the start
        /// exactly; otherwise the span is widened by 0.001 at each end. Example: CumulativeDist
        /// 100, Length 50, input 150.0008 gives 150.0008 &lt;= 150.001, so true; input 99.998 is
        /// below 99.999, so false. A missing input or start returns false.
        /// </summary>
        private static bool IsOnCenterLineMain(Distance input, Distance cumulativeDist, Distance length)
        {
            if (input.HasValue && cumulativeDist.HasValue)
            {
                double tgtRes = 0.0001; // calculation precision
                input = RoundCalc.Round(input, tgtRes);
                Distance startStationAddDist = RoundCalc.Round(cumulativeDist, tgtRes);
                if (length == Distance.DataEmpty)
                {
                    return (input == startStationAddDist);
                }
                Distance endStationAddDist = startStationAddDist + RoundCalc.Round(length, tgtRes);

                Distance approx = (Distance)0.001; // range of error at the start and terminal stations
                return ((double)(startStationAddDist - approx) <= (double)input) && ((double)input <= (double)(endStationAddDist + approx));
            }
            return false;
        }

        public bool IsInsideCenterLine(Distance cumulativeDist)
        {
            return IsInsideCenterLineMain(cumulativeDist, CumulativeDist, Length);
        }

        /// <summary>
        /// A strict test with no rounding or tolerance, and input, start and length must all have
        /// values: with CumulativeDist 100 and Length 50, inputs 100 and 150 both give false while
        /// 100.0001 gives true. Unlike IsOnCenterLineMain, a length without a value returns false
        /// instead of testing the start point.
        /// </summary>
        private static bool IsInsideCenterLineMain(Distance input, Distance cumulativeDist, Distance length)
        {
            return (input.HasValue && cumulativeDist.HasValue && length.HasValue &&
                    (double)cumulativeDist < (double)input && (double)input < (double)(cumulativeDist + length));
        }
    }
}
