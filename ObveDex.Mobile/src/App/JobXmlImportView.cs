/*
 * Creates a new job database from an XML file. The constructor stores the job logic, database
 * path, job info and prefix info, and resolves the schema folder. DoWork builds import parameters,
 * lets XmlImport create the database while routing its prompts through MessageCallback, and then
 * hands the connection to JobLogic. The parameter set is rebuilt, with correction settings read
 * again from storage, on every access of XmlImportParam, which DoWork, CalcScaleFactor and
 * IsCalcScaleFactor all use.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// JobXmlImportViewクラス
    /// </summary>
    internal class JobXmlImportView
    {
        #region constructor

        /// <summary>
        /// 引数付コンストラクタ
        /// </summary>
        /// <param name="jobLogic">Jobロジックデータ</param>
        internal JobXmlImportView(JobLogic jobLogic, string dbPath, JobInfo jobInfo, PointPrefixInfo prefixInfo)
        {
            this.JobLogic = jobLogic;
            this.DBPath = dbPath;
            // The schema folder is resolved once, here. jobInfo must not be null, because
            // XmlImportParam and DoWork read its XmlPath.
            this.SchemaPath = JobLogic.GetSchemaFolderPath();
            this.JobInfo = jobInfo;
            this.PointPrefixInfo = prefixInfo;
        }

        #endregion
        #region private properties

        /// <summary>
        /// .ctor
        /// </summary>
        private JobXmlImportView()
        {
        }

        /// <summary>
        /// Jobロジックデータ
        /// </summary>
        private JobLogic JobLogic { get; set; }

        /// <summary>
        /// DBパス
        /// </summary>
        private string DBPath { get; set; }

        /// <summary>
        /// スキーマパス
        /// </summary>
        private string SchemaPath { get; set; }

        /// <summary>
        /// 工事情報
        /// </summary>
        private JobInfo JobInfo { get; set; }

        /// <summary>
        /// 点名プレフィクス情報
        /// </summary>
        private PointPrefixInfo PointPrefixInfo { get; set; }

        #endregion

        /// <summary>
        /// 工事の新規作成
        /// </summary>
        public bool DoWork()
        {
            XmlImport xmlImport = new XmlImport();
            // Passing MessageCallback lets the importer ask questions and show errors or warnings
            // while the database is created.
            DBConnection dbConnection = xmlImport.CreateJobDB(this.XmlImportParam, new MessageDelegate(this.MessageCallback), null);
            // The connection is passed on even when creation returned null. The job folder is the
            // directory that contains DBPath, for example jobs/A for jobs/A/A.db, and the job type
            // is fixed to TSForm2006.
            this.JobLogic.SetJobCreateView(dbConnection,
                                           DBPath, 
                                           System.IO.Path.GetDirectoryName(DBPath),
                                           JobType.TSForm2006,
                                           this.JobInfo.XmlPath);
            // Success means only that a connection object came back from CreateJobDB.
            return dbConnection != null ? true : false;
        }

        /// <summary>
        /// インポートパラメーター
        /// </summary>
        private XmlImportParam XmlImportParam
        {
            get
            {
                // Every read builds a new parameter object, so correction settings changed between
                // calls are picked up.
                return GetXmlImportParam(this.DBPath,
                                         this.JobInfo.XmlPath,
                                         this.SchemaPath,
                                         this.JobInfo,
                                         this.PointPrefixInfo);
            }
        }

        /// <summary>
        /// <para>インポートパラメーターの取得</para>
        /// <para>XMLインポート情報の生成</para>
        /// </summary>
        /// <param name="dbPath">DBパス</param>
        /// <param name="xmlPath">XMLパス</param>
        /// <param name="schemaPath">スキーマパス</param>
        /// <param name="jobInfo">XML(or 新規入力)情報</param>
        /// <param name="prefixInfo">点名プレフィクス情報</param>
        private static XmlImportParam GetXmlImportParam(string dbPath,
                                                        string xmlPath,
                                                        string schemaPath,
                                                        JobInfo jobInfo,
                                                        PointPrefixInfo prefixInfo)
        {
            XmlImportParam xmlInportParam = new XmlImportParam(dbPath,
                                                               DBConnection.DataBaseType.SQLight,
                                                               xmlPath,
                                                               schemaPath,
                                                               jobInfo,
                                                               prefixInfo);

            // Measured-point import and IsVer4 are always set to true, and IsCalcScaleFactor is
            // the only value taken from stored settings.
            xmlInportParam.ImportMeasurePnt = true;

            //補正パラメーターの読込
            CorrectionPrmIO correctionPrmIO = new CorrectionPrmIO();
            // Read must run before IsCalcCorrectionScale is used, so that the flag reflects the
            // stored settings.
            correctionPrmIO.Read();

            //XMLから補正パラメータを生成するか？
            xmlInportParam.IsCalcScaleFactor = correctionPrmIO.IsCalcCorrectionScale;

            xmlInportParam.IsVer4 = true;
            return xmlInportParam;
        }

        /// <summary>
        /// インポート中メッセージデリゲート
        /// </summary>
        /// <param name="messageType">メッセージタイプ</param>
        private bool MessageCallback(MessageType messageType)
        {
            // For ConfirmImportMsrPnts the user's answer goes back to the importer. The other
            // handled types only show an error or warning dialog.
            switch (messageType)
            {
                case MessageType.ConfirmImportMsrPnts:
                    return MesBox.ShowQuestionThread(ObveDex.Mobile.App.Properties.Resources.JobManagerMessage_ConfirmImportMsrPntCoord);
                
                case MessageType.CanNOTUseSchemaVersion4:
                    MesBox.ShowErrorThread(Resources.JobManagerMessage_CanNOTImportSchemaVer4);
                    break;
                case MessageType.Exception_DesignData:
                    MesBox.ShowWarningThread(Resources.JobManagerMessage_ExceptionDesignData);
                    break;
            }
            // Errors, warnings and any message type not listed all return true.
            return true;
        }

        /// <summary>
        /// 補正パラメータの計算
        /// </summary>
        /// <returns>補正情報</returns>
        public XmlImportParam CalcScaleFactor()
        {
            // Passes JobLogic's current connection together with a newly built parameter set, and
            // returns what XmlImport computes from them.
            return XmlImport.CalcScaleFactor(this.JobLogic.DBConnection, this.XmlImportParam);
        }

        /// <summary>
        /// スケール係数を計算して設定するか(メッセージ表示>スケール計算>Job作成の必要性)
        /// </summary>
        public bool IsCalcScaleFactor
        {
            // Each access reads the correction settings again through a new XmlImportParam.
            get { return XmlImportParam.IsCalcScaleFactor; }
        }
    }
}
