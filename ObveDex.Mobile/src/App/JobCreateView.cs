/*
 * Builds the screen that gathers the settings for a new job (job type, job file name, XML source
 * file, coordinate system number, geoid file) and then creates the job. The constructor stores the
 * caller's JobLogic, JobInfo, prefix info and folders, then Initialize builds the view items and
 * fills in defaults, such as a date-based job name made unique against files already in the job
 * folder. Selection handlers keep the items in step: the job type decides which name field is
 * visible, and choosing an XML file derives a unique job name from it. DoWork reads the items,
 * validates them, writes the job parameters, and then either creates the SQLite job database
 * directly (Muramasa) or hands off to the XML import view (TSForm2006). In both cases it then
 * opens the new job through JobSelectView and writes a job-creation log.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.IO;
using ObveDex.Mobile.App.Properties;
using Path = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 作成画面
    /// </summary>
    public class JobCreateView : BaseView
    {
        #region プロパティ

        /// <summary>
        /// 作業データ生成クラス
        /// </summary>
        private JobLogic JobLogic { get; set; }

        /// <summary>
        /// Job type selector. Its SelectedChanged event drives ViewVisible, and its value picks
        /// which name and XML fields GetViewData reads.
        /// </summary>
        public View_JobType ViewJobType { get; private set; }

        /// <summary>
        /// Folder where the job is saved. It is never added to ViewList and only carries JobPath
        /// for GetViewData and the XML selection handler.
        /// </summary>
        public ViewString ViewJobPath { get; private set; }

        public ViewString ViewJobName { get; private set; }

        /// <summary>
        /// Lists the *.xml files in XmlPath. Selecting one rewrites ViewXmlName.
        /// </summary>
        public ViewFile ViewXmlFullPath { get; private set; }

        /// <summary>
        /// Holds XmlPath. Like ViewJobPath, it is not added to ViewList.
        /// </summary>
        public ViewString ViewXmlPath { get; private set; }

        /// <summary>
        /// Job name used for TSForm2006 jobs. ViewJobName is used for Muramasa jobs.
        /// </summary>
        public ViewString ViewXmlName { get; private set; }

        /// <summary>
        /// Coordinate system number. GetViewData reads it only while the item is visible.
        /// </summary>
        public View_Zone ViewZone { get; private set; }

        /// <summary>
        /// Geoid file chosen from the *.asc files in the app download folder.
        /// </summary>
        public ViewFile ViewGeoidFullPath { get; private set; }


        /// <summary>
        /// 作業データクラス
        /// </summary>
        private JobInfo JobInfo { get; set; }

        /// <summary>
        /// 点名プレフィックスクラス
        /// </summary>
        private PointPrefixInfo PointPrefixInfo { get; set; }

        /// <summary>
        /// 作業ファイル読み書き用フォルダ.
        /// </summary>
        private string JobPath { get; set; }

        /// <summary>
        /// XMLファイル読み込み用フォルダ.
        /// </summary>
        private string XmlPath { get; set; }

        #endregion

        #region メソッド

        /// <summary>
        /// ジョブ名を設定する
        /// </summary>
        /// <param name="path"></param>
        /// <param name="defaultName"></param>
        /// <returns></returns>
        private static string CreateJobName(string path, string defaultName)
        {
            // Probes candidate file names until it finds one that does not exist. For path "dir"
            // and name "job", it tries GetFullPath("dir","job") plus the resource extension, then
            // "job-1", "job-2" and so on. It returns the full path with the extension, which
            // callers strip.
            string result = string.Empty;
            int i = 0;

            // The loop has no other exit: it keeps going while each candidate exists, so it ends
            // at the first free suffix.
            for (;;)
            {
                // Only the first candidate has no numeric suffix, so an unused base name is
                // returned unchanged.
                if (i == 0)
                {
                    result = string.Format(
                        "{0}{1}",
                        Util.GetFullPath(path, defaultName), 
                        Path.CommonExpand_Sqlite);
                }
                else
                {
                    result = string.Format(
                        "{0}-{1}{2}",
                        Util.GetFullPath(path, defaultName), 
                        i.ToString(), 
                        Path.CommonExpand_Sqlite);
                }

                // An existing file of that name bumps the suffix. The check is against the file
                // system at call time only.
                if (File.Exists(result))
                {
                    i++;
                    continue;
                }

                break;
            }

            return result;

        }

        /// <summary>
        /// ディレクトリ名を取得する.
        /// </summary>
        /// <param name="fullPath">パス付きのファイル名.</param>
        /// <returns></returns>
        private static string GetDirectoryName(string fullPath)
        {
            if (!string.IsNullOrEmpty(fullPath))
            {
                var path = System.IO.Path.GetDirectoryName(fullPath);
                if (Directory.Exists(path))
                {
                    return path;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 拡張子なしのファイル名を取得する.
        /// </summary>
        /// <param name="fullPath">パス付きのファイル名.</param>
        /// <returns></returns>
        private static string GetFileNameWithoutExtension(string fullPath)
        {
            // Returns an empty string for null or empty input instead of passing it to
            // System.IO.Path.
            if (!string.IsNullOrEmpty(fullPath))
            {
                return System.IO.Path.GetFileNameWithoutExtension(fullPath);
            }
            return string.Empty;
        }

        /// <summary>
        /// XMLパス、パスチェック
        /// </summary>
        /// <param name="path"></param>
        /// <param name="xmlFullPath"></param>
        /// <returns></returns>
        private static string GetDefaultJobName(string path,
            string xmlFullPath)
        {
            // Needs both the save folder and an XML file. For example, "site.xml" becomes "site"
            // when no matching job file exists in the folder, or "site-1" when "site" is already
            // taken.
            if (!string.IsNullOrEmpty(xmlFullPath) &&
                !string.IsNullOrEmpty(path))
            {
                var defaultName = GetFileNameWithoutExtension(xmlFullPath);
                // Checks uniqueness in the job save folder, not the XML folder, because the name
                // is used for the new job file.
                var fullName = CreateJobName(path, defaultName);
                return GetFileNameWithoutExtension(fullName);
            }
            return string.Empty;
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        private JobCreateView()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="jobLogic"></param>
        /// <param name="jobPath"></param>
        /// <param name="xmlPath"></param>
        /// <param name="xmlFileName"></param>
        /// <param name="jobInfo"></param>
        /// <param name="prefixInfo"></param>
        internal JobCreateView(JobLogic jobLogic, string jobPath, string xmlPath, string xmlFileName, JobInfo jobInfo, PointPrefixInfo prefixInfo)
        {
            JobLogic = jobLogic;
            JobInfo = jobInfo;
            // Resets SchemaVersion on the JobInfo instance passed in by the caller, so the
            // caller's object sees the change.
            JobInfo.SchemaVersion = 0;
            PointPrefixInfo = prefixInfo;
            XmlPath = xmlPath;
            JobPath = jobPath;

            // Initialize reads JobPath and XmlPath, so they must be assigned before this call.
            Initialize();
        }

        #endregion

        #region 初期化

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // Items are added to ViewList in this order. ViewJobPath and ViewXmlPath are left out
            // of it.
            ViewList = new List<BaseViewObject>();
            ViewTitle = Path.JobManagerTitle_Create;
            LayoutType = LayoutType.Normal;

            // 作業種別.
            ViewJobType = new View_JobType();
            ViewJobType.TextMain = Path.JobManagerDetail_JobType;
            // The handler calls ViewVisible, which touches ViewJobName, ViewXmlName and
            // ViewXmlFullPath, so the job type Item is assigned only at the end of Initialize,
            // after those exist.
            ViewJobType.SelectedChanged += jobType_SelectedChanged;
            ViewList.Add(ViewJobType);

            // 作業ファイル名.
            ViewJobName = new ViewString();
            ViewJobName.TextMain = Path.JobManagerViewTitle_NewJobName;
            ViewList.Add(ViewJobName);

            var path = JobPath;
            // The default name is today's date formatted yyMMdd, made unique within JobPath by
            // CreateJobName, then reduced to a bare file name for display.
            var defaultName = CreateJobName(path, DateTime.Now.Date.ToString("yyMMdd"));
            ViewJobName.Item = GetFileNameWithoutExtension(defaultName);

            // XMLファイル
            ViewXmlFullPath = new ViewFile();
            ViewXmlFullPath.TextMain = Path.JobManagerViewTitle_XmlFile;
            ViewXmlFullPath.SelectedChanged += xmlFullPath_SelectedChanged;
            ViewList.Add(ViewXmlFullPath);

            // ジョブ名.
            ViewXmlName = new ViewString();
            ViewXmlName.TextMain = Path.JobManagerViewTitle_NewJobName;
            // Stays empty until an XML file is selected.
            ViewXmlName.Item = string.Empty;
            ViewList.Add(ViewXmlName);

            //取得した緯度経度から座標系番号取得
            GNSSPrmIO gnssPrmIO = new GNSSPrmIO();
            // Reads the stored GNSS parameters. A zone below 1 is treated as not set.
            gnssPrmIO.Read();
            int zone = gnssPrmIO.Zone;
            if (zone < 1)
            {
                //GNSSPrmIOから取得できない場合、CoordinateManagerから直接取得する
                var gpsLocation = Communications.CoordinateManager.GetInstance();
                // Fallback path: the shared CoordinateManager is initialised before it is asked
                // for a zone number.
                gpsLocation.InitLocation();
                zone = gpsLocation.GetZoneNumber();
            }

            // 座標系番号
            ViewZone = new View_Zone(zone);
            ViewZone.TextMain = Path.CommonDetail_CoordinateSystemNo;
            ViewList.Add(ViewZone);

            // ジオイドファイル
            ViewGeoidFullPath = new ViewFile();
            ViewGeoidFullPath.TextMain = Path.CommonDetail_GeoidCorrect;
            ViewList.Add(ViewGeoidFullPath);

            // ｼﾞｵｲﾄﾞﾌｧｲﾙ名.
            ViewGeoidFullPath.GetFiles(ConstantData.AppDownloadPath, "*.asc");
            ViewGeoidFullPath.Item = gnssPrmIO.Geoid;

            // ジョブフォルダ
            ViewJobPath = new ViewString();
            ViewJobPath.TextMain = Path.CommonPath_Save;
            ViewJobPath.Item = JobPath;

            // XML読込フォルダ
            ViewXmlPath = new ViewString();
            ViewXmlPath.TextMain = Path.CommonPath_Read;
            ViewXmlPath.Item = XmlPath;
            // Fills the XML file list from XmlPath. No XML file is preselected, so ViewXmlName
            // stays empty until the user chooses one.
            ViewXmlFullPath.GetFiles(XmlPath,
                "*.xml");

            // Assigned last, after every item ViewVisible depends on has been created.
            ViewJobType.Item = JobInfo.JobType;

        }

        /// <summary>
        /// 作業種別イベント.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jobType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                var viewSelected = sender as View_JobType;
                if (viewSelected != null)
                {
                    // True for Muramasa, which shows the plain job-name field and hides the XML
                    // fields. Any other type shows the XML fields instead.
                    ViewVisible = (viewSelected.Item == JobType.Muramasa);
                }

            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        /// <summary>
        /// ビューの表示状態の設定
        /// </summary>
        private bool ViewVisible
        {
            set
            {
                // Without the FormControl package, the plain job-name layout is forced regardless
                // of the value. In that case View_JobType offers only Muramasa.
                if (!AppPackageTool.CheckPackage(AppPackage.FormControl))
                {
                    ViewJobName.Visible = true;
                    ViewXmlName.Visible = false;
                    ViewXmlFullPath.Visible = false;
                    return;
                }
                ViewJobName.Visible = value;
                ViewXmlName.Visible = !value;
                ViewXmlFullPath.Visible = !value;
            }
        }

        /// <summary>
        /// XMLフルパスパス選択.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xmlFullPath_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                var viewSelected = sender as ViewFile;
                if (viewSelected != null)
                {
                    // Uses the save folder from ViewJobPath, so the derived name is unique among
                    // existing job files.
                    ViewXmlName.Item = GetDefaultJobName(
                        ViewJobPath.Item, viewSelected.Item);
                }
            }
            catch (Exception exp)
            {
                // Errors are shown in a message box and not rethrown, so the screen stays open.
                MesBox.ShowUnexpected(exp);
            }
        }

        #endregion

        #region オーバーライド関数

        /// <summary>
        /// The option menu holds a single Settings entry.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> result = new List<SelectItemData>();
                SelectItemData.AddMenuItem<OptionMenuItem>(
                    Resources.CommonCaption_Settings, OptionMenuItem.Settings, ref result);
                return result;
            }
        }

        /// <summary>
        /// 画面初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // Zone and geoid are shown only for GNSS instrument styles. Because GetViewData checks
            // ViewZone.Visible, other styles leave the zone at -1 and the geoid empty.
            bool isVisible = ConnectInstrumnetStylePrmIO.IsGNSS;

            ViewZone.Visible = isVisible;
            ViewGeoidFullPath.Visible = isVisible;
        }

        public enum OptionMenuItem
        {
            /// <summary>
            /// 設定を表示する
            /// </summary>
            Settings = 0
        }
        #endregion

        /// <summary>
        /// Returns false after showing a warning if validation, database creation or XML import
        /// fails, or if opening the new job fails. Returns true once the job is opened and the
        /// creation log is written.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> DoWork()
        {
            // 引数に渡す変数を準備する。
            string jobPath = string.Empty;
            string fileName = string.Empty;
            JobType jobType = JobType.Muramasa;
            string xmlFullPath = string.Empty;
            JobInfo jobInfo = this.JobInfo;
            PointPrefixInfo prefixInfo = this.PointPrefixInfo;

            // A sentinel that stays in place when the zone item is hidden.
            int coordinateSystemNo = -1;
            string geoidFilePath = string.Empty;

            // 入力された値を取得する。
            this.GetViewData(
                ref jobPath, ref fileName, ref jobType, ref xmlFullPath, ref coordinateSystemNo, ref geoidFilePath);

            // Passes false for isCalcCorrectionScale, so a TSForm2006 job with a map scale other
            // than 1 also triggers the confirmation question.
            if (CheckViewData(jobPath, fileName, jobType, xmlFullPath,
                (Distance)jobInfo.MapScale, false) == false)
            {
                MesBox.ShowWarning(Resources.JobManagerMessage_FaildCreateJob);
                return false;
            }

            // The full job database path. CheckViewData has just rejected the case where it
            // already exists.
            var jobPath2 = CreateJobFullPath(jobPath, fileName);

            // 必要なファイルを作成する。
            JobPrm.Write(jobType, jobPath, xmlFullPath,
                (Distance)jobInfo.MapScale, jobInfo.UseProjectionCorrection, jobInfo.UseCRCorrection, jobInfo.PointDspStyle, prefixInfo);

            // Zone and geoid are set on jobInfo after JobPrm.Write, so they reach the job only
            // through jobInfo. In the Muramasa branch, AddJobInfo writes them to the database.
            jobInfo.CoordinateSystemNo = coordinateSystemNo;
            jobInfo.GeoidFilePath = geoidFilePath;

            if (jobType == JobType.Muramasa)
            {
                // Muramasa3D2Sの場合は従来の処理
                var newDBConnection = CreateJob(jobPath2);
                // CreateJob returns null when the path is empty or the database cannot be created.
                if (newDBConnection != null)
                {
                    // Sets the job type on jobInfo. The XML path is stored only for TSForm2006.
                    GetJobInfo(jobType, xmlFullPath, ref jobInfo);
                    // Writes the job info first, then the prefix info. Because of
                    // short-circuiting, a failed job-info write skips the prefix write.
                    AddJobInfo(newDBConnection, jobInfo, prefixInfo);                    
                    JobLogic.SetJobCreateView(newDBConnection, jobPath2, jobPath, jobType, xmlFullPath);
                    JobSelectView jobSelect = new JobSelectView(this.JobLogic, jobPath2, newDBConnection, null);
                    // CloseDBConnection takes the variable by reference, so SelectNewJob receives
                    // whatever value it leaves in newDBConnection.
                    JobSelectView.CloseDBConnection(ref newDBConnection);

                    if (await jobSelect.SelectNewJob(jobPath2, newDBConnection) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    MesBox.ShowWarning(Resources.JobManagerMessage_FaildCreateJob);
                    return false;
                }
            }
            else
            {
                // Form2006の場合
                this.JobLogic.SetJobCreateView(null, jobPath2, jobPath, jobType, xmlFullPath);
                // The import view creates the job database from the XML. JobLogic.DBConnection is
                // read after this call.
                if (this.JobLogic.GetJobXmlImportView().DoWork() == false)
                {
                    MesBox.ShowWarning(Resources.JobManagerMessage_FaildCreateJob);
                    return false;
                }

                JobSelectView jobSelect = new JobSelectView(this.JobLogic, jobPath2, this.JobLogic.DBConnection, null);

                var db = this.JobLogic.DBConnection;
                // Copies to a local because a property cannot be passed by reference. Any change
                // made through the reference reaches only the local, not JobLogic.DBConnection.
                JobSelectView.CloseDBConnection(ref db);

                if (await jobSelect.SelectNewJob(jobPath2, this.JobLogic.DBConnection) == false)
                {
                    return false;
                }
            }

            // Reached only when both the creation and the job selection succeeded.
            this.CreateJobLog(jobPath, fileName);
            return true;
        }

        /// <summary>
        /// Always returns true. Muramasa takes its name from ViewJobName and clears the XML path,
        /// while other types take the XML-derived name and file.
        /// </summary>
        private bool GetViewData(
            ref string jobPath, ref string fileName, ref JobType jobType, ref string xmlFullPath, ref int coordinateSystemNo, ref string geoidFilePath)
        {
            jobPath = this.ViewJobPath.Item;
            jobType = this.ViewJobType.Item;
            if (jobType == JobType.Muramasa)
            {
                fileName = this.ViewJobName.Item;
                xmlFullPath = string.Empty;
            }
            else
            {
                fileName = this.ViewXmlName.Item;
                xmlFullPath = this.ViewXmlFullPath.Item;
            }

            // When hidden, the caller's defaults (zone -1 and an empty geoid path) are left
            // untouched.
            if (ViewZone.Visible == true)
            {
                coordinateSystemNo = ViewZone.Item;

                geoidFilePath = ViewGeoidFullPath.Item;
            }

            return true;
        }

        private void CreateJobLog(string jobpath, string fileName)
        {
            // No log is written without both a folder and a file name.
            if (string.IsNullOrEmpty(jobpath) == true ||
                string.IsNullOrEmpty(fileName) == true)
            {
                return;
            }

            // Closes any previous writer before replacing it on the shared DataCenter, so it is
            // not left open.
            if (JobLogic.DataCenter.LogWriter != null)
            {
                JobLogic.DataCenter.LogWriter.Close();
            }

            // The log sits beside the job, named after the job file name plus ".log".
            string LogfileName = System.IO.Path.Combine(jobpath, fileName + ".log");
            JobLogic.DataCenter.LogWriter = LogWriter.Create(LogfileName);

            string xmlFileName = string.Empty;
            // Records only the XML file name, or an empty string if no XML file is selected.
            if (!string.IsNullOrEmpty(ViewXmlFullPath.Item))
            {
                xmlFileName = System.IO.Path.GetFileName(ViewXmlFullPath.Item);
            }

            CorrectionPrmIO correctionPrmIO = new CorrectionPrmIO();
            correctionPrmIO.Read();

            AnglePrmIO anglePrmIO = new AnglePrmIO();
            anglePrmIO.Read();

            CoordinatePrmIO coordinatePrmIO = new CoordinatePrmIO();
            coordinatePrmIO.Read();

            // These two values are always logged as 0.
            int LL = 0;
            int LineH0Direction = 0;

            // アプリケーションのバージョンを取得
            string AppName = Utility.GetProgramName();
            string AppVersion = Utility.GetVersion();
            // アプリケーション版数を取得 
            string AppPatchVersion = string.Empty;
            // 機種名の取得
            InstrumentPrmIO instrumentPrmIO = new InstrumentPrmIO();
            instrumentPrmIO.Read();
            // The serial number is what gets logged in the instrument-name slot.
            string InstrumentName = instrumentPrmIO.SerialNo;

            // log出力
            LogRecord logRecord = new LogRecord(this.JobLogic.DataCenter.LogWriter, this.JobLogic.DataCenter.CurrentStation);
            // Enum settings are logged as their integer values, stamped with the current local
            // time.
            logRecord.LogJobCreate((int)ViewJobType.Item, xmlFileName, jobpath, correctionPrmIO, AppName, AppVersion, AppPatchVersion, InstrumentName,
                (int)ConstantData.DistanceUnit, (int)ConstantData.AngleUnit, (int)coordinatePrmIO.Azimuth, (int)anglePrmIO.V0Direction, (int)coordinatePrmIO.Order,
                (int)anglePrmIO.H0Direction, LL, LineH0Direction, DateTime.Now, fileName);
        }

        /// <summary>
        /// 入力データチェック.
        /// </summary>
        /// <param name="jobPath">作業ファイル格納パス</param>
        /// <param name="fileName">作業ファイル名</param>
        /// <param name="jobType">作業種別</param>
        /// <param name="xmlFullPath">XMLファイルのフルパス名</param>
        /// <param name="mapScale">地図縮尺係数</param>
        /// <param name="isCalcCorrectionScale">地図画面縮尺自動スケール補正の有無</param>
        /// <returns>true=正常</returns>
        private static bool CheckViewData(string jobPath, string fileName, JobType jobType,
            string xmlFullPath, Distance mapScale, bool isCalcCorrectionScale)
        {
            // Checks run in this order: the path can be built, no job file exists yet, then the
            // type-specific rules.
            var prevJobFullPath = CreateJobFullPath(jobPath, fileName);
            // The path is empty when either the folder or the name is empty.
            if (string.IsNullOrEmpty(prevJobFullPath))
            {
                MesBox.ShowWarning(Resources.CommonMessage_PathNotFound);
                return false;
            }

            // Refuses to create a job over an existing database file.
            if (File.Exists(prevJobFullPath))
            {
                MesBox.ShowWarning(Resources.JobManagerMessage_AlreadyJobExist);
                return false;
            }

            // TSForm2006 needs an XML path that points to an existing file.
            if (jobType == JobType.TSForm2006)
            {
                if (string.IsNullOrEmpty(xmlFullPath))
                {
                    MesBox.ShowWarning(Resources.CommonMessage_PathNotFound);
                    return false;
                }

                if (!File.Exists(xmlFullPath))
                {
                    MesBox.ShowWarning(Resources.CommonMessage_FileNotFound);
                    return false;
                }

                // スケール製作しない場合に、地図縮尺係数が1でない場合、メッセージを表示する。
                if (!isCalcCorrectionScale && mapScale != (Distance)1.0)
                {
                    // The answer to the question becomes the check result, so the user can either
                    // accept a scale other than 1 or cancel.
                    return MesBox.ShowQuestionThread(Resources.JobManagerMessage_ScaleCorrOtherOne);
                }
            }
            else
            {
                // muramasa☆ver4以降の場合
                if (mapScale != (Distance)1.0)
                {
                    return MesBox.ShowQuestionThread(Resources.JobManagerMessage_ScaleCorrOtherOne);
                }
            }

            return true;
        }

        /// <summary>
        /// 作業情報を取得する.
        /// </summary>
        /// <param name="jobType"></param>
        /// <param name="xmlPath"></param>
        /// <param name="jobInfo"></param>
        /// <returns></returns>
        private static bool GetJobInfo(
            JobType jobType, string xmlPath, ref JobInfo jobInfo)
        {
            // Returns false and changes nothing when jobInfo is null.
            if (jobInfo != null)
            {
                jobInfo.JobType = jobType;

                if (jobType == JobType.TSForm2006)
                {
                    jobInfo.XmlPath = xmlPath;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Same composition as CreateJobName's first candidate, but with no uniqueness probing. It
        /// returns empty if either part is empty.
        /// </summary>
        internal static string CreateJobFullPath(
            string path, string fileName)
        {
            if (!string.IsNullOrEmpty(path) && 
                !string.IsNullOrEmpty(fileName))
            {
                return string.Format(
                    "{0}{1}",
                    Util.GetFullPath(path, fileName),
                    Resources.CommonExpand_Sqlite);
            }

            return string.Empty;
        }

        /// <summary>
        /// 作業データベースファイルを作成する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        private static DBConnection CreateJob(string dbPath)
        {
            // Returns the connection only when Create reports success. Otherwise it returns null.
            if (!string.IsNullOrEmpty(dbPath))
            {
                DBConnection connectDB = new DBConnection();
                if (connectDB.Create(dbPath,
                    DBConnection.DataBaseType.SQLight))
                {
                    return connectDB;
                }
            }
            return null;
        }

        /// <summary>
        /// 作業データベースに作業情報を追加する.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="jobInfo"></param>
        /// <param name="prefixInfo"></param>
        /// <returns></returns>
        private static bool AddJobInfo(
            DBConnection dbConnection, JobInfo jobInfo, PointPrefixInfo prefixInfo)
        {
            // True only when all three arguments are non-null and both writes succeed.
            return (dbConnection != null &&
                jobInfo != null && prefixInfo != null &&
                jobInfo.AddToDB(dbConnection) && prefixInfo.AddToDB(dbConnection));
        }

        private static XmlImportParam GetXmlImportParam(
            string xmlPath, string schemaPath, JobInfo jobInfo, PointPrefixInfo prefixInfo)
        {
            return new XmlImportParam(
                xmlPath,
                DBConnection.DataBaseType.SQLight, xmlPath, schemaPath,
                jobInfo, prefixInfo)
            {
                ImportMeasurePnt = true,
                IsCalcScaleFactor = true,

                IsVer4 = true
            };
        }

        /// <summary>
        /// True only for TSForm2006 when the import view also requests scale factor calculation.
        /// </summary>
        public bool IsCalcScaleFactor
        {
            get
            {
                return (this.ViewJobType.Item == JobType.TSForm2006
                    && this.JobLogic.GetJobXmlImportView().IsCalcScaleFactor);
            }
        }

        public bool IsCalcCorrectionScale
        {
            get
            {
                // Reads the stored correction parameters afresh on every access.
                var prm = new CorrectionPrmIO();
                prm.Read();

                return prm.IsCalcCorrectionScale;
            }
        }

        public XmlImportParam CalcScaleFactor()
        {
            // Stores the import view's result in JobLogic.XmlImportParam and returns it. Returns
            // null when no scale factor is to be calculated.
            if (this.IsCalcScaleFactor)
            {
                var pointView = this.JobLogic.GetJobXmlImportView();
                this.JobLogic.XmlImportParam = pointView.CalcScaleFactor();

                return this.JobLogic.XmlImportParam;
            }

            return null;
        }

        /// <summary>
        /// 作業種別選択クラス
        /// </summary>
        public class View_JobType : ViewObject
        {
            public View_JobType()
            {
                // Muramasa is always offered. TSForm2006 is added only when the FormControl
                // package is present.
                StackList.Add(new SelectItemData(
                    JobType.Muramasa,
                    ToString(JobType.Muramasa)));

                if (AppPackageTool.CheckPackage(AppPackage.FormControl))
                {
                    StackList.Add(new SelectItemData(
                        JobType.TSForm2006,
                        ToString(JobType.TSForm2006)));
                }

                ViewControlType = ViewControlType.Select;
            }

            public JobType Item
            {
                // Casts the selected item's data back to JobType.
                get { return (JobType)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            private static string ToString(JobType jobType)
            {
                // Any job type other than Muramasa maps to the TSForm label.
                if (jobType == JobType.Muramasa)
                {
                    return Resources.JobManagerJobType_Normal;
                }
                else
                {
                    return Resources.JobManagerJobType_TSForm;
                }
            }
        }
    }
}
