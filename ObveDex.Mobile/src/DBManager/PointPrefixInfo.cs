/*
 * Holds the seven point-name prefixes of a job as string entries of DefinitionList, one PrefixItem
 * per prefix type. The properties read and write the entries through TblJobInfo by the enum's
 * integer. ReadFromDB fills them from the StrData column, and AddToDB and UpdateDB turn the whole
 * list into rows. Each entry starts as an empty string until it is set or read.
 */
using System.Collections.Generic;
using System.Data.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class PointPrefixInfo
    {
        /// <summary>
        /// 点名情報一つ分の管理クラスです。
        /// </summary>
        class PrefixItem : BaseJobInfoItem
        {
            /// <summary>
            /// 点名情報の種類を表します。
            /// </summary>
            public enum Type
            {
                /// <summary>
                /// 適用なし
                /// </summary>
                PrefixNO,
                /// <summary>
                /// 内挿点
                /// </summary>
                PrefixIP,
                /// <summary>
                /// 丁場中心
                /// </summary>
                PrefixBC,
                /// <summary>
                /// 中央線
                /// </summary>
                PrefixEC,
                /// <summary>
                /// 追加点
                /// </summary>
                PrefixKA,
                /// <summary>
                /// エラー点
                /// </summary>
                PrefixKE,
                /// <summary>
                /// スパイラル中心
                /// </summary>
                PrefixSP,
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public PrefixItem(Type termData)
                : base(termData.ToString(), BaseJobInfoItem.DataType.String)
            {
                // Every prefix is a string item; the term string is the enum name, e.g. PrefixKA,
                // and DataString starts empty rather than null.
                TermData = (int)termData;
                DataString = string.Empty;
            }
        }

        /// <summary>
        /// 点名情報一覧
        /// </summary>
        private List<PrefixItem> m_List;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PointPrefixInfo()
        {
            InitializeInstance();
        }
        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        private void InitializeInstance()
        {
            // The setters and ReadFromDBPrefix both look entries up in this list, so it must be
            // built before either is used.
            m_List = new List<PrefixItem>();
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixNO));
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixIP));
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixBC));
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixEC));
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixKA));
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixKE));
            m_List.Add(new PrefixItem(PrefixItem.Type.PrefixSP));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbConnection"></param>
        public PointPrefixInfo(DBConnection dbConnection)
        {
            InitializeInstance();
            // The read result is ignored; when nothing is read, list stays null and the empty
            // defaults remain.
            ReadFromDB(dbConnection);
        }

        /// <summary>
        /// 適用なしを返します。
        /// </summary>
        public string PrefixNO
        {
            get
            {
                // Every prefix property goes through the GetValue and SetValue pair below,
                // differing only in the enum member.
                return GetValue(PrefixItem.Type.PrefixNO, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixNO, value, ref m_List);
            }
        }
        /// <summary>
        /// DataStringデータを返します。
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static string GetValue(PrefixItem.Type type, List<PrefixItem> list)
        {
            // Fixed to string, since every PrefixItem is created as a String item.
            return TblJobInfo.GetValue<string, PrefixItem>((int)type, list);
        }
        /// <summary>
        /// DataStringデータを設定します。
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        static bool SetValue(PrefixItem.Type type, string value, ref List<PrefixItem> list)
        {
            // Returns TblJobInfo.SetValue's result, which the property setters discard.
            return TblJobInfo.SetValue<string, PrefixItem>((int)type, value, ref list);
        }

        /// <summary>
        /// 内挿点を返します。
        /// </summary>
        public string PrefixIP
        {
            get
            {
                return GetValue(PrefixItem.Type.PrefixIP, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixIP, value, ref m_List);
            }
        }
        /// <summary>
        /// 丁場中心を返します。
        /// </summary>
        public string PrefixBC
        {
            get
            {
                return GetValue(PrefixItem.Type.PrefixBC, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixBC, value, ref m_List);
            }
        }
        /// <summary>
        /// 中央線を返します。
        /// </summary>
        public string PrefixEC
        {
            get
            {
                return GetValue(PrefixItem.Type.PrefixEC, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixEC, value, ref m_List);
            }
        }
        /// <summary>
        /// 追加点を返します。
        /// </summary>
        public string PrefixKA
        {
            get
            {
                return GetValue(PrefixItem.Type.PrefixKA, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixKA, value, ref m_List);
            }
        }
        /// <summary>
        /// エラー点を返します。
        /// </summary>
        public string PrefixKE
        {
            get
            {
                return GetValue(PrefixItem.Type.PrefixKE, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixKE, value, ref m_List);
            }
        }
        /// <summary>
        /// スパイラル中心を返します。
        /// </summary>
        public string PrefixSP
        {
            get
            {
                return GetValue(PrefixItem.Type.PrefixSP, m_List);
            }
            set
            {
                SetValue(PrefixItem.Type.PrefixSP, value, ref m_List);
            }
        }

        /// <summary>
        /// 指定した点名情報の値をデータベースから読み込みます。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="prefixItem"></param>
        /// <returns></returns>
        public static string ReadFromDBPrefix(DBConnection dbConnection, string prefixItem)
        {
            // Reads all prefixes into a new instance and returns the DataString whose term equals
            // prefixItem, which must be an enum name such as PrefixIP. An unknown name or a failed
            // read gives null, unlike the empty string of an unset entry.
            PointPrefixInfo item = new PointPrefixInfo();
            if (item.ReadFromDB(dbConnection) == true)
            {
                PrefixItem target = item.m_List.Find(input => input.TermString == prefixItem);
                if (target != null)
                {
                    return target.DataString;
                }
            }
            return null;
        }

        /// <summary>
        /// データベースへデータを追加します。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            List<TblJobInfo> list = null;
            // Converts all seven entries, empty ones included, into rows for insertion.
            TblJobInfo.UpdateData<PrefixItem>(m_List, ref list);
            return TblJobInfo.AddToDB(dbConnection, list);
        }

        /// <summary>
        /// データベースを更新保存します。
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool UpdateDB(DBConnection dbConnection)
        {
            List<TblJobInfo> list = null;
            // Same conversion as AddToDB, passed to UpdateToDB for an existing job.
            TblJobInfo.UpdateData<PrefixItem>(m_List, ref list);
            return TblJobInfo.UpdateToDB(dbConnection, list);
        }

        /// <summary>
        /// データベースの値を読み込みます。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool ReadFromDB(DBConnection dbConnection)
        {
            // Only StrData is selected because every prefix is stored as text.
            string sqlText = "SELECT StrData FROM DefinitionList WHERE Term = @Term";
            List<TblJobInfo> list = null;
            TblJobInfo.CreateCommand(dbConnection, sqlText, ReadFunction, ref list);
            // A null list after CreateCommand means nothing was read; m_List is then left
            // untouched and false is returned.
            if (list == null)
                return false;
            if (TblJobInfo.SetupProperty(ref m_List, list) == false)
                return false;

            return true;
        }

        /// <summary>
        /// CreateCommand内で動作するデータベース用の関数を表します。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="list"></param>
        private static void ReadFunction(DBConnection dbConnection, DbCommand sqlCommand, ref List<TblJobInfo> list)
        {
            // Declares @Term as a 32-character string. ReadData gets the item list of a fresh
            // default instance, because this static callback has no access to the caller's list.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Term", SqlTool.DBItemType.String, 32);
            PointPrefixInfo pointPrefixInfo = new PointPrefixInfo();
            TblJobInfo.ReadData(sqlCommand, pointPrefixInfo.m_List, ref list);
        }

        /// <summary>
        /// dbPathより現場情報をオープンします。
        /// </summary>
        public void ReadFromDB(string dbPath)
        {
            DBConnection dbConnection = null;
            try
            {
                // Uses its own SQLight connection, closed after the read and disposed in finally
                // even when an exception occurs; the read result is discarded.
                dbConnection = new DBConnection();
                dbConnection.Open(dbPath, DBConnection.DataBaseType.SQLight);
                ReadFromDB(dbConnection);
                dbConnection.Close();
            }
            finally
            {
                if (dbConnection != null) dbConnection.Dispose();
            }
        }
    }
}
