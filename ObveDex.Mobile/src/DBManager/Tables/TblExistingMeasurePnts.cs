/*
 * Maps rows of the ExistingMeasurePnts table, each holding a start and end measure point ID, a
 * pitch, a cumulative distance and a name, to objects and back. Static methods create a throwaway
 * instance and forward to the generic BaseTables routines, passing the SQL text or delegates that
 * only this table knows. The base routines call back into the OnSetup and OnRead overrides to bind
 * parameters, fill values, load rows and record the new key after an insert. Property setters set
 * the shared Modified flag, and loading from the database clears it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// One instance stands for one row; the key is 0 until the row has been inserted or read.
    /// </summary>
    class TblExistingMeasurePnts : BaseTables
    {
        private int existingMeasurePntsIDField;
        private string nameField;
        private Distance pitchField;
        private Distance cumulativeDistField;
        private int startMeasurePntIDField;
        private int endMeasurePntIDField;

        /// <summary>
        /// The base constructor receives the table name and key column that the generic read,
        /// search, count and delete queries use.
        /// </summary>
        public TblExistingMeasurePnts()
            : base("ExistingMeasurePnts", "ExistingMeasurePntsID")
        {
            existingMeasurePntsIDField = 0;
            nameField = null;
            // Unlike its neighbours, this line goes through the property setter, so the change
            // check and Modified flag apply to it, while the other fields are written directly.
            Pitch = 0;
            cumulativeDistField = 0;
        }

        public int ExistingMeasurePntsID
        {
            get
            {
                return existingMeasurePntsIDField;
            }
            internal set
            {
                // Every setter in this class follows this pattern: Modified turns true only when
                // the value really changes, so assigning the same value leaves the flag as it was.
                if (existingMeasurePntsIDField != value)
                {
                    existingMeasurePntsIDField = value;
                    Modified = true;
                }
            }
        }

        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                if (nameField != value)
                {
                    nameField = value;
                    Modified = true;
                }
            }
        }

        public Distance Pitch
        {
            get
            {
                return pitchField;
            }
            internal set
            {
                if (pitchField != value)
                {
                    pitchField = value;
                    Modified = true;
                }
            }
        }

        public Distance CumulativeDist
        {
            get
            {
                return cumulativeDistField;
            }
            internal set
            {
                if (cumulativeDistField != value)
                {
                    cumulativeDistField = value;
                    Modified = true;
                }
            }
        }

        public int StartMeasurePntID
        {
            get
            {
                return startMeasurePntIDField;
            }
            internal set
            {
                if (startMeasurePntIDField != value)
                {
                    startMeasurePntIDField = value;
                    Modified = true;
                }
            }
        }

        public int EndMeasurePntID
        {
            get
            {
                return endMeasurePntIDField;
            }
            internal set
            {
                if (endMeasurePntIDField != value)
                {
                    endMeasurePntIDField = value;
                    Modified = true;
                }
            }
        }

        // Data Base standard 
        public static bool AddToDB(DBConnection dbConnection, List<TblExistingMeasurePnts> list)
        {
            // The instance exists only to reach the base-class instance AddToDB, which a static
            // method cannot call directly.
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            // The key column is left out, so the database assigns it; OnSetupLastIndentity later
            // copies that key back into each inserted object.
            string command = @"INSERT INTO ExistingMeasurePnts 
                                    (    
                                        StartMeasurePntID , 
                                        EndMeasurePntID   , 
                                        Pitch             , 
                                        CumulativeDist    , 
                                        Name
                                    ) 
                                    VALUES 
                                    (
                                        @StartMeasurePntID  , 
                                        @EndMeasurePntID    , 
                                        @Pitch              , 
                                        @CumulativeDist     , 
                                        @Name
                                    )";

            return temp.AddToDB(dbConnection, list, command);
        }

        public static bool CopyToDB(DBConnection dbConnection, List<TblExistingMeasurePnts> list)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            // The base copy routine receives three delegates: the key-difference function and this
            // class's static insert and delete-by-ID methods.
            return temp.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// Returns how far the item's key lies from the given ID; for example, an item with key 7
        /// against id 5 gives 2.
        /// </summary>
        private static int CalcDiffID(TblExistingMeasurePnts item, int id)
        {
            return item.ExistingMeasurePntsID - id;
        }

        public static TblExistingMeasurePnts ReadFromDB(DBConnection dbConnection, int existingMeasurePntsID)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            return ((BaseTables)temp).ReadFromDB<TblExistingMeasurePnts>(dbConnection, existingMeasurePntsID);
        }

        public static List<TblExistingMeasurePnts> SearchDB(DBConnection dbConnection)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            // A null search condition means no filter, and the rows come back in the order that
            // GetOrderCommandUp gives.
            return ((BaseTables)temp).SearchDB<TblExistingMeasurePnts>(dbConnection, null, temp.GetOrderCommandUp());
        }

        public static List<TblExistingMeasurePnts> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            return ((BaseTables)temp).SearchDB<TblExistingMeasurePnts>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            return ((BaseTables)temp).Count<TblExistingMeasurePnts>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int existingMeasurePntsID)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            return ((BaseTables)temp).DeleteFromDB<TblExistingMeasurePnts>(dbConnection, existingMeasurePntsID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            return ((BaseTables)temp).DeleteFromDB<TblExistingMeasurePnts>(dbConnection, searchCondition);
        }

        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblExistingMeasurePnts temp = new TblExistingMeasurePnts();
            return ((BaseTables)temp).GetPrimarykeyList<TblExistingMeasurePnts>(dbConnection, searchCondition, desc);
        }

        public bool UpdateToDB(DBConnection dbConnection)
        {
            // The row is matched by its key, and all five columns are written whether or not
            // Modified is set, so a row that has not been saved has nothing to match.
            string command = "UPDATE ExistingMeasurePnts "
                             + "SET "
                             +     "StartMeasurePntID = @StartMeasurePntID , "
                             +     "EndMeasurePntID   = @EndMeasurePntID   , "
                             +     "Pitch             = @Pitch             , "
                             +     "CumulativeDist    = @CumulativeDist    , "
                             +     "Name              = @Name              "
                             + "WHERE "
                             +     "ExistingMeasurePntsID = @ExistingMeasurePntsID ";

            return UpdateToDB(dbConnection, command);
        }

        public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false without touching the database; otherwise the object
            // goes through the same batch insert as a list of one.
            if (dbConnection != null)
            {
                List<TblExistingMeasurePnts> temp = new List<TblExistingMeasurePnts>(1);
                temp.Add(this);
                return AddToDB(dbConnection, temp);
            }
            return false;
        }

        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // A key of 0 or below marks an object never saved or read, so no delete is attempted
            // and false is returned.
            if ((dbConnection != null) && (existingMeasurePntsIDField > 0))
            {
                bool ret = DeleteFromDB(dbConnection, existingMeasurePntsIDField);
                // The object is marked modified whatever the delete returned, while its fields,
                // including the key, keep their values.
                Modified = true;
                return ret;
            }
            return false;
        }

        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter is declared only for updates, matching the WHERE clause; the
            // INSERT text has no key placeholder.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ExistingMeasurePntsID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StartMeasurePntID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EndMeasurePntID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Pitch", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            // Name is the only parameter here that passes the extra true argument, as its column
            // entry in GetCreateTable also does.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String, true);
        }

        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // The generic input is converted to this type, and its fields are read directly, so
            // binding values never changes Modified.
            TblExistingMeasurePnts temp = TConverter<T, TblExistingMeasurePnts>(input);

            // This must match OnSetupParameters: the key value is filled only when the key
            // parameter was declared for an update.
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@ExistingMeasurePntsID", temp.existingMeasurePntsIDField);
            }
            SqlTool.SetObject(sqlCommand, "@StartMeasurePntID", temp.startMeasurePntIDField);
            SqlTool.SetObject(sqlCommand, "@EndMeasurePntID", temp.endMeasurePntIDField);
            // Distance values are bound through SetDistance, while the column itself is declared
            // as a Double in GetCreateTable.
            SqlTool.SetDistance(sqlCommand, "@Pitch", temp.pitchField);
            SqlTool.SetDistance(sqlCommand, "@CumulativeDist", temp.cumulativeDistField);
            SqlTool.SetObject(sqlCommand, "@Name", temp.nameField);
        }

        internal override void OnReadFromDB(DbDataReader reader)
        {
            // The flag is cleared first and the fields are then written directly, bypassing the
            // setters, so a freshly loaded object reads as unmodified.
            Modified = false;
            existingMeasurePntsIDField = SqlTool.GetInt(reader, KeyName, "ExistingMeasurePntsID");
            startMeasurePntIDField = SqlTool.GetInt(reader, KeyName, "StartMeasurePntID");
            endMeasurePntIDField = SqlTool.GetInt(reader, KeyName, "EndMeasurePntID");
            pitchField = SqlTool.GetDistance(reader, KeyName, "Pitch");
            cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            // A missing Name comes back as null, the same value the constructor starts with.
            nameField = SqlTool.GetString(reader, KeyName, "Name", null);
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Runs after an insert, storing the database-assigned key in the object that was
            // inserted, so later updates and deletes by key can find the row.
            TConverter<T, TblExistingMeasurePnts>(input).existingMeasurePntsIDField = GetLastIndentity(dbConnection);
        }

        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {

            // Columns are added in the order they should appear in the created table: the key
            // first, then the data columns, then the reserve columns.
            List<SqlCreate> column = new List<SqlCreate>();

            // Key
            SqlCreate.AddPrimaryKey(ref column, "ExistingMeasurePntsID", SqlTool.DBItemType.Int);

            // Items
            SqlCreate.AddItem(ref column, "StartMeasurePntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "EndMeasurePntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref column, "Pitch", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref column, "CumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref column, "Name", SqlTool.DBItemType.String, true, true);
            // リザーブ
            SqlCreate.AddItem(ref column, "ReserveInt", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref column, "ReserveFloat", SqlTool.DBItemType.Double, true);

            // The returned text is built from the column list alone; the database type argument is
            // not used in this method.
            return SqlCreate.GetCreateTable("ExistingMeasurePnts", column);
        }
    }
}
