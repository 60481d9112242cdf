/*
 * Runs the GNSS measuring screen: it turns each receiver reading into status text, icons and
 * sounds, and decides when a fixed reading may be taken. OnMeasureDataReceived stamps antenna and
 * point settings on a reading, refreshes the measurement pages and calls UpdateRtkStatus.
 * UpdateRtkStatus checks the reading against the solution type, the limits held in CheckLimitPrm,
 * the bubble tilt and the IMU state. While GNSSMeasureStatus is Measureing, each accepted epoch is
 * counted. When the count reaches the configured average count, the reading is completed with
 * receiver, epoch-count and RTK base details, stored, and announced through MeasureCompleted.
 * Satellite counts arrive separately through OnSatellitesUpdate and are guarded by a lock shared
 * with GetGNSSRawDataAverage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Media;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Measuring view for a GNSS receiver. It keeps the last reading in GNSSRawData and
    /// GNSSRawDataMeasured, and moves GNSSMeasureStatus between PreMeasureing, Measureing and
    /// Compleated as readings pass or fail the checks.
    /// </summary>
    public class BaseMeasureGNSSView : BaseMeasureView
    {
        /// <summary>
        /// The receiver control may be null. Every call into it below is guarded, so the view still
        /// shows data when no receiver is attached.
        /// </summary>
        public BaseMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl)
            : base(dataCenter)
        {
            // DataCenter and GNSSControl must be assigned before Initialize runs. Initialize
            // queries the database through DataCenter and hands GNSSControl to View_MeasureMode.
            this.DataCenter = dataCenter;
            this.GNSSControl = gnssControl;

            Initialize();
        }

        #region Initialize

        /// <summary>
        /// Builds the empty readings, the limit checker, the settings and every display view, then
        /// loads the RTK base records once. This runs only from the constructor, so base records
        /// added later are not seen by this view instance.
        /// </summary>
        private void Initialize()
        {
            this.GNSSRawData = new GNSSRawData();
            this.GNSSRawDataMeasured = new GNSSRawData();
            // LimitPrm must exist before the MeasureSettingGNSSPrm setter is used, because that
            // setter calls LimitPrm.SetLimitPrm. Swapping the two lines would throw a
            // NullReferenceException.
            this.LimitPrm = new CheckLimitPrm();

            this.GNSSSurveySettings = new GNSSSurveySettings();

            // Assigning through the property, not the backing field, also pushes the default limit
            // values into LimitPrm.
            this.MeasureSettingGNSSPrm = new MeasureSettingGNSSPrmIO();

            this.ButtonMSR.TextMain = AppResources.CommonCaption_MeasureGNSS;

            this.ListGNSSRawData = new List<GNSSRawData>();

            this.ViewAntennaID = new ViewInt();
            this.ViewAntennaID.Item = 0;

            this.ViewAntennaHeight = new ViewDistance();
            this.ViewAntennaHeight.Image = AppResources.GetImage(Resource.Drawable.icon_antenna);
            this.ViewAntennaHeight.Item = 0;

            this.ViewAntennaTotalHeight = new ViewDistance();
            this.ViewAntennaTotalHeight.Image = AppResources.GetImage(Resource.Drawable.icon_antenna);
            this.ViewAntennaTotalHeight.Item = 0;

            this.ViewRtkStatus = new ViewObject();
            this.ViewRtkStatus.Image = AppResources.GetImage(Resource.Drawable.ic_action_warning);

            this.ViewRtkInfo = new ViewObject();

            this.ViewSatellite = new ViewObject();
            this.ViewSatellite.Image = AppResources.GetImage(Resource.Drawable.icon_satellite);

            this.ViewRtkStatusPDOP = new ViewObject();

            this.ViewRtkStatusPrecisionHorizontal = new ViewObject();

            this.ViewRtkStatusPrecisionVertical = new ViewObject();

            this.ViewMeasureMode = new View_MeasureMode(this.GNSSControl);

            this.ViewBubbleLimit = new ViewInt();
            this.ViewBubbleSence = new View_BubbleSence();
            // The list loaded here is read only at completion time, where its last entry supplies
            // the RTK base ID for rover readings.
            this.RTKBaseList = TblRTKBaseData.SearchDB(this.DataCenter.DBConnection, null, null);
        }

        #endregion Initialize

        #region OptionMenuItems

        //-------------------------------------------------------------

        public enum OptionMenuItem : int
        {
            /// <summary>
            /// リセット
            /// </summary>
            Reset,

            /// <summary>
            /// 追尾
            /// </summary>
            PreMeasure,

            /// <summary>
            /// RS232C
            /// </summary>
            Serial,
            /// <summary>
            /// BluetoothDevice shares the value of PreMeasure. A menu selection of Tracking
            /// therefore also compares equal to BluetoothDevice.
            /// </summary>
            BluetoothDevice = PreMeasure,
        }

        #endregion OptionMenuItems

        #region 各種表示領域用プロパティ

        /// <summary>
        /// 選択アンテナ番号
        /// </summary>
        public ViewInt ViewAntennaID { get; protected set; }

        /// <summary>
        /// アンテナ高
        /// </summary>
        public ViewDistance ViewAntennaHeight { get; protected set; }

        /// <summary>
        /// アンテナ高
        /// </summary>
        public ViewDistance ViewAntennaTotalHeight { get; protected set; }

        /// <summary>
        /// ＲＴＫステータス
        /// </summary>
        public ViewObject ViewRtkStatus { get; protected set; }

        /// <summary>
        /// RTK情報
        /// </summary>
        public ViewObject ViewRtkInfo { get; protected set; }

        /// <summary>
        /// 受信衛星数
        /// </summary>
        public ViewObject ViewSatellite { get; protected set; }

        /// <summary>
        /// ＰＤＯＰ
        /// </summary>
        public ViewObject ViewRtkStatusPDOP { get; protected set; }

        /// <summary>
        /// 水平位置精度
        /// </summary>
        public ViewObject ViewRtkStatusPrecisionHorizontal { get; protected set; }

        /// <summary>
        /// 垂直位置精度
        /// </summary>
        public ViewObject ViewRtkStatusPrecisionVertical { get; protected set; }

        /// <summary>
        /// 観測モード
        /// </summary>
        public View_MeasureMode ViewMeasureMode { get; private set; }

        /// <summary>
        /// 許容傾斜(mm)
        /// </summary>
        public ViewInt ViewBubbleLimit { get; private set; }

        /// <summary>
        /// 円形気泡管傾斜表示
        /// </summary>
        public View_BubbleSence ViewBubbleSence { get; private set; }

        //-------------------------------------------------------------

        /// <summary>
        /// 最後に計算した傾斜量(AntennaTotalHeightで振り分けられている。単位はm)
        /// </summary>
        public Distance LastTiltMeters { get; private set; }

        //-------------------------------------------------------------

        /// <summary>
        /// データソースタイプ
        /// </summary>
        public GNSSSurveySettings.Type DataSourceType { get; set; }

        /// <summary>
        /// 基準局設定データ
        /// </summary>
        private List<TblRTKBaseData> RTKBaseList { get; set; }

        //-------------------------------------------------------------

        #endregion 各種表示領域用プロパティ

        public bool IsEnableIMU { get; set; }

        /// <summary>
        /// When true, UpdateRtkStatus does not ask the operator to wait in IMU mode. When false in
        /// IMU mode during measuring, every fixed epoch is held back with the pole-wait message.
        /// </summary>
        public bool IsIMUStatic { get; set; }

        /// <summary>
        /// Can be null. PreMeasureSetup, OnButtonMsrClick, RTKReset and the completion step all
        /// check for null before using it.
        /// </summary>
        public GNSSControl GNSSControl { get; set; }

        public GNSSRawData GNSSRawData { get; set; }

        public GNSSRawData GNSSRawDataMeasured { get; set; }

        public Station Station
        {
            get
            {
                return this.DataCenter.CurrentStation;
            }
        }

        #region high interface

        public GNSSMsrStatus GNSSMeasureStatus { get; set; }

        public GNSSSurveySettings GNSSSurveySettings { get; set; }

        /// <summary>
        /// When true, OnInitViewItems leaves out the bubble page.
        /// </summary>
        public bool IsGnssStateout { get; protected set; }

        public enum GNSSMsrStatus
        {
            /// <summary>
            /// 待機
            /// </summary>
            PreMeasureing,

            /// <summary>
            /// 観測中
            /// </summary>
            Measureing,

            /// <summary>
            /// 完了
            /// </summary>
            Compleated,
            /// <summary>
            /// These aliases share values with the three main states, so code that compares against
            /// Start, StartingMeasure, Completed or FIXED sees the same states.
            /// </summary>
            Start = PreMeasureing,
            StartingMeasure = Measureing,
            Completed = Compleated,
            FIXED = Compleated,
        }

        #endregion high interface

        #region Private Property

        /// <summary>
        /// GNSS固有の判定パラメータ
        /// </summary>
        private CheckLimitPrm LimitPrm { get; set; }

        /// <summary>
        /// Epoch samples used for averaging. GetGNSSRawDataAverage clears it whenever m_CountBuff
        /// is 0 and then appends one sample per measuring epoch.
        /// </summary>
        private List<GNSSRawData> ListGNSSRawData { get; set; }

        /// <summary>
        /// Per-system satellite counts, rebuilt by OnSatellitesUpdate and read under fieldSycObject
        /// by GetGNSSRawDataAverage.
        /// </summary>
        public int Satellite_G_Count { get; private set; }

        public int Satellite_J_Count { get; private set; }

        public int Satellite_R_Count { get; private set; }

        public int Satellite_E_Count { get; private set; }

        #endregion properties

        #region private field

        /// <summary>
        /// Lock shared by OnSatellitesUpdate and GetGNSSRawDataAverage. The reader cannot see the
        /// counters half rebuilt, since they are zeroed first and then summed.
        /// </summary>
        protected object fieldSycObject = new Object();
        /// <summary>
        /// Set by UpdateRtkStatus when the IMU alignment is Fine. It is read by OnSoundDataReceive
        /// and by the status icon choice.
        /// </summary>
        private bool m_isIMUFine = false;
        /// <summary>
        /// Fix state from the previous reading. SoundFix compares it with m_PosFix so the fix or
        /// float sound plays only when the state changes.
        /// </summary>
        private bool m_PrevPosFix = false;
        private bool m_PosFix = false;
        /// <summary>
        /// Number of consecutive accepted epochs in the current measuring run. A tilt or IMU hold
        /// sets it back to 0, and so does the measure button.
        /// </summary>
        private int m_CountBuff = 0;
        /// <summary>
        /// Bubble and IMU flags from the previous measuring epoch. The tilt error sound plays only
        /// on a change from false to true.
        /// </summary>
        private bool m_BubbleLimit = false;
        private bool m_IMUCheck = false;

        #endregion private field

        /// <summary>
        /// Backing field for MeasureSettingGNSSPrm. Writing it directly does not update LimitPrm.
        /// </summary>
        private MeasureSettingGNSSPrmIO m_MeasureSettingGNSSPrm = new MeasureSettingGNSSPrmIO();

        public MeasureSettingGNSSPrmIO MeasureSettingGNSSPrm
        {
            get
            {
                return m_MeasureSettingGNSSPrm;
            }
            set
            {
                m_MeasureSettingGNSSPrm = value;

                // Each assignment copies the satellite, deviation, correction-age and PDOP limits
                // into LimitPrm, so UpdateRtkStatus always checks against the current settings.
                this.LimitPrm.SetLimitPrm(value.LimitMinSVS, value.LimitHorizontalPrecision, value.LimitVerticalPrecision, value.LimitDelayCorr, value.LimitPDOP);
            }
        }

        #region event

        /// <summary>
        /// 測定完了時
        /// </summary>
        public Action MeasureCompleted;

        /// <summary>
        /// 観測ボタン有効変化
        /// </summary>
        public EventHandler MeasureButtonEnableChanged;

        #endregion event

        /// <summary>
        /// Rebuilt on every read. Reset is always offered, Tracking only after a reading is
        /// Compleated, and Serial only when the Output package is present.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var listOptions = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Resources.UtilityHardwareGNSS_Reset, OptionMenuItem.Reset, ref listOptions);
                // Tracking is offered only once a reading is completed, so it is not available
                // while pre-measuring or measuring.
                if (this.GNSSMeasureStatus == GNSSMsrStatus.Compleated)
                {
                    SelectItemData.AddMenuItem(Resources.CommonMenuItem_Tracking, OptionMenuItem.PreMeasure, ref listOptions);

                }
                if (AppPackageTool.CheckPackage(AppPackage.Output) == true)
                {
                    SelectItemData.AddMenuItem(Resources.CommunicationsDevice_Serial, OptionMenuItem.Serial, ref listOptions);

                }
                return listOptions;
            }
        }

        #region Method

        /// <summary>
        /// Stores the tilt for CheckOverBubbleLimit. The tilt is computed from the two bubble
        /// angles and the current total antenna height, so a wrong height scales the result.
        /// </summary>
        public Distance CalcBubbleSlope(Angle x, Angle y)
        {
            this.LastTiltMeters = BubbleUtility.CalcBubbleSlope(x, y, this.ViewAntennaTotalHeight.Item);
            return this.LastTiltMeters;
        }

        /// <summary>
        /// Compares the last stored tilt with the allowed tilt, which the view holds in
        /// millimetres. Example: a limit of 20 becomes 0.020 m, and a tilt of 0.025 m returns true.
        /// </summary>
        public bool CheckOverBubbleLimit()
        {
            // With no tilt computed yet, the check passes instead of blocking the measurement.
            if (this.LastTiltMeters == Distance.DataEmpty ||
                this.ViewBubbleLimit == null)
            {
                return false;
            }

            var limit = this.ViewBubbleLimit.Item / 1000.0;
            return this.LastTiltMeters > limit;
        }

        /// <summary>
        /// Pushes one reading into every measurement page of a known type. Pages of any other type
        /// are left untouched.
        /// </summary>
        protected virtual void CreateViewString(GNSSRawData gnssRawData, bool isUseCoordConvert = false)
        {
            if (gnssRawData == null || this.DataCenter == null || this.DataCenter.JobInfo == null)
            {
                return;
            }
            // Every listed page type gets the same SetMsrData call. The switch only filters out
            // page types not named here.
            foreach (var view in this.ListDspData)
            {
                var index = view.MeasurePageIndex;
                switch (index)
                {
                    case MeasureDataTool.MeasurePageIndexType.PageRawData:
                        view.SetMsrData(this.DataCenter, gnssRawData, isUseCoordConvert);
                        break;
                    case MeasureDataTool.MeasurePageIndexType.PageCoordinate:
                        view.SetMsrData(this.DataCenter, gnssRawData, isUseCoordConvert);
                        break;
                    case MeasureDataTool.MeasurePageIndexType.PageBubble:
                        view.SetMsrData(this.DataCenter, gnssRawData, isUseCoordConvert);
                        break;
                    case MeasureDataTool.MeasurePageIndexType.PageDebug:
                        view.SetMsrData(this.DataCenter, gnssRawData, isUseCoordConvert);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// 測定データ受信時
        /// </summary>
        /// <param name="gnssRawData"></param>
        public virtual void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            // Exceptions from the whole processing chain, including sounds and events, are shown
            // through MesBox and not rethrown.
            try
            {
                // A null reading is ignored completely, so no status, sound or button change
                // happens for it.
                if (gnssRawData != null)
                {
                    // Antenna ID, heights, point name and data source are stamped on the incoming
                    // object before it is stored, so both held readings carry the current view
                    // settings.
                    SetupGNSSRawData(ref gnssRawData);

                    this.GNSSRawData.Copy(gnssRawData);
                    this.GNSSRawDataMeasured.Copy(gnssRawData);

                    // The stored copy, not the argument, drives the pages and the status check.
                    this.CreateViewString(this.GNSSRawData);

                    SetDataString();

                    //RTK状態
                    var isBubbluLimit = false;
                    var isIMUCheck = false;
                    // A true result means a fixed solution that passed all limits and IMU
                    // alignment. Bubble and IMU holds come back through the ref flags, not through
                    // the return value.
                    if (UpdateRtkStatus(this.GNSSRawData, ref isBubbluLimit, ref isIMUCheck))
                    {
                        if (MeasureButtonEnableChanged != null)
                        {
                            MeasureButtonEnableChanged(true, EventArgs.Empty);
                        }

                        //観測中であれば、ここで保持させる
                        if (this.GNSSMeasureStatus == GNSSMsrStatus.Measureing)
                        {
                            //傾斜判定
                            if (isBubbluLimit)
                            {
                                // The bubble flag takes precedence over the IMU flag. While either
                                // is set, the epoch is not counted, and the error sound plays only
                                // on the first held epoch.
                                if (!m_BubbleLimit.Equals(isBubbluLimit))
                                {
                                    Sound.Play(Sound.CommonSound.TiltError);
                                }
                                // Resetting the count means averaging restarts once the tilt is
                                // within limits. This also makes GetGNSSRawDataAverage clear its
                                // sample list on the next epoch.
                                m_CountBuff = 0;
                            }
                            else if (isIMUCheck)
                            {
                                if (!m_IMUCheck.Equals(isIMUCheck))
                                {
                                    Sound.Play(Sound.CommonSound.TiltError);
                                }
                                m_CountBuff = 0;
                            }
                            else
                            {
                                // Only epochs free of tilt and IMU holds are counted. With
                                // AverageCount 5, the fifth such epoch in a row completes the
                                // measurement.
                                OnSoundMeasuring();
                                //平均カウント
                                m_CountBuff++;
                                // When AverageCount is 0 this condition is never true, so the
                                // measurement never completes automatically.
                                if (m_MeasureSettingGNSSPrm.AverageCount != 0 && this.MeasureSettingGNSSPrm.AverageCount <= m_CountBuff)
                                {
                                    //停止
                                    this.GNSSMeasureStatus = GNSSMsrStatus.Compleated;
                                    // Positioning is stopped and the receiver identity is stamped
                                    // only when a receiver control exists.
                                    if (this.GNSSControl != null)
                                    {
                                        this.GNSSControl.BeginStopPositioning();

                                        // The receiver text is the instrument name and serial
                                        // joined by a comma.
                                        var rcr = string.Format("{0},{1}", this.GNSSControl.InstInformation.Name, this.GNSSControl.InstInformation.Serial);
                                        gnssRawData.SetReceiver(this.GNSSControl.InstInformation.ID, rcr);
                                    }

                                    //測位パラメータのセット
                                    gnssRawData.SetEnableL5(this.MeasureSettingGNSSPrm.SatelliteGPSL5);
                                    // The configured average count is recorded as the epoch count,
                                    // even though m_CountBuff has reached at least that value.
                                    gnssRawData.SetEpocNum(this.MeasureSettingGNSSPrm.AverageCount);

                                    ////判定条件
                                    gnssRawData.SetLimitVerticalMask(this.MeasureSettingGNSSPrm.LimitVerticalMask);
                                    // The elevation mask and minimum satellite limits used for the
                                    // run are attached to the result.
                                    gnssRawData.SetLimitMinSVS(this.MeasureSettingGNSSPrm.LimitMinSVS);


                                    // Only RTK rover readings get a base ID. The last record of
                                    // the list loaded in Initialize is used.
                                    if (gnssRawData.DataSourceType == GNSSSurveySettings.Type.RTKRover &&
                                        this.RTKBaseList != null && this.RTKBaseList.Any())
                                    {
                                        // TimeSpan.Days counts whole days, so a base measured 23
                                        // hours earlier gives 0 and is attached, while 25 hours
                                        // gives 1 and is skipped.
                                        var lastBaseData = this.RTKBaseList.Last();
                                        //一日以上前なら追加しない
                                        if ((DateTime.Now - lastBaseData.MsrDate).Days < 1)
                                        {
                                            gnssRawData.SetRTKBaseID(lastBaseData.RTKBaseID);
                                        }
                                    }

                                    //結果受領
                                    this.GNSSRawData.Copy(gnssRawData);
                                    // Copy is called again after the receiver, epoch, limit and
                                    // base values are set on gnssRawData, so both held readings
                                    // are refreshed with them before subclasses and listeners are
                                    // notified.
                                    this.GNSSRawDataMeasured.Copy(gnssRawData);
                                    // OnMeasureCompleted runs before the MeasureCompleted event,
                                    // so a subclass override sees the reading first.
                                    OnMeasureCompleted(gnssRawData);

                                    //event
                                    if (MeasureCompleted != null)
                                    {
                                        MeasureCompleted();
                                    }
                                }
                            }

                            // The flags are stored only while measuring. The tilt sound after a
                            // new start therefore compares against the state at the end of the
                            // previous run.
                            m_BubbleLimit = isBubbluLimit;
                            m_IMUCheck = isIMUCheck;
                        }
                        else
                        {
                            // Outside measuring, an accepted reading only plays the data-received
                            // sound.
                            SoundMeasure();
                        }
                    }
                    else
                    {
                        //失敗したら、プレメジャー状態に戻す
                        this.GNSSMeasureStatus = GNSSMsrStatus.PreMeasureing;

                        // A rejected reading sets the state back to PreMeasureing, even in the
                        // middle of a run, and tells listeners to disable the measure button.
                        if (MeasureButtonEnableChanged != null)
                        {
                            MeasureButtonEnableChanged(false, EventArgs.Empty);
                        }
                    }

                    // Runs for every non-null reading, whether accepted or rejected, so the fix or
                    // float sound follows each change of m_PosFix.
                    SoundFix();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and processing of this reading stops.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Builds the RTK status and info texts, the satellite, PDOP and precision texts and the
        /// status icon. It returns whether the reading may be used. A null reading returns false
        /// and leaves every view unchanged.
        /// </summary>
        private bool UpdateRtkStatus(GNSSRawData gnssRawData, ref bool isBubbluLimit, ref bool isIMUCheck)
        {

            if (gnssRawData != null)
            {
                // Both out flags start false, so a caller never keeps a hold left over from the
                // previous epoch.
                isBubbluLimit = false;
                isIMUCheck = false;

                // Only the two fixed solution types can make this true. Every other type,
                // including unknown ones through the default case, shows Float or Differential and
                // is rejected.
                bool usePosition = false;
                // Default text for a solution type not listed below, shown as the correction type
                // followed by the no-correction message.
                string rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverMessage_CorrDataNone);
                switch (gnssRawData.SolutionType)
                {
                    case SolutionType.AutonomousSingle:
                    case SolutionType.TRMWPartialCarrierPhaseLSLocalCorr:
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.CommonGNSS_SolutionTypeDifferential);
                        break;
                    case SolutionType.FixL1:
                    case SolutionType.FixIonospherefree:
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverSolutionType_Fix);
                        usePosition = true;
                        break;
                    case SolutionType.DGPSSingleAdjusted:
                    case SolutionType.AbsoluteSingleSolution:
                    case SolutionType.BrimetoRTX:
                    case SolutionType.InstantanouusVBS:
                    case SolutionType.DegradedVBSSingleSolution:
                    default:
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverSolutionType_Float);
                        break;
                }
                // The error-status message is used only for non-fixed readings. For a fixed
                // solution it is replaced just below.
                string rtkInfo = string.Empty;
                //RTK Error Status
                switch (gnssRawData.RTKErrorStatus)
                {
                    case RTKErrorStatus.RTK_CMR_Port_Fault:
                        rtkInfo = Resources.GNSSRtkRoverMessage_DataNotSynced;
                        break;
                    case RTKErrorStatus.ROVER_SATS_LESS_4:        // less than 4 satellites in common with reference station
                        rtkInfo = Resources.GNSSRtkRoverMessage_NotEnoughSatelliteData;
                        break;
                    case RTKErrorStatus.INSUFFICIENT_SECON_FRE:
                        rtkInfo = Resources.GNSSRtkRoverMessage_NotEnoughL2;
                        break;
                    case RTKErrorStatus.SATELLITES_LESS_5:  // less than the required number of 5 satellites
                        rtkInfo = Resources.GNSSRtkRoverMessage_LessThan5SVs;
                        break;
                    case RTKErrorStatus.TOO_FEW_SATELLITES:
                        rtkInfo = Resources.GNSSRtkRoverMessage_LessThan4SVs;
                        break;
                    case RTKErrorStatus.RTKERROR_NONE:             // No RTK Error
                        rtkInfo = Resources.GNSSRtkRoverMessage_LessThan4SVs;
                        break;
                    case RTKErrorStatus.PORT_INT:
                        rtkInfo = Resources.GNSSRtkRoverMessage_CoordReceive;
                        break;
                    case RTKErrorStatus.NO_DATA_SYNCED:
                        rtkInfo = Resources.GNSSRtkRoverMessage_CoordReceive;
                        break;
                    case RTKErrorStatus.LOCALSATS_LESS_4:
                        rtkInfo = Resources.GNSSRtkRoverMessage_InvalidSearchSatellite;
                        break;
                    case RTKErrorStatus.LINK_DOWN:
                        rtkInfo = Resources.GNSSRtkRoverMessage_RadioLinkDown;
                        break;
                    case RTKErrorStatus.ROVER_SATS_LESS_1:
                        rtkInfo = Resources.GNSSRtkRoverMessage_LessThan4SVs;
                        break;
                    case RTKErrorStatus.COMMON_SATS_LESS_1:       // common satellite count = 0
                        rtkInfo = Resources.GNSSRtkRoverMessage_LessThan4SVs;
                        break;
                    default:
                        break;
                }
                // The limit checks run one after another, so when several fail, the text of the
                // last failing check wins. Age overrides deviation, deviation overrides PDOP, and
                // PDOP overrides satellite count.
                if (usePosition)
                {
                    rtkInfo = Resources.GNSSRtkRoverMessage_CorrDataReceive;
                    // The LimitPrm methods return true when the value is within the limit, so a
                    // false result means the reading fails that check.
                    if (!LimitPrm.SatError(gnssRawData.NumberOfSatellites))
                    {
                        usePosition = false;
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverSolutionType_Error);
                        rtkInfo = Resources.GNSSRtkRoverMessage_NotEnoughSatellite;
                    }
                    // PDOP is compared with an integer limit. A limit of 3 accepts 2.9 and rejects
                    // 3.0.
                    if (!LimitPrm.DopError(gnssRawData.PrecisionPDOP))
                    {
                        usePosition = false;
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverSolutionType_Error);
                        rtkInfo = Resources.GNSSRtkRoverMessage_OutOfPdop;
                    }
                    // Deviation limits are held in millimetres and compared in metres. See
                    // DevError for the cases where one or both limits are set.
                    if (!LimitPrm.DevError(gnssRawData.PrecisionHorizontal, gnssRawData.PrecisionVertical))
                    {
                        usePosition = false;
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverSolutionType_Error);
                        rtkInfo = Resources.GNSSRtkRoverMessage_OutOfDeviation;
                    }
                    // The message shows the correction age with one decimal, for example "=3.2"
                    // after the caption.
                    if (!LimitPrm.AgeError(gnssRawData.TotalSeconds))
                    {
                        usePosition = false;
                        rtkStatus = GetRtkStatusString(this.GNSSSurveySettings, Resources.GNSSRtkRoverSolutionType_Error);
                        rtkInfo = string.Format(Resources.CommonGNSS_DelayCorr + "={0:F1}", gnssRawData.TotalSeconds);
                    }
                }

                //傾斜
                if (usePosition && this.ViewMeasureMode.Item == MeasureSettingGNSSPrmIO.MeasureMode.Bubble
                    && this.GNSSMeasureStatus == GNSSMsrStatus.Measureing)
                {
                    // The tilt check applies only to an otherwise usable reading, in Bubble mode,
                    // while measuring. It uses the tilt stored by the last CalcBubbleSlope call.
                    if (CheckOverBubbleLimit())
                    {
                        isBubbluLimit = true;
                        rtkInfo = Resources.GNSSBubbleLimit_Error;
                    }
                }

                //IMU
                m_isIMUFine = false;
                // With IMU disabled the alignment is ignored, and m_isIMUFine stays false.
                if (IsEnableIMU)
                {
                    // None, Coarse and Initializing reject the reading. Fine marks it fine, and
                    // any other status leaves usePosition as it was.
                    switch (gnssRawData.AlignmentStatus)
                    {
                        case GNSSRawData.IMUAlignmentStatus.Fine:
                            m_isIMUFine = true;
                            break;
                        case GNSSRawData.IMUAlignmentStatus.None:
                        case GNSSRawData.IMUAlignmentStatus.Coarse:
                        case GNSSRawData.IMUAlignmentStatus.Initializing:
                            // An unaligned IMU rejects even a fixed reading, so the measure button
                            // is disabled until alignment improves.
                            usePosition = false;
                            break;
                        default:
                            break;
                    }
                    // In IMU mode, a moving pole during measuring sets the wait hold. The reading
                    // stays usable, but the epoch is not counted.
                    if (usePosition && this.ViewMeasureMode.Item == MeasureSettingGNSSPrmIO.MeasureMode.IMU
                        && this.GNSSMeasureStatus == GNSSMsrStatus.Measureing && !IsIMUStatic)
                    {
                        isIMUCheck = true;
                        rtkInfo = Resources.GNSSPoleWait;
                    }
                }

                // The texts are written after all the checks, so the display always shows the
                // final decision for this reading.
                this.ViewRtkStatus.TextMain = rtkStatus;
                this.ViewRtkInfo.TextMain = rtkInfo;

                this.ViewSatellite.TextMain = string.Format("{0}", gnssRawData.NumberOfSatellites);
                this.ViewRtkStatusPDOP.TextMain = AppResources.ToString(gnssRawData.PrecisionPDOP, 0.1);
                this.ViewRtkStatusPrecisionHorizontal.TextMain = AppResources.ToString(gnssRawData.PrecisionHorizontal, 0.001, true);
                this.ViewRtkStatusPrecisionVertical.TextMain = AppResources.ToString(gnssRawData.PrecisionVertical, 0.001, true);

                // Stored for SoundMeasure and SoundFix, which run after this method in
                // OnMeasureDataReceived.
                m_PosFix = usePosition;

                // Flag icon when usable, warning icon otherwise. With IMU enabled, a usable
                // reading without fine alignment shows the no-limit icon instead.
                int resId = usePosition ? Resource.Drawable.ic_action_flag : Resource.Drawable.ic_action_warning;
                if (usePosition)
                {
                    if (IsEnableIMU)
                    {
                        resId = m_isIMUFine ? resId : Resource.Drawable.ic_action_nolimit;
                    }
                }
                this.ViewRtkStatus.Image = AppResources.GetImage(resId);
                return usePosition;
            }
            else
            {
                // Null readings report failure without touching the views.
                return false;
            }
        }

        //測定音
        private void SoundMeasure()
        {
            // Plays the data sound only for a reading the last status check accepted.
            if (m_PosFix)
            {
                OnSoundDataReceive();
            }
        }

        //FIX, FLOAT 音
        private void SoundFix()
        {
            // Sounds only on a change. A steady fix or a steady float plays nothing.
            if (!m_PrevPosFix.Equals(m_PosFix))
            {
                if (m_PosFix)
                {
                    Sound.Play(Sound.CommonSound.SKY_Fix);
                }
                else
                {
                    Sound.Play(Sound.CommonSound.SKY_Float);
                }
            }
            m_PrevPosFix = m_PosFix;
        }

        /// <summary>
        /// Prefixes the status with the correction type. VRS rover settings use the VRS caption and
        /// every other source uses the RTK caption, giving text such as "RTK=Fix".
        /// </summary>
        private static string GetRtkStatusString(GNSSSurveySettings prm, string statusString)
        {
            var correctionType = Resources.GNSSRtkRoverRtkType_RTK;
            if (prm.CorrectionDataSourceType == GNSSSurveySettings.Type.VRSRover)
            {
                correctionType = Resources.GNSSRtkRoverRtkType_VRS;
            }
            return string.Format("{0}={1}", correctionType, statusString);
        }

        /// <summary>
        /// With IMU enabled, the sound tells fine alignment from coarse alignment. Without IMU,
        /// every accepted reading plays the decision sound.
        /// </summary>
        protected virtual void OnSoundDataReceive()
        {
            if (IsEnableIMU)
            {
                if (m_isIMUFine)
                {
                    Sound.Play(Sound.CommonSound.Decision);
                }
                else
                {
                    Sound.Play(Sound.CommonSound.Coarse);
                }
            }
            else
            {
                Sound.Play(Sound.CommonSound.Decision);
            }
        }

        /// <summary>
        /// Played for each counted measuring epoch. Subclasses may override it to change the sound.
        /// </summary>
        protected virtual void OnSoundMeasuring()
        {
            Sound.Play(Sound.CommonSound.Measure);
        }

        /// <summary>
        /// Sets only the point name, unlike SetupGNSSRawData, which also sets the antenna and
        /// source fields.
        /// </summary>
        private void SetupRawDataOther(ref GNSSRawData gnssRawData)
        {
            gnssRawData.PointName = this.PointName.Item;
        }
        /// <summary>
        /// Tells whether the page at this position in ListDspData is the bubble page. A null list
        /// or an index past the end returns false.
        /// </summary>
        public bool IsGNSSBubblePage(int index)
        {
            try
            {
                if (this.ListDspData == null)
                {
                    return false;
                }
                if (index < this.ListDspData.Count)
                {
                    var measureView = this.ListDspData[index];
                    return measureView.MeasurePageIndex == MeasureDataTool.MeasurePageIndexType.PageBubble;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            // Reached for an out-of-range index and after a caught exception.
            return false;
        }

        /// <summary>
        /// 観測時
        /// </summary>
        /// <param name="gnssRawData"></param>
        protected virtual void OnMeasureCompleted(GNSSRawData gnssRawData)
        {

        }

        /// <summary>
        /// 手動入力時のためOverrid
        /// </summary>
        /// <param name="gnssRawData"></param>
        public virtual void OnManualMeasureCompleted(GNSSRawData gnssRawData)
        {
            // Manual input goes through the same path as a receiver reading, but with the state
            // already Compleated.
            try
            {
                // Setting Compleated first keeps OnMeasureDataReceived out of the averaging
                // branch. A rejected reading there still sets the state back to PreMeasureing.
                this.GNSSMeasureStatus = GNSSMsrStatus.Compleated;
                this.OnMeasureDataReceived(gnssRawData);
                // The antenna heights are stamped on the caller's object, not on the stored copies
                // made inside OnMeasureDataReceived.
                gnssRawData.AntennaHeight = this.ViewAntennaHeight.Item;
                gnssRawData.AntennaTotalHeight = this.ViewAntennaTotalHeight.Item;

                // MeasureOK is set without checking the result of the status check, so manual data
                // is always treated as measured.
                this.MeasureOK = true;
                this.CreateViewString(gnssRawData);

                SetDataString();
                ChangeIconSD();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Builds a synthetic reading from the debug target coordinate and the current total
        /// antenna height.
        /// </summary>
        public virtual GNSSRawData CalcRawDataForDebug()
        {
            return CalcRawDataForDebugMain(
                this.DataCenter,
                this.TargetCoodForDebug,
                this.ViewAntennaTotalHeight.Item);
        }

        static private GNSSRawData CalcRawDataForDebugMain(
            DataCenter dataCenter,
            Coordinate debugCoord,
            Distance antennaTotalHeight)
        {
            // The conversion uses the job's coordinate system and geoid file, so JobInfo must not
            // be null here.
            var rawData = Station.GetGNSSRawData(
                dataCenter.JobInfo.CoordinateSystemNo,
                debugCoord,
                antennaTotalHeight,
                dataCenter.JobInfo.GeoidFilePath);

            return rawData;
        }

        /// <summary>
        /// Does nothing when no receiver control exists, and the state then stays as it was.
        /// </summary>
        public void PreMeasureSetup()
        {
            if (this.GNSSControl != null)
            {
                this.GNSSControl.StartPositioningRoving();
                this.GNSSMeasureStatus = GNSSMsrStatus.PreMeasureing;
            }
        }

        /// <summary>
        /// Clears only the texts. The status icon keeps its last image.
        /// </summary>
        public void ClearDisplay()
        {
            this.ViewRtkStatus.TextMain = string.Empty;
            this.ViewRtkInfo.TextMain = string.Empty;
            this.ViewSatellite.TextMain = string.Empty;
            this.ViewRtkStatusPDOP.TextMain = string.Empty;
            this.ViewRtkStatusPrecisionHorizontal.TextMain = string.Empty;
            this.ViewRtkStatusPrecisionVertical.TextMain = string.Empty;
        }

        /// <summary>
        /// ＲＴＫリセット
        /// </summary>
        public async Task<bool> RTKReset()
        {
            // The reset runs only when the user confirms, and the completion toast is shown even
            // without a receiver control.
            if (await MesBox.ShowQuestionAsync(Resources.CommonGNSSMessage_RtkReset))
            {
                if (GNSSControl != null)
                {
                    GNSSControl.Reset();
                }
                //リセットが完了しました。
                MesBox.ShowToast(Resources.CommonGNSSMessage_RtkResetDone);
            }
            // Always returns true, whether the user confirmed or not.
            return true;
        }

        /// <summary>
        /// Outside measuring, the reading is returned unchanged and the satellite counts are not
        /// stamped.
        /// </summary>
        public GNSSRawData GetGNSSRawDataAverage(GNSSRawData gnssRawData)
        {
            if (this.GNSSMeasureStatus == GNSSMsrStatus.Measureing)
            {
                //（補）平均化測位回数は最小値１が入力されているが、実質０。
                //「機手」にＩＭＵが無い場合も０。
                // Z+の気泡管を使ってＩＭＵ測位すると戻り値が[610]
                if (this.m_MeasureSettingGNSSPrm.AverageCount != 0 && this.GNSSControl.InstInformation.AntennaID != 610)
                {
                    // A zero count marks the start of a run or a hold after tilt, IMU or the
                    // measure button, so earlier samples are dropped.
                    if (m_CountBuff == 0)
                    {
                        this.ListGNSSRawData.Clear();
                    }

                    //REF
                    var data = new GNSSRawData(gnssRawData);
                    // A new GNSSRawData built from the reading is stored instead of gnssRawData
                    // itself, because CalcAverage overwrites gnssRawData's coordinates next.
                    this.ListGNSSRawData.Add(data);

                    //変更
                    CalcAverage(this.ListGNSSRawData, ref gnssRawData);
                }

                // Locks against OnSatellitesUpdate, which zeroes the counters and then rebuilds
                // them.
                lock (fieldSycObject)
                {
                    gnssRawData.SetSatellitesCount(Satellite_G_Count, Satellite_J_Count, Satellite_R_Count, Satellite_E_Count);
                }
                return gnssRawData;

            }
            return gnssRawData;
        }
        /// <summary>
        /// 従来機能
        /// 平均数値の取得（緯度、経度、標高）
        /// </summary>
        private static void CalcAverage(List<GNSSRawData> listGNSSRawData, ref GNSSRawData gnssRawData)
        {

            // A null list leaves the reading untouched.
            if (listGNSSRawData != null)
            {
                Angle Latitude = 0;
                Angle Longitude = 0;
                Angle GroundLatitude = 0;
                Angle GroundLongitude = 0;
                Distance Elevation = 0;
                Distance GroundElevation = 0;
                int groundNum = 0;

                // The ground sums include only readings that have a ground latitude, and they are
                // divided by the count of those readings below.
                foreach (GNSSRawData data in listGNSSRawData)
                {
                    //-------------------------------
                    //Ground
                    if (data.PositionGroundLatitude != Angle.DataEmpty)
                    {
                        GroundLatitude += data.PositionGroundLatitude;
                        GroundLongitude += data.PositionGroundLongitude;
                        GroundElevation += data.PositionGroundWgsHgt;
                        groundNum++;
                    }
                    //-------------------------------
                    //Ellipse
                    Latitude += data.PositionLatitude;
                    Longitude += data.PositionLongitude;
                    Elevation += data.PositionWgsHgt;
                }

                // The ellipsoidal average uses every sample, including those without ground
                // coordinates.
                var num = listGNSSRawData.Count;
                gnssRawData.SetCoordinate(Latitude / num, Longitude / num, Elevation / num);

                // Example: 3 samples, 2 with ground latitude, give ground sums divided by 2 and
                // ellipsoid sums by 3. With no ground samples, the zero sums are divided by 3 and
                // give 0.
                var groundDiv = groundNum > 0 ? groundNum : num;
                gnssRawData.SetGroundCoordinate(GroundLatitude / groundDiv, GroundLongitude / groundDiv, GroundElevation / groundDiv);
            }
        }

        /// <summary>
        /// Recounts satellites by system from one satellite report. A null report or null list
        /// keeps the previous counts.
        /// </summary>
        public virtual void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                lock (fieldSycObject)
                {
                    // 衛星の体系ごとの衛星数取得
                    if (satelliteInfo != null && satelliteInfo.Sattelites != null)
                    {
                        // The counters are reset only after the null checks pass, so an empty
                        // report does not wipe them.
                        Satellite_G_Count = 0;
                        Satellite_J_Count = 0;
                        Satellite_R_Count = 0;
                        Satellite_E_Count = 0;
                        // A satellite counts only when it is both Enabled and Used. Systems other
                        // than the four listed are ignored.
                        foreach (var sat in satelliteInfo.Sattelites)
                        {
                            switch (sat.SatelliteType)
                            {
                                case Brimeto.Ssi.Interfaces.Gnss.Satellites.SatelliteType.GPS:
                                    Satellite_G_Count += sat.Enabled && sat.Used ? 1 : 0;
                                    break;
                                case Brimeto.Ssi.Interfaces.Gnss.Satellites.SatelliteType.QZSS:
                                    Satellite_J_Count += sat.Enabled && sat.Used ? 1 : 0;
                                    break;
                                case Brimeto.Ssi.Interfaces.Gnss.Satellites.SatelliteType.GLONASS:
                                    Satellite_R_Count += sat.Enabled && sat.Used ? 1 : 0;
                                    break;
                                case Brimeto.Ssi.Interfaces.Gnss.Satellites.SatelliteType.Galileo:
                                    Satellite_E_Count += sat.Enabled && sat.Used ? 1 : 0;
                                    break;

                                default:
                                    break;
                            }
                        }



                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #region Button Event

        /// <summary>
        /// Stamps the current antenna, point and source settings on both held readings when OK is
        /// pressed.
        /// </summary>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // アンテナ高付き GNSSRawDataを作成
                GNSSRawData gnssRawData = this.GNSSRawData;
                // SetupGNSSRawData changes the object in place. The assignment back writes the
                // same reference to the property.
                SetupGNSSRawData(ref gnssRawData);
                this.GNSSRawData = gnssRawData;
                gnssRawData = this.GNSSRawDataMeasured;
                SetupGNSSRawData(ref gnssRawData);
                this.GNSSRawDataMeasured = gnssRawData;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Does nothing for null. Otherwise it copies the view values for antenna ID, heights and
        /// point name, plus DataSourceType, onto the reading.
        /// </summary>
        private void SetupGNSSRawData(ref GNSSRawData gnssRawData)
        {
            if (gnssRawData != null)
            {
                gnssRawData.AntennaID = ViewAntennaID.Item;
                gnssRawData.AntennaHeight = ViewAntennaHeight.Item;
                gnssRawData.AntennaTotalHeight = ViewAntennaTotalHeight.Item;
                gnssRawData.PointName = this.PointName.Item;
                gnssRawData.DataSourceType = DataSourceType;
            }
        }

        /// <summary>
        /// 観測開始ボタンクリック時の処理
        /// </summary>
        public override bool OnButtonMsrClick(object sender, EventArgs e)
        {
            // Chooses the positioning mode from the current state. This method does not itself
            // change GNSSMeasureStatus.
            if (this.GNSSControl != null)
            {
                if (this.GNSSMeasureStatus == GNSSMsrStatus.Measureing)
                {
                    this.GNSSControl.StartPositioningRoving();
                }
                else
                {
                    this.GNSSControl.StartPositioningStatic();
                }
            }

            // Restarting the count also makes GetGNSSRawDataAverage clear its sample list on the
            // next measuring epoch.
            this.m_CountBuff = 0;
            return true;
        }

        #endregion Button Event

        #region Method

        #region UISTATUS

        /// <summary>
        /// Empties the held readings and every page's data and info lists. The pages are repainted
        /// only when mode is true, but the SD icon is always refreshed.
        /// </summary>
        public override void ClearMsrData(bool mode)
        {
            this.MeasureOK = false;
            this.GNSSRawData.Clear();
            this.GNSSRawDataMeasured.Clear();

            // Loops over ListDspData, so the list must not be null here.
            for (int index = 0; index < this.ListDspData.Count; index++)
            {
                this.ListDspData[index].ListMsrDataEmpty();
                this.ListDspData[index].ListInfoEmpty();
            }

            if (mode)
            {
                this.SetDataString();
            }
            this.ChangeIconSD();
        }

        protected override void SetDataString()
        {
            // Values are shown in deep sky blue while pre-measuring and in black once measuring or
            // completed.
            var colorReserved = this.GNSSMeasureStatus == GNSSMsrStatus.PreMeasureing
                ? System.Drawing.Color.DeepSkyBlue
                : System.Drawing.Color.Black;
            // With no page list, nothing is repainted.
            if (this.MeasurePageList != null)
            {
                for (int index = 0; index < ListDspData.Count; index++)
                {
                    // Adds at most one page per loop pass, so MeasurePageList grows as needed to
                    // cover every index of ListDspData before that index is used.
                    if (ListDspData.Count > MeasurePageList.Count)
                    {
                        var mpage = new BaseMeasurePage();
                        MeasurePageList.Add(mpage);
                    }
                    SetLabelVisible(MeasurePageList[index], ListDspData[index]);
                    // Rows are filled by position from ListMsrF1Data, with the matching entry of
                    // ListInfo as the info text.
                    for (int count = 0; count < ListDspData[index].ListMsrF1Data.Count; count++)
                    {
                        MeasurePageList[index].DataList[count].TextData = ListDspData[index].ListMsrF1Data[count];
                        MeasurePageList[index].DataList[count].TextInfo = ListDspData[index].ListInfo[count];
                        MeasurePageList[index].DataList[count].TextColor = colorReserved;
                    }
                }
            }
        }
        #endregion UISTATUS

        #region tools
        /// <summary>
        /// Registers the item titles the pages can show. Lat, Lon and WgsHgt use resource captions,
        /// h and H use literal letters, and None has an empty title.
        /// </summary>
        protected override void OnInitMsrTitles()
        {
            //表示番号
            MeasureTitleTool.ClearMsr();
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.Lat, Resources.Items_Lat);
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.Lon, Resources.Items_Lon);
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.WgsHgt, Resources.Items_WgsHgt);
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.GeoidH, Resources.CommonDetail_Elevation);
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.h, "h");
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.H, "H");
            MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.None, string.Empty);
        }
        #endregion

        #region ItemList

        /// <summary>
        /// Rebuilds the page list: a lat/lon page, then a coordinate page, each only if visible,
        /// then the bubble page when allowed. The state is always reset to PreMeasureing at the
        /// end.
        /// </summary>
        internal override void OnInitViewItems()
        {
            // ビルドごとに作りなおすので、最初にクリアしよう
            if (this.ListDspData != null)
            {
                this.ListDspData.Clear();

                // The index advances only for visible pages, so the coordinate page reads its
                // settings at index 1 only when the lat/lon page is shown, and at 0 otherwise.
                int index = 0;
                MeasureDataTool output = new MeasureDataTool(this.AnglePrmIO, this.CoordRes);
                OnReadViewItems(index, BaseMeasureItemPrmIO.ModeType.NormalGNSS, ref output);
                //表示するなら記録、行番号加算
                if (output.Visible)
                {
                    // Titles are set after OnReadViewItems has filled the items, so they match the
                    // items read.
                    output.SetDefaultTitleString();
                    output.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageRawData;
                    output.PageTitle = Resources.MsrPageTitle_LatLon;
                    this.ListDspData.Add(output);
                    index++;
                }

                MeasureDataTool output1 = new MeasureDataTool(this.AnglePrmIO, this.CoordRes);
                // The coordinate page's first two items are then forced to X and Y, whatever
                // OnReadViewItems loaded.
                OnReadViewItems(index, BaseMeasureItemPrmIO.ModeType.Normal, ref output1);
                //表示するなら記録、行番号加算
                if (output1.Visible)
                {
                    //測地系にジオイドが含まれない場合は、標高表示に置き換える
                    //true: ジオイドはオプションの指定時または標準添付 false：測地系に指定なしの時または標準ﾌｫﾙﾀﾞ以外のデフォルト
                    var hasGeoid = !string.IsNullOrEmpty(this.DataCenter.JobInfo.GeoidFilePath);
                    // @@;MeasureView.vb D-2012111603【標高】関連の変更 
                    output1.MeasureViewItem[0] = MeasureDataTool.MeasureViewItemsType.X;
                    output1.MeasureViewItem[1] = MeasureDataTool.MeasureViewItemsType.Y;
                    // With a geoid file the third item is H, and without one it is GeoidH.
                    output1.MeasureViewItem[2] = hasGeoid ? MeasureDataTool.MeasureViewItemsType.H : MeasureDataTool.MeasureViewItemsType.GeoidH;
                    output1.SetDefaultTitleString();
                    output1.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageCoordinate;
                    output1.PageTitle = Resources.MsrPageTitle_Coord;
                    this.ListDspData.Add(output1);
                    index++;
                }
                // The bubble page is not counted in index, so it never shifts the settings read
                // for other pages.
                if (!this.IsGnssStateout)
                {
                    MeasureDataTool output2 = CreateGNSSBubblePage();
                    if (output2 != null)
                    {
                        this.ListDspData.Add(output2);
                    }
                }
            }
            this.GNSSMeasureStatus = GNSSMsrStatus.PreMeasureing;
        }
        /// <summary>
        /// Returns a one-item bubble page. It returns null when the angle or coordinate parameters
        /// are missing, and the caller then skips the page.
        /// </summary>
        protected MeasureDataTool CreateGNSSBubblePage()
        {
            if (this.AnglePrmIO == null || CoordRes == null)
            {
                return null;
            }
            var output = new MeasureDataTool(this.AnglePrmIO, this.CoordRes);
            output.ListViewType[0] = MeasureDataTool.MeasureViewType.Coordinate;
            output.MeasureViewItem[0] = MeasureDataTool.MeasureViewItemsType.GNSSBubble;
            output.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageBubble;
            output.PageTitle = Resources.Common_Bubble;
            return output;
        }

        /// <summary>
        /// Reads the visible flag and three items for one page from the GNSS item settings. When
        /// JobInfo is missing or no settings are found, output is left as it was.
        /// </summary>
        protected override void OnReadViewItems(int index, BaseMeasureItemPrmIO.ModeType typeVisible, ref MeasureDataTool output)
        {
            if (this.DataCenter == null || this.DataCenter.JobInfo == null)
            {
                return;
            }
            // Whether a geoid file is set is passed to the settings reader, so the items offered
            // can depend on the geoid.
            MeasureItemGNSSPrmIO tsViewItem = new MeasureItemGNSSPrmIO(!string.IsNullOrEmpty(this.DataCenter.JobInfo.GeoidFilePath));
            var item = tsViewItem.ReadPrm(index, typeVisible);
            if (item != null)
            {
                output.MeasureViewItem[0] = item.ListItem[0];
                output.MeasureViewItem[1] = item.ListItem[1];
                output.MeasureViewItem[2] = item.ListItem[2];
                output.Visible = item.Visible;
            }
        }


        #endregion
        #endregion Method

        #region ErrorLimit

        /// <summary>
        /// Holds the acceptance limits for a reading. Each check returns true when the value is
        /// acceptable.
        /// </summary>
        private class CheckLimitPrm
        {
            /// <summary>
            /// Deviations are held as integer millimetres, the correction age as integer seconds,
            /// and PDOP as an integer.
            /// </summary>
            private int MinimumSat { get; set; }
            private int HorizontalDeviation { get; set; }
            private int VerticalDeviation { get; set; }
            private int DelayCorr { get; set; }
            private int Pdop { get; set; }

            /// <summary>
            /// Called only from the MeasureSettingGNSSPrm setter, in the order minimum satellites,
            /// horizontal, vertical, correction age, PDOP.
            /// </summary>
            public void SetLimitPrm(int minimumSat, int horizontalDeviation, int verticalDeviation, int delayCorr, int pdop)
            {
                this.MinimumSat = minimumSat;
                this.HorizontalDeviation = horizontalDeviation;
                this.VerticalDeviation = verticalDeviation;
                this.DelayCorr = delayCorr;
                this.Pdop = pdop;
            }

            /// <summary>
            /// Strictly greater: with MinimumSat 5, six satellites pass and five fail.
            /// </summary>
            public bool SatError(int satNum)
            {
                return satNum > MinimumSat;
            }

            /// <summary>
            /// A limit of 0 turns that axis off. Example: horizontal 30 and vertical 0 accept an
            /// hdop of 0.012, which is below 0.030 m, whatever the vdop.
            /// </summary>
            public bool DevError(double hdop, double vdop)
            {
                if (HorizontalDeviation > 0 && VerticalDeviation == 0)
                {
                    var bufDev = (double)HorizontalDeviation / 1000.0;
                    return hdop < bufDev;
                }
                else if (VerticalDeviation > 0 && HorizontalDeviation == 0)
                {
                    var bufDev = (double)VerticalDeviation / 1000.0;
                    return vdop < bufDev;
                }
                else if (HorizontalDeviation > 0 && VerticalDeviation > 0)
                {
                    var bufHDev = (double)HorizontalDeviation / 1000.0;
                    var bufVDev = (double)VerticalDeviation / 1000.0;
                    return (hdop < bufHDev) && (vdop < bufVDev);
                }
                else
                {
                    // With both limits at 0 or below, every deviation passes.
                    return true;
                }
            }

            /// <summary>
            /// A limit of 0 or less turns the age check off. Otherwise the age must be strictly
            /// below it, so a limit of 5 rejects 5.0.
            /// </summary>
            public bool AgeError(double delayCorr)
            {
                if (DelayCorr <= 0)
                {
                    return true;
                }
                return delayCorr < DelayCorr;
            }

            /// <summary>
            /// Unlike AgeError, a zero limit is not treated as off here. The value must be strictly
            /// below Pdop.
            /// </summary>
            public bool DopError(double pdop)
            {
                return pdop < Pdop;
            }
        }

        #endregion ErrorLimit
    }
}
