/*
 * Holds a job's settings as typed entries of the DefinitionList table and moves them between
 * memory and the database. Each setting lives in a JobItem inside m_List. The public properties
 * read and write those entries through TblJobInfo.GetValue and SetValue, with flags kept as 0/1
 * integers and enums as their integer values. ReadFromDB fills m_List from DefinitionList, takes
 * the job name, log path and times from the database file itself, and then loads the structure
 * classification. AddToDB and UpdateDB turn m_List back into TblJobInfo rows, and the constructors
 * always build the default list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.IO;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// DefinitionListよりレコードを読み込み、設定を行うクラスです。
    /// </summary>
    public class JobInfo
    {
        /// <summary>
        /// One setting of this job: the base receives the enum member's name as its term string,
        /// and TermData keeps the member's integer, which GetValue and SetValue use to find the
        /// entry.
        /// </summary>
        class JobItem : BaseJobInfoItem
        {
            /// <summary>
            /// JobCreationTime has a member here but no entry in m_List; the property of that name
            /// is backed by a separate field. The member names double as the term strings passed to
            /// UpdateItem and FindCoordinateSystemNoItem.
            /// </summary>
            public enum Type
            {
                JobType,
                AzimuthNorth,
                UseCRCorrection,
                CRConst,
                MapScale,
                UseProjectionCorrection,
                PointDspStyle,
                JobCreationTime,
                JobNote,
                XmlPath,
                SchemaVersion,
                CoordinateSystemNo,
                GeoidFilePath,
                //4.10以前のバージョンの座標検索で使用した座標基準点のCoordID
                SearchRefCoordID,
                //4.10以前のバージョンの座標検索で使用した距離フィルタ
                SearchRange,
            }

            public JobItem(Type termData, DataType dataType)
                : base(termData.ToString(), dataType)
            {
                TermData = (int)termData;
            }

        }

        /// <summary>
        /// All list-backed settings of this instance, one entry per item added in Initialize; it is
        /// passed by ref to SetupProperty on read and converted by UpdateData on write.
        /// </summary>
        private List<JobItem> m_List;

        public JobInfo()
        {
            Initialize();
        }

        private void Initialize()
        {
            // The entries have to exist before the property assignments below, because those
            // setters write into them through SetValue.
            m_List = new List<JobItem>();
            m_List.Add(new JobItem(JobItem.Type.JobType, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.AzimuthNorth, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.UseCRCorrection, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.CRConst, BaseJobInfoItem.DataType.Float));
            m_List.Add(new JobItem(JobItem.Type.MapScale, BaseJobInfoItem.DataType.Float));
            m_List.Add(new JobItem(JobItem.Type.UseProjectionCorrection, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.PointDspStyle, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.JobNote, BaseJobInfoItem.DataType.String));
            m_List.Add(new JobItem(JobItem.Type.SchemaVersion, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.XmlPath, BaseJobInfoItem.DataType.String));
			m_List.Add(new JobItem(JobItem.Type.CoordinateSystemNo, BaseJobInfoItem.DataType.Int));
			m_List.Add(new JobItem(JobItem.Type.GeoidFilePath, BaseJobInfoItem.DataType.String));
            m_List.Add(new JobItem(JobItem.Type.SearchRefCoordID, BaseJobInfoItem.DataType.Int));
            m_List.Add(new JobItem(JobItem.Type.SearchRange, BaseJobInfoItem.DataType.Float));

            // Defaults for a new job, e.g. CRConst 0.133, MapScale 1.0 and CoordinateSystemNo -1;
            // each assignment becomes the stored value of the matching entry.
            JobType = JobType.Muramasa;
            AzimuthNorth = true;
            UseCRCorrection = true;
            CRConst = 0.133;
            MapScale = 1.0;
            UseProjectionCorrection = false;
            PointDspStyle = PointDspStyle.NO_AddDist;
            // The structure fields sit outside m_List. structureInfoField stays null until a
            // successful ReadFromDB, so StructureTypeString cannot be read before then.
            structureTypeField = DBManager.StructureType.Road;
            structureInfoField = null;
            // new DateTime() is the type's default value; ReadFromDBMain replaces both times with
            // the database file's timestamps.
            JobCreationTime = new DateTime();
            JobLastAccessTime = new DateTime();
            Note = null;
            SchemaVersion = 0;
            XmlPath = string.Empty;
            CoordinateSystemNo = -1;
			GeoidFilePath = string.Empty;
            SearchRefCoordID = 0;
            SearchRange = 0.0;
        }

        public JobInfo(DBConnection dbConnection)
        {
            Initialize();
            // The result of ReadFromDB is not checked: if no rows are read, the defaults from
            // Initialize remain and the structure fields stay at Road and null.
            ReadFromDB(dbConnection);
        }

        /// <summary>
        /// JobTypeを返します。
        /// </summary>
        public JobType JobType
        {
            get
            {
                // Cast back from the stored integer without a range check, so a stored number
                // outside JobType's members comes back as an unnamed JobType value.
                return (JobType)GetValue<int>(JobItem.Type.JobType, m_List);
            }
            set
            {
                SetValue<int>(JobItem.Type.JobType, (int)value, ref m_List);
            }
        }

        /// <summary>
        /// DataIntデータを返します。
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static T GetValue<T>(JobItem.Type type, List<JobItem> list)
        {
            // Forwards to the shared TblJobInfo lookup, with the enum converted to the integer
            // held in each JobItem's TermData.
            return TblJobInfo.GetValue<T, JobItem>((int)type, list);
        }
        /// <summary>
        /// DataIntデータを設定します。
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        static bool SetValue<T>(JobItem.Type type, T value, ref List<JobItem> list)
        {
            // Returns TblJobInfo.SetValue's result, which the property setters in this class
            // ignore.
            return TblJobInfo.SetValue<T, JobItem>((int)type, value, ref list);
        }

        /// <summary>
        /// int値からboolに変換します。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static bool GetBool(int value)
        {
            // Any nonzero integer counts as true, e.g. a stored 2 reads as true; only 0 is false.
            if (value == 0)
                return false;
            return true;
        }

        /// <summary>
        /// bool値からintに変換します。
        /// </summary>
        /// <param name="value"></param>
        static int GetInt(bool value)
        {
            // Writes flags as exactly 0 or 1, so a value read back through GetBool round-trips.
            return ((value == false) ? 0 : 1);
        }

        /// <summary>
        /// 方位基準は北を返します
        /// </summary>
        public bool AzimuthNorth
        {
            get
            {
                return GetBool(GetValue<int>(JobItem.Type.AzimuthNorth, m_List));
            }
            set
            {
                int data = GetInt(value);
                SetValue<int>(JobItem.Type.AzimuthNorth, data, ref m_List);
            }
        }

        /// <summary>
        /// 距離補正はありを返します
        /// </summary>
        public bool UseCRCorrection
        {
            get
            {
                return GetBool(GetValue<int>(JobItem.Type.UseCRCorrection, m_List));
            }
            set
            {
                int data = GetInt(value);
                SetValue<int>(JobItem.Type.UseCRCorrection, data, ref m_List);
            }
        }

        /// <summary>
        /// 鏡定数の補正（フラット）を返します。
        /// </summary>
        public double CRConst
        {
            get
            {
                // Double settings use the entries declared with DataType.Float in Initialize.
                return GetValue<double>(JobItem.Type.CRConst, m_List);
            }
            set
            {
                SetValue<double>(JobItem.Type.CRConst, value, ref m_List);
            }
        }

        /// <summary>
        /// 縮尺係数を返します
        /// </summary>
        public double MapScale
        {
            get
            {
                return GetValue<double>(JobItem.Type.MapScale, m_List);
            }
            set
            {
                SetValue<double>(JobItem.Type.MapScale, value, ref m_List);
            }
        }

        /// <summary>
        /// 投影補正を使うを返します
        /// </summary>
        public bool UseProjectionCorrection
        {
            get
            {
                return GetBool(GetValue<int>(JobItem.Type.UseProjectionCorrection, m_List));
            }
            set
            {
                int data = GetInt(value);
                SetValue<int>(JobItem.Type.UseProjectionCorrection, data, ref m_List);
            }
        }

        /// <summary>
        /// 点名付与書式を返します。
        /// </summary>
        public PointDspStyle PointDspStyle
        {
            get
            {
                return (PointDspStyle)GetValue<int>(JobItem.Type.PointDspStyle, m_List);
            }
            set
            {
                SetValue<int>(JobItem.Type.PointDspStyle, (int)value, ref m_List);
            }
        }


        /// <summary>
        /// 作業メモをを返します。
        /// </summary>
        public string Note
        {
            get
            {
                // Note reads the entry named JobNote, so the stored term is the enum name, not the
                // property name.
                return GetValue<string>(JobItem.Type.JobNote, m_List);
            }
            set
            {
                SetValue<string>(JobItem.Type.JobNote, value, ref m_List);
            }
        }

        /// <summary>
        /// スキーマバージョンを返します。
        /// </summary>
        public int SchemaVersion
        {
            get
            {
                return GetValue<int>(JobItem.Type.SchemaVersion, m_List);
            }
            // Only code in this assembly can set the schema version; Copy uses this setter.
            internal set
            {
                SetValue<int>(JobItem.Type.SchemaVersion, value, ref m_List);
            }
        }

        /// <summary>
        /// 計算結果出力フォルダを返します。
        /// </summary>
        public string XmlPath
        {
            get
            {
                return GetValue<string>(JobItem.Type.XmlPath, m_List);
            }
            set
            {
                SetValue<string>(JobItem.Type.XmlPath, value, ref m_List);
            }
        }

        /// <summary>
        /// 現場名を取得します。
        /// </summary>
        public string JobName { get; private set; }
        /// <summary>
        /// LogFilePathを返します。
        /// </summary>
        public string LogFilePath { get; private set; }

        /// <summary>
        /// 平面直角座標系の系番号。汎用モードの場合は設定しない。
        /// </summary>
        public int CoordinateSystemNo
        {
            get
            {
                return GetValue<int>(JobItem.Type.CoordinateSystemNo, m_List);
            }
            set
            {
                SetValue<int>(JobItem.Type.CoordinateSystemNo, value, ref m_List);
            }
        }

        /// <summary>
        /// ジオイドファイルへのフルパスを取得・設定します
        /// </summary>
        public string GeoidFilePath
        {
			get
            {
                return GetValue<string>(JobItem.Type.GeoidFilePath, m_List);
            }
            set
            {
                SetValue<string>(JobItem.Type.GeoidFilePath, value, ref m_List);
            }
        }
        
        /// <summary>
        /// スタック情報を含むフォルダのパスを取得・設定します。
        /// </summary>
        public string StackPath { get; internal set; }

        /// <summary>
        /// 4.10以前のバージョンの座標検索で使用した座標基準点のCoordIDを取得・設定します。
        /// </summary>
        public int SearchRefCoordID
        {
            get
            {
                return GetValue<int>(JobItem.Type.SearchRefCoordID, m_List);
            }
            set
            {
                SetValue<int>(JobItem.Type.SearchRefCoordID, value, ref m_List);
            }
        }

        /// <summary>
        /// 4.10以前のバージョンの座標検索で使用した距離フィルタを取得・設定します。
        /// </summary>
        public double SearchRange
        {
            get
            {
                return GetValue<double>(JobItem.Type.SearchRange, m_List);
            }
            set
            {
                SetValue<double>(JobItem.Type.SearchRange, value, ref m_List);
            }
        }

        /// <summary>
        /// Held outside m_List, so AddToDB and UpdateDB do not write it; InitStructure derives it
        /// from the structure info text.
        /// </summary>
        StructureType structureTypeField;
        public StructureType StructureType
        {
            get
            {
                return structureTypeField;
            }
            private set
            {
                structureTypeField = value;
            }
        }

        DbStructureInfo structureInfoField;
        /// <summary>
        /// 構造物分類を返します。
        /// </summary>
        public string StructureTypeString
        {
            get
            {
                // Dereferences structureInfoField, which is null on a freshly built instance.
                // After ReadFromDB it is either the record found by DbStructureInfo.SearchDB or
                // the empty placeholder from InitStructure.
                return structureInfoField.StructureType;
            }
            private set
            {
                structureInfoField.StructureType = value;
            }
        }

        /// <summary>
        /// ジョブ作成時刻を返します
        /// </summary>
        DateTime jobCreationTimeField;
        public DateTime JobCreationTime
        {
            get
            {
                return jobCreationTimeField;
            }
            // Set on read from the file's creation time, and by Copy.
            internal set
            {
                jobCreationTimeField = value;
            }
        }

        /// <summary>
        /// ジョブ最終変更時刻を返します
        /// </summary>
        public DateTime JobLastAccessTime { get; private set; }


        /// <summary>
        /// 現場登録時にデータベースに新規追加します。
        /// </summary>
        /// <returns></returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // UpdateData fills the initially null list by ref with rows built from m_List, and all
            // of them go to AddToDB, for a job being registered.
            List<TblJobInfo> list = null;
            TblJobInfo.UpdateData<JobItem>(m_List, ref list);
            return TblJobInfo.AddToDB(dbConnection, list);
        }

        /// <summary>
        /// 現場登録時にデータベースに新規追加します。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="coordinateSystemNo"></param>
        /// <param name="geoidFilePath"></param>
        /// <returns></returns>
        public bool AddToDB(DBConnection dbConnection,
                            int coordinateSystemNo,
							string geoidFilePath)
        {
			// Writes only these two settings, taken from the arguments rather than from this
			// instance's properties; the rest of m_List is not touched.
			List<TblJobInfo> list = null;
			TblJobInfo.UpdateItem<int>(ref list, JobItem.Type.CoordinateSystemNo.ToString(), coordinateSystemNo);
			TblJobInfo.UpdateItem<string>(ref list, JobItem.Type.GeoidFilePath.ToString(), geoidFilePath);
			
			// Chooses between insert and update by whether m_List holds a CoordinateSystemNo
			// entry; a list built by Initialize contains one, so for that list the update branch
			// runs.
			if (FindCoordinateSystemNoItem(m_List) == false)
			{
				return TblJobInfo.AddToDB(dbConnection, list);
			}
			else
			{
				return TblJobInfo.UpdateToDB(dbConnection, list);
			}
        }
		
        private static bool FindCoordinateSystemNoItem(List<JobItem> list)
        {
            // A null list counts as not found; otherwise the match is on the term string, which is
            // the enum member's name.
            if (list == null)
                return false;
            JobItem item = list.Find(input => input.TermString == JobItem.Type.CoordinateSystemNo.ToString());
            if (item == null)
                return false;
            return true;
        }

        /// <summary>
        /// 現場登録時にデータベースに新規追加します。
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchRefCoordID"></param>
        /// <param name="searchRange"></param>
        /// <returns></returns>
        public bool AddToDB(DBConnection dbConnection,
                            int searchRefCoordID,
                            double searchRange)
        {
            // 4.10までのジョブを引き継ぐJobInfoに本メソッドを使用する
            // JobInfoの更新に失敗した場合、追加する

            List<TblJobInfo> list = null;
            // Only a positive ID is kept: it is written by trying an update first and inserting
            // when the update reports false. An ID of 0 or less deletes the SearchRefCoordID row
            // instead.
            if (searchRefCoordID > 0)
            {
                TblJobInfo.UpdateItem<int>(ref list, JobItem.Type.SearchRefCoordID.ToString(), searchRefCoordID);
                if (TblJobInfo.UpdateToDB(dbConnection, list) == false)
                {
                    TblJobInfo.AddToDB(dbConnection, list);
                }
            }
            else
            {
                TblJobInfo.DeleteFromDB(dbConnection, JobItem.Type.SearchRefCoordID.ToString());
            }

            // The list is reset so the second write carries only SearchRange, written the same
            // update-then-insert way whatever the ID was; e.g. ID 0 with range 5.0 deletes the
            // reference row and still stores 5.0.
            list = null;
            TblJobInfo.UpdateItem<double>(ref list, JobItem.Type.SearchRange.ToString(), searchRange);
            if (TblJobInfo.UpdateToDB(dbConnection, list) == false)
            {
                TblJobInfo.AddToDB(dbConnection, list);
            }

            // Returns true in every case; the results of the individual writes are not passed on.
            return true;
        }

		/// <summary>
        /// すでに登録されている現場をオープンするときにデータベースから取り込みます。
        /// </summary>
        /// <returns></returns>
	    public bool ReadFromDB(DBConnection dbConnection)
        {
            // Structure info is loaded only after the DefinitionList read succeeds; otherwise both
            // structure fields keep their current values and false is returned.
            if (ReadFromDBMain(dbConnection))
            {
                structureInfoField = DbStructureInfo.SearchDB(dbConnection);
                // Passed by ref so InitStructure can both derive the enum and replace a null
                // lookup result with an empty placeholder.
                InitStructure(ref structureInfoField, ref structureTypeField);
                return true;
            }   
            return false;
        }
		private bool ReadFromDBMain(DBConnection dbConnection)
		{
            // These values come from the database file path, not from DefinitionList, so they are
            // set even when the query below returns nothing; dbConnection must not be null here.
            JobName = Path.GetFileNameWithoutExtension(dbConnection.DBPath);
            LogFilePath = GetLogFilePath(dbConnection);
            // The creation time is taken from the file's creation time and not from a stored
            // row.
            JobCreationTime = File.GetCreationTime(dbConnection.DBPath);
            JobLastAccessTime = File.GetLastWriteTime(dbConnection.DBPath);
            
			// CreateCommand receives ReadFunction, which binds @Term and reads rows into list; a
			// list still null afterwards is treated as a failed read.
			string sqlText = "SELECT StrData, IntData, FloatData FROM DefinitionList WHERE Term = @Term";
			List<TblJobInfo> list = null;
			TblJobInfo.CreateCommand(dbConnection, sqlText, ReadFunction, ref list);
			if (list == null)
				return false;
			// SetupProperty copies the read rows into m_List; a false result ends the read with
			// false, though JobName, LogFilePath and the times set above remain.
			if (TblJobInfo.SetupProperty(ref m_List, list) == false)
				return false;

            return true;
		}
        /// <summary>
        /// ログファイルへのフルパスを返します
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        private static string GetLogFilePath(DBConnection dbConnection)
        {
            // A null connection yields an empty path. Otherwise the log sits beside the database
            // with the extension swapped, e.g. jobs/Site1.db gives jobs/Site1.log.
            if (dbConnection == null)
                return string.Empty;
            string directoryName = Path.GetDirectoryName(dbConnection.DBPath);
            string jobName = Path.GetFileNameWithoutExtension(dbConnection.DBPath);
            return Path.Combine(directoryName, jobName) + ".log";
        }

        private static void ReadFunction(DBConnection dbConnection, DbCommand sqlCommand, ref List<TblJobInfo> list)
        {
            // Declares @Term as a string parameter of size 32. ReadData gets the item list of a
            // fresh default JobInfo, because this static callback has no access to the caller's
            // list.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Term", SqlTool.DBItemType.String, 32);
            JobInfo jobInfo = new JobInfo();
            TblJobInfo.ReadData(sqlCommand, jobInfo.m_List, ref list);
        }

        private static void InitStructure(ref DbStructureInfo structureInfo, ref StructureType structureType)
        {
            try
            {
                // A null structureInfo skips the mapping; the finally block then supplies the
                // placeholder and Road.
                if (structureInfo != null)
                {
                    // Exact texts map to their StructureType; any other text, mixed
                    // classifications included, falls to Others before the check below.
                    switch (structureInfo.StructureType)
                    {
                        case "道路土工":
                            structureType = StructureType.Road;
                            break;
                        case "河川・海岸・砂防土工":
                            structureType = StructureType.River;
                            break;
                        case "舗装工(道路)":
                            structureType = StructureType.Pavior;
                            break;
                        case "舗装工(河川)":
                            structureType = StructureType.PaviorRiver;
                            break;
                        case "道路地下埋設物工":
                            structureType = StructureType.LayingUnderground;
                            break;
                        case "その他":
                            structureType = StructureType.Others;
                            break;
                        default:
                            structureType = StructureType.Others;
                            break;
                    }

                    // 区分混在の場合、河川を含んでいたら河川にしておく
                    if (structureInfo.StructureType.Contains("河川"))
                    {
                        // Any text containing 河川 becomes River, and PaviorRiver when it also
                        // contains 舗装工; e.g. a mixed text with both words ends as PaviorRiver
                        // although the switch gave Others.
                        structureType = StructureType.River;
                        if (structureInfo.StructureType.Contains("舗装工"))
                        {
                            structureType = StructureType.PaviorRiver;
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the mapping resets the type to Road; e.g. a null text,
                // which the switch sends to Others, then throws in Contains.
                structureType = StructureType.Road;
            }
            finally
            {
                // Runs after either path. Only a null input is replaced, so a record that was
                // found keeps its text even when the catch set Road.
                if (structureInfo == null)
                {
                    structureInfo = new DbStructureInfo();
                    structureInfo.StructureType = "";
                    structureInfo.StationType = StationType.NO;
                    structureType = StructureType.Road;
                }
            }
        }

        /// <summary>
        /// dbPathより現場情報をオープンします。
        /// </summary>
        public bool ReadFromDB(string dbPath)
        {
            DBConnection dbConnection = null;
            try
            {
                // Uses its own SQLight connection, closed after the read; the finally block
                // disposes it even if Open or the read throws.
                dbConnection = new DBConnection();
                dbConnection.Open(dbPath, DBConnection.DataBaseType.SQLight);
                ReadFromDB(dbConnection);
                dbConnection.Close();
            }
            finally
            {
                if (dbConnection != null) dbConnection.Dispose();
            }
            // Returns true whatever the inner ReadFromDB reported.
            return true;
        }

        /// <summary>
        /// 現場情報を更新します。
        /// </summary>
        public bool UpdateDB(DBConnection dbConnection)
        {
            List<TblJobInfo> list = null;
            // Converts all of m_List to rows and passes them to UpdateToDB, mirroring the first
            // AddToDB overload.
            TblJobInfo.UpdateData<JobItem>(m_List, ref list);
			return TblJobInfo.UpdateToDB(dbConnection, list);
        }

        /// <summary>
        /// 引数で渡されたインスタンスから値をコピーします。
        /// </summary>
        /// <param name="jobinfo"></param>
        internal void Copy(JobInfo jobinfo)
        {
            // Copies every setting except JobName, LogFilePath and StackPath. The
            // StructureTypeString assignment writes into this instance's structure info, so both
            // instances need it loaded, as after ReadFromDB.
            AzimuthNorth = jobinfo.AzimuthNorth;
            CRConst = jobinfo.CRConst;
            JobCreationTime = jobinfo.JobCreationTime;
            JobLastAccessTime = jobinfo.JobLastAccessTime;
            JobType = jobinfo.JobType;
            MapScale = jobinfo.MapScale;
            Note = jobinfo.Note;
            PointDspStyle = jobinfo.PointDspStyle;
            SchemaVersion = jobinfo.SchemaVersion;
            StructureType = jobinfo.StructureType;
            StructureTypeString = jobinfo.StructureTypeString;
            UseCRCorrection = jobinfo.UseCRCorrection;
            UseProjectionCorrection = jobinfo.UseProjectionCorrection;
            XmlPath = jobinfo.XmlPath;
            CoordinateSystemNo = jobinfo.CoordinateSystemNo;
            GeoidFilePath = jobinfo.GeoidFilePath;
            SearchRefCoordID = jobinfo.SearchRefCoordID;
            SearchRange = jobinfo.SearchRange;
        }

    }
}
