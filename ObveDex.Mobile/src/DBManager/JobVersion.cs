/*
 * Reads and writes the database version, kept as the single integer entry DBVersion in
 * DefinitionList, using the same TblJobInfo helpers as the other settings classes. An instance
 * starts at 410, and the static methods add, update or read the stored value for a given
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class JobVersion
    {
        /// <summary>
        /// Single setting; the base receives the member name DBVersion as its term string, and
        /// TermData keeps its integer.
        /// </summary>
        class JobItem : BaseJobInfoItem
        {
            public enum Type
            {
                DBVersion
            }

            public JobItem(Type termData, DataType dataType)
                : base(termData.ToString(), dataType)
            {
                TermData = (int)termData;
            }
        }
        
        private List<JobItem> m_List;

        public JobVersion()
        {
            Initialize();
        }

        private void Initialize()
        {
            m_List = new List<JobItem>();
            m_List.Add(new JobItem(JobItem.Type.DBVersion, BaseJobInfoItem.DataType.Int));

            // Default held by a new instance; ReadFromDB does not fall back to it and returns -1
            // on failure instead.
            DBVersion = 410;            
        }

        /// <summary>
        /// データベースバージョンを返します。
        /// </summary>
        public int DBVersion
        {
            get
            {
                return GetValue<int>(JobItem.Type.DBVersion, m_List);
            }
            internal set
            {
                SetValue<int>(JobItem.Type.DBVersion, value, ref m_List);
            }
        }

        /// <summary>
        /// DataIntデータを返します。
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static T GetValue<T>(JobItem.Type type, List<JobItem> list)
        {
            return TblJobInfo.GetValue<T, JobItem>((int)type, list);
        }
        /// <summary>
        /// DataIntデータを設定します。
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        static bool SetValue<T>(JobItem.Type type, T value, ref List<JobItem> list)
        {
            return TblJobInfo.SetValue<T, JobItem>((int)type, value, ref list);
        }

        /// <summary>
        /// バージョン情報の新規登録
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool AddtoDB(DBConnection dbConnection, int version)
        {
            List<TblJobInfo> list = null;
            // Only the version passed in is written, not any instance's value.
            TblJobInfo.UpdateItem<int>(ref list, JobItem.Type.DBVersion.ToString(), version);
            return TblJobInfo.AddToDB(dbConnection, list);
        }
        /// <summary>
        /// データベースバージョンを読み込む。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public static int ReadFromDB(DBConnection dbConnection)
        {
            // A throwaway instance holds the read result. -1 comes back when the read fails or no
            // DBVersion entry is found, e.g. when nothing was read from DefinitionList.
            JobVersion item = new JobVersion();
            if (item.ReadFromDBMain(dbConnection) == true)
            {
                JobItem target = item.m_List.Find(input => input.TermString == JobItem.Type.DBVersion.ToString());
                if (target != null)
                {
                    return target.DataInt;
                }
            }
            return -1;
        }
        private bool ReadFromDBMain(DBConnection dbConnection)
        {
            string sqlText = "SELECT StrData, IntData, FloatData FROM DefinitionList WHERE Term = @Term";
            List<TblJobInfo> list = null;
            TblJobInfo.CreateCommand(dbConnection, sqlText, ReadFunction, ref list);
            if (list == null)
                return false;
            if (TblJobInfo.SetupProperty(ref m_List, list) == false)
                return false;

            return true;
        }

        private static void ReadFunction(DBConnection dbConnection, DbCommand sqlCommand, ref List<TblJobInfo> list)
        {
            // Declares @Term as a 32-character string and gives ReadData the item list of a fresh
            // default instance.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Term", SqlTool.DBItemType.String, 32);
            JobVersion pointPrefixInfo = new JobVersion();
            TblJobInfo.ReadData(sqlCommand, pointPrefixInfo.m_List, ref list);
        }

        /// <summary>
        /// バージョン情報を更新保存する。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool UpdateDB(DBConnection dbConnection, int version)
        {
            // Starts from an empty list rather than null, then adds the single DBVersion item to
            // update.
            List<TblJobInfo> list = new List<TblJobInfo>();
            TblJobInfo.UpdateItem<int>(ref list, JobItem.Type.DBVersion.ToString(), version);
            return TblJobInfo.UpdateToDB(dbConnection, list);
        }
    }
}
