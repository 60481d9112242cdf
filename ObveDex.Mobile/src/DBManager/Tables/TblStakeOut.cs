/*
 * Maps StakeOut rows, each holding an integer key, two nullable references to raw-data rows and a
 * note, to objects, and hands the database work to the generic routines inherited from BaseTables.
 * Each static helper creates a throwaway instance only to reach those generic instance methods,
 * passing the SQL text, search condition or callbacks to use. Property setters raise Modified only
 * when a value actually changes, while row reading clears it. The overrides near the end declare
 * the command parameters, fill them from an item, read a row back and store the new key after an
 * insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// A row object whose fields are filled by OnReadFromDB or the property setters and written
    /// through the SQL built here.
    /// </summary>
    internal class TblStakeOut : BaseTables
    {
        /// <summary>
        /// Stays 0 until a row is read or an insert stores the new identity; instance DeleteFromDB
        /// refuses keys of 0 or below.
        /// </summary>
        int sO_IDField;
        /// <summary>
        /// On insert exactly one of this and gPSRawIDField must hold a value, as OnSetupDatas
        /// checks.
        /// </summary>
        int? tSRawIDField;
        int? gPSRawIDField;
        string noteField;

        /// <summary>
        /// Passes the table name and key column to the base class; all data fields start empty.
        /// </summary>
        public TblStakeOut()
            : base("StakeOut", "SO_ID")
        {
            this.sO_IDField = 0;
            this.tSRawIDField = null;
            this.gPSRawIDField = null;
            this.noteField = null;
        }
        #region
        public int SO_ID
        {
            get
            {
                return this.sO_IDField;
            }
            // Only code in this assembly can change the key.
            internal set
            {
                // Lifted nullable comparison: null against null counts as equal, so no change is
                // flagged, while null against 5 does flag one.
                if (this.sO_IDField != value)
                {
                    this.sO_IDField = value;
                    this.Modified = true;
                }
            }
        }
        public int? TSRawID
        {
            get
            {
                return this.tSRawIDField;
            }
            set
            {
                if (this.tSRawIDField != value)
                {
                    this.tSRawIDField = value;
                    this.Modified = true;
                }
            }
        }
        public int? GPSRawID
        {
            get
            {
                return this.gPSRawIDField;
            }
            set
            {
                if (this.gPSRawIDField != value)
                {
                    this.gPSRawIDField = value;
                    this.Modified = true;
                }
            }
        }
        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                if (this.noteField != value)
                {
                    this.noteField = value;
                    this.Modified = true;
                }
            }

        }
        #endregion
        #region
        /// <summary>
        /// SO_ID is not inserted; OnSetupLastIndentity later writes the last identity value into
        /// the item's key.
        /// </summary>
        public static bool AddToDB(DBConnection dbConnection, List<TblStakeOut> list)
        {
            TblStakeOut test = new TblStakeOut();
            const string command = "INSERT INTO StakeOut (TSRawID, GPSRawID, Note) VALUES (@TSRawID, @GPSRawID, @Note)";
            return test.AddToDB<TblStakeOut>(dbConnection, list, command);
        }
        public static bool CopyToDB(DBConnection dbConnection, List<TblStakeOut> list)
        {
            TblStakeOut t = new TblStakeOut();
            // Hands this class's key-difference, list insert and single-key delete routines to the
            // generic copy as callbacks.
            return t.CopyToDB<TblStakeOut>(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }
        /// <summary>
        /// For example, SO_ID 12 and id 10 give 2; the result is negative when the item's key is
        /// below id.
        /// </summary>
        private static int CalcDiffID(TblStakeOut item, int id)
        {
            return item.SO_ID - id;
        }
        public static TblStakeOut ReadFromDB(DBConnection dbConnection, int sO_ID)
        {
            TblStakeOut input = new TblStakeOut();
            return input.ReadFromDB<TblStakeOut>(dbConnection, sO_ID);
        }
        public static List<TblStakeOut> SearchDB(DBConnection dbConnection)
        {
            TblStakeOut data = new TblStakeOut();
            // No filter, ordered by the base class's upward order command.
            return data.SearchDB<TblStakeOut>(dbConnection, null, data.GetOrderCommandUp());
        }
        public static List<TblStakeOut> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblStakeOut data = new TblStakeOut();
            return data.SearchDB<TblStakeOut>(dbConnection, searchCondition, orderCondition);
        }
        public static List<TblStakeOut> SearchDB(DBConnection dbConnection, string commandText)
        {
            TblStakeOut data = new TblStakeOut();
            return data.SearchDB<TblStakeOut>(dbConnection, commandText);
        }
        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblStakeOut data = new TblStakeOut();
            return data.Count<TblStakeOut>(dbConnection, searchCondition);
        }
        public static bool DeleteFromDB(DBConnection dbConnection, int sO_ID)
        {
            TblStakeOut data = new TblStakeOut();
            return data.DeleteFromDB<TblStakeOut>(dbConnection, sO_ID);
        }
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblStakeOut data = new TblStakeOut();
            return data.DeleteFromDB<TblStakeOut>(dbConnection, searchCondition);
        }
        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblStakeOut data = new TblStakeOut();
            return data.GetPrimarykeyList<TblStakeOut>(dbConnection, searchCondition, desc);
        }
        #endregion








        /// <summary>
        /// Updates by SO_ID; the one-of rule for TSRawID and GPSRawID is not checked on this path.
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            const string command = "UPDATE StakeOut SET TSRawID = @TSRawID, GPSRawID = @GPSRawID, Note = @Note WHERE SO_ID = @SO_ID";
            return this.UpdateToDB(dbConnection, command);
        }
        /// <summary>
        /// Wraps this object in a one-item list so the static insert path is reused; a null
        /// connection returns false without any database work.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblStakeOut> list = new List<TblStakeOut>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of 0 or below means the object was never stored, so nothing is deleted.
            if (dbConnection != null && this.sO_IDField > 0)
            {
                bool result = DeleteFromDB(dbConnection, this.sO_IDField);
                // Marks the object Modified whether or not the delete succeeded.
                this.Modified = true;
                return result;
            }
            return false;
        }






        /// <summary>
        /// The key parameter is needed only by the UPDATE command, since the INSERT lets the
        /// database assign SO_ID.
        /// </summary>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if(isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SO_ID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
        }
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Converts the generic input to this type so its private fields can be read.
            TblStakeOut item = TConverter<T, TblStakeOut>(input);

            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@SO_ID", item.sO_IDField);
            }
            else
            {
                // Equal HasValue results mean both are set or both are null; TSRawID 4 with
                // GPSRawID null passes, while 4 and 7, or null and null, throw.
                if (item.tSRawIDField.HasValue == item.gPSRawIDField.HasValue)//Exactly one of TSRawID and GPSRawID must be set
                    throw new ArgumentOutOfRangeException();
            }
            SqlTool.SetObject(sqlCommand, "@TSRawID", item.tSRawIDField);
            SqlTool.SetObject(sqlCommand, "@GPSRawID", item.gPSRawIDField);
            SqlTool.SetObject(sqlCommand, "@Note", item.noteField);
        }
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Fields are assigned directly, bypassing the setters, so the loaded row stays
            // unmodified.
            Modified = false;
            this.sO_IDField = SqlTool.GetInt(reader, KeyName, "SO_ID");
            this.tSRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
            this.gPSRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
            // A missing Note is read as null.
            this.noteField = SqlTool.GetString(reader, KeyName, "Note", null);
        }
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Writes the key onto the inserted item rather than onto this instance, which in the
            // static helpers is only a throwaway.
            this.TConverter<T, TblStakeOut>(input).sO_IDField = GetLastIndentity(dbConnection);
        }





        /// <summary>
        /// Builds the StakeOut table definition for the given database type from a key column and
        /// three data columns.
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> itemList = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref itemList, "SO_ID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref itemList, "TSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref itemList, "GPSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref itemList, "Note", SqlTool.DBItemType.String, true);

            // Adds constraints that tie the two reference columns to the GPSRawData and TSRawData
            // tables.
            SqlCreate.AddConstraint(ref itemList, "GPSRawID", "GPSRawData");
            SqlCreate.AddConstraint(ref itemList, "TSRawID", "TSRawData");

            return SqlCreate.GetCreateTable("StakeOut", itemList);
        }
    }
}
