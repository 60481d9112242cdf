/*
 * Maps one row of the TransCoord table to an object whose fields each match a column, and tracks
 * changes through a Modified flag that the setters raise only when a value actually differs.
 * Static helpers create a throwaway instance so the BaseTables operations (insert, read, search,
 * count, delete and key listing) run with this table's name and key. The instance methods add,
 * update or delete the object itself. BaseTables calls back into the overrides to declare SQL
 * parameters, fill them from an object, load fields from a reader and store the new identity after
 * an insert. The column list is repeated in the insert and update strings, both parameter hooks,
 * the reader and GetCreateTable, so all of them must change together.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    internal class TblTransCoord : BaseTables
    {
        /// <summary>
        /// Primary key, 0 until the row is read or inserted; OnReadFromDB or OnSetupLastIndentity
        /// then writes it directly, bypassing the setter.
        /// </summary>
        private int transCoordIDField;
        private int transCoordInfoIDField;
        private int kwnCoordIDField;
        /// <summary>
        /// N, E and Z start as Distance.DataEmpty and are written to commands with
        /// SqlTool.SetDistance rather than SetObject.
        /// </summary>
        private Distance nField;
        private Distance eField;
        private Distance zField;
        private int useField;
        private bool checkedField;
        private int rawIDField;

        /// <summary>
        /// Passes the table name and key column to BaseTables; kwnCoordIDField is not set here and
        /// keeps its default of 0.
        /// </summary>
        public TblTransCoord()
            : base("TransCoord", "TransCoordID")
        {
            transCoordIDField = 0;
            transCoordInfoIDField = 0;
            nField = Distance.DataEmpty;
            eField = Distance.DataEmpty;
            zField = Distance.DataEmpty;
            useField = 0;
            // Checked is set through its property, but checkedField is already false, so the
            // setter leaves Modified untouched.
            Checked = false;
            rawIDField = 0;
        }

        public int TransCoordID
        {
            get { return transCoordIDField; }
            // The setter is internal, so only this assembly can move the key. Like every setter
            // here, it raises Modified only on a real change: setting Use from 3 to 3 leaves the
            // flag alone, while 3 to 4 sets it.
            internal set
            {
                if (transCoordIDField != value)
                {
                    transCoordIDField = value;
                    Modified = true;
                }
            }
        }
        
        public int TransCoordInfoID
        {
            get { return transCoordInfoIDField; }
            set
            {
                if (transCoordInfoIDField != value)
                {
                    transCoordInfoIDField = value;
                    Modified = true;
                }
            }
        }

        public int KwnCoordID
        {
            get { return kwnCoordIDField; }
            set
            {
                if (kwnCoordIDField != value)
                {
                    kwnCoordIDField = value;
                    Modified = true;
                }
            }
        }

        public Distance N
        {
            get { return nField; }
            set
            {
                if (nField != value)
                {
                    nField = value;
                    Modified = true;
                }
            }
        }

        public Distance E
        {
            get { return eField; }
            set
            {
                if (eField != value)
                {
                    eField = value;
                    Modified = true;
                }
            }
        }

        public Distance Z
        {
            get { return zField; }
            set
            {
                if (zField != value)
                {
                    zField = value;
                    Modified = true;
                }
            }
        }
        
        public int Use
        {
            get { return useField; }
            set
            {
                if (useField != value)
                {
                    useField = value;
                    Modified = true;
                }
            }
        }

        public bool Checked
        {
            get { return checkedField; }
            set
            {
                if (checkedField != value)
                {
                    checkedField = value;
                    Modified = true;
                }
            }
        }

        public int RawID
        {
            get { return rawIDField; }
            set
            {
                if (rawIDField != value)
                {
                    rawIDField = value;
                    Modified = true;
                }
            }
        }

        public static bool AddToDB(DBConnection dbConnection, List<TblTransCoord> list)
        {
            // The instance exists only to reach the BaseTables methods with this table's name and
            // key; the objects in list are the rows inserted.
            TblTransCoord w = new TblTransCoord();
            // TransCoordID is left out because the database assigns it; OnSetupLastIndentity
            // copies that value back into the inserted object.
            string insertqry = "INSERT INTO TransCoord (TransCoordInfoID, KwnCoordID, N, E, Z, Use, Checked, RawID)" +
                " VALUES (@TransCoordInfoID, @KwnCoordID, @N, @E, @Z, @Use, @Checked, @RawID)";
            return w.AddToDB(dbConnection, list, insertqry);
        }

        public static TblTransCoord ReadFromDB(DBConnection dbConnection, int coordID)
        {
            TblTransCoord w = new TblTransCoord();
            return w.ReadFromDB<TblTransCoord>(dbConnection, coordID);
        }

        public static List<TblTransCoord> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition = null)
        {
            TblTransCoord w = new TblTransCoord();
            return w.SearchDB<TblTransCoord>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblTransCoord w = new TblTransCoord();
            return w.Count<TblTransCoord>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int coordID)
        {
            TblTransCoord w = new TblTransCoord();
            return w.DeleteFromDB<TblTransCoord>(dbConnection, coordID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblTransCoord w = new TblTransCoord();
            return w.DeleteFromDB<TblTransCoord>(dbConnection, searchCondition);
        }
        public static List<Int32> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblTransCoord w = new TblTransCoord();
            return w.GetPrimarykeyList<TblTransCoord>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// The key appears only in the WHERE clause, and every other column is overwritten from the
        /// current field values.
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            string updateqry = "UPDATE TransCoord SET TransCoordInfoID = @TransCoordInfoID, KwnCoordID = @KwnCoordID, " +
                "N = @N, E = @E, Z = @Z, Use = @Use, Checked=@Checked, RawID = @RawID WHERE TransCoordID = @TransCoordID";
            return UpdateToDB(dbConnection, updateqry);
        }

        /// <summary>
        /// Wraps this object in a one-item list so a single insert follows the same path as a
        /// batch; a null connection returns false without calling the database.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblTransCoord> l = new List<TblTransCoord>(1);
                l.Add(this);
                return AddToDB(dbConnection, l);
            }

            return false;
        }

        /// <summary>
        /// Deletes only when the key is positive, meaning the object was read or inserted. For
        /// example, after an insert that got identity 42, the key is 42 and the delete runs.
        /// Modified is set to true afterwards whatever the result, and the key itself is kept.
        /// </summary>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            if (dbConnection != null && transCoordIDField > 0)
            {
                bool b = DeleteFromDB(dbConnection, transCoordIDField);
                Modified = true;
                return b;
            }
            return false;
        }


        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TransCoordID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TransCoordInfoID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@KwnCoordID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@N", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@E", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Z", SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Use", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Checked", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RawID", SqlTool.DBItemType.Int);
        }

        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter turns the generic input into this type so its private fields can be read
            // directly instead of going through the setters.
            TblTransCoord v = TConverter<T, TblTransCoord>(input);
            if (isUpdate)
            {
                // Only assigned when isUpdate is true, the same condition under which
                // OnSetupParameters declared it.
                SqlTool.SetObject(sqlCommand, "@TransCoordID", v.transCoordIDField);
            }
            SqlTool.SetObject(sqlCommand, "@TransCoordInfoID", v.transCoordInfoIDField);
            SqlTool.SetObject(sqlCommand, "@KwnCoordID", v.kwnCoordIDField);
            // Distances use SetDistance, paired with the Double parameters declared for N, E and
            // Z.
            SqlTool.SetDistance(sqlCommand, "@N", v.nField);
            SqlTool.SetDistance(sqlCommand, "@E", v.eField);
            SqlTool.SetDistance(sqlCommand, "@Z", v.zField);
            SqlTool.SetObject(sqlCommand, "@Use", v.useField);
            SqlTool.SetObject(sqlCommand, "@Checked", v.checkedField);
            SqlTool.SetObject(sqlCommand, "@RawID", v.rawIDField);
        }

        /// <summary>
        /// Clears Modified first and writes the fields without the setters, so a freshly loaded
        /// object reports no changes.
        /// </summary>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;
            transCoordIDField = SqlTool.GetInt(reader, KeyName, "TransCoordID");
            transCoordInfoIDField = SqlTool.GetInt(reader, KeyName, "TransCoordInfoID");
            kwnCoordIDField = SqlTool.GetInt(reader, KeyName, "KwnCoordID");
            nField = SqlTool.GetDistance(reader, KeyName, "N");
            eField = SqlTool.GetDistance(reader, KeyName, "E");
            zField = SqlTool.GetDistance(reader, KeyName, "Z");
            useField = SqlTool.GetInt(reader, KeyName, "Use");
            checkedField = SqlTool.GetBool(reader, KeyName, "Checked");
            rawIDField = SqlTool.GetInt(reader, KeyName, "RawID");
        }


        /// <summary>
        /// Stores the identity from the last insert in the inserted object's key, bypassing the
        /// setter so Modified is not raised by this step.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TConverter<T, TblTransCoord>(input).transCoordIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// Builds the CREATE TABLE text from the same columns and types the parameter hooks
        /// declare; the order here should stay consistent with OnSetupParameters and OnReadFromDB
        /// when columns are added.
        /// </summary>
        internal static string GetCreateTable (DBConnection.DataBaseType type)
        {
            List<SqlCreate> lstSC = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref lstSC, "TransCoordID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref lstSC, "TransCoordInfoID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref lstSC, "KwnCoordID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref lstSC, "N", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref lstSC, "E", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref lstSC, "Z", SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref lstSC, "Use", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref lstSC, "Checked", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref lstSC, "RawID", SqlTool.DBItemType.Int);
            // Links the TransCoordInfoID column to the TransCoordInfo table, whose rows
            // TblTransCoordInfo maps.
            SqlCreate.AddConstraint(ref lstSC, "TransCoordInfoID", "TransCoordInfo");
            return SqlCreate.GetCreateTable("TransCoord", lstSC);
        }
    }
}
