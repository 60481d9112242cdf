/*
 * Lists the .db job files of a folder, marks which one is open as the current job or the control
 * job, and opens a chosen file in one of those two roles. Setting JobPath raises SelectedChanged.
 * Its handler refills ViewJobSelect in place, sorts it and publishes it as ViewList. Changing
 * SortWay or SortOrder only resorts that same list. SelectJob hands off to SetCurrentJob or
 * SetControlJob, which read and replace the connections and log writer held by JobLogic's
 * DataCenter, then copy them back into this view's fields. Opening a current job also claims a
 * registry slot named Project\App.StackNN.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using Environment = System.Environment;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Holds the folder being listed, the connections used to choose icons and to pin the current
    /// job when sorting, and the sort settings. The two connection properties are cached copies of
    /// DataCenter's and are refreshed after each successful selection. JobLogic supplies
    /// DataCenter, whose DBConnection, ControlJobDBConnection and LogWriter are the live state this
    /// view reads and replaces.
    /// </summary>
    public class JobSelectView : BaseView
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="jobLogic">ジョブロジック</param>
        /// <param name="jobPath">JOBディレクトリパス</param>
        /// <param name="currentDBConnection">カレントDB</param>
        /// <param name="controlDBConnection">コントロールDB</param>
        public JobSelectView(JobLogic jobLogic, string jobPath, DBConnection currentDBConnection, DBConnection controlDBConnection)
        {
            this.JobLogic = jobLogic;
            // This runs the SortOrder setter, which sorts the still-empty list with a null current
            // connection and publishes it through ListConvert, so ViewList is set before any path
            // is known. SortWay is already DateTime from its field initializer.
            this.SortOrder = Sort_Order.Descending;
            this.CurrentDBConnection = currentDBConnection;
            this.ControlDBConnection = controlDBConnection;
            // The handler is attached before JobPath is assigned so that the assignment below
            // fills the list at once. A jobPath equal to the initial empty string raises nothing,
            // and the list stays empty until OnInitialzeView runs.
            this.SelectedChanged += new EventHandler(JobSelectView_SelectedChanged);
            this.JobPath = jobPath;
			this.ViewTitle = Resources.JobManagerTitle_Select;
			this.LayoutType = LayoutType.Normal;
        }

        /// <summary>
        /// ジョブ情報
        /// </summary>
        private JobLogic JobLogic { get; set; }

        /// <summary>
        /// カレントDB
        /// </summary>
        private DBConnection CurrentDBConnection { get; set; }

        /// <summary>
        /// コントロールDB
        /// </summary>
        private DBConnection ControlDBConnection { get; set; }

        /// <summary>
        /// パスの変更後
        /// </summary>
        private void JobSelectView_SelectedChanged(object sender, EventArgs e)
        {
            // list is the same object as m_ViewJobSelect. Because it is not null, GetJobPaths
            // clears and refills it in place rather than replacing it, so ViewJobSelect sees the
            // new entries. The handler is also called directly by OnInitialzeView to force a
            // reread.
            List<View_JobSelect> list = this.ViewJobSelect;

            if (JobSelectView.GetJobPaths(this.JobPath, this.CurrentDBConnection, this.ControlDBConnection, ref list))
            {
                // Sorting runs after the entries are rebuilt, so the job open on
                // CurrentDBConnection is pinned first.
                JobSelectView.Sort(this.CurrentDBConnection, this.SortWay, this.SortOrder, ref list);
                this.ListConvert(list);
            }
        }

        #region JobPathの取得

        /// <summary>
        /// JobPath一覧の取得
        /// </summary>
        /// <param name="jobPath">JOBディレクトリパス</param>
        /// <param name="currentDBConnection">カレントDB</param>
        /// <param name="controlDBConnection">コントロールDB</param>
        /// <param name="listView">ジョブ選択リスト</param>
        /// <returns>成功：true/失敗：false</returns>
        private static bool GetJobPaths(string jobPath, DBConnection currentDBConnection, DBConnection controlDBConnection, ref List<View_JobSelect> listView)
        {
            // Only files matching *.db directly in the folder are listed; subfolders are not
            // searched. Icons follow a priority: a file open as current gets the current icon even
            // if the control connection also points at it. When listView is null, a new list is
            // created on the first file, so a null list stays null if the folder has no .db files.
            DirectoryInfo dirInfo = GetDirectoryInfo(jobPath);
            if (dirInfo != null)
            {
                if (listView != null)
                {
                    // Clearing first drops entries for files deleted since the last listing while
                    // keeping the same list instance.
                    listView.Clear();
                }

                foreach (FileInfo fi in dirInfo.GetFiles("*.db"))
                {
                    // The display name is the file name without its extension, e.g. /jobs/Site1.db
                    // is shown as Site1.
                    View_JobSelect data = new View_JobSelect(System.IO.Path.GetFileNameWithoutExtension(fi.FullName), fi);
                    // IsOpen compares paths without regard to case and also requires the
                    // connection to report IsOpen, so a closed connection to the same file leaves
                    // the plain icon.
                    if (IsOpen(fi.FullName, currentDBConnection))
                    {
                        data.Image = AppResources.GetImage(Resource.Drawable.Icon_Job_Current);
                    }
                    else if (IsOpen(fi.FullName, controlDBConnection))
                    {
                        data.Image = AppResources.GetImage(Resource.Drawable.Icon_Job_Reference);
                    }
                    else
                    {
                        data.Image = AppResources.GetImage(Resource.Drawable.Icon_Job);
                    }

                    if (listView == null)
                    {
                        listView = new List<View_JobSelect>();
                    }
                    listView.Add(data);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// DirectoryInfoの取得
        /// </summary>
        /// <param name="jobPath">JOBパス</param>
        /// <returns>DirectoryInfo</returns>
        private static DirectoryInfo GetDirectoryInfo(string jobPath)
        {
            DirectoryInfo dirInfo = null;

            // An empty or missing path falls back to the Personal folder instead of failing. Both
            // branches create an instance, so a DirectoryInfo is returned in every case.
            if (!string.IsNullOrEmpty(jobPath) && Directory.Exists(jobPath))
            {
                dirInfo = new DirectoryInfo(jobPath);
            }
            else
            {
                dirInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            return dirInfo;
        }
        #endregion

        #region 並び替え

        /// <summary>
        /// ソート
        /// </summary>
        /// <param name="sortWay">並び順</param>
        /// <param name="sortOrder">並び方法</param>
        /// <param name="currentDBConnection">使用中のデータベースコネクション</param>
        /// <param name="list">ソート済みジョブ選択リスト</param>
        private static bool Sort(DBConnection currentDBConnection, Sort_Way sortWay, Sort_Order sortOrder, ref List<View_JobSelect> list)
        {
            // Returns false only for a null list. Sort_Order.None matches neither branch, so the
            // list keeps its present order. Each comparer puts the job open on currentDBConnection
            // ahead before comparing dates or names. List.Sort is not stable, so entries with
            // equal keys may swap places between sorts.
            if (list != null)
            {
                switch (sortWay)
                {
                    case Sort_Way.FileName:
                        if (sortOrder == Sort_Order.Descending)
                        {
                            list.Sort((x, y) => JobSelectSort.DescendingFileName(x, y, currentDBConnection));
                        }
                        else if (sortOrder == Sort_Order.Ascending)
                        {
                            list.Sort((x, y) => JobSelectSort.AscendingFileName(x, y, currentDBConnection));
                        }
                        break;

                    case Sort_Way.DateTime:

                        if (sortOrder == Sort_Order.Descending)
                        {
                            list.Sort((x, y) => JobSelectSort.DescendingLastWriteTime(x, y, currentDBConnection));
                        }
                        else if (sortOrder == Sort_Order.Ascending)
                        {
                            list.Sort((x, y) => JobSelectSort.AscendingLastWriteTime(x, y, currentDBConnection));
                        }
                        break;
                }
                return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// ファイルがオープン中か確認する
        /// </summary>
        /// <param name="dbFullPath">確認するジョブファイルフルパス</param>
        /// <param name="dbConnection">使用中のデータベースコネクション</param>
        private static bool IsOpen(string dbFullPath, DBConnection dbConnection)
        {
            // All four conditions must hold: a non-empty path, a non-null connection, a path match
            // after ToLower on both sides, and an open connection. For example, DBPath /Jobs/A.db
            // matches /jobs/a.db only while that connection is open.
            if (!string.IsNullOrEmpty(dbFullPath) && dbConnection != null && (dbConnection.DBPath.ToLower() == dbFullPath.ToLower()) && dbConnection.IsOpen)
            {
                return true;
            }
            return false;
        }

        #region リストのコンバート
        /// <summary>
        /// リストの変換
        /// </summary>
        /// <param name="listInput">変換元リスト</param>
        private void ListConvert(List<JobSelectView.View_JobSelect> listInput)
        {
            // Starts from a null list that BaseViewObject.ListConvert receives by ref, then
            // assigns the result to ViewList. Every sort, refresh or selection republishes the
            // list this way.
            List<BaseViewObject> list = null;
            BaseViewObject.ListConvert<JobSelectView.View_JobSelect>(listInput, ref list);
            this.ViewList = list;
        }
        #endregion

        /// <summary>
        /// Defaults to None, but the constructor sets Descending through the SortOrder setter.
        /// </summary>
        private Sort_Order m_SortOrder;
        /// <summary>
        /// Created once and never reassigned; every refresh mutates this instance, which the
        /// ViewJobSelect getter exposes directly.
        /// </summary>
        private List<View_JobSelect> m_ViewJobSelect = new List<View_JobSelect>();
        /// <summary>
        /// Starts empty, so assigning an empty path raises no change event. Assigning null does
        /// count as a change and lists the Personal folder.
        /// </summary>
        private string m_JobPath = string.Empty;
        /// <summary>
        /// DateTime is the default key. Together with Descending from the constructor, the newest
        /// files come first after the current job.
        /// </summary>
        private Sort_Way m_SortWay = Sort_Way.DateTime;
        
        /// <summary>
        /// ジョブ選択リストデータ
        /// </summary>
        public List<View_JobSelect> ViewJobSelect
        {
            get
            {
                return this.m_ViewJobSelect;
            }
        }

        /// <summary>
        /// ジョブパス
        /// </summary>
        public string JobPath
        {
            get
            {
                return this.m_JobPath;
            }
            set
            {
                // Only a real change raises SelectedChanged, so assigning the same path again does
                // not reread the folder. OnInitialzeView forces a reread instead.
                if (this.m_JobPath != value)
                {
                    this.m_JobPath = value;
                    // The event is private, so only this class can attach handlers. The null check
                    // covers the case where nothing is attached.
                    if (this.SelectedChanged != null)
                    {
                        this.SelectedChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// パス変更イベント
        /// </summary>
        private event EventHandler SelectedChanged;

        /// <summary>
        /// ソートウエイ
        /// </summary>
        public Sort_Way SortWay
        {
            get
            {
                return this.m_SortWay;
            }

            set
            {
                // The new key is stored first because the sort reads it through the property. The
                // existing entries are then resorted without rereading the folder. This runs even
                // when the value is unchanged.
                this.m_SortWay = value;
                List<View_JobSelect> list = this.ViewJobSelect;
                JobSelectView.Sort(this.CurrentDBConnection, value, this.SortOrder, ref list);
                this.ListConvert(list);
            }
        }

        /// <summary>
        /// ソートオーダー
        /// </summary>
        public Sort_Order SortOrder
        {
            get
            {
                return m_SortOrder;
            }
            set
            {
                // Same pattern as SortWay: store the value, resort the existing entries and
                // republish them. Assigning None stores it but leaves the order as it was.
                m_SortOrder = value;
                List<View_JobSelect> list = this.ViewJobSelect;
                JobSelectView.Sort(this.CurrentDBConnection, this.SortWay, value, ref list);
                this.ListConvert(list);
            }
        }

        /// <summary>
        /// 道路有無
        /// </summary>
        public bool HasRoad
        {
            get
            {
                // Alignments are read from the data center's connection on every query. Without
                // JobLogic or DataCenter the result is false rather than an exception. The result
                // is true when Util.Find with index 0 yields a non-null entry.
                if (this.JobLogic != null && this.JobLogic.DataCenter != null)
                {
                    return (Util.Find<DbAlignment>(DbAlignment.GetAlignmentListFromDB(this.JobLogic.DataCenter.DBConnection), 0) != null);
                }
                return false;
            }
        }

        /// <summary>
        /// 新規データ経路
        /// </summary>
        /// <param name="fullPath">新規データのフルパス</param>
        /// <param name="currentDBConnection">現在開いているDB</param>
        /// <returns>成功：true/失敗：false</returns>
        public async Task<bool> SelectNewJob(string fullPath, DBConnection currentDBConnection)
        {
            // This entry point is for a file just created elsewhere. The cached current connection
            // is replaced before the selection runs, and the file is wrapped in a new
            // View_JobSelect that is not part of ViewJobSelect.
            this.CurrentDBConnection = currentDBConnection;

            // Creating a FileInfo does not require the file to exist. If it is missing,
            // GetFullPathDB returns an empty string, CheckCurrentJob yields None, and the result
            // is false.
            FileInfo fileInfo = new FileInfo(fullPath);

            View_JobSelect newData = new View_JobSelect(Path.GetFileNameWithoutExtension(fullPath), fileInfo);

            return await SelectJob(newData, JobSelectView.Type.CurrentJob);
        }
        
        /// <summary>
        /// ジョブを選択されたかどうか
        /// </summary>
        /// <param name="selectedJob">選択されたジョブデータ</param>
        /// <param name="type">ジョブの種類（カレント or コントロール）</param>
        /// <returns>成功：true/失敗：false</returns>
        public async Task<bool> SelectJob(View_JobSelect selectedJob, Type type)
        {
            // On failure, both cached connections and the list keep their previous values. Only a
            // true result from the role-specific setter refreshes them.
            bool result = false;

            switch (type)
            {
                case JobSelectView.Type.CurrentJob:
                    result = await this.SetCurrentJob(selectedJob);
                    break;
                case JobSelectView.Type.ControlJob:
                    result = await this.SetControlJob(selectedJob);
                    break;
            }

            if (result)
            {
                // The values are read back from DataCenter because SetCurrentJob stores the new
                // connection there and in JobLogic, not in these properties.
                this.CurrentDBConnection = this.JobLogic.DataCenter.DBConnection;
                this.ControlDBConnection = this.JobLogic.DataCenter.ControlJobDBConnection;
                List<JobSelectView.View_JobSelect> list = this.ViewJobSelect;
                // SetIcon finds the entry with ==, so a View_JobSelect built by SelectNewJob is
                // not found in the list.
                JobSelectView.SetIcon(this.CurrentDBConnection, this.ControlDBConnection, selectedJob, ref list);

                this.ListConvert(list);
                return true;
            }
            return false;
        }

        /// <summary>
        /// ジョブを開く
        /// </summary>
        /// <param name="dbfullpath">開くジョブのフルパス</param>
        public static DBConnection OpenJob(string dbfullpath)
        {
            // Returns null when the path is empty, the file is missing or Open reports false. The
            // connection is not stored anywhere here, so the caller owns it and closes it with
            // CloseJob.
            return JobSelectView.OpenDBConnection(dbfullpath);
        }

        /// <summary>
        /// ジョブを閉じる
        /// </summary>
        /// <param name="dbConnection">閉じるジョブ</param>
        public static void CloseJob(ref DBConnection dbConnection)
        {
            // The connection is closed but the reference is not set to null, so the caller still
            // holds the closed object.
            if (dbConnection != null)
            {
                JobSelectView.CloseDBConnection(ref dbConnection);
            }
        }

        #region カレントジョブ
        /// <summary>
        /// ジョブを開くセット
        /// </summary>
        /// <param name="selectedJob">選択されたジョブ</param>
        /// <returns>成功：true/失敗：false</returns>
        private async Task<bool> SetCurrentJob(View_JobSelect selectedJob)
        {
            // The steps run in a fixed order. First the selection is prechecked, then the present
            // log and database are backed up. Next the present job is closed and the new one
            // opened, and its settings are compared with the control job. Finally the new
            // connection and log writer are committed and the correction parameters rewritten. A
            // job that is already current returns true without being reopened.
            DBConnection currentDBConnection = this.JobLogic.DataCenter.DBConnection;
            DBConnection tempControlDBConnection = this.JobLogic.DataCenter.ControlJobDBConnection;
            Common.LogWriter logwriter = this.JobLogic.DataCenter.LogWriter;
            string dbfullpath = this.JobLogic.FullPathDB;
            // Captured before anything is closed. It is empty when no job was open, in which case
            // a failed open leaves no job reopened.
            string previousPath = currentDBConnection != null ? currentDBConnection.DBPath : string.Empty;

            switch (CheckCurrentJob(currentDBConnection, tempControlDBConnection, selectedJob))
            {
                case CurrentobType.None:
                    return false;
                case CurrentobType.Pass:
                    return true;
                case CurrentobType.OK:

                    // The backup runs while the previous job is still open. The log is backed up
                    // only when JobInfo exists and names a log file.
                    if (this.JobLogic.DataCenter.JobInfo != null)
                    {
                        JobBackup.MemoryCheck();

                        if (!string.IsNullOrEmpty(this.JobLogic.DataCenter.JobInfo.LogFilePath))
                        {
                            Utility.ScanFile(this.JobLogic.DataCenter.JobInfo.LogFilePath);
                            JobBackup.FileCopy(this.JobLogic.DataCenter.JobInfo.LogFilePath);
                        }
                    }

                    // dbfullpath still holds JobLogic.FullPathDB, the job being left, so this
                    // backs up the previous database, not the selected one. The value is replaced
                    // by the ref argument below.
                    if (!string.IsNullOrEmpty(dbfullpath))
                    {
                        Utility.ScanFile(dbfullpath);
                        JobBackup.FileCopy(dbfullpath);
                    }

                    // The locals are copies of DataCenter's references. OpenCurrentJob closes
                    // those objects but replaces only the locals, and DataCenter keeps the old
                    // objects until the commit below. The call returns true for any non-null
                    // selection, even if the new connection failed to open; CompareJobInfo then
                    // returns None for that case.
                    if (OpenCurrentJob(ref currentDBConnection, ref logwriter, ref dbfullpath, selectedJob))
                    {
                        // May wait for the user's answer when the new job's settings differ from
                        // an open control job.
                        CurrentobType results = await CompareJobInfo(currentDBConnection, tempControlDBConnection);

                        // Cancel closes the new connection and log, reopens the previous job and
                        // returns false, so the list icons are not refreshed.
                        if (results == CurrentobType.OK || results == CurrentobType.Cancel)
                        {
                            if(results == CurrentobType.Cancel)
                            {
                                // 取消ボタンが押されたらジョブを開かないようにする
                                CloseDBConnection(ref currentDBConnection);
                                CloseLogWriter(ref logwriter);
                                this.ReopenPreviousJob(previousPath);
                                return false;
                            }
                            
                            // The new connection is passed to JobLogic.SetDBConnection and
                            // assigned to both DataCenter and JobLogic, so every holder refers to
                            // the same object.
                            this.JobLogic.SetDBConnection(currentDBConnection);
                            this.JobLogic.DataCenter.DBConnection = currentDBConnection;
                            this.JobLogic.DBConnection = currentDBConnection;
                            this.JobLogic.DataCenter.LogWriter = logwriter;
                            this.JobLogic.FullPathDB = dbfullpath;
                            JobInfo jobInfo = new JobInfo(currentDBConnection);
                            CorrectionPrmIO correctionPrm = new CorrectionPrmIO();
                            // Read and then Write keep any correction fields not set here. Scale
                            // correction is enabled whenever MapScale differs from 1. For example,
                            // 0.9996 turns it on with ScaleFactor 0.9996, while 1 turns it off and
                            // still stores 1.
                            correctionPrm.Read();
                            correctionPrm.CorrectionCurvatureRefraction = jobInfo.UseCRCorrection;
                            correctionPrm.CorrectionProjection = jobInfo.UseProjectionCorrection;
                            correctionPrm.CorrectionScale = (jobInfo.MapScale != 1);
                            correctionPrm.CurvatureRefractionParameter = (Distance)jobInfo.CRConst;
                            correctionPrm.ScaleFactor = jobInfo.MapScale;
                            correctionPrm.Write();
                            // ReadCorrection takes DataCenter.JobInfo, not the local jobInfo just
                            // read from the new database.
                            this.JobLogic.DataCenter.CurrentStation.ReadCorrection(this.JobLogic.DataCenter.JobInfo);

                            // The log record goes to the newly committed log writer, not the one
                            // closed earlier.
                            LogRecord logR = new LogRecord(this.JobLogic.DataCenter.LogWriter, this.JobLogic.DataCenter.CurrentStation);

                            logR.LogJobOpen(ConstantData.DistanceUnit, ConstantData.AngleUnit, ConstantData.TemperatureUnit, ConstantData.PressureUnit);

                            // Registers the job in a registry stack slot and stores that slot's
                            // key path on the job info.
                            this.JobLogic.DataCenter.JobInfo.StackPath = JobSelectView.GetStackPath(currentDBConnection);
                            JobReturnPrmIO.Clear();
                            JobReturnPrmIO.WriteJobName(dbfullpath);
                            // Cancel has already returned above, so results is OK here and the
                            // method returns true.
                            return results == CurrentobType.OK;
                        }
                        else
                        {
                            // Reached when CompareJobInfo returned None, meaning the new
                            // connection could not be opened. The new log writer is closed and the
                            // previous job reopened.
                            CloseDBConnection(ref currentDBConnection);
                            CloseLogWriter(ref logwriter);
                            this.ReopenPreviousJob(previousPath);
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Reopens the previous job's connection, which the data center and JobLogic still hold,
        /// and its log, so the previous job stays open as it was.
        /// </summary>
        private void ReopenPreviousJob(string previousPath)
        {
            // This is the object OpenCurrentJob closed; it is reopened at previousPath. For
            // example, /jobs/A.db gets a new log writer at /jobs/A.log. If previousPath is empty
            // or the file is gone, DataCenter keeps the closed connection and its previous log
            // writer reference.
            DBConnection previousDBConnection = this.JobLogic.DataCenter.DBConnection;
            if (previousDBConnection != null && !string.IsNullOrEmpty(previousPath) && File.Exists(previousPath) &&
                previousDBConnection.Open(previousPath, DBConnection.DataBaseType.SQLight))
            {
                this.JobLogic.DataCenter.LogWriter = OpenLogWriter(previousPath, "log");
            }
        }


        /// <summary>
        /// カレントジョブの事前確認
        /// </summary>
        /// <param name="currentDBConnection">開いているジョブのDB</param>
        /// <param name="controlDBConnection">開いているコントロールジョブのDB</param>
        /// <param name="selectedJob">選択されたジョブ</param>
        private static CurrentobType CheckCurrentJob(DBConnection currentDBConnection, DBConnection controlDBConnection, View_JobSelect selectedJob)
        {
            // GetFullPathDB returns an empty string for a null entry, a missing FileInfo or a file
            // no longer on disk, and all three give None.
            string fullpath = GetFullPathDB(selectedJob);
            if (!string.IsNullOrEmpty(fullpath))
            {
                return CheckViewData(fullpath, currentDBConnection, controlDBConnection);
            }
            else
            {
                return CurrentobType.None;
            }
        }

        /// <summary>
        /// ジョブファイルを開けるか確認する
        /// </summary>
        /// <param name="dbFullPath">開くジョブのフルパス</param>
        /// <param name="currentDBConnection">開いてるジョブのDBConnection</param>
        /// <param name="controlDBConnection">開いてるコントロールジョブのDBConnection</param>
        /// <returns>開いてOK：OK、カレント：Pass、除外：None</returns>
        private static CurrentobType CheckViewData(string dbFullPath, DBConnection currentDBConnection, DBConnection controlDBConnection)
        {
            // The check order matters. The current job is tested before the control job, so a file
            // open on both returns Pass with no warning.
            if (string.IsNullOrEmpty(dbFullPath) || !File.Exists(dbFullPath))
            {
                return CurrentobType.None;
            }

            if (IsOpen(dbFullPath, currentDBConnection))
            {
                return CurrentobType.Pass;
            }
            if (IsOpen(dbFullPath, controlDBConnection))
            {
                // A file open as the control job cannot become the current job; the user is warned
                // and nothing changes.
                MesBox.ShowWarning(Resources.JobManagerMessage_NotPermitSelectControlJob);
                return CurrentobType.None;
            }
            return CurrentobType.OK;
        }

        /// <summary>
        /// カレントジョブを開く
        /// </summary>
        /// <param name="currentDBConnection">開いているジョブのDB</param>
        /// <param name="logWriter">開いているジョブのログファイル</param>
        /// <param name="dbfullpath">開くジョブのフルパス</param>
        /// <param name="selectedJob">選択されたジョブ</param>
        /// <returns>成功：true/失敗：false</returns>
        private static bool OpenCurrentJob(ref DBConnection currentDBConnection, ref Common.LogWriter logWriter, ref string dbfullpath, View_JobSelect selectedJob)
        {
            // Returns false only for a null selection. Closing does not set the references to
            // null, which is why ReopenPreviousJob can reopen the DataCenter's old object.
            if (selectedJob != null)
            {
                CloseDBConnection(ref currentDBConnection);
                CloseLogWriter(ref logWriter);

                dbfullpath = GetFullPathDB(selectedJob);
                currentDBConnection = OpenDBConnection(dbfullpath);
                // The log path is the job file with its extension changed to .log in the same
                // folder, whether or not that file exists yet.
                string logDbFullPath = GetFullPathLog(selectedJob);
                try
                {
                    logWriter = Common.LogWriter.Create(logDbFullPath);
                }
                catch
                {
                    // If Create throws, the user is warned, Repair runs on the log path and Create
                    // is tried once more. A second failure is not caught and propagates through
                    // SetCurrentJob and SelectJob.
                    MesBox.ShowWarning(Resources.JobManagerMessage_LogRepair);
                    Common.LogWriter.Repair(logDbFullPath);
                    logWriter = Common.LogWriter.Create(logDbFullPath);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// ジョブ情報を比較する
        /// </summary>
        /// <param name="currentDBConnection">開いているジョブのDB</param>
        /// <param name="controlDBConnection">開いているコントロールのジョブのDB</param>
        private async static Task<CurrentobType> CompareJobInfo(DBConnection currentDBConnection, DBConnection controlDBConnection)
        {
            // None only when the new connection is null. OK when the settings match or the user
            // accepts the difference, Cancel when the user declines.
            if (currentDBConnection != null)
            {
                if (!CheckSameJobInfo(currentDBConnection, controlDBConnection))
                {
                    return (await MesBox.ShowQuestionAsync(Resources.JobManagerMessage_DifferCurrentAndControl)) ? CurrentobType.OK : CurrentobType.Cancel;
                }
                else
                {
                    return CurrentobType.OK;
                }
            }
            return CurrentobType.None;
        }

        /// <summary>
        /// 開いているジョブと、参照ジョブの設定を比較する
        /// </summary>
        /// <param name="currentDBConnection">開いているジョブのDB</param>
        /// <param name="controlDBConnection">開いているコントロールのジョブのDB</param>
        private static bool CheckSameJobInfo(DBConnection currentDBConnection, DBConnection controlDBConnection)
        {
            // Treated as matching unless both connections are open, so with no control job there
            // is never a prompt. Every check runs even after an earlier mismatch, and the result
            // stays false once set.
            bool bResult = true;

            if (currentDBConnection != null && currentDBConnection.IsOpen)
            {
                if (controlDBConnection != null && controlDBConnection.IsOpen)
                {
                    JobInfo current = new JobInfo(currentDBConnection);
                    JobInfo control = new JobInfo(controlDBConnection);

                    if (current.AzimuthNorth != control.AzimuthNorth)
                    {
                        bResult = false;
                    }

                    if (current.MapScale != control.MapScale)
                    {
                        bResult = false;
                    }

                    // CRConst is compared only when both flags are equal, even when both are
                    // false. Flags true versus false fail on the flag; both true with constants
                    // 0.1 and 0.2 fail on the constant.
                    if (current.UseCRCorrection != control.UseCRCorrection)
                    {
                        bResult = false;
                    }
                    else if (current.CRConst != control.CRConst)
                    {
                        bResult = false;
                    }

                    if (current.UseProjectionCorrection != control.UseProjectionCorrection)
                    {
                        bResult = false;
                    }
                }
            }
            return bResult;
        }

        #endregion

        #region コントロールジョブ

        /// <summary>
        /// コントロールジョブセット
        /// </summary>
        /// <param name="selectedJob">選択されたコントロールジョブ</param>
        private async Task<bool> SetControlJob(View_JobSelect selectedJob)
        {
            // On Cancel, the closed control connection object itself is written back to
            // DataCenter, so later IsOpen checks depend on that object's own open state. On OK,
            // the stored connection is null if the selected file failed to open.
            DBConnection currentDBConnection = this.JobLogic.DataCenter.DBConnection;
            DBConnection controlDBConnection = this.JobLogic.DataCenter.ControlJobDBConnection;

            ControlJobType controlJobType = await CheckControlJob(currentDBConnection, controlDBConnection, selectedJob);

            if (DoWork_CotrolJob(controlJobType, ref controlDBConnection, selectedJob))
            {
                this.JobLogic.DataCenter.ControlJobDBConnection = controlDBConnection;
                this.ControlDBConnection = controlDBConnection;
                return true;
            }
            return false;
        }


        /// <summary>
        /// コントロールジョブのチェック
        /// </summary>
        /// <param name="currentDBConnection">開いているジョブのDB</param>
        /// <param name="controlDBConnection">開いているコントロールジョブのDB</param>
        /// <param name="selectedJob">選択されたジョブ</param>
        private static async Task<ControlJobType> CheckControlJob(DBConnection currentDBConnection, DBConnection controlDBConnection, View_JobSelect selectedJob)
        {
            // Maps the selection to an action. The current job is refused with a warning. The
            // existing control job prompts to stop it, and yes gives Cancel. Any other existing
            // file prompts to set it, and yes gives OK. A no answer, a null entry or a missing
            // file gives None.
            if (selectedJob != null)
            {
                string fullpath = GetFullPathDB(selectedJob);
                // Used only in the prompts, e.g. Site1 for /jobs/Site1.db.
                string filename = Path.GetFileNameWithoutExtension(fullpath);

                if (!string.IsNullOrEmpty(fullpath) && File.Exists(fullpath))
                {
                    if (IsOpen(fullpath, currentDBConnection))
                    {
                        MesBox.ShowWarning(Resources.JobManagerMessage_NotPermitSetControlOfSelectJob);
                        return ControlJobType.None;
                    }

                    if (IsOpen(fullpath, controlDBConnection))
                    {
                        return ((await MesBox.ShowQuestionAsync(string.Format(Resources.JobManagerMessage_StopControlJob, filename))) ? ControlJobType.Cancel : ControlJobType.None);
                    }

                    return ((await MesBox.ShowQuestionAsync(string.Format(Resources.JobManagerMessage_SetControlJob, filename))) ? ControlJobType.OK : ControlJobType.None);
                }
            }
            return ControlJobType.None;
        }

        /// <summary>
        /// 参照ジョブの処理
        /// </summary>
        /// <param name="controlJobType">参照ジョブ情報</param>
        /// <param name="controlDBConnection">開いているコントロールジョブのDB</param>
        /// <param name="selectedJob">選択されたジョブ</param>
        private static bool DoWork_CotrolJob(ControlJobType controlJobType, ref DBConnection controlDBConnection, View_JobSelect selectedJob)
        {
            // None returns false, so SetControlJob leaves DataCenter unchanged. Cancel only closes
            // the present control connection. OK closes it and opens the selected file, and
            // returns true even if OpenDBConnection yields null.
            if (selectedJob != null)
            {
                switch (controlJobType)
                {
                    case ControlJobType.Cancel:
                        CloseDBConnection(ref controlDBConnection);
                        return true;
                    case ControlJobType.OK:
                        {
                            CloseDBConnection(ref controlDBConnection);

                            string fullpath = GetFullPathDB(selectedJob);
                            controlDBConnection = OpenDBConnection(fullpath);

                            return true;
                        }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 選択されているジョブのアイコンを設定
        /// </summary>
        private static bool SetIcon(DBConnection currentDBConnection, DBConnection controlDBConnection, View_JobSelect selectedJob, ref List<View_JobSelect> list)
        {
            // list must be non-null. ViewJobSelect always is, since its field is initialized once
            // and only mutated. Returns true when the selected entry is found in the list.
            JobSelectView.View_JobSelect job = list.Find((JobSelectView.View_JobSelect input) =>
            {
                return input == selectedJob;
            });

            if (job != null)
            {
                string fullpath = GetFullPathDB(job);

                IsSelected(fullpath, currentDBConnection);

                IsSelected(fullpath, controlDBConnection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same path test as IsOpen, compared after ToLower, but it does not require the connection
        /// to be open.
        /// </summary>
        private static bool IsSelected(string dbFullPath, DBConnection dbConnection)
        {
            if (!string.IsNullOrEmpty(dbFullPath) && dbConnection != null && (dbConnection.DBPath.ToLower() == dbFullPath.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// フルパス（ジョブ）の取得
        /// </summary>
        /// <param name="selectedJob">ジョブ</param>
        /// <returns>選択されているジョブのフルパス</returns>
        private static string GetFullPathDB(View_JobSelect selectedJob)
        {
            if (selectedJob != null)
            {
                if (selectedJob.FileInfo != null)
                {
                    string fullpath = selectedJob.FileInfo.FullName;
                    // File.Exists is checked at call time. An entry whose file was deleted after
                    // listing yields an empty string, which callers treat as not selectable.
                    if (!string.IsNullOrEmpty(fullpath) && File.Exists(fullpath))
                    {
                        return fullpath;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// フルパス（ログ）の取得
        /// </summary>
        /// <param name="selectedJob">ジョブ</param>
        /// <returns>選択されているジョブと同じフォルダにあるログのフルパス</returns>
        private static string GetFullPathLog(View_JobSelect selectedJob)
        {
            // Empty for a null entry or a missing FileInfo. Otherwise returns the .log file beside
            // the job, e.g. /jobs/Site1.db gives /jobs/Site1.log, with no existence check.
            if (selectedJob != null)
            {
                if (selectedJob.FileInfo != null)
                {
                    string output = string.Empty;
                    if (ChangeExtention(selectedJob.FileInfo.FullName, "log", ref output))
                    {
                        return output;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 画面の初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // Calls the change handler directly, so the folder is reread even when JobPath has not
            // changed.
            this.JobSelectView_SelectedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 選択されたジョブのフルパスを設定する
        /// </summary>
        /// <param name="selectedJob">選択されたジョブ</param>
        public void SetJobFullPath(View_JobSelect selectedJob)
        {
            if (selectedJob != null && selectedJob.FileInfo != null)
            {
                // DetailPathDB becomes empty if the file no longer exists, because GetFullPathDB
                // checks the disk.
                this.JobLogic.DetailPathDB = GetFullPathDB(selectedJob);
            }
        }

        #region JobのOpen/Close
        /// <summary>
        /// DBのオープン
        /// </summary>
        /// <param name="dbFullPath">オープンするDBのファイルのフルパス</param>
        /// <returns>オープンしたDB</returns>
        internal static DBConnection OpenDBConnection(string dbFullPath)
        {
            // Each call creates a new DBConnection. Returns null when the path is empty, the file
            // is missing or Open reports false.
            if (!string.IsNullOrEmpty(dbFullPath) && System.IO.File.Exists(dbFullPath))
            {
                DBConnection dbConnection = new DBConnection();
                if (dbConnection.Open(dbFullPath, DBConnection.DataBaseType.SQLight))
                {
                    return dbConnection;
                }
            }
            return null;
        }

        /// <summary>
        /// DBのクローズ
        /// </summary>
        /// <param name="dbConnection">DB</param>
        internal static void CloseDBConnection(ref DBConnection dbConnection)
        {
            // Calls Close but keeps the reference, so the same object can be opened again, as
            // ReopenPreviousJob does.
            if (dbConnection != null)
            {
                dbConnection.Close();
            }
        }

        /// <summary>
        /// Resets the road selection on the data center: the vertical and horizontal IDs are set to
        /// 0 and a new XSectType is assigned. Returns false only for a null data center.
        /// </summary>
        internal static bool CloseRoad(ref DataCenter dataCenter)
        {
            if (dataCenter != null)
            {
                dataCenter.Vertical.VerticalID = 0;
                dataCenter.Horizontal.HorizontalID = 0;
                dataCenter.XSectType = new XSectType();
                return true;
            }


            return false;

        }

        /// <summary>
        /// ログのオープン
        /// </summary>
        /// <param name="dbFullPath">オープンするログのフルパス</param>
        /// <param name="extention">拡張子(変換して開く場合指定する)</param>
        /// <returns>オープンしたログ</returns>
        internal static Common.LogWriter OpenLogWriter(string dbFullPath, string extention)
        {
            // Builds the log path by changing the extension, e.g. /jobs/A.db with log gives
            // /jobs/A.log. Returns null when either argument is empty. Exceptions from Create are
            // not caught here, unlike the repair path in OpenCurrentJob.
            string output = string.Empty;
            if (ChangeExtention(dbFullPath, extention, ref output))
            {
                return Common.LogWriter.Create(output);
            }
            return null;
        }

        /// <summary>
        /// ログのクローズ
        /// </summary>
        /// <param name="logWriter">ログ</param>
        internal static void CloseLogWriter(ref Common.LogWriter logWriter)
        {
            // Closes without setting the reference to null. OpenCurrentJob assigns a new writer to
            // it right after.
            if (logWriter != null)
            {
                logWriter.Close();
            }
        }

        /// <summary>
        /// 拡張子の変換
        /// </summary>
        /// <param name="fullPath">変換するファイルのフルパス</param>
        /// <param name="extention">変換する拡張子</param>
        /// <param name="outputPath">変換後のフルパス</param>
        /// <returns>成功：true/失敗：false</returns>
        internal static bool ChangeExtention(string fullPath, string extention, ref string outputPath)
        {
            // Keeps the folder and base name and replaces only the last extension, e.g.
            // /jobs/A.v2.db with log gives /jobs/A.v2.log. On false, outputPath is left as it was
            // passed in.
            if (!string.IsNullOrEmpty(fullPath) && !string.IsNullOrEmpty(extention))
            {
                string directory = Path.GetDirectoryName(fullPath);
                string fileName = Path.GetFileNameWithoutExtension(fullPath);
                fileName = String.Format("{0}.{1}", fileName, extention);
                outputPath = System.IO.Path.Combine(directory, fileName);
                return true;
            }
            return false;
        }
        #endregion


        /// <summary>
        /// A new list is built on every read with Detail, JobRename, Delete and ReferenceJob, in
        /// that order. New and Backup are not added here.
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> _PopupList = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref _PopupList);
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_JobRename, PopupMenuItem.JobRename, ref _PopupList);
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref _PopupList);
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_ReferenceJob, PopupMenuItem.ReferenceJob, ref _PopupList);
                return _PopupList;
            }
        }

        #region 列挙型

        public enum PopupMenuItem
        {
            New,
            Detail,
            JobRename,
            Delete,
            ReferenceJob,
            Backup
        }

        //並び替えの順番
        public enum Sort_Order
        {
            /// <summary>
            /// None is accepted but ignored by Sort, which leaves the order unchanged.
            /// </summary>
            None,
            Ascending,
            Descending
        }

        //ソートの方法
        public enum Sort_Way
        {
            FileName,
            DateTime
        }

        /// <summary>
        /// Chooses the role SelectJob gives the selected file.
        /// </summary>
        public enum Type
        {
            CurrentJob,
            ControlJob
        }

        /// <summary>
        /// Outcomes of the current-job steps. None aborts, OK proceeds, Pass means the file is
        /// already current and needs no reopen, and Cancel means the user declined a settings
        /// mismatch.
        /// </summary>
        private enum CurrentobType
        {
            None,
            OK,
            Pass,
            Cancel
        }

        /// <summary>
        /// OK sets the selection as the control job, Cancel releases the existing control job, and
        /// None does nothing.
        /// </summary>
        private enum ControlJobType
        {
            None,
            OK,
            Cancel
        }
        #endregion

        #region クラス

        /// <summary>
        /// Comparers for List.Sort. Each first puts the entry open on currentDBConnection ahead of
        /// the other, then compares by LastWriteTime or file name. Descending order swaps the
        /// arguments. Name order uses string.CompareTo, which depends on the current culture.
        /// </summary>
        private class JobSelectSort
        {
            //降順（日付）
            public static int DescendingLastWriteTime(View_JobSelect x, View_JobSelect y, DBConnection currentDBConnection)
            {
                if (JobSelectView.IsOpen(x.FileInfo.FullName, currentDBConnection))
                    return -1;

                if (JobSelectView.IsOpen(y.FileInfo.FullName, currentDBConnection))
                    return 1;

                // The arguments are reversed so later writes come first, e.g. a file written today
                // precedes one written yesterday.
                return y.FileInfo.LastWriteTime.CompareTo(x.FileInfo.LastWriteTime);
            }

            //昇順（日付）
            public static int AscendingLastWriteTime(View_JobSelect x, View_JobSelect y, DBConnection currentDBConnection)
            {
                if (JobSelectView.IsOpen(x.FileInfo.FullName, currentDBConnection))
                    return -1;

                if (JobSelectView.IsOpen(y.FileInfo.FullName, currentDBConnection))
                    return 1;

                return x.FileInfo.LastWriteTime.CompareTo(y.FileInfo.LastWriteTime);
            }

            //降順（ファイル名）
            public static int DescendingFileName(View_JobSelect x, View_JobSelect y, DBConnection currentDBConnection)
            {
                if (JobSelectView.IsOpen(x.FileInfo.FullName, currentDBConnection))
                    return -1;

                if (JobSelectView.IsOpen(y.FileInfo.FullName, currentDBConnection))
                    return 1;

                return y.FileInfo.Name.CompareTo(x.FileInfo.Name);
            }

            //昇順（ファイル名）
            public static int AscendingFileName(View_JobSelect x, View_JobSelect y, DBConnection currentDBConnection)
            {
                if (JobSelectView.IsOpen(x.FileInfo.FullName, currentDBConnection))
                    return -1;

                if (JobSelectView.IsOpen(y.FileInfo.FullName, currentDBConnection))
                    return 1;

                return x.FileInfo.Name.CompareTo(y.FileInfo.Name);
            }
        }


        /// <summary>
        /// List entry for one job file. FileInfo is its only link to disk, and every path the view
        /// derives comes from it.
        /// </summary>
        public class View_JobSelect : ViewDetail
        {
            public View_JobSelect(string item, FileInfo fileInfo)
                : base(item, string.Empty)
            {
                this.TextMain = item;
                this.Min = 1;
                this.Max = 128;
                // Shows the creation time in the current culture's format. The list is sorted by
                // LastWriteTime or name, not by this value.
                this.TextSub = fileInfo.CreationTime.ToString();
                this.FileInfo = fileInfo;
                this.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
                this.ViewControlType = ViewControlType.ListView;
            }

            /// <summary>
            /// 選択されているジョブのFileInfo
            /// </summary>
            public FileInfo FileInfo { get; private set; }

            /// <summary>
            /// 選択されているジョブファイルと同じパスにあるログファイルのフルパス
            /// </summary>
            public string LogFilePath
            {
                get
                {
                    // Same result as GetFullPathLog, built from DirectoryName and the base name.
                    // Empty without a FileInfo.
                    if (this.FileInfo == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        string fileName = System.IO.Path.GetFileNameWithoutExtension(this.FileInfo.FullName);
                        fileName += @".log";
                        fileName = System.IO.Path.Combine(this.FileInfo.DirectoryName, fileName);
                        return fileName;
                    }
                }
            }

            /// <summary>
            /// Hides the base member with an int view: the getter casts the base value and the
            /// setter passes the value straight to the base.
            /// </summary>
            public new int Min
            {
                get
                {
                    return (int)base.Min;
                }
                set
                {
                    base.Min = value;
                }
            }

            public new int Max
            {
                get
                {
                    return (int)base.Max;
                }
                set
                {
                    base.Max = value;
                }
            }
        }

        #endregion

        #region 揮発


        /// <summary>
        /// Number of stack slots, which gives key suffixes 00 to 19 through GetSystemKeyPath.
        /// </summary>
        private static readonly int RegMaxCount = 20;

        /// <summary>
        /// システムのレジストリを探す
        /// </summary>
        /// <param name="dbConnection">開いているジョブのDB</param>
        /// <returns>揮発パス</returns>
        public static string GetStackPath(DBConnection dbConnection)
        {
            // Without a connection, the path of slot 0 is returned and nothing is written.
            // Otherwise every branch writes JobPath and CreateDate into the chosen slot before
            // returning its key path.
            if (dbConnection != null)
            {
                List<string> systemLists = RegistryMgr.GetKeys(@"Project");
         
                if (systemLists != null)
                {
                    // An existing slot whose stored JobPath equals this job's DBPath is reused,
                    // and its CreateDate is refreshed.
                    int index = GetCurrentJobIndex(dbConnection, systemLists);

                    if (index >= 0)
                    {
                        //現在開いているジョブが見つかれば、次のステップは不要
                        SetValue(dbConnection, index);
                        return GetSystemKeyPath(index);
                    }
                    else
                    {
                        //新規の場合は、レジストリの日付から次に使用するレジストリパスを決める
                        List<StackPathRegData> listCreateDates = GetCreateDates(systemLists);
                        if (listCreateDates != null)
                        {
                            // The next slot is the number of keys holding a CreateDate. For
                            // example, slots 00 to 04 give a count of 5 and the job takes
                            // App.Stack05, while only 00 and 03 give 2 and App.Stack02.
                            if (listCreateDates.Count < JobSelectView.RegMaxCount)
                            {
                                SetValue(dbConnection, listCreateDates.Count);
                                return GetSystemKeyPath(listCreateDates.Count);
                            }
                            else
                            {
                                //レジストリのキーの数上限が最大値を超えているため、日付の最も古いレジストリを削除し
                                //新しく追加する
                                int oldestIndex = GetOldestIndex(listCreateDates);
                                // Once the count reaches RegMaxCount, the slot with the oldest
                                // CreateDate is deleted and then written again for this job.
                                RegistryMgr.DeleteKeys(GetSystemKeyPath(oldestIndex));
                                SetValue(dbConnection, oldestIndex);
                                return GetSystemKeyPath(oldestIndex);
                            }
                        }
                        else
                        {
                            // No key holds a CreateDate, so the first slot is used.
                            SetValue(dbConnection, 0);
                            return GetSystemKeyPath(0);
                        }
                    }
                }
                else
                {
                    SetValue(dbConnection, 0);
                    return GetSystemKeyPath(0);
                }

            }
            return GetSystemKeyPath(0);
        }

        private static string GetSystemKeyPath(int index)
        {
            // d2 pads the index to two digits, e.g. 7 gives Project\App.Stack07.
            return string.Format(@"Project\App.Stack{0:d2}", index);

        }

        /// <summary>
        /// 現在開いているジョブの作成日時キーが揮発のパスまで到達しているかチェックし
        /// index(最新位置0～最大破棄1)を返す
        /// </summary>
        /// <param name="dbConnection">開いているジョブのDB</param>
        /// <param name="systemLists">レジストリのキー一覧</param>
        private static int GetCurrentJobIndex(DBConnection dbConnection, List<string> systemLists)
        {
            // A slot matches when a key name contains its path and its stored JobPath equals
            // DBPath exactly, case included, unlike the case-insensitive IsOpen. Returns the first
            // matching slot, or -1.
            if (dbConnection != null)
            {
                if (systemLists != null)
                {
                    foreach (var key in systemLists)
                    {
                        for (int x = 0; x < JobSelectView.RegMaxCount; x++)
                        {
                            string checkKey = GetSystemKeyPath(x);
                            if (key.IndexOf(checkKey) != -1
                                && RegistryMgr.GetValue<string>(GetSystemKeyPath(x), "JobPath", string.Empty) == dbConnection.DBPath)
                            {
                                return x;
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// 揮発パス(App.Stack00 ～ 上限)のレジストリリストを作成する
        /// </summary>
        private static List<JobSelectView.StackPathRegData> GetCreateDates(List<string> systemLists)
        {
            // A slot is added once for each key string that contains its CreateDate path. Returns
            // null, not an empty list, when nothing matches, and GetStackPath then uses slot 0.
            List<JobSelectView.StackPathRegData> list = null;

            if (systemLists != null)
            {
                foreach (var key in systemLists)
                {
                    for (int x = 0; x < JobSelectView.RegMaxCount; x++)
                    {
                        string checkKey = string.Format(@"{0}\CreateDate", GetSystemKeyPath(x));
                        if (key.IndexOf(checkKey) != -1)
                        {
                            if (list == null)
                            {
                                list = new List<JobSelectView.StackPathRegData>();
                            }
                            JobSelectView.StackPathRegData data = new StackPathRegData();
                            data.Path = GetSystemKeyPath(x);

                            data.Index = x;
                            list.Add(data);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// CreateDate is written with DateTime.Now.ToString() and read back by DateTime.Parse in
        /// GetOldestIndex, so both rely on the same current-culture format.
        /// </summary>
        private static void SetValue(DBConnection dbConnection, int index)
        {
            string path = GetSystemKeyPath(index);
            RegistryMgr.SetValue<string>(path, "JobPath", dbConnection.DBPath);
            RegistryMgr.SetValue<string>(path, "CreateDate", DateTime.Now.ToString());
        }

        /// <summary>
        /// 日付リストの最も古い日付のIndexを取得する
        /// </summary>
        /// <param name="listCreateDates">揮発パスのレジストリリスト</param>
        private static int GetOldestIndex(List<StackPathRegData> listCreateDates)
        {
            // Rereads each slot's CreateDate from the registry and parses it; a value
            // DateTime.Parse cannot read makes it throw. Here Path carries the date string, and
            // Index carries the slot number that is returned. Returns -1 only for a null list.
            if (listCreateDates != null)
            {
                List<StackPathRegData> list = new List<StackPathRegData>();

                foreach (var item in listCreateDates)
                {
                    string stringDate = RegistryMgr.GetValue<string>(item.Path, "CreateDate", string.Empty);

                    StackPathRegData data = new StackPathRegData();
                    data.DateTime = DateTime.Parse(stringDate);
                    data.Path = stringDate;
                    data.Index = item.Index;
                    list.Add(data);
                }

                // Oldest CreateDate sorts first.
                list.Sort((a, b) => a.DateTime.CompareTo(b.DateTime));

                StackPathRegData result = Util.Find<StackPathRegData>(list, 0);

                if (result != null)
                {
                    return result.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Per-slot record for the stack search. DateTime is filled only in GetOldestIndex, while
        /// Index is what the callers use.
        /// </summary>
        private class StackPathRegData
        {
            public DateTime DateTime { get; set; }

            public string Path { get; set; }

            public int Index { get; set; }
        }
        #endregion
    }
}
