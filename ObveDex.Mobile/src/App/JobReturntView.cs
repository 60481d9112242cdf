/*
 * Restores the previous working session from the parameters saved by JobReturnPrmIO, which the
 * constructor reads once. DoWork then rebuilds the state in a fixed order. First it opens the job
 * database and log, and pushes the job's correction settings. Next it reselects the road and
 * cross-section type, restores the instrument station, and reloads coordinate transformation data.
 * Each later step reads DataCenter.DBConnection, so the database must be opened first. The view
 * itself shows only a help message, and the static helpers let callers ask the user or discard the
 * saved parameters.
 */
using System;
using System.IO;
using static ObveDex.Mobile.App.Sound;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class JobReturntView : BaseView
    {

        public JobReturntView(DataCenter dataCenter, JobLogic jobLogic)
        {
            this.DataCenter = dataCenter;
            this.JobLogic = jobLogic;

            ViewTitle = Resources.JobRestorationTitle;
            LayoutType = LayoutType.Normal;

            // JobReturnPrmをここで Readして取得。
            JobReturnPrm = new JobReturnPrmIO();
            JobReturnPrm.Read();
        }



        private DataCenter DataCenter
        {
            get;
            set;
        }
        private JobLogic JobLogic
        {
            get;
            set;
        }




        private JobReturnPrmIO JobReturnPrm
        {
            get;
            set;
        }


        /// <summary>
        /// Set by OnInitialzeView, so it is null until the view has been initialized.
        /// </summary>
        public ViewTitle ViewHelpMessage
        {
            get;
            private set;
        }


        /// <summary>
        /// Rebuilds ViewList from scratch with a single gray, small help title.
        /// </summary>
        public override void OnInitialzeView()
        {
            if (ViewList == null)
            { ViewList = new System.Collections.Generic.List<BaseViewObject>(); }

            ViewList.Clear();

            //ヘルプメッセージ
            ViewHelpMessage = new ViewTitle()
            {
                TextMain = Resources.JobRestorationMessage_Restoration,
                ViewControlSize = ViewControlSize.Small,
                BackColor = System.Drawing.Color.LightGray,
            };
            ViewList.Add(ViewHelpMessage);

        }



        /// <summary>
        /// Returns true when the restore completes or when the saved job file is missing (after
        /// clearing the saved parameters). It returns false when the database cannot be opened or
        /// an exception is reported.
        /// </summary>
        public async Task<bool> DoWork()
        {
            try
            {
                // An empty saved job name skips this check, because there is no previous file to
                // look for.
                if (!string.IsNullOrEmpty(JobReturnPrm.JobName) &&
                        !File.Exists(JobReturnPrm.JobName))
                {
                    // 前回のジョブファイルが見つからない。
                    await MesBox.ShowErrorAsync(Resources.JobRestorationMessage_FileNotFound);
                    JobReturnPrmIO.Clear();
                    return true;
                }


                // The database only counts as failed when a job name exists. With an empty name,
                // restoration continues into the road, station and transformation steps without a
                // new connection.
                if (!await InitialDBConnection(JobReturnPrm.JobName) &&
                        !string.IsNullOrEmpty(JobReturnPrm.JobName))
                {
                    return false;
                }
                InitialRoad(JobReturnPrm.RoadSelectedIndex, JobReturnPrm.XSectTypeSelectedIndex);
                await InitialStationInfo(JobReturnPrm.StationID, JobReturnPrm.StationUseCPandBM);
                InitialTransCoord();


                MesBox.ShowToast(Resources.JobRestorationMessage_Completed, CommonSound.SKY_Stt);

                return true;

            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
                return false;
            }

        }


        /// <summary>
        /// Opens the SQLite job file and hands the same connection object to DataCenter, to
        /// JobLogic through SetDBConnection, and to JobLogic's own DataCenter and DBConnection
        /// properties. It returns false for a null DataCenter, an empty path, or any exception
        /// raised here or by the log setup.
        /// </summary>
        async Task<bool> InitialDBConnection(string fullPath)
        {
            try
            {
                if (DataCenter != null && !string.IsNullOrEmpty(fullPath))
                {
                    DataCenter.DBConnection = new DBConnection();
                    DataCenter.DBConnection.Open(fullPath, DBConnection.DataBaseType.SQLight);
                    DBConnection dbConnection = DataCenter.DBConnection;
                    JobLogic.SetDBConnection(dbConnection);

                    JobLogic.DataCenter.DBConnection = dbConnection;
                    JobLogic.DBConnection = dbConnection;

                    // The log must be open before later steps that may write to
                    // DataCenter.LogWriter.
                    await InitialLogWiter(fullPath);

                    JobLogic.FullPathDB = fullPath;

                    JobInfo jobInfo = new JobInfo(dbConnection);
                    CorrectionPrmIO correctionPrmIO = new CorrectionPrmIO();
                    // Saved correction settings are read first, so fields not set from the job
                    // keep their stored values when written back.
                    correctionPrmIO.Read();
                    correctionPrmIO.CorrectionCurvatureRefraction = jobInfo.UseCRCorrection;
                    correctionPrmIO.CorrectionProjection = jobInfo.UseProjectionCorrection;
                    // Scale correction is on for any scale other than exactly 1, e.g. MapScale
                    // 0.9996 gives true.
                    correctionPrmIO.CorrectionScale = (jobInfo.MapScale != 1);
                    correctionPrmIO.CurvatureRefractionParameter = jobInfo.CRConst;
                    correctionPrmIO.ScaleFactor = jobInfo.MapScale;

                    correctionPrmIO.Write();
                    // Runs after Write so the station picks up correction values matching the
                    // newly opened job.
                    this.JobLogic.DataCenter.CurrentStation.ReadCorrection(this.JobLogic.DataCenter.JobInfo);

                    this.JobLogic.DataCenter.JobInfo.StackPath = JobSelectView.GetStackPath(dbConnection);

                    return true;

                }


            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);

            }


            return false;
        }



        /// <summary>
        /// Returns false without touching the log when the path is empty or the file does not
        /// exist.
        /// </summary>
        async Task<bool> InitialLogWiter(string fullPath)
        {
            if (!string.IsNullOrEmpty(fullPath) && File.Exists(fullPath))
            {

                // ログファイルを開く
                string newLogName = Path.ChangeExtension(fullPath, "log");

                // ここで、Writer作成中にExceptionが発生したら、LogWriter = null
                try
                {
                    // The log sits beside the database with the extension replaced, e.g. "job.db"
                    // becomes "job.log".
                    DataCenter.LogWriter = LogWriter.Create(newLogName);
                }
                catch
                {
                    await MesBox.ShowWarningAsync(Resources.JobManagerMessage_LogRepair);
                    LogWriter.Repair(newLogName);
                    // A second failure here is not caught locally and propagates to
                    // InitialDBConnection's handler.
                    DataCenter.LogWriter = LogWriter.Create(newLogName);

                }



                if (DataCenter.LogWriter != null)
                {
                    // Records a job-open entry with the current distance, angle, temperature and
                    // pressure units.
                    LogRecord log = new LogRecord(DataCenter.LogWriter, DataCenter.CurrentStation);

                    log.LogJobOpen(ConstantData.DistanceUnit, ConstantData.AngleUnit,
                            ConstantData.TemperatureUnit, ConstantData.PressureUnit);
                }
                return true;

            }
            return false;
        }


        /// <summary>
        /// -1 in horizontalID means no road was saved, and nothing changes.
        /// </summary>
        void InitialRoad(int horizontalID, int xSectID)
        {

            if (horizontalID != -1)
            {

                DbHorizontal dbHorizontal = DbHorizontal.SearchDB(DataCenter.DBConnection, horizontalID);
                DbAlignment dbAlignment = DbAlignment.SearchDB(DataCenter.DBConnection, horizontalID);
                // Both the horizontal and the alignment must be found under the same ID before
                // anything in DataCenter is replaced.
                if (dbAlignment != null && dbHorizontal != null)
                {

                    DataCenter.Horizontal = dbHorizontal;

                    // XSectTypeの取得
                    var dataCenter = DataCenter;
                    var list = XSectionControl.GetXSectTypeListByRoad(DataCenter, horizontalID);
                    if (list != null)
                    {
                        // If no template matches xSectID, the cross-section type already held in
                        // DataCenter is kept.
                        var xSectType = list.Find(input => input.TemplateID == xSectID);
                        if (xSectType != null)
                        { dataCenter.XSectType = xSectType; }

                    }


                    // H-Vをロードし、DataCenterに詰める
                    RoadSelect.SetSelectRoad(ref dataCenter, dbAlignment, dataCenter.Horizontal, dataCenter.XSectType);

                    // 3Dデータを使えるようにセット
                    RoadSelect.SetupCadRoadData(DataCenter);

                }


            }

        }

        void InitialTransCoord()
        {
            DataCenter dc = DataCenter;

            if (dc != null)
            {

                dc.TransCoordData = null;
                // The previous transformation data is always discarded and reloaded from the
                // current database before its calculation parameters are set.
                dc.TransCoordData = new TransCoordData();
                dc.TransCoordData.GetDataFromDB(dc, false, false);
                dc.TransCoordData.SetCalcParameter();


            }


        }



        /// <summary>
        /// Discards the saved restore parameters through the static JobReturnPrmIO.Clear.
        /// </summary>
        public void Clear()
        {
            JobReturnPrmIO.Clear();
        }



        /// <summary>
        /// -1 means no saved station. Otherwise the station is copied into CurrentStation and
        /// marked as set up only if its setup is less than a day old.
        /// </summary>
        public async Task InitialStationInfo(int stationID, bool stationUseCPandBM)
        {
            if (stationID != -1)
            {

                Station stationInfo = StationControl.SearchDB(DataCenter, stationID);

                if (CheckStationDateTime(stationInfo))
                {
                    DataCenter.CurrentStation.Copy(stationInfo);
                    DataCenter.CurrentStation.SetIsUseControlAndBMPoint(stationUseCPandBM);
                    DataCenter.CurrentStation.SetSetupDone(true);

                    // Mapクラス内にDBからシンボルIDを読む
                    SortItemData vd = new SortItemData();
                    vd.ReadSortType(DataCenter);

                    // Map entity visibility is adjusted only when the stored sort settings use
                    // instrument coordinates.
                    if (vd.UseInstrumentCoord)
                    {
                        this.DataCenter.SetVisibleMapEntitiy(vd);
                    }
                }
                else
                {
                    // 24時間経過していた場合
                    // エラーメッセージ
                    await MesBox.ShowErrorAsync(Resources.JobRestorationMessage_Over24H);

                    // Resetting the saved station and HA offset means the outdated station is not
                    // offered again on the next restore.
                    JobReturnPrmIO.WriteStation(-1, false);
                    JobReturnPrmIO.WriteHAOffset(Angle.DataEmpty);
                }
            }

        }


        static bool CheckStationDateTime(Station data)
        {
            // TimeSpan.Days truncates whole days, so 23h59m gives 0 and passes, while 25h gives 1
            // and fails.
            return (DateTime.Now - data.SetupDate).Days < 1;
        }

        /// <summary>
        /// Static so a caller can ask the user before constructing the view and reading its
        /// parameters.
        /// </summary>
        public static async Task<bool> ShowQuestionAsync()
        {
            return await MesBox.ShowQuestionAsync(Resources.JobRestorationMessage_Restoration);
        }
    }
}
