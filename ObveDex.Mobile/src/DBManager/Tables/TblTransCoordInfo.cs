/*
 * Maps one row of the TransCoordInfo table: three flags plus two integer type codes, which rows of
 * TransCoord reference through their TransCoordInfoID. It follows the same pattern as
 * TblTransCoord. Setters raise Modified only on change, and static helpers create a throwaway
 * instance to drive the BaseTables operations. The overrides declare parameters, copy field values
 * into a command, load fields from a reader and store the new identity after an insert. Column
 * names are repeated in the insert and update strings, both parameter hooks, the reader and
 * GetCreateTable, which must all be kept in step.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    internal class TblTransCoordInfo : BaseTables
    {
        /// <summary>
        /// Primary key, 0 until the row is read or inserted.
        /// </summary>
        private int transCoordInfoIDField;
        private bool enableField;
        private bool calc3DField;
        private bool settingDoneField;
        private int xyConvetTypeField;
        private int hConvetTypeField;
        

        /// <summary>
        /// A new object starts disabled, with Calc3D true, SettingDone false and both type codes 1;
        /// an insert writes these values unless they are changed first.
        /// </summary>
        public TblTransCoordInfo()
            : base("TransCoordInfo", "TransCoordInfoID")
        {
            transCoordInfoIDField = 0;
            enableField = false;
            calc3DField = true;
            settingDoneField = false;
            xyConvetTypeField = 1;
            hConvetTypeField = 1;
            
        }

        public int TransCoordInfoID
        {
            get { return transCoordInfoIDField; }
            internal set
            {
                if (transCoordInfoIDField != value)
                {
                    transCoordInfoIDField = value;
                    Modified = true;
                }
            }
        }

        public bool Enable
        {
            get { return enableField; }
            set
            {
                if (enableField != value)
                {
                    enableField = value;
                    Modified = true;
                }
            }
        }

        public bool Calc3D
        {
            get { return calc3DField; }
            set
            {
                if (calc3DField != value)
                {
                    calc3DField = value;
                    Modified = true;
                }
            }
        }

        public bool SettingDone
        {
            get { return settingDoneField; }
            set
            {
                if (settingDoneField != value)
                {
                    settingDoneField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// The setter is internal, so code outside this assembly can read the code but not change
        /// it; HConvetType below works the same way.
        /// </summary>
        public int XYConvetType
        {
            get { return xyConvetTypeField; }
            internal set
            {
                if (xyConvetTypeField != value)
                {
                    xyConvetTypeField = value;
                    Modified = true;
                }
            }
        }


        public int HConvetType
        {
            get { return hConvetTypeField; }
            internal set
            {
                if (hConvetTypeField != value)
                {
                    hConvetTypeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// The key column is left out of the insert; the database supplies it and
        /// OnSetupLastIndentity copies it back into the inserted object.
        /// </summary>
        public static bool AddToDB(DBConnection dbConnection, List<TblTransCoordInfo> list)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            string insertqry = "INSERT INTO TransCoordInfo (Enable, Calc3D, SettingDone, XYConvetType, HConvetType)" +
                " VALUES (@Enable, @Calc3D, @SettingDone, @XYConvetType, @HConvetType)";
            return w.AddToDB(dbConnection, list, insertqry);
        }

        /// <summary>
        /// Unlike the overload below, this passes no key, so which row comes back is decided by the
        /// BaseTables overload it calls.
        /// </summary>
        public static TblTransCoordInfo ReadFromDB(DBConnection dbConnection)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.ReadFromDB<TblTransCoordInfo>(dbConnection);
        }

        /// <summary>
        /// Despite its name, the argument is matched against this table's key, TransCoordInfoID.
        /// </summary>
        public static TblTransCoordInfo ReadFromDB(DBConnection dbConnection, int transCoordID)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.ReadFromDB<TblTransCoordInfo>(dbConnection, transCoordID);
        }

        /// <summary>
        /// Unlike TblTransCoord.SearchDB, orderCondition has no default here, so callers must pass
        /// it, even if only as null.
        /// </summary>
        public static List<TblTransCoordInfo> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.SearchDB<TblTransCoordInfo>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.Count<TblTransCoordInfo>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int coordID)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.DeleteFromDB<TblTransCoordInfo>(dbConnection, coordID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.DeleteFromDB<TblTransCoordInfo>(dbConnection, searchCondition);
        }

        public static List<Int32> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblTransCoordInfo w = new TblTransCoordInfo();
            return w.GetPrimarykeyList<TblTransCoordInfo>(dbConnection, searchCondition, desc);
        }


        /// <summary>
        /// The key goes only into the WHERE clause; the other five columns are overwritten from the
        /// current fields.
        /// </summary>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            string updateqry = "UPDATE TransCoordInfo SET Enable = @Enable, Calc3D = @Calc3D, " +
                "SettingDone = @SettingDone, XYConvetType=@XYConvetType, HConvetType=@HConvetType WHERE TransCoordInfoID = @TransCoordInfoID";
            return UpdateToDB(dbConnection, updateqry);
        }

        /// <summary>
        /// A single insert reuses the list path; the method returns false when the connection is
        /// null.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblTransCoordInfo> l = new List<TblTransCoordInfo>(1);
                l.Add(this);
                return AddToDB(dbConnection, l);
            }

            return false;
        }

        /// <summary>
        /// Runs only for a positive key and marks the object Modified afterwards, whether or not
        /// the delete succeeded; the key value is kept.
        /// </summary>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            if (dbConnection != null && transCoordInfoIDField > 0)
            {
                bool b = DeleteFromDB(dbConnection, transCoordInfoIDField);
                Modified = true;
                return b;
            }
            return false;
        }



        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TransCoordInfoID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Enable", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Calc3D", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SettingDone", SqlTool.DBItemType.Bit);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XYConvetType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HConvetType", SqlTool.DBItemType.Int);
        }

        /// <summary>
        /// Fills values under the same names OnSetupParameters declared, reading fields directly so
        /// the setters and Modified are bypassed.
        /// </summary>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            TblTransCoordInfo v = TConverter<T, TblTransCoordInfo>(input);
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@TransCoordInfoID", v.transCoordInfoIDField);
            }
            SqlTool.SetObject(sqlCommand, "@Enable", v.enableField);
            SqlTool.SetObject(sqlCommand, "@Calc3D", v.calc3DField);
            SqlTool.SetObject(sqlCommand, "@SettingDone", v.settingDoneField);
            SqlTool.SetObject(sqlCommand, "@XYConvetType", v.xyConvetTypeField);
            SqlTool.SetObject(sqlCommand, "@HConvetType", v.hConvetTypeField);
        }

        /// <summary>
        /// Resets Modified before loading, so the object starts out matching its stored row.
        /// </summary>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;
            transCoordInfoIDField = SqlTool.GetInt(reader, KeyName, "TransCoordInfoID");
            enableField = SqlTool.GetBool(reader, KeyName, "Enable");
            calc3DField = SqlTool.GetBool(reader, KeyName, "Calc3D");
            settingDoneField = SqlTool.GetBool(reader, KeyName, "SettingDone");
            xyConvetTypeField = SqlTool.GetInt(reader, KeyName, "XYConvetType");
            hConvetTypeField = SqlTool.GetInt(reader, KeyName, "HConvetType");
        }


        /// <summary>
        /// Copies the identity produced by an insert into the key. For example, if the database
        /// hands out 7, TransCoordInfoID becomes 7, and the instance UpdateToDB and DeleteFromDB
        /// can then address that row.
        /// </summary>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            TConverter<T, TblTransCoordInfo>(input).transCoordInfoIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// Bit columns hold the three flags and Int columns hold the key and the type codes,
        /// matching the parameter types declared above.
        /// </summary>
        internal static string GetCreateTable (DBConnection.DataBaseType type)
        {
            List<SqlCreate> lstSC = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref lstSC, "TransCoordInfoID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref lstSC, "Enable", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref lstSC, "Calc3D", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref lstSC, "SettingDone", SqlTool.DBItemType.Bit);
            SqlCreate.AddItem(ref lstSC, "XYConvetType", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref lstSC, "HConvetType", SqlTool.DBItemType.Int);
            return SqlCreate.GetCreateTable("TransCoordInfo", lstSC);
        }
    }
}
